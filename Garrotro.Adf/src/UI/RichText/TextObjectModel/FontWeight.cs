namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Font weight as the Text Object Model reports it (100 to 900).
	/// </summary>
	public enum FontWeight {
		Thin = 100,
		ExtraLight = 200,
		Light = 300,
		Normal = 400,
		Medium = 500,
		SemiBold = 600,
		Bold = 700,
		ExtraBold = 800,
		Heavy = 900
	}
}
