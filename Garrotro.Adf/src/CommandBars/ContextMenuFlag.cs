using System;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Tracking flags of <see cref="ContextMenu.Show(System.Windows.Forms.Control, System.Drawing.Point, ContextMenuFlag)"/>;
	/// the values are the Win32 TPM_* bits.
	/// </summary>
	[Flags]
	public enum ContextMenuFlag
	{
		LeftButton = 0x0000,
		TPM_RIGHTALIGN = 0x0008
	}
}
