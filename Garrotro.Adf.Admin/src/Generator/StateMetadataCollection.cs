namespace Garrotro.Adf.Admin.Generator {
	using System.Collections;
	using System.Data;

	/// <summary>
	/// The states of a document class, in the order adfStateBrowse returns them.
	/// </summary>
	public class StateMetadataCollection : ReadOnlyCollectionBase {
		public StateMetadataCollection(DataTable table) {
			foreach (DataRow row in table.Rows) {
				InnerList.Add(new StateMetadata(row));
			}
		}
	}
}
