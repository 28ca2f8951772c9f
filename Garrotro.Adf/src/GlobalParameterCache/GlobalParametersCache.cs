/*
 * Holds an in-memory copy of the global parameters, loaded from the data context when constructed
 * and replaced as a whole on Refresh. Lookups go through the shared key builder, so group and name
 * match without regard to case. A missing pair yields DBNull.Value instead of throwing.
 */
namespace Garrotro.Adf.GlobalParameterCache {
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class GlobalParametersCache {
        private readonly IGlobalParametersCacheDataContext dataContext;
        private Dictionary<Tuple<string, string>, object> parameters;


        public GlobalParametersCache(IGlobalParametersCacheDataContext dataContext) {
            this.dataContext = dataContext;
            parameters = new Dictionary<Tuple<string, string>, object>();
            ReadParameters();
        }


        private void ReadParameters() {
            parameters = dataContext.ReadParameters();
        }

        public string Dump() {
            var builder = new StringBuilder();
            foreach (var pair in parameters) {
                // Each entry is written as group.name="value"; with newlines stripped, so the dump
                // stays on one line.
                builder.Append(string.Format("{0}.{1}=\"{2}\"; ", pair.Key.Item1, pair.Key.Item2, pair.Value).Replace(Environment.NewLine, ""));
            }
            return builder.ToString();
        }

        public object this[string group, string name] {
            get {
                var key = GlobalParametersCacheKeyBuilder.BuildKey(group, name);
                if (parameters.ContainsKey(key)) {
                    return parameters[key];
                }
                return DBNull.Value;
            }
        }

        public int ParametersCount {
            get { return parameters.Count; }
        }

        public void Refresh() {
            ReadParameters();
        }
    }
}
