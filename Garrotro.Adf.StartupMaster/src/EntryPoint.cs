/*
 * Parses command-line switches into the shared StartupMasterApp session, shows the MasterNavigator
 * dialog and turns its result into the process exit code. A switch's value may span several
 * tokens. GetParameterValue joins them until the next known switch and moves the loop index back
 * onto that switch. Every exception is shown to the user and yields exit code -1.
 */
using System;
using System.Linq;
using System.Windows;
using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.StartupMaster.Properties;

namespace Garrotro.Adf.StartupMaster
{
    class EntryPoint
    {
        [STAThread]
        static int Main(string[] args)
        {
            int result = 0;
            try
            {
                #region Параметры запуска

                short countParamsStarted = 0;
                // At least eight tokens are needed: four switches, each with a value.
                if (args.Count() >= 8)
                {
                    for (int i = 0; i < args.Count(); i++)
                    {
                        // Switch names are matched case-insensitively. Unknown tokens are skipped.
                        switch (args[i].ToLower())
                        {
                            //Параметры подключения
                            case "-connectionstring":
                                i++;
                                //Строка подключения
                                StartupMasterApp.Instance.Session.ConnectionString = GetParameterValue(args, ref i);
                                countParamsStarted++;
                                break;
                            case "-webserviceconnection":
                                i++;
                                //Признак подключения через веб сервис
                                bool webServiceConnection = false;
                                bool.TryParse(GetParameterValue(args, ref i), out webServiceConnection);
                                StartupMasterApp.Instance.Session.WebServiceConnection = webServiceConnection;
                                countParamsStarted++;
                                break;
                            case "-baseuri":
                                i++;
                                //Базовый префикс к адрессу
                                StartupMasterApp.Instance.Session.BaseUri = new Uri(GetParameterValue(args, ref i));
                                countParamsStarted++;
                                break;
                            case "-adfdocumenturi":
                                i++;
																//чтение настроек из адрес справочников
							    Uri adfUri = new Uri(GetParameterValue(args, ref i));
								// The settings document is loaded from the given URI, and its
								// root's support-email attribute, or an empty string, becomes the
								// support address.
								StartupMasterApp.Instance.Session.AdfDocument = Resolver.GetXmlDocument(adfUri);
                                countParamsStarted++;

							    var adfElem = StartupMasterApp.Instance.Session.AdfDocument.DocumentElement;
							    Common.SupportEmail = Utils.XmlAttributeValue(adfElem, "support-email", string.Empty);
							    break;
							// Enables import mode and takes exactly the next single token as the
							// page name. This switch does not count toward the required four.
							case "-fill":
													i++;
													StartupMasterApp.Instance.ImportMode = true;
													StartupMasterApp.Instance.RequiredPage = args[i];
													break;
                            default:
                                break;
                        }
                    }

                    // Each of the four connection switches adds one. A repeated switch is counted
                    // again.
                    if (countParamsStarted < 4)
                        throw new ApplicationException(Resources.NoParametersRequired);

                    MasterNavigator masterNavigator = new MasterNavigator();
                    // Exit code 1 when the dialog returns true, and 0 when it returns false or a
                    // non-bool result.
                    object dialogResult = masterNavigator.ShowDialog();
                    if (dialogResult is bool)
                        result = (bool)dialogResult ? 1 : 0;
                }
                else
                    throw new ApplicationException(Resources.NoParametersRequired);

                #endregion
            }
            catch (Exception ex)
            {
                StartupMasterApp.Instance.ShowError(ex);
                result = -1;
            }
            return result;
        }

    

        /// <summary>
        /// Example: with tokens "-connectionstring", "Server=a;", "Database=b", "-baseuri", the
        /// caller passes index 1. The result is "Server=a; Database=b" and startIndex becomes 2, so
        /// the caller's i++ lands on "-baseuri". If no switch follows, startIndex is left
        /// unchanged.
        /// </summary>
        private static String GetParameterValue(String[] args, ref int startIndex)
        {
            String[] knownArguments = new String[] { "-connectionstring", "-webserviceconnection", "-baseuri", "-adfdocumenturi", "-fill" };
            String result = String.Empty;
            for (int i = startIndex; i < args.Count(); i++)
            {
                if (knownArguments.Contains(args[i].ToLower()))
                {
                    //Цикл пошел по следующим параметрам, так что необходимо данный вычесть, 
                    //так как в цикле будет инкремент
                    startIndex = i - 1;
                    break;
                }
                else
                    result += result == String.Empty ? args[i] : " " + args[i];
            }
            return result;
        }
    }
}
