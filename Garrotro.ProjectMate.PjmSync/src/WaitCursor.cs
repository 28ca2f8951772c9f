/*
 * Shows the wait cursor from construction until Dispose, so a using block around a long operation
 * brackets it with the busy cursor.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Class control mouse cursor (RAII).
    /// </summary>
    public class WaitCursor: IDisposable
    {
        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Sets Default rather than the earlier cursor, so disposing a nested instance ends the
            // wait cursor early.
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
