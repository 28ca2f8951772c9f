using System.Data.Common;

namespace Garrotro.Adf.Data
{
	public class AdfRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public AdfRowUpdatedEventArgs(RowUpdatedEventArgs e) : base(e.Row, e.Command, e.StatementType, e.TableMapping)
		{
		}
	}
}
