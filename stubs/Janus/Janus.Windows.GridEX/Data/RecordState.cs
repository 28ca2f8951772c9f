// Stand-in for the vendor's Janus.Data.RecordState, written from the project's callers, who compare
// it with the int State of a data item: Created is the state of a record not saved yet.
namespace Janus.Data
{
	public static class RecordState
	{
		public const int Created = 0;
	}
}
