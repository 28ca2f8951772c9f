using System.Windows.Forms;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI.ToolBar
{
	/// <summary>A toolbar button with a drop-down menu.</summary>
	public class ToolBarSplitButton : ToolBarButton
	{
		private System.Windows.Forms.ContextMenu dropDownMenu;
		private SplitButtonStyle splitButtonStyle;

		public ToolBarSplitButton(Command command)
			: base(command)
		{
		}

		public System.Windows.Forms.ContextMenu DropDownMenu
		{
			get { return dropDownMenu; }
			set { dropDownMenu = value; }
		}

		public SplitButtonStyle SplitButtonStyle
		{
			get { return splitButtonStyle; }
			set { splitButtonStyle = value; OnChanged(); }
		}

		internal override System.Windows.Forms.ContextMenu Menu
		{
			get { return dropDownMenu; }
		}
	}
}
