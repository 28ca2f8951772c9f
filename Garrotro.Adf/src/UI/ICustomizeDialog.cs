using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A view customize dialog: shown, then applied to its customizable control.
	/// </summary>
	public interface ICustomizeDialog : IDisposable
	{
		DialogResult ShowDialog();

		void Apply();
	}
}
