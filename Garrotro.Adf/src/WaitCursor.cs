using System;
using System.Windows.Forms;

namespace Garrotro.Adf
{
	/// <summary>
	/// Shows the wait cursor until disposed; the previous cursor comes back afterwards.
	/// </summary>
	public class WaitCursor : IDisposable
	{
		private readonly Cursor previous;

		public WaitCursor()
		{
			previous = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = previous;
		}
	}
}
