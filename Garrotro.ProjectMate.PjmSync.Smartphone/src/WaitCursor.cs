using System;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Provides an easy way to show a wait cursor.
    /// </summary>
    public class WaitCursor : IDisposable
    {

        /// <summary>
        /// Changes a cursor to wait cursor.
        /// </summary>
        public WaitCursor()
        {
            // Meant to be used in a using block, so the wait cursor is restored even when the
            // wrapped work throws.
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Restores a default cursor.
        /// </summary>
        public void Dispose()
        {
            // This restores the default cursor, not the one that was showing before, so nested
            // instances reset it as soon as the inner one is disposed.
            Cursor.Current = Cursors.Default;
        }
    }
}
