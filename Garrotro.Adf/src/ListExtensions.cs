using System.Collections.Generic;

namespace Garrotro.Adf
{
    public static class ListExtensions
    {
        /// <summary>
        /// Concatenates  elements of a collection that are of a type T;
        /// the concateneted elements are separeted using a delimiter char.
        /// </summary>
        /// <param name="delimiter">the delimater char, automaticky je ',' </param>
        public static string AsString<T>(this List<T> lst, char delimiter = ',')
        {
            var result = "";
            foreach (var l in lst)
            {
                // Null items are written as the text "null" so positions stay visible.
                result += (l == null ? "null" : l.ToString()) + delimiter;
            }

            // Trim removes the delimiter from both ends, so leading or trailing empty items (and
            // their delimiters) vanish too.
            return result.Trim(delimiter);
        }
    }
}
