namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A window that previews the report of a print adapter.
	/// </summary>
	public interface IReportPreview
	{
		void Show(FrameWindowBase mainForm, PrintAdapter pa);
	}
}
