/*
 * Builds stored-procedure commands. Each connection-string-and-procedure pair has its parameters
 * looked up once and kept as a template. Every later request gets a fresh clone of that template,
 * bound to the caller's connection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Garrotro.ProjectMate.ExchangeSync.Properties;
using System.Data;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.ExchangeSync 
{
  public class CommandManager 
  { 
    #region fields
    Dictionary<string, AdfCommand> _adfCommands = new Dictionary<string, AdfCommand>();
    #endregion

    public AdfCommand CreateCommand(AdfConnection connection, string procedure) 
      {
      // The key includes the connection string, so the same procedure on another database gets its
      // own template.
      string key = connection.ConnectionString + ":" + procedure;

      AdfCommand cachedCommand;

      if (!_adfCommands.TryGetValue(key, out cachedCommand))
        {
        using (AdfCommand adfCommand = new AdfCommand(procedure, connection))
          {
          adfCommand.CommandType=CommandType.StoredProcedure;
          adfCommand.RefreshParameters();
          // The clone is cached because the original command is disposed when the using block
          // ends.
          cachedCommand = adfCommand.Clone();
          _adfCommands.Add(key, cachedCommand);
          }
        }
      // A clone is returned so callers can set parameter values without changing the cached
      // template.
      AdfCommand command = cachedCommand.Clone();
      command.Connection = connection;
      
      return command; 
    }
  }
}
