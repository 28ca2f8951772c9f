using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Garrotro.ProjectMate.Exchange.ExchangeWebService;

namespace ExchangeApp.EWS
{
    /// <summary>
    /// Почтовый ящик на сервере Exchange 2007 через Exchange Web Services: the inbox of the signed-in user, or of
    /// MailBox once SetMailBox names one.
    /// </summary>
    public class ExchangeWS
    {
        private ExchangeServiceBinding service = new ExchangeServiceBinding();
        private EmailAddressType mailBox;

        public ExchangeWS(string user, string password, string domain, string url)
        {
            service.Credentials = new NetworkCredential(user, password, domain);
            service.Url = url;
        }

        public EmailAddressType MailBox
        {
            get { return mailBox; }
        }

        public void SetMailBox(string address)
        {
            mailBox = new EmailAddressType();
            mailBox.EmailAddress = address;
        }

        /// <summary>
        /// The unread messages of the inbox, with their bodies and the content of their attachments.
        /// </summary>
        public List<MessageType> GetMessages()
        {
            FindItemType find = new FindItemType();
            find.Traversal = "Shallow";
            find.ItemShape = Shape("AllProperties");
            find.ParentFolderIds = new BaseFolderIdType[] { Folder(DistinguishedFolderIdNameType.inbox) };
            List<ItemIdType> unread = new List<ItemIdType>();
            foreach (ItemType item in service.FindItem(find).ResponseMessages[0].RootFolder.Items ?? new ItemType[0])
                if (item is MessageType && !((MessageType)item).IsRead)
                    unread.Add(item.ItemId);

            List<MessageType> messages = new List<MessageType>();
            if (unread.Count == 0)
                return messages;
            GetItemType get = new GetItemType();
            get.ItemShape = Shape("AllProperties");
            get.ItemIds = unread.ToArray();
            foreach (ResponseMessageType response in service.GetItem(get).ResponseMessages)
            {
                MessageType message = (MessageType)response.Items[0];
                if (message.Attachments != null)
                    message.Attachments = GetAttachments(message.Attachments);
                messages.Add(message);
            }
            return messages;
        }

        private AttachmentType[] GetAttachments(AttachmentType[] attachments)
        {
            GetAttachmentType get = new GetAttachmentType();
            get.AttachmentShape = new ResponseShapeType();
            get.AttachmentShape.IncludeMimeContent = get.AttachmentShape.IncludeMimeContentSpecified = true;
            get.AttachmentIds = Array.ConvertAll(attachments, a => a.AttachmentId);
            return Array.ConvertAll(service.GetAttachment(get).ResponseMessages, r => r.Attachments[0]);
        }

        public void SetReadStatus(ItemIdType itemId)
        {
            SetItemFieldType field = new SetItemFieldType();
            field.FieldURI = new PathToUnindexedFieldType();
            field.FieldURI.FieldURI = "message:IsRead";
            field.Message = new MessageType();
            field.Message.IsRead = field.Message.IsReadSpecified = true;
            ItemChangeType change = new ItemChangeType();
            change.ItemId = itemId;
            change.Updates = new SetItemFieldType[] { field };

            UpdateItemType update = new UpdateItemType();
            update.ConflictResolution = "AlwaysOverwrite";
            update.MessageDisposition = MessageDispositionType.SaveOnly;
            update.MessageDispositionSpecified = true;
            update.ItemChanges = new ItemChangeType[] { change };
            service.UpdateItem(update);
        }

        /// <summary>
        /// Sends a message to one address; from, when given, is the address it is sent from.
        /// </summary>
        public void SendMessage(string from, string to, string subject, string body, BodyTypeType bodyType, MessageDispositionType disposition)
        {
            MessageType message = new MessageType();
            message.Subject = subject;
            message.Body = new BodyType();
            message.Body.BodyType1 = bodyType;
            message.Body.Value = body;
            message.ToRecipients = new EmailAddressType[] { new EmailAddressType() };
            message.ToRecipients[0].EmailAddress = to;
            if (!string.IsNullOrEmpty(from))
            {
                message.From = new SingleRecipientType();
                message.From.Item = new EmailAddressType();
                message.From.Item.EmailAddress = from;
            }

            CreateItemType create = new CreateItemType();
            create.MessageDisposition = disposition;
            create.MessageDispositionSpecified = true;
            if (disposition == MessageDispositionType.SendAndSaveCopy)
                create.SavedItemFolderId = Target(Folder(DistinguishedFolderIdNameType.sentitems));
            create.Items = new ItemType[] { message };
            service.CreateItem(create);
        }

        public void MoveItem(ItemIdType itemId, FolderIdType folderId)
        {
            MoveItemType move = new MoveItemType();
            move.ToFolderId = Target(folderId);
            move.ItemIds = new ItemIdType[] { itemId };
            service.MoveItem(move);
        }

        /// <summary>
        /// The folder of that name right under the inbox; null when there is none.
        /// </summary>
        public FolderIdType FindFolderID(string name)
        {
            FindFolderType find = new FindFolderType();
            find.Traversal = "Shallow";
            find.FolderShape = Shape("Default");
            find.ParentFolderIds = new BaseFolderIdType[] { Folder(DistinguishedFolderIdNameType.inbox) };
            foreach (FolderType folder in service.FindFolder(find).ResponseMessages[0].RootFolder.Folders ?? new FolderType[0])
                if (folder.DisplayName == name)
                    return folder.FolderId;
            return null;
        }

        public FolderIdType CreateFolder(DistinguishedFolderIdNameType parent, string name)
        {
            CreateFolderType create = new CreateFolderType();
            create.ParentFolderId = Target(Folder(parent));
            create.Folders = new FolderType[] { new FolderType() };
            create.Folders[0].DisplayName = name;
            return service.CreateFolder(create).ResponseMessages[0].Folders[0].FolderId;
        }

        /// <summary>
        /// The text of an HTML body: no scripts, styles or tags, a line break for each break, paragraph, block or row.
        /// </summary>
        public static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<(head|script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<(br|/p|/div|/tr|/h\d|/li)\b[^>]*>\s*", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return HttpUtility.HtmlDecode(text).Trim();
        }

        private DistinguishedFolderIdType Folder(DistinguishedFolderIdNameType id)
        {
            DistinguishedFolderIdType folder = new DistinguishedFolderIdType();
            folder.Id = id;
            folder.Mailbox = mailBox;
            return folder;
        }

        private static TargetFolderIdType Target(BaseFolderIdType folderId)
        {
            TargetFolderIdType target = new TargetFolderIdType();
            target.Item = folderId;
            return target;
        }

        private static ResponseShapeType Shape(string baseShape)
        {
            ResponseShapeType shape = new ResponseShapeType();
            shape.BaseShape = baseShape;
            return shape;
        }
    }
}
