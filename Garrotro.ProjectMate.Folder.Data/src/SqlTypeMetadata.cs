/*
 * Describes a SQL Server parameter type: its SqlDbType, length, precision and scale, and whether
 * it allows null. An instance is built either by inferring from a CLR type with From or by parsing
 * a declaration such as "decimal(18, 2) null" with Parse. Parse uses a small character reader to
 * split the text into a type name, up to two arguments and an optional null clause, and
 * ConstructType turns those into an instance. ToString writes the same declaration form back out.
 * Fields not set by the chosen constructor stay zero, and SqlDataService copies them onto each
 * SqlParameter as they are.
 */
using System;
using System.Data;

namespace Garrotro.ProjectMate.Folder.Data {
	public class SqlTypeMetadata {
		SqlDbType _sqlDbType;
		Int32 _size;
		Byte _precision;
		Byte _scale;
		Boolean _nullable;

		private SqlTypeMetadata(SqlDbType sqlDbType, Boolean nullable) {
			_sqlDbType = sqlDbType;
			_nullable = nullable;
		}

		/// <summary>
		/// Used for types that carry a length. A zero Size means no length, which ToString relies
		/// on.
		/// </summary>
		private SqlTypeMetadata(SqlDbType sqlDbType, Int32 size, Boolean nullable) {
			_sqlDbType = sqlDbType;
			_size = size;
			_nullable = nullable;
		}

		private SqlTypeMetadata(SqlDbType sqlDbType, Byte precision, Byte scale, Boolean nullable) {
			_sqlDbType = sqlDbType;
			_precision = precision;
			_scale = scale;
			_nullable = nullable;
		}

		public SqlDbType SqlDbType { get { return _sqlDbType; } }
		public Int32 Size { get { return _size; } }
		public Byte Precision { get { return _precision; } }
		public Byte Scale { get { return _scale; } }
		public Boolean Nullable { get { return _nullable; } }

