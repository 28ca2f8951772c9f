/*
 * Exposes DefinitionBase's size values as Width, MinWidth and MaxWidth of a grid column.
 * ShouldSerialize and Reset pairs let the designer write only values that differ from Auto.
 */
using System.ComponentModel;

namespace Garrotro.Adf.UI {
	[DesignTimeVisible(false)]
	public class ColumnDefinition : DefinitionBase {
		public ColumnDefinition() : base() {
		}

		protected override void SetKeyCore(string newKey) {
			// When attached, the rename goes through the parent's ColumnDefinitions collection; a
			// detached column stores the key directly.
			if (ParentInternal != null) {
				ParentInternal.ColumnDefinitions.Rename(this, newKey);
			}
			else {
				KeyInternal = newKey;
			}
		}

		public GridLength Width {
			get { return Size; }
			set {
				Size = value;
			}
		}

		private bool ShouldSerializeWidth() {
			// Width is written unless Auto, but min and max only when absolute.
			return !Width.IsAuto;
		}

		private void ResetWidth() {
			Width = GridLength.Auto;
		}

		public GridLength MinWidth {
			get { return MinSize; }
			set {
				MinSize = value;
			}
		}

		private bool ShouldSerializeMinWidth() {
			return MinWidth.IsAbsolute;
		}

		private void ResetMinWidth() {
			MinWidth = GridLength.Auto;
		}

		public GridLength MaxWidth {
			get { return MaxSize; }
			set {
				MaxSize = value;
			}
		}

		private bool ShouldSerializeMaxWidth() {
			return MaxWidth.IsAbsolute;
		}

		private void ResetMaxWidth() {
			MaxWidth = GridLength.Auto;
		}
	}
}
