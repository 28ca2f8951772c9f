namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The extension object of document preview stylesheets (namespace
	/// urn:seltatia-ru:adf-preview).
	/// </summary>
	public class XsltExtension
	{
	}
}
