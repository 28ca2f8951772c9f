/*
 * Collects name/value conditions and renders them as one predicate, each written as "name" = value
 * and joined by AND; for example subject "it's" and read false become "subject" = 'it''s' AND
 * "read" = false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Garrotro.ProjectMate.Exchange
{
    public class MessageFilter
    {
        private Dictionary<string, object> filter = new Dictionary<string, object>();

        public void Clear()
        {
            filter = new Dictionary<string, object>();
        }

        public void AddCondition(string name, object value)
        {
            // Dictionary.Add throws ArgumentException if the same name is added twice.
            filter.Add(name, value);
        }

        public object this[string name]
        {
            get { return filter[name]; }
        }

        public int Count
        {
            get { return filter.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return filter.GetEnumerator();
        }

        /// <summary>
        /// Returns an empty string when there are no conditions; the order of the parts follows
        /// dictionary enumeration.
        /// </summary>
        public override string ToString()
        {
            if (Count > 0)
            {
                string[] parts = new string[Count];
                int index = 0;

                foreach (KeyValuePair<string, object> rec in filter)
                {
                    parts[index++] = String.Format(
                        "\"{0}\" = {1}", rec.Key, FormatValue(rec.Value));
                }
                return String.Join(" AND ", parts);
            }
            return String.Empty;
        }
        /// <summary>
        /// Only string and bool are handled; any other type throws InvalidCastException, which
        /// escapes from ToString.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value is string)
            {
                return "'" + ((string)value).Replace("'", "''") + "'";
            }
            else if (value is bool)
            {
                return XmlConvert.ToString((bool)value);
            }
            throw new InvalidCastException();
        }
    }
}
