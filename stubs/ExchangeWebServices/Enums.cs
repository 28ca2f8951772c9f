// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013 }

	public enum WellKnownFolderName { Calendar }

	public enum BodyType { Text }

	public enum DeleteMode { MoveToDeletedItems }

	public enum SendInvitationsMode { SendToNone }

	public enum SendInvitationsOrCancellationsMode { SendToNone }

	public enum ConflictResolutionMode { AlwaysOverwrite }

	public enum ConnectingIdType { SmtpAddress }

	public enum SyncFolderItemsScope { NormalItems }

	public enum ChangeType { Create, Update, Delete }

	public enum DefaultExtendedPropertySet { PublicStrings }

	public enum MapiPropertyType { String }
}
