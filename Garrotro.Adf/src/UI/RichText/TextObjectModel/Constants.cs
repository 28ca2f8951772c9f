namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Values of the Text Object Model (tom.h) that the wrappers pass to and compare with COM.
	/// </summary>
	internal static class Constants {
		public const int vbTrue = -1;
		public const int tomStart = 32;
		public const int tomEnd = 0;
	}
}
