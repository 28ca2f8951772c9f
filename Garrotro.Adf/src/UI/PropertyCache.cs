using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Grid settings of one control managed by a <see cref="GridLayoutManager"/>. A key names a
	/// row or column; when it is empty the index is used, and -1 leaves that direction to the
	/// control itself.
	/// </summary>
	public class PropertyCache {
		private Control control;
		internal string ColumnKey = string.Empty;
		internal string RowKey = string.Empty;
		internal int ColumnIndex = -1;
		internal int RowIndex = -1;
		internal int ColumnSpan = 1;
		internal int RowSpan = 1;
		internal ContentAlignment Alignment = GridLayoutManager.DefaultAlignment;
		internal Stretch Stretch = Stretch.None;
		internal Thickness Margin = GridLayoutManager.DefaultMargin;
		internal Size NaturalSize;
		internal Size AppliedSize;
		internal bool Applied;
		private GridLayoutManager owner;

		internal PropertyCache(GridLayoutManager owner, Control control) {
			this.owner = owner;
			this.control = control;
		}

		public Control Control {
			get { return control; }
		}

		public int Column {
			get { return Resolve(ColumnKey, ColumnIndex, owner.ColumnDefinitions); }
		}

		public int Row {
			get { return Resolve(RowKey, RowIndex, owner.RowDefinitions); }
		}

		private static int Resolve(string key, int index, DefinitionBaseCollection definitions) {
			if (key.Length > 0)
				return definitions.KeyToIndex(key);
			return index < definitions.Count ? index : -1;
		}
	}
}
