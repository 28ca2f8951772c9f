using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;


namespace Garrotro.Adf.Data
{
    /// <summary>
    /// The SqlParameterCache provides functions to leverage a
    /// static cache of procedure parameters, and the
    /// ability to discover parameters for stored procedures at run-time.
    /// </summary>
    internal sealed class AdfParameterCache
    {
        private AdfParameterCache(){}

        /// <summary>
        /// Hashtable allows many readers but only one writer, so writes are made under a lock on
        /// the table and overwrite any entry another thread stored for the same key.
        /// </summary>
        static readonly Hashtable cache = new Hashtable();

        /// <summary>
        /// Refresh the parameters from a command object
        /// </summary>
        /// <param name="command">Command to refresh parameters for</param>
        public static void RefreshParameters(AdfCommand command)
        {
            if (command.CommandType != CommandType.StoredProcedure)
            {
                throw new ArgumentException("Command must be StoredProcedure", "command");
            }
            if (command.Connection == null)
            {
                throw new ArgumentException("Connection property connot be null", "command");
            }                  

            // Key joins procedure name and connection string, so the same procedure on another
            // database gets its own entry. Example "GetUser:Server=a;Database=b".
            string hashKey = command.CommandText + ":" + command.Connection.ConnectionString;

            SqlParameter[] cachedParameters = (SqlParameter[])cache[hashKey];
			
            if(cachedParameters == null)
            {
                // Only a cache miss goes to the database, and it fills command.Parameters
                // directly.
                DeriveParameters(command);
                int paramsCount = command.Parameters.Count;
                cachedParameters = new SqlParameter[paramsCount];
                for(int i = 0; i< paramsCount; i++)
                {                     
                    // Clones are stored so later changes to this command's parameter values never
                    // leak into the cache.
                    cachedParameters[i] = (SqlParameter)((ICloneable)command.Parameters[i]).Clone();
                }
                lock (cache.SyncRoot)
                {
                    cache[hashKey] = cachedParameters;
                }
            }
            else
            {
                int paramsCount  = cachedParameters.Length;            
                for(int i=0; i<paramsCount; i++)
                {
                    // Each call gets fresh clones; it appends to the existing parameters, so a
                    // command that already holds parameters ends up with duplicates.
                    command.Parameters.Add((SqlParameter)((ICloneable)cachedParameters[i]).Clone());
                }
            }
        }

		private static void DeriveParameters(AdfCommand command)
		{		
			bool closeConnection = false;

			// Open the connection if necessary.
			// We need an open connection to retrieve the parameter from the Database.
			if (command.Connection.State != ConnectionState.Open)
			{
				// A connection opened here is also closed here; one the caller opened stays open.
				command.Connection.Open();
				closeConnection = true;
			}

			try
			{
				// Call the internal DeriveParameters MethodInfo on the command.
				AdfCommandBuilder.DeriveParameters.Invoke(command);
			}

				// Either way, close the connection before passing the exception to the caller.
			finally
			{
				if (closeConnection)
				{
					command.Connection.Close();
				}
			}
		}

    }
}
