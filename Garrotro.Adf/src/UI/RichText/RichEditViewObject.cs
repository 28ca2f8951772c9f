namespace Garrotro.Adf.UI.RichText {
	/// <summary>
	/// An object embedded in a <see cref="RichTextBox"/>: the object itself and the run of text
	/// that stands for it.
	/// </summary>
	internal class RichEditViewObject {
		private object value;
		private string text;
		internal int Start;

		public RichEditViewObject(object value) {
			this.value = value;
			text = value == null ? string.Empty : value.ToString();
		}

		public object Object {
			get { return value; }
		}

		public string Text {
			get { return text; }
		}

		public int Length {
			get { return text.Length; }
		}
	}
}
