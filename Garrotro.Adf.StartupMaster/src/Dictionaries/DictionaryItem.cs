/*
 * Holds one dictionary row as four maps from option name to value, one map per parsed type. The
 * constructor stores the given maps as they are. Each property builds and returns a new copy on
 * every read. So changes made through a returned map never reach the item. It also means every
 * access allocates a new dictionary, including repeated reads inside loops or lambdas.
 */
using System;
using System.Collections.Generic;

namespace Garrotro.Adf.StartupMaster.Dictionaries
{
    public class DictionaryItem
    {
        /// <summary>
        /// Each option is placed in exactly one map, chosen by how its text parsed. A lookup must
        /// therefore use the matching property: a numeric value is found in IntOptions or
        /// DoubleOptions, not in StringOptions. DictionaryElement creates new maps for each row, so
        /// items built there do not share them.
        /// </summary>
        public DictionaryItem(Dictionary<string, string> _stringOptions, Dictionary<string, int> _intOptions,
                                            Dictionary<string, double> _doubleOptions, Dictionary<string, DateTime> _dateTimeOptions) 
        {
            stringOptions = _stringOptions;
            intOptions = _intOptions;
            doubleOptions = _doubleOptions;
            dateTimeOptions = _dateTimeOptions;
        }
        private Dictionary<string, string> stringOptions;
        private Dictionary<string, int> intOptions;
        private Dictionary<string, double> doubleOptions;
        private Dictionary<string, DateTime> dateTimeOptions;

        public Dictionary<string, string> StringOptions
        {
            get
            {
                Dictionary<string, string> newStringOptions = new Dictionary<string,string>();
                foreach (KeyValuePair<string, string> stringOption in stringOptions)
                {
                    newStringOptions.Add(stringOption.Key, stringOption.Value);
                }
                return newStringOptions;
            }
        }
        public Dictionary<string, int> IntOptions
        {
            get
            {
                Dictionary<string, int> newIntOptions = new Dictionary<string, int>();
                foreach (KeyValuePair<string, int> intOption in intOptions)
                {
                    newIntOptions.Add(intOption.Key, intOption.Value);
                }
                return newIntOptions;
            }
        }
        public Dictionary<string, double> DoubleOptions
        {
            get
            {
                Dictionary<string, double> newDoubleOptions = new Dictionary<string, double>();
                foreach (KeyValuePair<string, double> doubleOption in doubleOptions)
                {
                    newDoubleOptions.Add(doubleOption.Key, doubleOption.Value);
                }
                return newDoubleOptions;
            }
        }
        public Dictionary<string, DateTime> DateTimeOptions
        {
            get
            {
                Dictionary<string, DateTime> newDateTimeOptions = new Dictionary<string, DateTime>();
                foreach (KeyValuePair<string, DateTime> dateTimeOption in dateTimeOptions)
                {
                    newDateTimeOptions.Add(dateTimeOption.Key, dateTimeOption.Value);
                }
                return newDateTimeOptions;
            }
        }
    }
}
