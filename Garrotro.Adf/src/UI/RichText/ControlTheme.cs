namespace Garrotro.Adf.UI.RichText {
	/// <summary>
	/// Names the visual-style class ("edit") whose theme draws a control's border.
	/// </summary>
	internal class ControlTheme {
		private string className;

		public ControlTheme(string className) {
			this.className = className;
		}

		public string ClassName {
			get { return className; }
		}
	}
}
