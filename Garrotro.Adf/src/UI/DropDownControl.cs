/*
 * A control that routes WM_NCPAINT to an empty handler, so default non-client painting never runs.
 */
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	public class DropDownControl: Control
	{
		public DropDownControl()
		{
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_NCPAINT= 0x85;
			if (m.Msg == WM_NCPAINT)
			{
				WmNcPaint(ref m);
			}
			else
			{
				base.WndProc(ref m);
			}
		}


		private void WmNcPaint(ref Message m)
		{
		}
	}
}
