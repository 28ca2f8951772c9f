using System.Drawing;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// What document lists draw in their state and flag columns.
	/// </summary>
	public static class DocumentSelector
	{
		public static class GridImages
		{
			/// <summary>
			/// Cell colours by flag (Garrotro.Adf.Data.DocumentFlag): none, blue, green, orange, red, violet, yellow.
			/// </summary>
			public static readonly Color[] FlagColors = { Color.Transparent, Color.FromArgb(221, 235, 255), Color.FromArgb(223, 244, 218),
				Color.FromArgb(255, 233, 209), Color.FromArgb(255, 220, 220), Color.FromArgb(238, 224, 250), Color.FromArgb(255, 250, 205) };

			public static Bitmap[] Flags
			{
				get { return new Bitmap[] { Resources.flag_gray, Resources.flag_blue, Resources.flag_green, Resources.flag_orange, Resources.flag_red, Resources.flag_violet, Resources.flag_yellow }; }
			}

			/// <summary>
			/// Header image of the state column.
			/// </summary>
			public static Bitmap ColumnHeader
			{
				get { return Resources.note; }
			}
		}
	}
}
