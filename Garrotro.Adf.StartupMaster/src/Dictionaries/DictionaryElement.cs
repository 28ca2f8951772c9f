/*
 * Turns one dictionary XML tree into named sheets of typed items. The root's child elements are
 * sheets, keyed by element name. Their children are items, and each item's children are options.
 * The text of each option decides whether it is stored as an int, a DateTime, a double or a
 * string. FirstSheet and GetSheetByName return new lists that hold the same DictionaryItem
 * objects. Callers can therefore reorder or trim a returned list without changing the stored
 * sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster.Dictionaries
{
    public class DictionaryElement
    {
        Dictionary<String, List<DictionaryItem>> dictionarySheet;
        public DictionaryElement(XElement element) 
        {
            dictionarySheet = new Dictionary<string, List<DictionaryItem>>();
            // A repeated sheet name makes Dictionary.Add throw, and so does a repeated option name
            // of the same parsed kind within one item. Either case aborts the whole constructor.
            foreach (XElement sheet in element.Elements())
            {
                List<DictionaryItem> dictionaryItem = new List<DictionaryItem>();
                foreach (XElement node in sheet.Elements())
                {
                    Dictionary<string, string> stringOptions = new Dictionary<string, string>();
                    Dictionary<string, int> intOptions = new Dictionary<string, int>();
                    Dictionary<string, double> doubleOptions = new Dictionary<string, double>();
                    Dictionary<string, DateTime> dateTimeOptions = new Dictionary<string, DateTime>();
                    foreach (XElement option in node.Elements())
                    {
                        // Text of two or more characters that starts with 0 followed by a digit,
                        // such as 007, is blocked from the int and double branches. It can still
                        // become a date, and otherwise stays a string. A lone 0 or 0.5 is not
                        // affected.
                        bool isString = option.Value.StartsWith("0") && option.Value.Length > 1 && char.IsDigit(option.Value[1]);
                        int intResult = 0;
                        // Whole numbers such as 42 or 0 end up here as ints.
                        if (!isString && int.TryParse(option.Value, out intResult))
                        {
                            intOptions.Add(option.Name.ToString(), intResult);
                        }
                        else
                        {
                            DateTime dateTimeResult;
                            double numberCheck;
                            // The date branch runs only for text that is not an invariant-culture
                            // number, so 3.5 is never read as a date. Date parsing itself uses the
                            // current culture.
                            if (!double.TryParse(option.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numberCheck)
                                && DateTime.TryParse(option.Value, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateTimeResult))
                            {
                                dateTimeOptions.Add(option.Name.ToString(), dateTimeResult);
                            }
                            else
                            {
                                double doubleResult = 0;
                                // A trailing % is removed and the rest is divided by 100. So 15%
                                // that reaches this branch is stored as 0.15.
                                if (option.Value.EndsWith("%") && double.TryParse(option.Value.Remove(option.Value.Length - 1), out doubleResult))
                                {
                                    doubleResult = doubleResult / 100;
                                    doubleOptions.Add(option.Name.ToString(), doubleResult);
                                }
                                else if (!isString && (double.TryParse(option.Value, out doubleResult)
                                    || double.TryParse(option.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleResult)))
                                {
                                    // Current-culture parsing is tried first, with invariant
                                    // parsing as a fallback. The leading-zero rule still applies
                                    // here.
                                    doubleOptions.Add(option.Name.ToString(), doubleResult);
                                }
                                else
                                {
                                    // Everything else ends up as text, including leading-zero
                                    // codes like 007 and ordinary words.
                                    stringOptions.Add(option.Name.ToString(), option.Value);
                                }
                            }

                        }
                    }
                    dictionaryItem.Add(new DictionaryItem(stringOptions, intOptions, doubleOptions, dateTimeOptions));
                }
                dictionarySheet.Add(sheet.Name.ToString(), dictionaryItem);
            }
        }

        /// <summary>
        /// Returns a copy of the item list at position 0 of the sheet map's enumeration, or null
        /// when the root had no child elements. Callers such as GetStringCollection and the country
        /// lookups index it directly.
        /// </summary>
        public List<DictionaryItem> FirstSheet
        {
            get 
            {
                if (dictionarySheet.Count > 0)
                {
                    List<DictionaryItem> firstDictionaryItem = new List<DictionaryItem>();
                    KeyValuePair<string, List<DictionaryItem>> firstSheet = dictionarySheet.ElementAt(0);
                    foreach (DictionaryItem dicItem in firstSheet.Value)
                    {
                        firstDictionaryItem.Add(dicItem);
                    }
                    return firstDictionaryItem;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns a copy of the named sheet's list, or null for an unknown name. Matching uses the
        /// dictionary's default ordinal, case-sensitive string comparison.
        /// </summary>
        public List<DictionaryItem> GetSheetByName(String name)
        {
            if (dictionarySheet.ContainsKey(name))
            {
                List<DictionaryItem> sheet = new List<DictionaryItem>();
                foreach (DictionaryItem dicItem in dictionarySheet[name])
                {
                    sheet.Add(dicItem);
                }
                return sheet;
            }
            return null;
        }
    }
}
