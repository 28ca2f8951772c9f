/*
 * Joins a list of strings into one string, with the delimiter between items.
 */
using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public static class ListExtensions
    {
        public static string AsString(this List<string> lst, char delimiter)
        {
            string result = "";
            foreach (string s in lst)
            {
                result += s + delimiter;
            }
            // Trim drops the final delimiter; an empty list gives an empty string.
            return result.Trim(delimiter);
        }
    }
}
