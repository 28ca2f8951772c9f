// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms assembly), written from the project's callers.
namespace CrystalDecisions.Windows.Forms
{
	public enum ToolPanelViewType { None, GroupTree }
}
