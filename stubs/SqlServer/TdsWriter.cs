// Stand-in for Microsoft SQL Server: builds a TDS answer out of tokens and sends it in packets.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
	sealed class TdsWriter
	{
		public const int More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
		readonly MemoryStream m = new MemoryStream();

		public void U8(int v) => m.WriteByte((byte)v);
		public void U16(int v) { U8(v); U8(v >> 8); }
		public void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
		public void U64(long v) { U32(v); U32(v >> 32); }
		public void Bytes(byte[] b, int skip = 0) => m.Write(b, skip, b.Length - skip);
		public void Chars(string s) => Bytes(Encoding.Unicode.GetBytes(s));
		public void BVarChar(string s) { U8(s.Length); Chars(s); }
		public void UsVarChar(string s) { U16(s.Length); Chars(s); }
		public byte[] ToArray() => m.ToArray();

		// A token with a 2-byte length: Mark() before its body, Patch() after it.
		public int Mark() { U16(0); return (int)m.Length; }
		public void Patch(int at)
		{
			int n = (int)m.Length - at;
			byte[] b = m.GetBuffer();
			b[at - 2] = (byte)n; b[at - 1] = (byte)(n >> 8);
		}

		public void Done(int token, int status, int curCmd, long rows)
		{
			U8(token); U16(status); U16(curCmd); U64(rows);
		}

		public void ErrorToken(int number, int cls, string message, string proc = "")
		{
			U8(0xAA);
			int at = Mark();
			U32(number); U8(1); U8(cls); UsVarChar(message); BVarChar("127.0.0.1"); BVarChar(proc); U32(1);
			Patch(at);
		}

		public void EnvChange(int type, string newValue, string oldValue)
		{
			U8(0xE3);
			int at = Mark();
			U8(type); BVarChar(newValue); BVarChar(oldValue);
			Patch(at);
		}

		public void EnvChange(int type, byte[] newValue, byte[] oldValue)
		{
			U8(0xE3);
			int at = Mark();
			U8(type); U8(newValue.Length); Bytes(newValue); U8(oldValue.Length); Bytes(oldValue);
			Patch(at);
		}

		public void Send(Stream s, int type, int packetSize)
		{
			byte[] d = m.ToArray();
			int pos = 0;
			byte id = 1;
			do
			{
				int n = Math.Min(packetSize - 8, d.Length - pos);
				bool last = pos + n == d.Length;
				s.Write(new byte[] { (byte)type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 }, 0, 8);
				s.Write(d, pos, n);
				pos += n;
			} while (pos < d.Length);
			m.SetLength(0);
		}
	}
}
