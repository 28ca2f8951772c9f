// Stand-in for Microsoft SQL Server: reads the fields of a TDS request.
using System;
using System.Text;

namespace SqlServerStandIn
{
	sealed class TdsReader
	{
		readonly byte[] b;
		public int Pos;

		public TdsReader(byte[] data) { b = data; }

		public bool End => Pos >= b.Length;
		public int Remaining => b.Length - Pos;
		public byte Peek => b[Pos];
		public byte U8() => b[Pos++];
		public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
		public uint U32() { Pos += 4; return BitConverter.ToUInt32(b, Pos - 4); }
		public ulong U64() { Pos += 8; return BitConverter.ToUInt64(b, Pos - 8); }
		public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
		public string Chars(int n) { Pos += n * 2; return Encoding.Unicode.GetString(b, Pos - n * 2, n * 2); }
		public string BVarChar() => Chars(U8());
		public string UsVarChar() => Chars(U16());

		// ALL_HEADERS (transaction descriptor and the like) in front of a batch, RPC or transaction request.
		public void SkipHeaders() => Pos += (int)BitConverter.ToUInt32(b, Pos);
	}
}
