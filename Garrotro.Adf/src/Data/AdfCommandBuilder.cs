using System;
using System.Data;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Reads the parameters of a command's stored procedure from the server: through SqlClient, or,
	/// on a web-service connection, from the same system procedure (sp_procedure_params_100_managed)
	/// run through the service.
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
			using (AdfCommand query = new AdfCommand("sys.sp_procedure_params_100_managed", command.Connection))
			{
				query.CommandType = CommandType.StoredProcedure;
				query.Parameters.AddWithValue("@procedure_name", command.CommandText);
				using (AdfDataReader reader = query.ExecuteReader())
				{
					while (reader.Read())
					{
						SqlParameter p = new SqlParameter((string)reader["PARAMETER_NAME"], (SqlDbType)Convert.ToInt32(reader["MANAGED_DATA_TYPE"]));
						if (reader["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value)
							p.Size = Convert.ToInt32(reader["CHARACTER_MAXIMUM_LENGTH"]);
						if (reader["NUMERIC_PRECISION"] != DBNull.Value)
							p.Precision = Convert.ToByte(reader["NUMERIC_PRECISION"]);
						if (reader["NUMERIC_SCALE"] != DBNull.Value)
							p.Scale = Convert.ToByte(reader["NUMERIC_SCALE"]);
						int type = Convert.ToInt32(reader["PARAMETER_TYPE"]);
						p.Direction = type == 4 ? ParameterDirection.ReturnValue : type == 3 ? ParameterDirection.Output : type == 2 ? ParameterDirection.InputOutput : ParameterDirection.Input;
						parameters.Add(p);
					}
				}
			}
		}
	}
}
