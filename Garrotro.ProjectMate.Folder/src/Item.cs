using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder
{
	///<summary>
	///Represents a item.  A base class that can represent an folder, project, document or link
	///</summary>
	public abstract class Item
	{
		
		#region "Contructors"
		
		protected Item() {}
		
		#endregion

		#region "Abstract members"
		
		public abstract Key Key {get;}
		
		public abstract Folder Parent {get;}
		
		public abstract void Rename(string fileAs);
		
		/// <summary>
		/// Targets are given by folder ID, not by a Folder instance.
		/// </summary>
		public abstract void MoveTo(int folderID);
		
		public abstract void Delete();
		
		public abstract void CopyTo(int folderID, ICopyProgress dialog);
		
		#endregion
		
	}
}
