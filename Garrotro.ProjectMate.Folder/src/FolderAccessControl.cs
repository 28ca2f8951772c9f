/*
 * Holds one trustee's rights on one folder as a bit mask; its bool properties set or clear single
 * AccessRight bits and mark the entry changed for Folder.UpdateProperties to save.
 */
namespace Garrotro.ProjectMate.Folder
{
	using Garrotro.ProjectMate.Folder.Data;
	using System;

	[TableAttribute(Name="FolderAccessControl")]
	public class FolderAccessControl
	{
		public int TrusteeID;
		public int FolderID;
		public int AccessRights;

		[ColumnAttribute(DBType = "nvarchar(256) not null")]
		public string TrusteeFileAs;

		[ColumnAttribute(DBType = "nvarchar(256) not null")]
		public string TrusteeName;

		/// <summary>
		/// Read by Folder.UpdateProperties: deleted entries are removed, and changed ones are
		/// updated.
		/// </summary>
		internal bool changed = false;
		internal bool deleted = false;

		public FolderAccessControl()
		{}

		/// <summary>
		/// Marks the entry changed so it is saved; the parameterless constructor leaves it
		/// unmarked.
		/// </summary>
		internal FolderAccessControl(int folderID, int trusteeID, string name, string fileAs, int accessRights)
		{
			TrusteeID = trusteeID;
			FolderID = folderID;
			AccessRights = accessRights;
			TrusteeName = name;
			TrusteeFileAs = fileAs;
			changed = true;
		}

		#region "Boolean Properties"

		/// <summary>
		/// Setting this does not mark changed, because deleted alone is enough for it to be
		/// removed.
		/// </summary>
		public bool Deleted { 
			get {
				return deleted;
			}

			set {
				deleted = value;
			}
		}

		/// <summary>
		/// Granting any right also grants FolderVisible, but clearing it leaves FolderVisible: from
		/// 0, true gives CreateItem|FolderVisible, and then false leaves FolderVisible.
		/// </summary>
		public bool CreateItems
		{
			
			get {
				return (AccessRights & (int)AccessRight.CreateItem) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.CreateItem | AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.CreateItem;
				}
				changed = true;
			}
		}

		public bool ReadItems
		{
			get {
				return (this.AccessRights & (int)AccessRight.ReadItem) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.ReadItem | AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.ReadItem;
				}
				changed = true;
			}
		}

		public bool CreateSubfolder
		{
			
			get {
				return (AccessRights & (int)AccessRight.FolderCreate) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.FolderCreate | AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.FolderCreate;
				}
				changed = true;
			}
		}

		public bool FolderOwner
		{
			
			get {
				return (AccessRights & (int)AccessRight.FolderOwner) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.FolderOwner | AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.FolderOwner;
				}
				changed = true;
			}
		}

		public bool FolderPublication
		{
			
			get {
				return (AccessRights & (int)AccessRight.FolderPublication) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.FolderPublication | AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.FolderPublication;
				}
				changed = true;
			}
		}

		/// <summary>
		/// Clearing FolderVisible leaves every other bit as it was.
		/// </summary>
		public bool FolderVisible
		{
			
			get {
				return (AccessRights & (int)AccessRight.FolderVisible) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.FolderVisible);
				}
				else {
					AccessRights &= ~(int)AccessRight.FolderVisible;
				}
				changed = true;
			}
		}

		/// <summary>
		/// Setting true clears both edit bits. Setting false runs EditAll = true, then EditOwn =
		/// true, which clears EditAll, so only EditOwn remains.
		/// </summary>
		public bool EditNone
		{
			get {
				return (AccessRights & (int)(AccessRight.EditOwn | AccessRight.EditAll)) == 0;
			}
			
			set {
				this.EditAll = !value;
				this.EditOwn = !value;
			}
		}

		/// <summary>
		/// EditOwn and EditAll exclude each other: granting one clears the other.
		/// </summary>
		public bool EditOwn
		{
			
			get {
				return (AccessRights & (int)AccessRight.EditOwn) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.EditOwn | AccessRight.FolderVisible);
					AccessRights &= ~(int)AccessRight.EditAll;
				}
				else {
					AccessRights &= ~(int)AccessRight.EditOwn;
				}
				changed = true;
			}
		}

		public bool EditAll
		{
			get {
				return (AccessRights & (int)AccessRight.EditAll) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.EditAll | AccessRight.FolderVisible);
					AccessRights &= ~(int)AccessRight.EditOwn;
				}
				else {
					AccessRights &= ~(int)AccessRight.EditAll;
				}
				changed = true;
			}
		}

		/// <summary>
		/// Only true acts, clearing both delete bits; false leaves the mask unchanged.
		/// </summary>
		public bool DeleteNone
		{
			get {
				return (AccessRights & (int)(AccessRight.DeleteAll | AccessRight.DeleteOwn)) == 0;
			}
			
			set {
				if (value) {
					DeleteAll = !value;
					DeleteOwn = !value;
				}
			}
		}

		/// <summary>
		/// DeleteOwn and DeleteAll exclude each other: granting one clears the other.
		/// </summary>
		public bool DeleteOwn
		{
			
			get {
				return (AccessRights & (int)AccessRight.DeleteOwn) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.DeleteOwn | AccessRight.FolderVisible);
					AccessRights &= ~(int)AccessRight.DeleteAll;
				}
				else {
					AccessRights &= ~(int)AccessRight.DeleteOwn;
				}
				changed = true;
			}
		}

		public bool DeleteAll
		{
			
			get {
				return (AccessRights & (int)AccessRight.DeleteAll) != 0;
			}
			
			set {
				if (value) {
					AccessRights |= (int)(AccessRight.DeleteAll | AccessRight.FolderVisible);
					AccessRights &= ~(int)AccessRight.DeleteOwn;
				}
				else {
					AccessRights &= ~(int)AccessRight.DeleteAll;
				}
				changed = true;
			}
		}

		
		#endregion
	}
}
