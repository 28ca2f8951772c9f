/*
 * Turns one Exchange Web Services message into an issue record in the database and stores the
 * message's attachments against that issue. Create builds an IssueEWS from the message and, when
 * the mail parser is enabled, runs the parser command first. If the parser is disabled or returns
 * no number, Create builds a second instance that maps recipients to a project code and runs the
 * import command instead. Both commands return the issue's class, id and number through output
 * parameters, which are kept in private fields and then used to key the attachment blobs. The
 * constructor only reads the message; all database work happens in Save or CreateIssueFromEmail.
 */
using System;
using System.Linq;
using Garrotro.ProjectMate.Exchange;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using ExchangeApp.EWS;
using ExchangeWebService = Garrotro.ProjectMate.Exchange.ExchangeWebService;

namespace ExchangeApp.EWS
{
    /// <summary>
    /// Класс для работы с обращениями через Exchange Web Services
    /// </summary>
    public class IssueEWS
    {
        /// <summary>
        /// Walks the addresses in array order and returns the first mapping that is neither null
        /// nor empty. When several recipients map to projects, the earliest one wins. It returns
        /// null when the array is empty or no address maps.
        /// </summary>
        protected string TryFindProject(ExchangeWebService.EmailAddressType[] addresses)
        {
            if (addresses.Length > 0)
            {
                foreach (ExchangeWebService.EmailAddressType address in addresses)
                {

                    string pc = settings.MailboxMapping[address.EmailAddress];
                    LogEWS.LogMessage("TryFindProject: pc = " + pc);
                    if (!string.IsNullOrEmpty(pc)) return pc;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the sender, priority, subject, body text and reminder date from the message. With
        /// mapProject set, it also resolves the project code, and instances built with mapProject
        /// false have no project code.
        /// </summary>
        private IssueEWS(ExchangeWebService.MessageType message, MonitorSettings settings, bool mapProject)
        {
            DataBase = new Db(settings);
            // settings must be assigned before TryFindProject runs below, because that method
            // reads this field.
            this.settings = settings;
            // set from
            if (message.From != null && message.From.Item != null)
                from = message.From.Item.EmailAddress;

            // set project code
            if (mapProject)
            {
                string pc = null;
                if (message.ToRecipients != null)
                    pc = TryFindProject(message.ToRecipients);

                // Cc recipients are consulted only when To gave nothing, so a project found in To
                // takes precedence over one in Cc.
                if (string.IsNullOrEmpty(pc) && message.CcRecipients != null)
                    pc = TryFindProject(message.CcRecipients);

                // MailBoxMonitorEWS catches ApplicationException and moves the message to its Bad
                // Mail folder, so an unmappable message ends up there.
                if (string.IsNullOrEmpty(pc))
                    throw new ApplicationException("Невозможно определить код проекта");

                projectCode = pc;

                
            }

            // setup priority
            switch (message.Importance)
            {
                // Maps importance onto the numeric PriorityID sent to the database: High gives
                // 1000, Normal 500, Low 0, and any other value 500.
                case ExchangeWebService.ImportanceChoicesType.High:
                    priority = 1000;
                    break;
                case ExchangeWebService.ImportanceChoicesType.Normal:
                    priority = 500;
                    break;
                case ExchangeWebService.ImportanceChoicesType.Low:
                    priority = 0;
                    break;
                default:
                    priority = 500;
                    break;
            }

            // setup subject
            if (message.Subject == null || message.Subject.Length == 0)
                subject = "(без темы)";
            else
                subject = message.Subject;

            // HTML bodies are reduced to plain text by ExchangeWS.HtmlToText; other body types are
            // stored exactly as received.
            comments = (message.Body.BodyType1 == ExchangeWebService.BodyTypeType.HTML)
                ? ExchangeWS.HtmlToText(message.Body.Value)
                : message.Body.Value;

            // setup due date
            dueDate = message.ReminderDueBy;
        }

        #region properties

        private string from;
        private string projectCode;
        private int priority;
        private DateTime dueDate;
        private string subject;
        private string comments;
        private string number;
        private int id;
        private short @class;
        private MonitorSettings settings;
        private Garrotro.ProjectMate.Exchange.Db DataBase;

        public string Number { get { return number; } }

        public string From
        {
            get { return from; }
        }

        public int Priority
        {
            get { return priority; }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
        }

        public string ProjectCode
        {
            get { return projectCode; }
        }

        public string Subject
        {
            get { return subject; }
        }

        public string Comments
        {
            get { return comments; }
        }

        #endregion

        #region static IssueEWS Create(ExchangeWebService.MessageType message)

        /// <summary>
        /// When settings.MailParser is on and the parser returns a number, that instance is kept.
        /// Otherwise a fresh instance with project mapping is saved through the import command, so
        /// a message whose recipients map to no project throws before anything is saved. Unless
        /// SkipAttachment is set, attachments are then written to blobs keyed by the resulting
        /// issue's class and id.
        /// </summary>
        public static IssueEWS Create(ExchangeWebService.MessageType message, MonitorSettings settings)
        {
            IssueEWS issue = new IssueEWS(message, settings, false);
           
            if (settings.MailParser)
            { 
                issue.CreateIssueFromEmail();
            }
            // Number is string.Empty only when the parser returned DBNull for @Number, which is
            // the signal that the parser created no issue.
            if (!settings.MailParser || issue.Number == string.Empty)
            {
                issue = new IssueEWS(message, settings, true);
                issue.Save();
            }

            if (message.Attachments != null && !settings.SkipAttachment)
            {
                foreach (ExchangeWebService.AttachmentType attachment in message.Attachments)
                {
                    // Attachments are told apart by runtime type name, and attachments of any
                    // other type are skipped. File attachments store their raw Content bytes under
                    // their own name. Item attachments store their MIME content, decoded from
                    // base64, under the attachment name plus ".msg".
                    if (attachment.GetType().Name == "FileAttachmentType")
                    {
                        ExchangeWebService.FileAttachmentType fileAttachment
                            = (ExchangeWebService.FileAttachmentType)attachment;

                        // Each blob gets its own new Db instance rather than the issue's DataBase
                        // field.
                        Blob blob = SqlBlob.Create(issue.@class,
                            issue.id, fileAttachment.Name, new Db(settings));

                        blob.Write(fileAttachment.Content, 0,
                            fileAttachment.Content.Length);
                    }
                    else if (attachment.GetType().Name == "ItemAttachmentType")
                    {
                        ExchangeWebService.ItemAttachmentType ia = (ExchangeWebService.ItemAttachmentType)attachment;
                        ExchangeWebService.ItemType itemContent = ia.Item;
                        Blob itemBlob = SqlBlob.Create(issue.@class, issue.id, ia.Name + ".msg", new Db(settings));
                        byte[] data = System.Convert.FromBase64String(itemContent.MimeContent.Value);
                        itemBlob.Write(data, 0, data.Length);
                        
                    }
                }
            }
            return issue;
        }

        #endregion

        /// <summary>
        /// Maps null or empty text to DBNull.Value, so the column receives SQL NULL rather than an
        /// empty string; any other text passes through unchanged.
        /// </summary>
        private static object ToObject(string text)
        {
            if (text == null || text.Length == 0) return DBNull.Value;
            else return text;
        }

        private void Save()
        {
            using (SqlCommand command = DataBase.IssueImport)
            {
                command.Parameters["@ProjectCode"].Value = ProjectCode;
                command.Parameters["@PriorityID"].Value = Priority;
                // DateTime.MinValue, the value of a DateTime that was never set, is sent as NULL
                // rather than as a date.
                command.Parameters["@DueDate"].Value = DueDate == DateTime.MinValue ? DBNull.Value : (object)DueDate;
                command.Parameters["@Subject"].Value = Subject;
                command.Parameters["@Comments"].Value = ToObject(Comments);
                command.Parameters["@From"].Value = From;
                command.Parameters["@Number"].Value = DBNull.Value;
                command.Parameters["@ID"].Value = DBNull.Value;
                command.Parameters["@Class"].Value = DBNull.Value;

                // The command's own connection is opened here and disposed when the block ends.
                using (SqlConnection connection = command.Connection)
                {
                    connection.Open();
                    command.ExecuteNonQuery();

                    @class = (short)(command.Parameters["@Class"].Value);
                    id = (int)(command.Parameters["@ID"].Value);
                    number = (string)(command.Parameters["@Number"].Value);
                }
            }
        }

        private void CreateIssueFromEmail()
        {
            using (SqlCommand command = DataBase.MailParser)
            {
                command.Parameters["@PriorityID"].Value = Priority;
                command.Parameters["@DueDate"].Value = DueDate == DateTime.MinValue ? DBNull.Value : (object)DueDate;
                command.Parameters["@Subject"].Value = Subject;
                command.Parameters["@Comments"].Value = ToObject(Comments);
                command.Parameters["@EmailFrom"].Value = From;
                command.Parameters["@Number"].Value = DBNull.Value;
                command.Parameters["@ID"].Value = DBNull.Value;
                command.Parameters["@Class"].Value = DBNull.Value;

                using (SqlConnection connection = command.Connection)
                {
                    connection.Open();
                    command.ExecuteNonQuery();

                    @class = (command.Parameters["@Class"].Value == DBNull.Value) ? (short)0 : (short)(command.Parameters["@Class"].Value);
                    id = command.Parameters["@ID"].Value == DBNull.Value ? 0 : (int)(command.Parameters["@ID"].Value);
                    number = (command.Parameters["@Number"].Value == DBNull.Value) ? string.Empty : (string)(command.Parameters["@Number"].Value);
                }
            }
        }
    }
}
