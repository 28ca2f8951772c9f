using System.ComponentModel;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A <see cref="DocumentReference"/> whose look-up adds the caller's filters to RowFilter, or
	/// uses them alone when <see cref="OnlyAdditionalFilters"/> is set.
	/// </summary>
	public class DocumentReferenceFiltered : DocumentReference {
		[DefaultValue(null)]
		public string AdditionalFilter { get; set; }

		[DefaultValue(null)]
		public string AdditionalFilterLite { get; set; }

		[DefaultValue(false)]
		public bool OnlyAdditionalFilters { get; set; }

		protected override string LookupFilter {
			get {
				string filter = OnlyAdditionalFilters ? null : RowFilter;
				foreach (string part in new string[] { AdditionalFilter, AdditionalFilterLite }) {
					if (string.IsNullOrEmpty(part))
						continue;
					filter = string.IsNullOrEmpty(filter) ? part : "(" + filter + ") AND (" + part + ")";
				}
				return filter ?? string.Empty;
			}
		}
	}
}