		public static Boolean IsNullable(Type type) {
			if (type == null)
				throw new ArgumentNullException("type");
			// Only Nullable<T> counts here, so reference types such as string return false.
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		public static SqlTypeMetadata From(Type type) {
			Boolean nullable;
			// Nullable<T> is unwrapped, so int? maps to Int with nullable true.
			if (IsNullable(type)) {
				type = System.Nullable.GetUnderlyingType(type);
				nullable = true;
			}
			else
				nullable = false;

			// Type.GetTypeCode reports an enum by its underlying integer type, so an enum backed
			// by int maps to Int.
			switch (Type.GetTypeCode(type)) {
				case TypeCode.Object:
					if (type == typeof(Guid))
						return new SqlTypeMetadata(SqlDbType.UniqueIdentifier, nullable);
					// Byte arrays, char arrays and strings are always marked nullable, with
					// lengths of 8000 bytes or 4000 characters.
					if (type == typeof(Byte[]))
						return new SqlTypeMetadata(SqlDbType.VarBinary, 8000, true);
					if (type == typeof(Char[]))
						return new SqlTypeMetadata(SqlDbType.NVarChar, 4000, true);
					// TimeSpan has no direct SQL type here and is sent as BigInt.
					if (type == typeof(TimeSpan))
						return new SqlTypeMetadata(SqlDbType.BigInt, nullable);
					break;
				case TypeCode.Boolean:
					return new SqlTypeMetadata(SqlDbType.Bit, nullable);
				case TypeCode.Byte:
					return new SqlTypeMetadata(SqlDbType.TinyInt, nullable);
				case TypeCode.Char:
					return new SqlTypeMetadata(SqlDbType.NChar, 1, nullable);
				case TypeCode.DateTime:
					return new SqlTypeMetadata(SqlDbType.DateTime, nullable);
				case TypeCode.Decimal:
					return new SqlTypeMetadata(SqlDbType.Decimal, nullable);
				case TypeCode.Double:
					return new SqlTypeMetadata(SqlDbType.Float, nullable);
				case TypeCode.Int16:
					return new SqlTypeMetadata(SqlDbType.SmallInt, nullable);
				case TypeCode.Int32:
					return new SqlTypeMetadata(SqlDbType.Int, nullable);
				case TypeCode.Int64:
					return new SqlTypeMetadata(SqlDbType.BigInt, nullable);
				case TypeCode.Single:
					return new SqlTypeMetadata(SqlDbType.Real, nullable);
				case TypeCode.String:
					return new SqlTypeMetadata(SqlDbType.NVarChar, 4000, true);
			}
			// Reached for object types not listed above and for type codes without a case, such as
			// SByte, UInt32 or DBNull.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Cursor over the declaration text that returns '\0' once past the end. No predicate used
		/// by Parse accepts '\0', so every read loop stops at the end of the text.
		/// </summary>
		class StringReader {
			private string _text;
			private int _position;

			public StringReader(string text, int position) {
				_text = text;
				_position = position;
			}
			
			public Char Read() {
				return _position < _text.Length ? _text[_position++] : '\0';
			}

			public Char Peek() {
				return _position < _text.Length ? _text[_position] : '\0';
			}

			public int Position {
				get { return _position; }
			}

			public string SubString(int startPosition, int endPosition) {
				return _text.Substring(startPosition, endPosition - startPosition);
			}

			public void SkipWhiteSpace() {
				while (Char.IsWhiteSpace(Peek()))
					Read();
			}

			public Boolean ReadChar(Char ch) {
				if (Peek() == ch) {
					Read();
					return true;
				}
				return false;
			}

			/// <summary>
			/// Consumes the longest run of characters matching the predicate and returns it, which
			/// may be empty.
			/// </summary>
			public String Read(Predicate<Char> predicate) {
				int startPosition = Position;
				while (predicate(Peek()))
					Read();
				return this.SubString(startPosition, Position);
			}
		}

		/// <summary>
		/// For "varchar(max)" the name is "varchar", arg1 is "max", the comma branch is skipped and
		/// the result is VarChar with size Int32.MaxValue. For " decimal ( 18 , 2 ) not null" the
		/// result is Decimal with precision 18 and scale 2, not nullable.
		/// </summary>
		public static SqlTypeMetadata Parse(String text) {
			StringReader reader = new StringReader(text, 0);
			reader.SkipWhiteSpace();
			if (!Char.IsLetter(reader.Peek()))
				throw new ArgumentException("invalid type specified", "text");
			String sname = reader.Read(ch => Char.IsLetterOrDigit(ch) || ch == '_');
			String arg1 = null, arg2 = null; // Could be string or number
			reader.SkipWhiteSpace();
			if (reader.ReadChar('(')) {
				reader.SkipWhiteSpace();
				// Letters are accepted so that "max" can be read. Whether the argument is numeric
				// is checked later by Int32.Parse or Byte.Parse.
				arg1 = reader.Read(ch => Char.IsLetterOrDigit(ch));
				if (String.Compare(arg1, "max", StringComparison.OrdinalIgnoreCase) != 0) {
					reader.SkipWhiteSpace();
					if (reader.ReadChar(',')) {
						reader.SkipWhiteSpace();
						arg2 = reader.Read(ch => Char.IsDigit(ch));
						reader.SkipWhiteSpace();
					}
				} else {
					reader.SkipWhiteSpace();
				}
				if (!reader.ReadChar(')'))
					throw new SyntaxErrorException(text);
				reader.SkipWhiteSpace();
			}
			Boolean nullable; // defaults to "not null"
			// The null clause is "null" alone or "not" followed by "null". The two words are
			// joined with one space before comparing, and any other word throws
			// SyntaxErrorException.
			String cond = reader.Read(ch => Char.IsLetter(ch));
			if (cond.Length > 0) {
				reader.SkipWhiteSpace();
				String not = reader.Read(ch => Char.IsLetter(ch));
				if (not.Length > 0)
					cond = String.Join(" ", new String[] { cond, not });
				if (String.Compare(cond, "not null", StringComparison.OrdinalIgnoreCase) == 0)
					nullable = false;
				else if (String.Compare(cond, "null", StringComparison.OrdinalIgnoreCase) == 0)
					nullable = true;
				else 
					throw new SyntaxErrorException();
			}
			else {
				nullable = false;
			}
			return ConstructType(sname, arg1, arg2, nullable);
		}

		private static SqlTypeMetadata ConstructType(String sname, String arg1, String arg2, Boolean nullable) {
			// SQL names that SqlDbType spells differently are renamed first. Enum.Parse then
			// matches ignoring case and throws for unknown names.
			if (String.Compare(sname, "sql_variant", StringComparison.OrdinalIgnoreCase) == 0)
				sname = "Variant";
			else if (String.Compare(sname, "rowversion", StringComparison.OrdinalIgnoreCase) == 0)
				sname = "Timestamp";
			else if (String.Compare(sname, "numeric", StringComparison.OrdinalIgnoreCase) == 0)
				sname = "Decimal";
			SqlDbType sqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), sname, true);
			switch (sqlDbType) {
				case SqlDbType.Binary:
				case SqlDbType.Char:
				case SqlDbType.NChar:
					// Binary, Char and NChar need a length argument; without one, Int32.Parse
					// receives null and throws.
					return new SqlTypeMetadata(sqlDbType, Int32.Parse(arg1), nullable);
				case SqlDbType.VarBinary:
				case SqlDbType.VarChar:
					if (String.Compare(arg1, "max", StringComparison.OrdinalIgnoreCase) == 0)
						return new SqlTypeMetadata(sqlDbType, Int32.MaxValue, nullable);
					return new SqlTypeMetadata(sqlDbType, Int32.Parse(arg1), nullable);
				case SqlDbType.NVarChar:
					if (String.Compare(arg1, "max", StringComparison.OrdinalIgnoreCase) == 0)
						return new SqlTypeMetadata(sqlDbType, 1073741823, nullable);
					return new SqlTypeMetadata(sqlDbType, Int32.Parse(arg1), nullable);
				case SqlDbType.Decimal:
					// A missing precision or scale becomes 0, so "decimal(10)" gives precision 10
					// and scale 0.
					Byte precision = arg1 != null ? Byte.Parse(arg1) : (Byte)0;
					Byte scale = arg2 != null ? Byte.Parse(arg2) : (Byte)0;
					return new SqlTypeMetadata(sqlDbType, precision, scale, nullable);
				case SqlDbType.Bit:
				case SqlDbType.DateTime:
				case SqlDbType.NText:
					return new SqlTypeMetadata(sqlDbType, nullable);
				default:
					return new SqlTypeMetadata(sqlDbType, nullable);
			}
		}

		/// <summary>
		/// Size is checked before precision, so output takes either the length form or the
		/// precision form. A type with precision 0 prints with no arguments. For example, NVarChar
		/// with size 50 and nullable gives "NVarChar(50) null".
		/// </summary>
		public override string ToString() {
			if (_size != 0) {
				if ((_sqlDbType == SqlDbType.VarChar || _sqlDbType == SqlDbType.VarBinary) && _size == Int32.MaxValue)
					return String.Format("{0}(max) {1}", _sqlDbType, _nullable ? "null" : "not null");
				if (_sqlDbType == SqlDbType.NVarChar && _size == 1073741823)
					return String.Format("{0}(max) {1}", _sqlDbType, _nullable ? "null" : "not null");
				return String.Format("{0}({1}) {2}", _sqlDbType, _size, _nullable ? "null" : "not null");
			}
			if (_precision != 0)
				return String.Format("{0}({1}, {2}) {3}", _sqlDbType, _precision, _scale, _nullable ? "null" : "not null");
			return String.Format("{0} {1}", _sqlDbType, _nullable ? "null" : "not null");
		}
	}
}
