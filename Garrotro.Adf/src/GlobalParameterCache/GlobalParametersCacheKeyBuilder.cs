/*
 * Makes a lowercased group-and-name tuple, using the current culture, so parameter lookups ignore
 * case.
 */
namespace Garrotro.Adf.GlobalParameterCache {
    using System;

    public static class GlobalParametersCacheKeyBuilder {
        public static Tuple<string, string> BuildKey(string group, string name) {
            return new Tuple<string, string>(group.ToLower(), name.ToLower());
        }
    }
}
