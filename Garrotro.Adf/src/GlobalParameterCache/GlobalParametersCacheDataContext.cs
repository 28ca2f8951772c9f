/*
 * Loads every global parameter row from the database into a dictionary keyed by lowercased group
 * and name. It opens a connection from the session, runs the command named by procedureName, and
 * reads the Group, Name and Value columns of each row.
 */
namespace Garrotro.Adf.GlobalParameterCache {
    using System;
    using System.Collections.Generic;
    using Garrotro.Adf.Data;

    public class GlobalParametersCacheDataContext : IGlobalParametersCacheDataContext {
        private readonly ISession session;
        private readonly string procedureName = "pjm6DatabaseParametersGet";


        public GlobalParametersCacheDataContext(ISession session) {
            this.session = session;
        }


        public Dictionary<Tuple<string, string>, object> ReadParameters() {
            var result = new Dictionary<Tuple<string, string>, object>();
            using (var conn = session.CreateConnection()) {
                conn.Open();
                using (var command = conn.CreateCommand(procedureName)) {
                    command.Connection = conn;
                    AdfDataReader dr = command.ExecuteReader();
                    while (dr.Read()) {
                        var group = (string)dr["Group"];
                        var name = (string)dr["Name"];
                        var compositeKey = GlobalParametersCacheKeyBuilder.BuildKey(group, name);
                        // Keys that differ only in case collapse to one key, so the first row read
                        // wins and later duplicates are skipped.
                        if (!result.ContainsKey(compositeKey)) {
                            result.Add(compositeKey, dr["Value"]);
                        }
                    }
                    dr.Close();
                }
            }
            return result;
        }
    }
}
