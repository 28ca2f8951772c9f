/*
 * Holds one folder's access entries and answers whether the session user holds given rights.
 * Entries are fetched when the collection is built. Rights checks walk those fetched entries,
 * while Add, Count, the indexer and enumeration use a list copy built on first use. Edits to
 * entries in that list are what Folder.UpdateProperties writes back.
 */
namespace Garrotro.ProjectMate.Folder
{
	using Garrotro.ProjectMate.Folder.Data;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class FolderAccessCollection : IEnumerable<FolderAccessControl>
	{
		private Folder _owner;
		private IEnumerable<FolderAccessControl> items;
		private IList<FolderAccessControl> list;
		
		internal FolderAccessCollection(Folder owner)
		{
			_owner = owner;
			Initialize();
		}

		private void Initialize() {
			items = Session.Context.Folder.GetAccessControl(_owner.ID);					
		}

		/// <summary>
		/// An entry matches by user ID or role name, and any shared bit passes: asking
		/// FolderOwner|FolderVisible against an entry holding only FolderVisible returns true.
		/// </summary>
		private bool HasFolderAccessRightInternal(AccessRight right)
		{
			foreach(FolderAccessControl fac in items) {
				if ((Adf.App.Session.User.ID == fac.TrusteeID) 
				 || (Adf.App.Session.User.Roles.Contains(fac.TrusteeName))
				 ){
					if ((fac.AccessRights & (int)right) != 0) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Owner ID 0 always passes. For a company folder, a user with ManageDocumentCard is tested
		/// for owner-or-visible instead of the requested right.
		/// </summary>
		public bool HasFolderAccessRight(AccessRight right)
		{
			if (_owner.ID == 0 ) return true;
			if (_owner.CompanyID != DBNull.Value && Adf.App.Session.User.HasAccess("ManageDocumentCard")) {
				return HasFolderAccessRightInternal(AccessRight.FolderOwner | AccessRight.FolderVisible);
			}
			return HasFolderAccessRightInternal(right);
		}

		/// <summary>
		/// The new entry comes out marked changed, so UpdateProperties will save it; it joins the
		/// list, not the fetched entries used for rights checks.
		/// </summary>
		public FolderAccessControl Add(int id, string name, string fileAs, int accessRights)
		{
			if (string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}

			FolderAccessControl item = new FolderAccessControl(_owner.ID, id, name, fileAs, accessRights);
			List.Add(item);
			return item;
		}

		/// <summary>
		/// Copies the fetched entries once; after that, additions live only in this list.
		/// </summary>
		private IList<FolderAccessControl> List {
			get {
				if (list != null) return list;
				
				list = new List<FolderAccessControl>();
				foreach (FolderAccessControl o in items) {
					list.Add(o);
				}
				return list;
			}
		}

		// Check there is given object in the collection or not
		public bool Contains(FolderAccessControl folder) {
			return this.List.Contains(folder);
		}

		// It returns the index of the given object, if contains. Otherwise returns -1.
		public int IndexOf(FolderAccessControl folder) {
			return this.List.IndexOf(folder);
		}

		// This method returns the number of objects in the collection.
		public int Count {
			get { return this.List.Count;}
		}

		// Return requested item
		public FolderAccessControl this[int index] {
			get { return this.List[index];}
		}
		#region IEnumerable<FolderAccessControl> Members

		public IEnumerator<FolderAccessControl> GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		#endregion
	}
}
