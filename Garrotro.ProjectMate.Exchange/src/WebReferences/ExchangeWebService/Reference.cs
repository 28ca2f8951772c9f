// The web reference to the Exchange 2007 Web Services (Exchange.asmx): the SOAP client and the schema types of
// the operations ExchangeWS calls, written by hand as wsdl.exe would generate them (the WSDL is not in the tree).
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Garrotro.ProjectMate.Exchange.ExchangeWebService
{
    static class Ns
    {
        public const string M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        public const string T = "http://schemas.microsoft.com/exchange/services/2006/types";
        public const string Action = M + "/";
    }

    [WebServiceBinding(Name = "ExchangeServiceBinding", Namespace = Ns.M)]
    public class ExchangeServiceBinding : SoapHttpClientProtocol
    {
        [SoapDocumentMethod(Ns.Action + "FindItem", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("FindItemResponse", Namespace = Ns.M)]
        public FindItemResponseType FindItem([XmlElement(Namespace = Ns.M)] FindItemType FindItem)
        {
            return (FindItemResponseType)Invoke("FindItem", new object[] { FindItem })[0];
        }

        [SoapDocumentMethod(Ns.Action + "GetItem", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetItemResponse", Namespace = Ns.M)]
        public GetItemResponseType GetItem([XmlElement(Namespace = Ns.M)] GetItemType GetItem)
        {
            return (GetItemResponseType)Invoke("GetItem", new object[] { GetItem })[0];
        }

        [SoapDocumentMethod(Ns.Action + "GetAttachment", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetAttachmentResponse", Namespace = Ns.M)]
        public GetAttachmentResponseType GetAttachment([XmlElement(Namespace = Ns.M)] GetAttachmentType GetAttachment)
        {
            return (GetAttachmentResponseType)Invoke("GetAttachment", new object[] { GetAttachment })[0];
        }

        [SoapDocumentMethod(Ns.Action + "UpdateItem", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("UpdateItemResponse", Namespace = Ns.M)]
        public UpdateItemResponseType UpdateItem([XmlElement(Namespace = Ns.M)] UpdateItemType UpdateItem)
        {
            return (UpdateItemResponseType)Invoke("UpdateItem", new object[] { UpdateItem })[0];
        }

        [SoapDocumentMethod(Ns.Action + "CreateItem", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CreateItemResponse", Namespace = Ns.M)]
        public CreateItemResponseType CreateItem([XmlElement(Namespace = Ns.M)] CreateItemType CreateItem)
        {
            return (CreateItemResponseType)Invoke("CreateItem", new object[] { CreateItem })[0];
        }

        [SoapDocumentMethod(Ns.Action + "MoveItem", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("MoveItemResponse", Namespace = Ns.M)]
        public MoveItemResponseType MoveItem([XmlElement(Namespace = Ns.M)] MoveItemType MoveItem)
        {
            return (MoveItemResponseType)Invoke("MoveItem", new object[] { MoveItem })[0];
        }

        [SoapDocumentMethod(Ns.Action + "FindFolder", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("FindFolderResponse", Namespace = Ns.M)]
        public FindFolderResponseType FindFolder([XmlElement(Namespace = Ns.M)] FindFolderType FindFolder)
        {
            return (FindFolderResponseType)Invoke("FindFolder", new object[] { FindFolder })[0];
        }

        [SoapDocumentMethod(Ns.Action + "CreateFolder", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CreateFolderResponse", Namespace = Ns.M)]
        public CreateFolderResponseType CreateFolder([XmlElement(Namespace = Ns.M)] CreateFolderType CreateFolder)
        {
            return (CreateFolderResponseType)Invoke("CreateFolder", new object[] { CreateFolder })[0];
        }
    }

    // Types (http://schemas.microsoft.com/exchange/services/2006/types), members in schema order.

    [XmlType(Namespace = Ns.T)]
    [XmlInclude(typeof(FolderIdType)), XmlInclude(typeof(DistinguishedFolderIdType))]
    public abstract class BaseFolderIdType
    {
    }

    [XmlType(Namespace = Ns.T)]
    public class FolderIdType : BaseFolderIdType
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string ChangeKey;
    }

    [XmlType(Namespace = Ns.T)]
    public class DistinguishedFolderIdType : BaseFolderIdType
    {
        public EmailAddressType Mailbox;
        [XmlAttribute] public DistinguishedFolderIdNameType Id;
    }

    [XmlType(Namespace = Ns.T)]
    public enum DistinguishedFolderIdNameType
    {
        inbox,
        sentitems,
    }

    [XmlType(Namespace = Ns.T)]
    public class TargetFolderIdType
    {
        [XmlElement("FolderId", typeof(FolderIdType)), XmlElement("DistinguishedFolderId", typeof(DistinguishedFolderIdType))]
        public BaseFolderIdType Item;
    }

    [XmlType(Namespace = Ns.T)]
    public class ItemIdType
    {
        [XmlAttribute] public string Id;
        [XmlAttribute] public string ChangeKey;
    }

    [XmlType(Namespace = Ns.T)]
    public class AttachmentIdType
    {
        [XmlAttribute] public string Id;
    }

    [XmlType(Namespace = Ns.T)]
    public class EmailAddressType
    {
        public string Name;
        public string EmailAddress;
    }

    [XmlType(Namespace = Ns.T)]
    public class SingleRecipientType
    {
        [XmlElement("Mailbox")]
        public EmailAddressType Item;
    }

    [XmlType(Namespace = Ns.T)]
    public enum BodyTypeType
    {
        HTML,
        Text,
    }

    [XmlType(Namespace = Ns.T)]
    public class BodyType
    {
        [XmlAttribute("BodyType")] public BodyTypeType BodyType1;
        [XmlText] public string Value;
    }

    [XmlType(Namespace = Ns.T)]
    public class MimeContentType
    {
        [XmlAttribute] public string CharacterSet;
        [XmlText] public string Value;
    }

    [XmlType(Namespace = Ns.T)]
    public enum ImportanceChoicesType
    {
        Low,
        Normal,
        High,
    }

    [XmlType(Namespace = Ns.T)]
    [XmlInclude(typeof(MessageType))]
    public class ItemType
    {
        public MimeContentType MimeContent;
        public ItemIdType ItemId;
        public string Subject;
        public BodyType Body;
        [XmlArrayItem("FileAttachment", typeof(FileAttachmentType), IsNullable = false)]
        [XmlArrayItem("ItemAttachment", typeof(ItemAttachmentType), IsNullable = false)]
        public AttachmentType[] Attachments;
        public ImportanceChoicesType Importance;
        [XmlIgnore] public bool ImportanceSpecified;
        public DateTime ReminderDueBy;
        [XmlIgnore] public bool ReminderDueBySpecified;
    }

    [XmlType(Namespace = Ns.T)]
    public class MessageType : ItemType
    {
        [XmlArrayItem("Mailbox", IsNullable = false)] public EmailAddressType[] ToRecipients;
        [XmlArrayItem("Mailbox", IsNullable = false)] public EmailAddressType[] CcRecipients;
        public SingleRecipientType From;
        public bool IsRead;
        [XmlIgnore] public bool IsReadSpecified;
    }

    [XmlType(Namespace = Ns.T)]
    [XmlInclude(typeof(FileAttachmentType)), XmlInclude(typeof(ItemAttachmentType))]
    public abstract class AttachmentType
    {
        public AttachmentIdType AttachmentId;
        public string Name;
        public string ContentType;
    }

    [XmlType(Namespace = Ns.T)]
    public class FileAttachmentType : AttachmentType
    {
        public byte[] Content;
    }

    [XmlType(Namespace = Ns.T)]
    public class ItemAttachmentType : AttachmentType
    {
        [XmlElement("Item", typeof(ItemType)), XmlElement("Message", typeof(MessageType))]
        public ItemType Item;
    }

    [XmlType(Namespace = Ns.T)]
    public class FolderType
    {
        public FolderIdType FolderId;
        public string DisplayName;
    }

    /// <summary>ItemShape, FolderShape and AttachmentShape: BaseShape is IdOnly, Default or AllProperties.</summary>
    [XmlType(Namespace = Ns.T)]
    public class ResponseShapeType
    {
        public string BaseShape;
        public bool IncludeMimeContent;
        [XmlIgnore] public bool IncludeMimeContentSpecified;
    }

    [XmlType(Namespace = Ns.T)]
    public class PathToUnindexedFieldType
    {
        [XmlAttribute] public string FieldURI;
    }

    [XmlType(Namespace = Ns.T)]
    public class SetItemFieldType
    {
        public PathToUnindexedFieldType FieldURI;
        public MessageType Message;
    }

    [XmlType(Namespace = Ns.T)]
    public class ItemChangeType
    {
        public ItemIdType ItemId;
        [XmlArrayItem("SetItemField", IsNullable = false)] public SetItemFieldType[] Updates;
    }

    [XmlType(Namespace = Ns.T)]
    public enum MessageDispositionType
    {
        SaveOnly,
        SendOnly,
        SendAndSaveCopy,
    }

    /// <summary>The RootFolder of a FindItem or FindFolder answer.</summary>
    [XmlType(Namespace = Ns.T)]
    public class RootFolderType
    {
        [XmlArrayItem("Item", typeof(ItemType), IsNullable = false)]
        [XmlArrayItem("Message", typeof(MessageType), IsNullable = false)]
        public ItemType[] Items;
        [XmlArrayItem("Folder", IsNullable = false)] public FolderType[] Folders;
    }

    // Requests and answers (http://schemas.microsoft.com/exchange/services/2006/messages).

    [XmlType(Namespace = Ns.M)]
    public class FindItemType
    {
        public ResponseShapeType ItemShape;
        [XmlArrayItem("FolderId", typeof(FolderIdType), Namespace = Ns.T, IsNullable = false)]
        [XmlArrayItem("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace = Ns.T, IsNullable = false)]
        public BaseFolderIdType[] ParentFolderIds;
        [XmlAttribute] public string Traversal;
    }

    [XmlType(Namespace = Ns.M)]
    public class GetItemType
    {
        public ResponseShapeType ItemShape;
        [XmlArrayItem("ItemId", Namespace = Ns.T, IsNullable = false)] public ItemIdType[] ItemIds;
    }

    [XmlType(Namespace = Ns.M)]
    public class GetAttachmentType
    {
        public ResponseShapeType AttachmentShape;
        [XmlArrayItem("AttachmentId", Namespace = Ns.T, IsNullable = false)] public AttachmentIdType[] AttachmentIds;
    }

    [XmlType(Namespace = Ns.M)]
    public class UpdateItemType
    {
        [XmlArrayItem("ItemChange", Namespace = Ns.T, IsNullable = false)] public ItemChangeType[] ItemChanges;
        [XmlAttribute] public string ConflictResolution;
        [XmlAttribute] public MessageDispositionType MessageDisposition;
        [XmlIgnore] public bool MessageDispositionSpecified;
    }

    [XmlType(Namespace = Ns.M)]
    public class CreateItemType
    {
        public TargetFolderIdType SavedItemFolderId;
        [XmlArrayItem("Message", typeof(MessageType), Namespace = Ns.T, IsNullable = false)] public ItemType[] Items;
        [XmlAttribute] public MessageDispositionType MessageDisposition;
        [XmlIgnore] public bool MessageDispositionSpecified;
    }

    [XmlType(Namespace = Ns.M)]
    public class MoveItemType
    {
        public TargetFolderIdType ToFolderId;
        [XmlArrayItem("ItemId", Namespace = Ns.T, IsNullable = false)] public ItemIdType[] ItemIds;
    }

    [XmlType(Namespace = Ns.M)]
    public class FindFolderType
    {
        public ResponseShapeType FolderShape;
        [XmlArrayItem("FolderId", typeof(FolderIdType), Namespace = Ns.T, IsNullable = false)]
        [XmlArrayItem("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace = Ns.T, IsNullable = false)]
        public BaseFolderIdType[] ParentFolderIds;
        [XmlAttribute] public string Traversal;
    }

    [XmlType(Namespace = Ns.M)]
    public class CreateFolderType
    {
        public TargetFolderIdType ParentFolderId;
        [XmlArrayItem("Folder", Namespace = Ns.T, IsNullable = false)] public FolderType[] Folders;
    }

    /// <summary>One response message of any operation; each carries the members of its operation.</summary>
    [XmlType(Namespace = Ns.M)]
    public class ResponseMessageType
    {
        public string MessageText;
        public string ResponseCode;
        public RootFolderType RootFolder;
        [XmlArrayItem("Item", typeof(ItemType), Namespace = Ns.T, IsNullable = false)]
        [XmlArrayItem("Message", typeof(MessageType), Namespace = Ns.T, IsNullable = false)]
        public ItemType[] Items;
        [XmlArrayItem("Folder", Namespace = Ns.T, IsNullable = false)] public FolderType[] Folders;
        [XmlArrayItem("FileAttachment", typeof(FileAttachmentType), Namespace = Ns.T, IsNullable = false)]
        [XmlArrayItem("ItemAttachment", typeof(ItemAttachmentType), Namespace = Ns.T, IsNullable = false)]
        public AttachmentType[] Attachments;
        [XmlAttribute] public string ResponseClass;
    }

    [XmlType(Namespace = Ns.M)]
    public class FindItemResponseType
    {
        [XmlArrayItem("FindItemResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class GetItemResponseType
    {
        [XmlArrayItem("GetItemResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class GetAttachmentResponseType
    {
        [XmlArrayItem("GetAttachmentResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class UpdateItemResponseType
    {
        [XmlArrayItem("UpdateItemResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class CreateItemResponseType
    {
        [XmlArrayItem("CreateItemResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class MoveItemResponseType
    {
        [XmlArrayItem("MoveItemResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class FindFolderResponseType
    {
        [XmlArrayItem("FindFolderResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }

    [XmlType(Namespace = Ns.M)]
    public class CreateFolderResponseType
    {
        [XmlArrayItem("CreateFolderResponseMessage", IsNullable = false)] public ResponseMessageType[] ResponseMessages;
    }
}
