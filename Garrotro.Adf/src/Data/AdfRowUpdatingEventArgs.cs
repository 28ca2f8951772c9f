using System.Data.Common;

namespace Garrotro.Adf.Data
{
	public class AdfRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public AdfRowUpdatingEventArgs(RowUpdatingEventArgs e) : base(e.Row, e.Command, e.StatementType, e.TableMapping)
		{
		}
	}
}
