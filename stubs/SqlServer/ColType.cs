// Stand-in for Microsoft SQL Server: a TDS TYPE_INFO (type code, length, precision, scale).
namespace SqlServerStandIn
{
	struct ColType
	{
		public byte Type;
		public int Len;
		public byte Prec, Scale;
		public bool Fixed;

		public ColType(byte type, int len = 0, byte prec = 0, byte scale = 0)
		{
			Type = type; Len = len; Prec = prec; Scale = scale; Fixed = false;
		}
	}
}
