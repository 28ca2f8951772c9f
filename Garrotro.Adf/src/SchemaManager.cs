using System.Drawing;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// The colour scheme and fonts of the framework's own painting (navigator, headers,
	/// toolbars, menus, alerts), derived from the system colours.
	/// </summary>
	public static class SchemaManager
	{
		public static Color GetColor(ColorIndex index)
		{
			switch (index)
			{
				case ColorIndex.Empty:
				case ColorIndex.Transparent:
					return Color.Transparent;
				case ColorIndex.ControlText:
				case ColorIndex.WonderButtonNormalForeColor:
				case ColorIndex.HeaderNormalForeColor:
				case ColorIndex.ToolBarButtonForeColor:
				case ColorIndex.AlertForeColor:
				case ColorIndex.ChartHeadersFore:
					return SystemColors.ControlText;
				case ColorIndex.SubheaderForeColor:
					return SystemColors.GrayText;
				case ColorIndex.LinkColor:
					return SystemColors.HotTrack;
				case ColorIndex.ControlDark:
				case ColorIndex.ContainerBorderColor:
				case ColorIndex.HeaderNormalBorderColor:
				case ColorIndex.ToolBarBorderColor:
				case ColorIndex.WonderButtonNormalBorderColor:
				case ColorIndex.ReadingPaneBorderColor:
				case ColorIndex.AlertBorderColor:
				case ColorIndex.ControlBorder:
				case ColorIndex.ListBorder:
				case ColorIndex.Line:
				case ColorIndex.HeaderLine:
				case ColorIndex.MenuItemSeparatorColor:
				case ColorIndex.MessagingRowSeparator:
				case ColorIndex.ButtonShadow:
					return SystemColors.ControlDark;
				case ColorIndex.WonderButtonHotBackColor:
				case ColorIndex.WonderButtonHotGradientColor:
				case ColorIndex.ToolBarButtonHotBackColor:
				case ColorIndex.ToolBarButtonHotGradientColor:
				case ColorIndex.MenuBarItemHotBackColor:
				case ColorIndex.MenuBarItemHotGradientColor:
				case ColorIndex.MenuItemHotBackColor:
					return Color.FromArgb(255, 231, 162);
				case ColorIndex.WonderButtonCheckedBackColor:
				case ColorIndex.WonderButtonCheckedGradientColor:
				case ColorIndex.WonderButtonPushedBackColor:
				case ColorIndex.WonderButtonPushedGradientColor:
				case ColorIndex.ToolBarButtonPushedBackColor:
				case ColorIndex.ToolBarButtonPushedGradientColor:
				case ColorIndex.ToolBarButtonCheckedBackColor:
				case ColorIndex.ToolBarButtonCheckedGradientColor:
				case ColorIndex.MenuItemIconCheckedBackColor:
				case ColorIndex.MenuItemIconCheckedHotBackColor:
					return Color.FromArgb(255, 189, 105);
				case ColorIndex.MenuBarItemHotBorderColor:
				case ColorIndex.MenuItemHotBorderColor:
				case ColorIndex.ToolBarButtonBorderColor:
					return SystemColors.Highlight;
				case ColorIndex.ContainerBackColor:
				case ColorIndex.DashboardBackColor:
				case ColorIndex.ReadingPaneInnerColor:
				case ColorIndex.AlertBackColor:
				case ColorIndex.InfoBack:
					return SystemColors.Window;
				case ColorIndex.HeaderNormalBackColor:
				case ColorIndex.SubheaderBackColor:
				case ColorIndex.AlertHeaderBackColor:
				case ColorIndex.CalendarHeaderBackColor:
				case ColorIndex.HeaderBack:
				case ColorIndex.ChartHeadersBack:
				case ColorIndex.GradientActiveCaption:
				case ColorIndex.MessagingGradientStart:
				case ColorIndex.ToolbarLoginBackground:
					return SystemColors.GradientActiveCaption;
				case ColorIndex.CaptionInactive:
				case ColorIndex.GradientInactiveCaption:
					return SystemColors.GradientInactiveCaption;
				case ColorIndex.ButtonHighlight:
				case ColorIndex.MessagingGradientEnd:
					return SystemColors.ControlLightLight;
				default:
					return SystemColors.Control;
			}
		}

		public static Font GetFont(FontIndex index)
		{
			switch (index)
			{
				case FontIndex.HeaderFont:
					return new Font(SystemFonts.DefaultFont.FontFamily, 12f, FontStyle.Bold);
				case FontIndex.WonderButtonFont:
					return new Font(SystemFonts.DefaultFont, FontStyle.Bold);
				case FontIndex.LinkFont:
					return new Font(SystemFonts.DefaultFont, FontStyle.Underline);
				case FontIndex.MenuFont:
					return SystemFonts.MenuFont;
				default:
					return SystemFonts.DefaultFont;
			}
		}
	}
}
