using System;
using System.Data;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Reads the parameters of a command's stored procedure from the server: through SqlClient, or,
	/// on a web-service connection, from INFORMATION_SCHEMA.PARAMETERS.
	/// </summary>
	internal static class AdfCommandBuilder
	{
		internal static readonly Action<AdfCommand> DeriveParameters = Derive;

		private static void Derive(AdfCommand command)
		{
			if (!command.Connection.WebServiceConnection)
			{
				SqlCommandBuilder.DeriveParameters(command.NativeCommand);
				return;
			}
			SqlParameterCollection parameters = command.NativeCommand.Parameters;
			parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
			using (AdfCommand query = new AdfCommand("SELECT PARAMETER_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, PARAMETER_MODE, NUMERIC_PRECISION, NUMERIC_SCALE " +
				"FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @Name AND PARAMETER_NAME <> '' ORDER BY ORDINAL_POSITION", command.Connection))
			{
				query.CommandType = CommandType.Text;
				query.Parameters.AddWithValue("@Name", command.CommandText);
				using (AdfDataReader reader = query.ExecuteReader())
				{
					while (reader.Read())
					{
						string type = ((string)reader["DATA_TYPE"]).Replace("sql_variant", "variant").Replace("numeric", "decimal");
						SqlParameter p = new SqlParameter((string)reader["PARAMETER_NAME"], (SqlDbType)Enum.Parse(typeof(SqlDbType), type, true));
						if (reader["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value)
							p.Size = Convert.ToInt32(reader["CHARACTER_MAXIMUM_LENGTH"]);
						if (reader["NUMERIC_PRECISION"] != DBNull.Value)
							p.Precision = Convert.ToByte(reader["NUMERIC_PRECISION"]);
						if (reader["NUMERIC_SCALE"] != DBNull.Value)
							p.Scale = Convert.ToByte(reader["NUMERIC_SCALE"]);
						string mode = (string)reader["PARAMETER_MODE"];
						p.Direction = mode == "INOUT" ? ParameterDirection.InputOutput : mode == "OUT" ? ParameterDirection.Output : ParameterDirection.Input;
						parameters.Add(p);
					}
				}
			}
		}
	}
}
