/*
 * Polls one Exchange mailbox through Exchange Web Services and turns each retrieved message into
 * an issue. Run calls Initialize, which connects with the configured credentials, selects a
 * mailbox when one is configured, and finds or creates a "Bad Mail" folder. It then calls DoWork,
 * which depends on that connection and folder. DoWork imports each message through
 * IssueEWS.Create, marks it read, optionally replies with the issue number, and moves messages
 * that fail with most errors into Bad Mail.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Garrotro.ProjectMate.Exchange.Properties;
using Garrotro.ProjectMate.Exchange;
using System.Web;
using System.Data.SqlClient;
using ExchangeWebService = Garrotro.ProjectMate.Exchange.ExchangeWebService;

namespace ExchangeApp.EWS
{
    /// <summary>
    /// Класс для реализации мониторинга почтового ящика. Работает через Exchange 2007 Web Services
    /// </summary>
    public class MailBoxMonitorEWS : MonitorBase
    {
        /// <summary>
        /// Сервер Exchange 2007
        /// </summary>
        private ExchangeWS EWS;
        /// <summary>
        /// Каталог, в который сохраняются "неподходящие" письма
        /// </summary>
        private ExchangeWebService.FolderIdType BadMailFolder;

        public MailBoxMonitorEWS()
        {
        }

        public void Run()
        {
            Initialize();
            DoWork();
        }

        #region Мониторинг

        protected override void Initialize()
        {
            base.Initialize();
            // создать соединение с Exchange EWS
            EWS = new ExchangeWS(Settings.Default.UserEWS,
                Settings.Default.PasswordEWS,
                Settings.Default.DomainEWS,
                Settings.Default.UrlEWS
                );
            if (Settings.Default.MailboxEWS != null && Settings.Default.MailboxEWS != "")
            {
                EWS.SetMailBox(Settings.Default.MailboxEWS);
            }

            BadMailFolder = CreateBadMailFolder();
        }

        /// <summary>
        /// Each message is handled in its own try block, so one failure does not stop the rest of
        /// the batch. The method returns true whenever messages were retrieved, whether or not
        /// their import succeeded.
        /// </summary>
        protected override bool DoWork()
        {
            LogEWS.LogMessage("Finding all incoming messages");
            List<ExchangeWebService.MessageType> unreadMessages = EWS.GetMessages();
            if (unreadMessages.Count == 0) LogEWS.LogMessage("No incoming messages...");
            else
            {
                LogEWS.LogMessage("Found {0} messages", unreadMessages.Count);
                foreach (ExchangeWebService.MessageType message in unreadMessages)
                {
                    try
                    {
                        ValidateSender(message);

                        // импортировать обращение
                        IssueEWS issue = IssueEWS.Create(message, new MonitorSettings());

                        // пометить, как обработанное
                        EWS.SetReadStatus(message.ItemId);

                        // The success line is logged at warning level, so it still appears when
                        // LogLevel is 1.
                        LogEWS.LogWarning("Message from {0} '{1}' imported successfully",
                            message.From.Item.EmailAddress, message.Subject);

                        // ReplyText is a format pattern: {0} receives the issue number and {1} the
                        // current time.
                        string emailText = string.Format(Settings.Default.ReplyText, issue.Number, DateTime.Now);

                        if (Settings.Default.SendReplyOnIssueCreate)
                        {
                            // When no mailbox was selected, the reply is sent and a copy is saved;
                            // when a mailbox is set, it is only sent.
                            if (EWS.MailBox == null)
                                EWS.SendMessage(
                                 Settings.Default.MailboxEWS,
                                    message.From.Item.EmailAddress,
                                    "RE: " + message.Subject, emailText,
                                    ExchangeWebService.BodyTypeType.Text,
                                    ExchangeWebService.MessageDispositionType.SendAndSaveCopy
                                );
                            else
                                EWS.SendMessage(
                                 Settings.Default.MailboxEWS,
                                    message.From.Item.EmailAddress,
                                    "RE: " + message.Subject, emailText,
                                    ExchangeWebService.BodyTypeType.Text,
                                    ExchangeWebService.MessageDispositionType.SendOnly
                                );
                        }
                    }
                    catch (SqlException ex)
                    {
                        // Two specific combinations of SqlException Number and Class are only
                        // logged. Because marking read comes after the import, those messages are
                        // neither moved nor marked read. Any other SqlException is logged and its
                        // message is moved to Bad Mail.
                        if (ex.ErrorCode == -2146232060 && ex.Number == -2 && ex.Class == 11)
                        {
                            LogEWS.LogError(ex);
                        }
                        else if (ex.ErrorCode == -2146232060 && ex.Number == 2 && ex.Class == 20)
                        {
                            LogEWS.LogError(ex);
                        }
                        else
                        {
                            LogEWS.LogError(ex);
                            EWS.MoveItem(message.ItemId, BadMailFolder);
                        }
                    }
                    catch (ApplicationException ex)
                    {
                        // IssueEWS raises ApplicationException when no project code can be found.
                        // Here it is logged as a warning and the message is moved to Bad Mail.
                        LogEWS.LogWarning("{0}", ex.ToString());
                        EWS.MoveItem(message.ItemId, BadMailFolder);
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is logged, reported to the configured Administrator
                        // with the exception text and message.ToString(), and its message is moved
                        // to Bad Mail. This includes an exception thrown while sending the reply
                        // after a successful import.
                        LogEWS.LogError(ex);
                        if (!string.IsNullOrEmpty(Settings.Default.Administrator))
                        {
                            EWS.SendMessage(
                                message.From.Item.EmailAddress,
                                Settings.Default.Administrator,
                                "Maibox Monitor Error: " + ex.Message,
                                ex.ToString() + "\r\n-------------------------------------------------------------------------\r\n" + message.ToString(),
                                ExchangeWebService.BodyTypeType.Text,
                                ExchangeWebService.MessageDispositionType.SendOnly
                            );
                        }

                        EWS.MoveItem(message.ItemId, BadMailFolder);
                    }
                }
            }

            return unreadMessages.Count > 0;
        }

        private void ValidateSender(ExchangeWebService.MessageType message)
        {
        }

        #endregion

        #region Загрузочные каталоги

        /// <summary>
        /// Looks up a folder named "Bad Mail" and creates it under the inbox only when the lookup
        /// returns null, so repeated starts reuse the same folder.
        /// </summary>
        private ExchangeWebService.FolderIdType CreateBadMailFolder()
        {
            ExchangeWebService.FolderIdType badMailFolder = EWS.FindFolderID("Bad Mail");
            if (badMailFolder == null)
            {
                badMailFolder = EWS.CreateFolder(ExchangeWebService.DistinguishedFolderIdNameType.inbox, "Bad Mail");
            }
            return badMailFolder;
        }

        #endregion
    }
}
