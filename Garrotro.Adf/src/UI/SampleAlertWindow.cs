using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A preview of the desktop alert, shown by the alert settings dialog.
	/// </summary>
	public class SampleAlertWindow : AlertWindow
	{
		public SampleAlertWindow()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Font = new Font(Font, FontStyle.Bold);
			label.Text = Application.ProductName;
			ClientSize = new Size(329, 74);
			BackColor = SystemColors.Window;
			Controls.Add(label);
		}
	}
}
