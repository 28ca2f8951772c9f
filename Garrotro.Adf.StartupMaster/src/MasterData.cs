/*
 * Database access for the startup wizard: it reads and writes named XML parameters through stored
 * procedures, runs the procedure that creates system objects, and builds commands by key. Each
 * database call opens its own connection from the session connection string captured at
 * construction. The three procedure-calling methods catch every exception, show it through
 * ShowError and return null or false. GetCommand first looks up a command definition in a
 * data-manager XML document that is loaded lazily and cached. If no definition is found, it falls
 * back to treating the key as a stored procedure name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.StartupMaster
{
  public class MasterData
  {
    #region Члены класса

    /// <summary>
    /// Captured once in the constructor, so a later change to the session's connection string is
    /// not seen by this instance.
    /// </summary>
    private string connectionString;
    /// <summary>
    /// The data-manager document, loaded on the first GetCommandInternal call and reused after
    /// that.
    /// </summary>
    private XmlDocument document;

    #endregion

    #region Конструкторы класса

    /// <summary>
    /// Конструктор класса
    /// </summary>
    public MasterData()
    {
      connectionString = Core.StartupMasterApp.Instance.Session.ConnectionString;
    }

    #endregion                                

    #region Общие методы
    /// <summary>
    /// Получить значение параметра из таблицы xmlParameter
    /// </summary>
    /// <param name="parameterName">Наименование параметра</param>
    /// <returns>Значение параметра</returns>
    public object GetXmlParameterValue(string parameterName)
    {
      try
      {
        using (AdfConnection cn = new AdfConnection(connectionString))
        {
          cn.Open();
          using (AdfCommand cmd = new AdfCommand("xmlParameterGet", cn))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Name", SqlDbType.VarChar, 256);

            // Output parameter for the XML value; its raw value is returned without conversion.
            SqlParameter paramRetVal = new SqlParameter("@Value", SqlDbType.Xml);
            paramRetVal.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(paramRetVal);

            cmd.Parameters["@Name"].Value = parameterName;
            // Starts as DBNull, so the caller gets DBNull rather than null if the procedure leaves
            // it unset; null is returned only after an exception.
            cmd.Parameters["@Value"].Value = DBNull.Value;

            cmd.ExecuteNonQuery();

            return cmd.Parameters["@Value"].Value;
          }
        }
      }
      catch (Exception ex)
      {
        Core.StartupMasterApp.Instance.ShowError(ex);
        return null;
      }
    }

    /// <summary>
    /// Установить значение параметра таблицы xmlParameter
    /// </summary>
    /// <param name="parameterName">Наименование параметра</param>
    /// <param name="value">Значение параметра</param>
    /// <returns>Возращает true если параметр был успешно установлен</returns>
    public bool SetXmlParameterValue(string parameterName, object value)
    {
      try
      {
        using (AdfConnection cn = new AdfConnection(connectionString))
        {
          cn.Open();
          using (AdfCommand cmd = new AdfCommand("xmlParameterSet", cn))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Name", SqlDbType.VarChar, 256);
            cmd.Parameters.Add("@Value", SqlDbType.Xml);
            SqlParameter paramRetVal = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            paramRetVal.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add(paramRetVal);

            cmd.Parameters["@Name"].Value = parameterName;
            cmd.Parameters["@Value"].Value = value;

            cmd.ExecuteNonQuery();

            // A nonzero return code is turned into an exception, which the catch below shows
            // before returning false.
            if ((int)cmd.Parameters["@RETURN_VALUE"].Value != 0)
              throw new ArgumentException("Specified parameter does not exist.");

            return true;
          }
        }
      }
      catch (Exception ex)
      {
        Core.StartupMasterApp.Instance.ShowError(ex);
        return false;
      }

    }

    public bool CreateSystemObjects(object value)
    {
      try
      {
        using (AdfConnection cn = new AdfConnection(connectionString))
        {
          cn.Open();
          using (AdfCommand cmd = new AdfCommand("pjm6MasterCreateSystemObjects", cn))
          {
            cmd.CommandType = CommandType.StoredProcedure;
            // Creating system objects can run long, so the timeout is raised to 180 seconds.
            cmd.CommandTimeout = 180;
            cmd.Parameters.Add("@Xml", SqlDbType.Xml);
            SqlParameter paramRetVal = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            paramRetVal.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add(paramRetVal);

            cmd.Parameters["@Xml"].Value = value;

            // @ImportMode is only sent in import mode; otherwise the procedure receives no value
            // for it.
            if (Core.StartupMasterApp.Instance.ImportMode)
            {
              cmd.Parameters.Add("@ImportMode", SqlDbType.Int);              
              cmd.Parameters["@ImportMode"].Value = 1;
            }

            // The wait cursor is reset in the finally block, on success and on failure alike.
            Cursor.Current = Cursors.WaitCursor;
            cmd.ExecuteNonQuery();

            // A nonzero return code is reported with a message box instead of an exception, so
            // ShowError is not called for it.
            if ((int)cmd.Parameters["@RETURN_VALUE"].Value != 0)
            {
              MessageBoxParameters messageBoxParameters = new MessageBoxParameters("В процессе выполнения процедуры возникла ошибка", Core.StartupMasterApp.Instance.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
              UI.MessageBox.Show(messageBoxParameters);
              return false;
            }


            return true;
          }
        }
      }
      catch (Exception ex)
      {
        Core.StartupMasterApp.Instance.ShowError(ex);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }

      // Reached only after an exception has been caught and shown.
      return false;
    }

    #endregion                             

    #region Работа с менеджером данных
    private AdfCommand GetCommandInternal(string key)
    {
      // Loaded from the uri attribute of the session document's data-manager element, resolved
      // against the session BaseUri.
      if (document == null)
        document = Resolver.GetXmlDocument(Resolver.ResolveUri(Core.StartupMasterApp.Instance.Session.BaseUri,
          Core.StartupMasterApp.Instance.Session.AdfDocument.DocumentElement.SelectSingleNode("data-manager").Attributes["uri"].Value));

      // Selects the command element whose key attribute equals the requested key.
      string nodeQuery = string.Format("data-manager/command[@key='{0}']", key);
      XmlNode commandNode = document.SelectSingleNode(nodeQuery);
      // A null result makes GetCommand fall back to a plain stored procedure call.
      if (commandNode == null) return null;

      return new AdfCommand(commandNode);
    }

    /// <summary>
    /// Создает простейшую команду без параметров
    /// </summary>
    /// <param name="procedureName"></param>
    /// <returns></returns>
    private AdfCommand CreateSimpleCommand(string procedureName)
    {
      // The command gets a new connection built from the stored connection string.
      return AdfCommand.CreateCommand(procedureName, new AdfConnection(connectionString));
    }

    /// <summary>
    /// Получить команду
    /// </summary>
    /// <param name="key">Ключ элемента command</param>
    /// <returns>Команда</returns>
    public AdfCommand GetCommand(string key)
    {
      // A configured command takes precedence; otherwise the key itself is used as the procedure
      // name, e.g. "xmlParameterGet" would yield a command for that procedure.
      AdfCommand command = GetCommandInternal(key);
      if (command != null) return command;
      return CreateSimpleCommand(key);
    }
    #endregion
  }
}
