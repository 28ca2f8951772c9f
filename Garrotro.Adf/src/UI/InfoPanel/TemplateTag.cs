using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.InfoPanel
{
	/// <summary>
	/// A tag of an info panel text template, replaced by text when the panel is shown.
	/// </summary>
	internal abstract class TemplateTag
	{
		internal abstract string GetTagText(IDataItem dataSource, FrameWindowBase owner, bool isCommandExecute, bool? visible);

		internal abstract string GetTagText(IDataItem dataSource, FrameWindowBase owner, bool isCommandExecute);
	}
}
