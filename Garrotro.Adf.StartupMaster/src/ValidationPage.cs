/*
 * Provides a WPF validation rule that rejects blank input only when IsEmptyText is true, and a
 * separate check that one named property has unique values across the items of a grid source.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Globalization;

namespace Garrotro.Adf.StartupMaster
{
    class ValidationPage : ValidationRule
    {
        List<string> fields;

        public ValidationPage()
        {
            IsEmptyText = false;
        }       

        public bool IsEmptyText
        {
            get; set;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Blank means null, empty or whitespace-only once the value is converted with
            // ToString, so "   " fails when IsEmptyText is set.
            if (IsEmptyText && string.IsNullOrWhiteSpace(value.ToString()))
            {
                return new ValidationResult(false, "Empty");
            }
            
            return new ValidationResult(true, null);
        }

        /// <summary>
        /// Returns false if any item lacks the property or if two non-blank values match after
        /// ToLower; blank values are skipped, so two empty cells pass but "Ann" and "ann" fail.
        /// </summary>
        public bool ValidateDataGridDuplicateValues(string propertyName, DataGridPageSources source)
        {
            // The list is recreated on each call, so values seen in an earlier check do not count
            // as duplicates.
            fields = new List<string>();
            foreach (IDataGridItemSource item in source)
            {
                Dictionary<string, string> details = item.GetItem();
                if (!details.ContainsKey(propertyName))
                {
                    return false;
                }

                if (!string.IsNullOrWhiteSpace(details[propertyName]))
                {
                    if (fields.Contains(details[propertyName].ToLower()))
                    {
                        return false;
                    }

                    fields.Add(details[propertyName].ToLower());
                }
            }
            return true;
        }        
    }
}
