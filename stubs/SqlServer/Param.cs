// Stand-in for Microsoft SQL Server: one parameter of an RPC request.
namespace SqlServerStandIn
{
	sealed class Param
	{
		public string Name;
		public bool Output;
		public ColType Type;
		public object Value;
	}
}
