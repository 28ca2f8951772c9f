// Stand-in for Microsoft SQL Server: one client connection. Pre-login (no encryption), login with a SQL user
// checked by MariaDB itself (a new password given at login is set), then SQL batches, RPCs and transaction requests, each run on the connection's
// MariaDB session through MySqlConnector. An RPC by name becomes CALL name(...) with the parameters matched by
// name (missing ones are NULL); OUT/INOUT parameters go through user variables; a procedure's OUT parameter
// RETURN_VALUE, where it has one, is its return status. Text runs as given, with [x] as `x` and no dbo. prefix.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
	sealed class TdsSession
	{
		readonly TcpClient client;
		readonly Stream s;
		readonly string mariaDb;
		readonly TdsWriter w = new TdsWriter();
		MySqlConnection db;
		MySqlTransaction tx;
		string database;
		int packetSize = 4096;
		static long lastTxId;
		long txId;
		long lastCount;	// rows affected by the last Text()

		public TdsSession(TcpClient client, string mariaDb)
		{
			this.client = client;
			this.mariaDb = mariaDb;
			s = client.GetStream();
		}

		public void Run()
		{
			try
			{
				while (Read(out int type, out int status, out byte[] data))
				{
					if ((status & 0x08) != 0)
						Reset();
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: if (!Login(data)) return; break;
						case 0x01: Request(data, false, Batch); break;
						case 0x03: Request(data, true, Rpc); break;
						case 0x0E: Request(data, false, TransactionRequest); break;
						case 0x06: w.Done(0xFD, TdsWriter.Attention, 0, 0); break;
						default: throw new InvalidDataException("TDS packet type 0x" + type.ToString("X2") + " is not supported.");
					}
					w.Send(s, 0x04, packetSize);
					if (db != null && db.State != ConnectionState.Open)
						return;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
			}
			finally
			{
				db?.Dispose();
				client.Close();
			}
		}

		bool Read(out int type, out int status, out byte[] data)
		{
			var m = new MemoryStream();
			var h = new byte[8];
			type = status = 0;
			for (bool first = true; ; first = false)
			{
				if (!Fill(h))
				{
					data = null;
					return false;
				}
				if (first) { type = h[0]; status = h[1]; }
				var body = new byte[(h[2] << 8 | h[3]) - 8];
				if (!Fill(body))
					throw new EndOfStreamException();
				m.Write(body, 0, body.Length);
				if ((h[1] & 0x01) != 0)
					break;
			}
			data = m.ToArray();
			return true;
		}

		bool Fill(byte[] b)
		{
			for (int n = 0, k; n < b.Length; n += k)
				if ((k = s.Read(b, n, b.Length - n)) == 0)
					return false;
			return true;
		}

		// Connection pooling's reset (status bit 0x08): an open transaction is rolled back, the login database restored.
		void Reset()
		{
			tx?.Rollback();
			tx = null;
			if (db != null && database != "" && db.Database != database)
				db.ChangeDatabase(database);
		}

		void PreLogin()
		{
			// VERSION, ENCRYPTION (not supported), INSTOPT, MARS; then their data.
			w.Bytes(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF });
			w.Bytes(new byte[] { 12, 0, 7, 0xD0, 0, 0, 2, 0, 0 });
		}

		bool Login(byte[] d)
		{
			packetSize = (int)BitConverter.ToUInt32(d, 8);
			string Field(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
			string user = Field(40);
			database = Field(68);
			string Password(int at)
			{
				byte[] pw = Encoding.Unicode.GetBytes(Field(at));
				for (int i = 0; i < pw.Length; i++)
				{
					int b = pw[i] ^ 0xA5;
					pw[i] = (byte)((b << 4 | b >> 4) & 0xFF);
				}
				return Encoding.Unicode.GetString(pw);
			}
			var cs = new MySqlConnectionStringBuilder
			{
				Server = mariaDb, UserID = user, Password = Password(44), Database = database,
				AllowUserVariables = true, IgnoreCommandTransaction = true, Pooling = false, SslMode = MySqlSslMode.None,
				DefaultCommandTimeout = 0,
			};
			try
			{
				db = new MySqlConnection(cs.ConnectionString);
				db.Open();
				// SqlConnection.ChangePassword: the login's new password (OptionFlags3 fChangePassword).
				if ((d[27] & 0x01) != 0)
					using (MySqlCommand cmd = Command("SET PASSWORD = PASSWORD(@p)"))
					{
						cmd.Parameters.AddWithValue("@p", Password(86));
						cmd.ExecuteNonQuery();
					}
			}
			catch (MySqlException e)
			{
				w.ErrorToken(Number(e), 14, e.Number == 1045 ? "Login failed for user '" + user + "'." : e.Message);
				w.Done(0xFD, TdsWriter.Error, 0, 0);
				w.Send(s, 0x04, packetSize);
				return false;
			}
			w.EnvChange(1, database, "");
			w.EnvChange(7, TdsType.Collation, Array.Empty<byte>());
			w.U8(0xAD);
			int at = w.Mark();
			w.U8(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 }); w.BVarChar("SQL Server stand-in"); w.Bytes(new byte[] { 12, 0, 7, 0xD0 });
			w.Patch(at);
			w.EnvChange(4, packetSize.ToString(), "4096");
			w.Done(0xFD, 0, 0, 0);
			return true;
		}

		// Runs one request; a failure ends its answer with an ERROR token, so that the client raises SqlException.
		void Request(byte[] d, bool rpc, Action<TdsReader> run)
		{
			var r = new TdsReader(d);
			r.SkipHeaders();
			try
			{
				run(r);
			}
			catch (Exception e)
			{
				w.ErrorToken(e is MySqlException me ? Number(me) : 50000, 16, e.Message);
				w.Done(rpc ? 0xFE : 0xFD, TdsWriter.Error, 0, 0);
			}
		}

		// MariaDB error numbers, as the SQL Server errors the client code looks for.
		static int Number(MySqlException e)
		{
			switch (e.Number)
			{
				case 1644: return 50000;	// SIGNAL SQLSTATE '45000': RAISERROR
				case 1062: return 2627;
				case 1451: case 1452: return 547;
				case 1048: return 515;
				case 1045: return 18456;
				case 1044: case 1049: return 4060;
				case 1142: case 1370: return 229;
				case 1305: return 2812;
				default: return e.Number;
			}
		}

		static string Rewrite(string sql)
		{
			sql = Regex.Replace(sql, @"\[([^\]]*)\]", "`$1`");
			sql = Regex.Replace(sql, @"(\bdbo|`dbo`)\.", "", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"([\w`])\.\.", "$1.");
			// T-SQL joins strings with '+': terms joined by '+' with a string literal among them are CONCAT(...).
			const string term = @"(?:'(?:[^']|'')*'|[\w@`]+(?:\.[\w@`]+)*)";
			sql = Regex.Replace(sql, term + @"(?:\s*\+\s*" + term + ")+", m => m.Value.Contains("'")
				? "CONCAT(" + Regex.Replace(m.Value, @"\s*\+\s*(?=(?:[^']*'[^']*')*[^']*$)", ", ") + ")" : m.Value);
			return Script(sql);
		}

		// A T-SQL script with its own transaction (BEGIN TRAN[SACTION]): its statements follow one another without ';', and
		// IF ... BEGIN ... END runs in a MariaDB compound statement, which the first error ends (so @@ERROR is 0 where read).
		static string Script(string sql)
		{
			const RegexOptions ic = RegexOptions.IgnoreCase | RegexOptions.Singleline;
			if (!Regex.IsMatch(sql, @"\bBEGIN\s+TRAN(SACTION)?\b", ic))
				return sql;
			sql = Regex.Replace(sql, @"\bBEGIN\s+TRAN(SACTION)?\b", "START TRANSACTION", ic);
			sql = Regex.Replace(sql, @"\b(COMMIT|ROLLBACK)\s+TRAN(SACTION)?\b", "$1", ic);
			sql = Regex.Replace(sql, @"@@ERROR\b", "0", ic);
			// SET XACT_ABORT ON: an error rolls the script's transaction back and ends the script with that error.
			sql = Regex.Replace(sql, @"\bSET\s+XACT_ABORT\s+ON\b", "DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END", ic);
			sql = Regex.Replace(sql, @"\bIF\b(.*?)\bBEGIN\b(.*?)\bEND\b", "IF$1THEN$2END IF", ic);
			sql = Regex.Replace(sql, @"(?<=[^;\s])(?<!\bTHEN)(?=\s*\n\s*(START|COMMIT|ROLLBACK|DELETE|INSERT|UPDATE|IF|END IF)\b)", ";", ic);
			return "BEGIN NOT ATOMIC " + sql + "; END";
		}

		MySqlCommand Command(string sql, IEnumerable<Param> ps = null)
		{
			var cmd = new MySqlCommand(sql, db, tx);
			foreach (Param p in ps ?? Enumerable.Empty<Param>())
				cmd.Parameters.AddWithValue(p.Name, p.Value);
			return cmd;
		}

		void Batch(TdsReader r)
		{
			using (MySqlCommand cmd = Command(Rewrite(r.Chars(r.Remaining / 2))))
				Text(cmd, 0xFD);
			w.Done(0xFD, lastCount >= 0 ? TdsWriter.Count : 0, 0, Math.Max(lastCount, 0));
		}

		void Text(MySqlCommand cmd, int token)
		{
			using (MySqlDataReader rd = cmd.ExecuteReader())
			{
				Results(rd, token);
				lastCount = rd.RecordsAffected;
			}
		}

		void Results(MySqlDataReader rd, int token)
		{
			do
			{
				if (rd.FieldCount == 0)
					continue;
				var schema = rd.GetColumnSchema();
				var cols = schema.Select(c => TdsType.ForColumn(c.DataType, c.DataTypeName, c.ColumnSize ?? 0, c.NumericPrecision ?? 38, c.NumericScale ?? 0)).ToArray();
				long rows = 0;
				ColMetadata(cols, schema.Select(c => c.ColumnName).ToArray());
				var values = new object[cols.Length];
				while (rd.Read())
				{
					rd.GetValues(values);
					Row(cols, values);
					rows++;
				}
				w.Done(token, TdsWriter.More | TdsWriter.Count, 0xC1, rows);
			} while (rd.NextResult());
		}

		void ColMetadata(ColType[] cols, string[] names)
		{
			w.U8(0x81); w.U16(cols.Length);
			for (int i = 0; i < cols.Length; i++)
			{
				w.U32(0); w.U16(0x0001);
				TdsType.WriteInfo(w, cols[i]);
				w.BVarChar(names[i]);
			}
		}

		void Row(ColType[] cols, object[] values)
		{
			w.U8(0xD1);
			for (int i = 0; i < cols.Length; i++)
				TdsType.WriteValue(w, cols[i], TdsType.Convert(cols[i], values[i]));
		}

		void Rpc(TdsReader r)
		{
			int n = r.U16();
			string name = n == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Chars(n);
			r.U16();
			var ps = new List<Param>();
			while (!r.End && r.Peek != 0x80 && r.Peek != 0xFF)
			{
				var p = new Param { Name = r.BVarChar(), Output = (r.U8() & 1) != 0 };
				p.Type = TdsType.ReadInfo(r);
				p.Value = TdsType.ReadValue(r, p.Type);
				ps.Add(p);
			}
			string[] parts = name.Split('.').Select(x => x.Trim('[', ']', '"', '`')).ToArray();
			string proc = parts[parts.Length - 1].Split(';')[0];
			int status = 0;
			if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				using (MySqlCommand cmd = Command(Rewrite((string)ps[0].Value), ps.Skip(2)))
					Text(cmd, 0xFF);
				if (lastCount >= 0)
					w.Done(0xFF, TdsWriter.More | TdsWriter.Count, 0, lastCount);
			}
			else if (proc.Equals("sp_procedure_params_100_managed", StringComparison.OrdinalIgnoreCase))
				ProcedureParams(parts.Length > 2 && parts[0] != "" ? parts[0] : db.Database, (string)ps[0].Value);
			else
				status = Call(proc, ps);
			w.U8(0x79); w.U32(status);
			for (int i = 0; i < ps.Count; i++)
			{
				Param p = ps[i];
				if (!p.Output)
					continue;
				ColType t = TdsType.ForOutput(p.Type);
				w.U8(0xAC); w.U16(i); w.BVarChar(p.Name); w.U8(1); w.U32(0); w.U16(0x0001);
				TdsType.WriteInfo(w, t);
				TdsType.WriteValue(w, t, TdsType.Convert(t, p.Value));
			}
			w.Done(0xFE, 0, 0, 0);
		}

		// The procedure's parameters in order (name, mode, data type, dtd, length, precision, scale); null when there is no such procedure.
		List<object[]> Declared(string schema, string proc)
		{
			const string sql = "SELECT p.PARAMETER_NAME, p.PARAMETER_MODE, p.DATA_TYPE, p.DTD_IDENTIFIER, p.CHARACTER_MAXIMUM_LENGTH, " +
				"p.NUMERIC_PRECISION, p.NUMERIC_SCALE FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p " +
				"ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' " +
				"WHERE r.ROUTINE_SCHEMA = @schema AND r.ROUTINE_NAME = @proc AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION";
			var rows = new List<object[]>();
			using (MySqlCommand cmd = Command(sql))
			{
				cmd.Parameters.AddWithValue("@schema", schema);
				cmd.Parameters.AddWithValue("@proc", proc);
				using (MySqlDataReader rd = cmd.ExecuteReader())
					while (rd.Read())
					{
						var row = new object[7];
						rd.GetValues(row);
						rows.Add(row);
					}
			}
			if (rows.Count == 0)
				return null;
			rows.RemoveAll(x => x[0] is DBNull);
			return rows;
		}

		int Call(string proc, List<Param> ps)
		{
			List<object[]> declared = Declared(db.Database, proc)
				?? ps.Select(p => new object[] { p.Name.TrimStart('@'), p.Output ? "INOUT" : "IN" }).ToList();
			Param Supplied(string name) => ps.Find(p => p.Name.TrimStart('@').Equals(name, StringComparison.OrdinalIgnoreCase));
			Param unknown = ps.Find(p => !declared.Any(x => p.Name.TrimStart('@').Equals((string)x[0], StringComparison.OrdinalIgnoreCase)));
			if (unknown != null)
				throw new InvalidOperationException(unknown.Name + " is not a parameter for procedure " + proc + ".");
			var args = new List<string>();
			var sets = new List<string>();
			var outs = new List<(Param p, string var)>();
			string ret = null;
			using (MySqlCommand cmd = Command(""))
			{
				for (int i = 0; i < declared.Count; i++)
				{
					string name = (string)declared[i][0];
					Param p = Supplied(name);
					cmd.Parameters.AddWithValue("@a" + i, p == null ? DBNull.Value : p.Value);
					if ((string)declared[i][1] == "IN")
					{
						args.Add("@a" + i);
						continue;
					}
					string var = "@_o" + i;
					sets.Add(var + " = @a" + i);
					args.Add(var);
					if (p != null && p.Output)
						outs.Add((p, var));
					else if (p == null && name.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase))
						ret = var;
				}
				cmd.CommandText = (sets.Count > 0 ? "SET " + string.Join(", ", sets) + "; " : "") + "CALL `" + proc + "`(" + string.Join(", ", args) + ")";
				Text(cmd, 0xFF);
			}
			if (lastCount > 0)
				w.Done(0xFF, TdsWriter.More | TdsWriter.Count, 0, lastCount);
			if (ret != null)
				outs.Add((null, ret));
			if (outs.Count == 0)
				return 0;
			// A sql_variant X carries its base type in the procedure's OUT parameter XBaseType.
			var baseTypes = outs.Select(o => o.p == null ? -1 : declared.FindIndex(x => BaseTypeOf((string)x[0], o.p.Name.TrimStart('@')))).ToList();
			int status = 0;
			using (MySqlCommand cmd = Command("SELECT " + string.Join(", ", outs.Select(o => o.var).Concat(baseTypes.Where(j => j >= 0).Select(j => "@_o" + j)))))
			using (MySqlDataReader rd = cmd.ExecuteReader())
			{
				rd.Read();
				for (int i = 0, b = outs.Count; i < outs.Count; i++)
					if (outs[i].p != null)
						outs[i].p.Value = baseTypes[i] < 0 ? rd.GetValue(i) : TdsType.VariantValue(rd.GetValue(i), rd.GetValue(b++));
					else if (!rd.IsDBNull(i))
						status = (int)(long)TdsType.Convert(new ColType(TdsType.IntN, 4), rd.GetValue(i));
			}
			return status;
		}

		// SqlCommandBuilder.DeriveParameters: the columns the client reads from sp_procedure_params_100_managed.
		void ProcedureParams(string schema, string proc)
		{
			string[] names = { "PARAMETER_NAME", "PARAMETER_TYPE", "MANAGED_DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION",
				"NUMERIC_SCALE", "TYPE_CATALOG_NAME", "TYPE_SCHEMA_NAME", "TYPE_NAME", "XML_CATALOGNAME", "XML_SCHEMANAME",
				"XML_SCHEMACOLLECTIONNAME", "SS_DATETIME_PRECISION" };
			var nv = new ColType(TdsType.NVarChar, 256);
			var small = new ColType(TdsType.IntN, 2);
			var cols = new[] { nv, small, small, new ColType(TdsType.IntN, 4), small, small, nv, nv, nv, nv, nv, nv, new ColType(TdsType.IntN, 4) };
			ColMetadata(cols, names);
			List<object[]> declared = Declared(schema, proc.Trim('[', ']'));
			int rows = 0;
			if (declared != null)
			{
				Row(cols, new object[] { "@RETURN_VALUE", 4, 8, null, 10, 0, null, null, "int", null, null, null, null });
				rows++;
				foreach (object[] d in declared)
				{
					string name = (string)d[0];
					if (name.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase) || declared.Any(x => BaseTypeOf(name, (string)x[0])))
						continue;
					var (type, size) = declared.Any(x => BaseTypeOf((string)x[0], name)) ? ((short)23, (int?)null)
						: TdsType.ForParameter((string)d[2], (string)d[3], Long(d[4]), Long(d[5]), Long(d[6]));
					Row(cols, new object[] { "@" + name, (string)d[1] == "IN" ? 1 : 2, type, size, d[5], d[6], null, null, d[2], null, null, null, null });
					rows++;
				}
			}
			w.Done(0xFF, TdsWriter.More | TdsWriter.Count, 0xC1, rows);
		}

		static bool BaseTypeOf(string name, string variant) => name.Equals(variant + "BaseType", StringComparison.OrdinalIgnoreCase);

		static long? Long(object o) => o is DBNull ? null : Convert.ToInt64(o);

		void TransactionRequest(TdsReader r)
		{
			int request = r.U16();
			byte[] id = BitConverter.GetBytes(txId);
			switch (request)
			{
				case 5:	// begin, with its isolation level
					int level = r.U8();
					var iso = new[] { IsolationLevel.Unspecified, IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted,
						IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.RepeatableRead }[level];
					tx = db.BeginTransaction(iso);
					txId = System.Threading.Interlocked.Increment(ref lastTxId);
					w.EnvChange(8, BitConverter.GetBytes(txId), Array.Empty<byte>());
					break;
				case 7:
					tx?.Commit();
					tx = null;
					w.EnvChange(9, Array.Empty<byte>(), id);
					break;
				case 8:
					tx?.Rollback();
					tx = null;
					w.EnvChange(10, Array.Empty<byte>(), id);
					break;
				default:
					throw new NotSupportedException("Transaction request " + request + " is not supported.");
			}
			w.Done(0xFD, 0, 0, 0);
		}
	}
}
