using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The view settings a customizable control supports.
	/// </summary>
	[Flags]
	public enum CustomizeOption
	{
		None = 0,
		ShowFields = 1,
		Sorting = 2,
		Grouping = 4,
		Formatting = 8,
		Appearance = 16,
		Reset = 32
	}
}
