// Stand-in for Microsoft SQL Server: its data types on the wire and their MariaDB counterparts.
// MariaDB column or parameter type        reported as (result columns, DeriveParameters)
//   TINYINT(1) / BOOLEAN                  bit
//   TINYINT UNSIGNED                      tinyint        (other TINYINT, SMALLINT: smallint)
//   INT, MEDIUMINT                        int            (BIGINT, INT UNSIGNED: bigint)
//   DECIMAL(19,4)                         money          (other DECIMAL(p,s): decimal(p,s))
//   FLOAT / DOUBLE                        real / float
//   DATE / DATETIME(3), TIMESTAMP         date / datetime (DATETIME(3) keeps the milliseconds; smalldatetime too)
//   CHAR(36)                              uniqueidentifier
//   VARCHAR(n), CHAR(n)                   nvarchar(n) (DeriveParameters: CHAR(n) nchar(n)); varchar, char values too
//   TEXT, MEDIUMTEXT                      nvarchar(max)  (ntext and text values)
//   LONGTEXT                              xml
//   VARBINARY(n), BINARY(n) / BLOBs       varbinary(n) / varbinary(max) (image values)
// Output parameters go back in the type the client declared (so sql_variant, money, xml... as such).
// sql_variant: a procedure's OUT parameter X whose procedure also has an OUT parameter XBaseType (the SQL Server base
// type name: bit, int, uniqueidentifier, nvarchar...) is a sql_variant of that base type; XBaseType stays hidden.
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	static class TdsType
	{
		public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, DecimalN = 0x6A, NumericN = 0x6C,
			Guid = 0x24, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B,
			VarBinary = 0xA5, VarChar = 0xA7, Binary = 0xAD, Char = 0xAF, NVarChar = 0xE7, NChar = 0xEF,
			Text = 0x23, NText = 0x63, Image = 0x22, Xml = 0xF1, Variant = 0x62;
		public const int Max = 0xFFFF;
		// SQL_Latin1_General_CP1_CI_AS
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);
		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		// The fixed-length types, as their nullable forms.
		static ColType Norm(byte t)
		{
			ColType c;
			switch (t)
			{
				case 0x30: c = new ColType(IntN, 1); break;
				case 0x34: c = new ColType(IntN, 2); break;
				case 0x38: c = new ColType(IntN, 4); break;
				case 0x7F: c = new ColType(IntN, 8); break;
				case 0x32: c = new ColType(BitN, 1); break;
				case 0x3B: c = new ColType(FltN, 4); break;
				case 0x3E: c = new ColType(FltN, 8); break;
				case 0x7A: c = new ColType(MoneyN, 4); break;
				case 0x3C: c = new ColType(MoneyN, 8); break;
				case 0x3A: c = new ColType(DateTimeN, 4); break;
				case 0x3D: c = new ColType(DateTimeN, 8); break;
				default: return new ColType(t);
			}
			c.Fixed = true;
			return c;
		}

		public static ColType ReadInfo(TdsReader r)
		{
			ColType t = Norm(r.U8());
			if (t.Fixed)
				return t;
			switch (t.Type)
			{
				case DateN: break;
				case TimeN: case DateTime2N: case DateTimeOffsetN: t.Scale = r.U8(); break;
				case DecimalN: case NumericN: t.Len = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
				case VarBinary: case Binary: t.Len = r.U16(); break;
				case VarChar: case Char: case NVarChar: case NChar: t.Len = r.U16(); r.Bytes(5); break;
				case Image: case Variant: t.Len = (int)r.U32(); break;
				case Text: case NText: t.Len = (int)r.U32(); r.Bytes(5); break;
				case Xml: if (r.U8() == 1) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); } break;
				case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid: t.Len = r.U8(); break;
				default: throw new NotSupportedException("TDS type 0x" + t.Type.ToString("X2") + " is not supported.");
			}
			return t;
		}

		public static object ReadValue(TdsReader r, ColType t)
		{
			byte[] d;
			switch (t.Type)
			{
				case VarBinary: case VarChar: case Binary: case Char: case NVarChar: case NChar:
					if (t.Len == Max)
						d = ReadPlp(r);
					else
					{
						int n = r.U16();
						d = n == Max ? null : r.Bytes(n);
					}
					break;
				case Xml: d = ReadPlp(r); break;
				case Text: case NText: case Image: case Variant:
					uint len = r.U32();
					d = len == uint.MaxValue || (len == 0 && t.Type == Variant) ? null : r.Bytes((int)len);
					break;
				default:
					int l = t.Fixed ? t.Len : r.U8();
					d = l == 0 ? null : r.Bytes(l);
					break;
			}
			return d == null ? DBNull.Value : Decode(t, d);
		}

		static byte[] ReadPlp(TdsReader r)
		{
			if (r.U64() == ulong.MaxValue)
				return null;
			var m = new System.IO.MemoryStream();
			for (uint n; (n = r.U32()) != 0; )
				m.Write(r.Bytes((int)n), 0, (int)n);
			return m.ToArray();
		}

		static long Le(byte[] d, int at, int n)
		{
			long v = 0;
			for (int i = n - 1; i >= 0; i--)
				v = (v << 8) | d[at + i];
			return v;
		}

		static object Decode(ColType t, byte[] d)
		{
			switch (t.Type)
			{
				case IntN:
					switch (d.Length)
					{
						case 1: return d[0];
						case 2: return BitConverter.ToInt16(d, 0);
						case 4: return BitConverter.ToInt32(d, 0);
						default: return BitConverter.ToInt64(d, 0);
					}
				case BitN: return d[0] != 0;
				case FltN: return d.Length == 4 ? (object)BitConverter.ToSingle(d, 0) : BitConverter.ToDouble(d, 0);
				case MoneyN: return (d.Length == 4 ? BitConverter.ToInt32(d, 0) : ((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
				case DateTimeN:
					return d.Length == 4
						? Base1900.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2))
						: Base1900.AddDays(BitConverter.ToInt32(d, 0)).AddTicks(BitConverter.ToUInt32(d, 4) * 100000L / 3);
				case DateN: return new DateTime(Le(d, 0, 3) * TimeSpan.TicksPerDay);
				case DateTime2N: return new DateTime(Le(d, d.Length - 3, 3) * TimeSpan.TicksPerDay + Le(d, 0, d.Length - 3) * Pow10(7 - t.Scale));
				case TimeN: return new TimeSpan(Le(d, 0, d.Length) * Pow10(7 - t.Scale));
				case DecimalN: case NumericN:
					var ints = new int[4];
					for (int i = 0; i < (d.Length - 1) / 4; i++)
						ints[i] = BitConverter.ToInt32(d, 1 + 4 * i);
					return new SqlDecimal(t.Prec, t.Scale, d[0] == 1, ints).Value;
				case Guid: return new System.Guid(d);
				case VarChar: case Char: case Text: return Ansi.GetString(d);
				case NVarChar: case NChar: case NText: return Encoding.Unicode.GetString(d);
				case Xml: return Encoding.Unicode.GetString(d).TrimStart('\uFEFF');	// SqlClient sends xml with its byte order mark
				case Variant:
					ColType v = Norm(d[0]);
					if (d[1] == 2 && (v.Type == DecimalN || v.Type == NumericN)) { v.Prec = d[2]; v.Scale = d[3]; }
					else if (d[1] == 1) v.Scale = d[2];
					return Decode(v, d.AsSpan(2 + d[1]).ToArray());
				default: return d;
			}
		}

		static long Pow10(int n) => (long)Math.Pow(10, n);

		// The type reported for a MariaDB result column, from the CLR type MySqlConnector gives it.
		public static ColType ForColumn(Type c, string dbType, int size, int prec, int scale)
		{
			if (c == typeof(bool)) return new ColType(BitN, 1);
			if (c == typeof(byte)) return new ColType(IntN, 1);
			if (c == typeof(sbyte) || c == typeof(short)) return new ColType(IntN, 2);
			if (c == typeof(ushort) || c == typeof(int)) return new ColType(IntN, 4);
			if (c == typeof(uint) || c == typeof(long)) return new ColType(IntN, 8);
			if (c == typeof(ulong)) return new ColType(DecimalN, 17, 20, 0);
			if (c == typeof(decimal))
				return prec == 19 && scale == 4 ? new ColType(MoneyN, 8) : new ColType(DecimalN, 17, (byte)Math.Clamp(prec, 1, 38), (byte)Math.Min(scale, 38));
			if (c == typeof(float)) return new ColType(FltN, 4);
			if (c == typeof(double)) return new ColType(FltN, 8);
			if (c == typeof(DateTime)) return dbType == "DATE" ? new ColType(DateN) : new ColType(DateTimeN, 8);
			if (c == typeof(System.Guid)) return new ColType(Guid, 16);
			if (c == typeof(byte[])) return new ColType(VarBinary, size > 0 && size <= 8000 ? size : Max);
			if (size >= 1073741823) return new ColType(Xml);	// LONGTEXT
			return new ColType(NVarChar, size > 0 && size <= 4000 ? size * 2 : Max);
		}

		// The SqlDbType and size DeriveParameters reports for a MariaDB parameter (information_schema.PARAMETERS).
		public static (short type, int? size) ForParameter(string dataType, string dtd, long? length, long? prec, long? scale)
		{
			bool unsigned = dtd.Contains("unsigned");
			int? size = length > 4000 ? -1 : (int?)length;
			switch (dataType)
			{
				case "tinyint": return (dtd.StartsWith("tinyint(1)") && !unsigned ? (short)2 : unsigned ? (short)20 : (short)16, null);
				case "smallint": return (unsigned ? (short)8 : (short)16, null);
				case "mediumint": return (8, null);
				case "int": return (unsigned ? (short)0 : (short)8, null);
				case "bigint": return (unsigned ? (short)5 : (short)0, null);
				case "decimal": return (prec == 19 && scale == 4 ? (short)9 : (short)5, null);
				case "float": return (13, null);
				case "double": return (6, null);
				case "date": return (31, null);
				case "datetime": case "timestamp": return (4, null);
				case "char": return length == 36 ? ((short)14, null) : ((short)10, size);
				case "varchar": return (12, size);
				case "longtext": return (25, -1);
				case "binary": case "varbinary": return (21, size);
				case "tinyblob": case "blob": case "mediumblob": case "longblob": return (21, -1);
				default: return (12, -1);
			}
		}

		// The client's declared type of an output parameter, as it goes back.
		public static ColType ForOutput(ColType t)
		{
			t.Fixed = false;
			switch (t.Type)
			{
				case Text: return new ColType(VarChar, Max);
				case NText: return new ColType(NVarChar, Max);
				case Image: return new ColType(VarBinary, Max);
				default: return t;
			}
		}

		// A MariaDB value converted to the CLR type WriteValue writes for t.
		public static object Convert(ColType t, object v)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			bool binary = t.Type == VarBinary || t.Type == Binary || t.Type == Image;
			if (v is byte[] b && !binary && t.Type != Variant)
				v = Encoding.UTF8.GetString(b);
			var inv = CultureInfo.InvariantCulture;
			switch (t.Type)
			{
				case IntN: return System.Convert.ToInt64(v is string s1 ? decimal.Parse(s1, inv) : v, inv);
				case BitN: return System.Convert.ToBoolean(v is string s2 ? decimal.Parse(s2, inv) : v, inv);
				case FltN: return System.Convert.ToDouble(v, inv);
				case MoneyN: case DecimalN: case NumericN: return System.Convert.ToDecimal(v, inv);
				case DateTimeN: case DateN: case DateTime2N: return System.Convert.ToDateTime(v, inv);
				case Guid: return v is System.Guid ? v : System.Guid.Parse(v.ToString());
				case Variant: return v;
				case Xml: return Regex.Replace(System.Convert.ToString(v, inv), @"^\s*<\?xml[^>]*\?>", "");
				default: return binary ? (v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString())) : System.Convert.ToString(v, inv);
			}
		}

		// A sql_variant value as the CLR type of its SQL Server base type (bit, int, uniqueidentifier, nvarchar...).
		public static object VariantValue(object v, object baseType)
		{
			if (v is DBNull || baseType is DBNull)
				return v;
			var inv = CultureInfo.InvariantCulture;
			string s = v is byte[] b ? Encoding.UTF8.GetString(b) : System.Convert.ToString(v, inv);
			switch (System.Convert.ToString(baseType, inv).ToLowerInvariant())
			{
				case "bit": return decimal.Parse(s, inv) != 0;
				case "tinyint": return byte.Parse(s, inv);
				case "smallint": return short.Parse(s, inv);
				case "int": return int.Parse(s, inv);
				case "bigint": return long.Parse(s, inv);
				case "money": case "decimal": case "numeric": return decimal.Parse(s, inv);
				case "float": return double.Parse(s, inv);
				case "real": return float.Parse(s, inv);
				case "date": case "datetime": return DateTime.Parse(s, inv);
				case "uniqueidentifier": return System.Guid.Parse(s);
				default: return s;
			}
		}

		public static void WriteInfo(TdsWriter w, ColType t)
		{
			w.U8(t.Type);
			switch (t.Type)
			{
				case DateN: break;
				case TimeN: case DateTime2N: w.U8(t.Scale); break;
				case DecimalN: case NumericN: w.U8(17); w.U8(t.Prec); w.U8(t.Scale); break;
				case VarBinary: case Binary: w.U16(t.Len); break;
				case VarChar: case Char: case NVarChar: case NChar: w.U16(t.Len); w.Bytes(Collation); break;
				case Variant: w.U32(8009); break;
				case Xml: w.U8(0); break;
				default: w.U8(t.Len); break;
			}
		}

		// Writes a value that Convert has made ready for t.
		public static void WriteValue(TdsWriter w, ColType t, object v)
		{
			bool isNull = v is DBNull;
			switch (t.Type)
			{
				case VarChar: case Char: case NVarChar: case NChar: case VarBinary: case Binary: case Xml:
					byte[] d = isNull ? null : v as byte[] ?? (t.Type == VarChar || t.Type == Char ? Ansi : Encoding.Unicode).GetBytes((string)v);
					if (t.Len == Max || t.Type == Xml)
					{
						if (d == null) { w.U64(-1); return; }
						w.U64(d.Length);
						if (d.Length > 0) { w.U32(d.Length); w.Bytes(d); }
						w.U32(0);
					}
					else if (d == null) w.U16(Max);
					else { w.U16(d.Length); w.Bytes(d); }
					return;
				case Variant:
					if (isNull) w.U32(0); else WriteVariant(w, v);
					return;
			}
			if (isNull) { w.U8(0); return; }
			switch (t.Type)
			{
				case IntN: w.U8(t.Len); long l = (long)v; for (int i = 0; i < t.Len; i++) w.U8((int)(l >> (8 * i))); break;
				case BitN: w.U8(1); w.U8((bool)v ? 1 : 0); break;
				case FltN:
					w.U8(t.Len);
					w.Bytes(t.Len == 4 ? BitConverter.GetBytes((float)(double)v) : BitConverter.GetBytes((double)v));
					break;
				case MoneyN:
					long m = (long)Math.Round((decimal)v * 10000m);
					w.U8(t.Len);
					if (t.Len == 8) w.U32(m >> 32);
					w.U32(m);
					break;
				case DateTimeN:
					DateTime dt = (DateTime)v;
					int days = (dt.Date - Base1900).Days;
					if (t.Len == 4) { w.U8(4); w.U16(days); w.U16((int)Math.Round(dt.TimeOfDay.TotalMinutes)); break; }
					long ticks = (dt.TimeOfDay.Ticks * 3 + 50000) / 100000;
					if (ticks >= 25920000) { days++; ticks = 0; }
					w.U8(8); w.U32(days); w.U32(ticks);
					break;
				case DateN: w.U8(3); WriteDays(w, (DateTime)v); break;
				case DateTime2N:
					DateTime d2 = (DateTime)v;
					int n = t.Scale < 3 ? 3 : t.Scale < 5 ? 4 : 5;
					long time = d2.TimeOfDay.Ticks / Pow10(7 - t.Scale);
					w.U8(n + 3);
					for (int i = 0; i < n; i++) w.U8((int)(time >> (8 * i)));
					WriteDays(w, d2);
					break;
				case DecimalN: case NumericN:
					SqlDecimal sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)v), t.Prec, t.Scale);
					w.U8(17); w.U8(sd.IsPositive ? 1 : 0);
					foreach (int i in sd.Data) w.U32((uint)i);
					break;
				case Guid: w.U8(16); w.Bytes(((System.Guid)v).ToByteArray()); break;
				default: throw new NotSupportedException("TDS type 0x" + t.Type.ToString("X2") + " cannot be sent.");
			}
		}

		static void WriteDays(TdsWriter w, DateTime d)
		{
			long days = d.Date.Ticks / TimeSpan.TicksPerDay;
			w.U16((int)days); w.U8((int)(days >> 16));
		}

		// sql_variant: base type, its properties, then the value without its length prefix.
		static void WriteVariant(TdsWriter w, object v)
		{
			ColType t = ForColumn(v.GetType(), "", 4000, 38, v is decimal dec ? dec.Scale : 0);
			if (t.Type == Xml) t = new ColType(NVarChar, 8000);
			var body = new TdsWriter();
			WriteValue(body, t, Convert(t, v));
			byte[] d = body.ToArray();
			int skip = t.Type == NVarChar || t.Type == VarBinary ? 2 : 1;
			byte code = t.Type;
			byte[] props = Array.Empty<byte>();
			switch (t.Type)
			{
				case IntN: code = t.Len == 1 ? (byte)0x30 : t.Len == 2 ? (byte)0x34 : t.Len == 4 ? (byte)0x38 : (byte)0x7F; break;
				case BitN: code = 0x32; break;
				case FltN: code = t.Len == 4 ? (byte)0x3B : (byte)0x3E; break;
				case MoneyN: code = 0x3C; break;
				case DateTimeN: code = 0x3D; break;
				case DecimalN: props = new[] { t.Prec, t.Scale }; break;
				case NVarChar: props = new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34, 0x40, 0x1F }; break;
				case VarBinary: props = new byte[] { 0x40, 0x1F }; break;
			}
			w.U32(2 + props.Length + d.Length - skip);
			w.U8(code); w.U8(props.Length); w.Bytes(props); w.Bytes(d, skip);
		}
	}
}
