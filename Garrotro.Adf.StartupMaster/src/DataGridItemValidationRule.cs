/*
 * Row-level WPF validation rule: it takes the first item of the validated BindingGroup and returns
 * that row's own Validate result.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace Garrotro.Adf.StartupMaster
{
    public class DataGridItemValidationRule : ValidationRule
    {
        public override ValidationResult Validate(Object value, System.Globalization.CultureInfo cultureInfo)
        {
            BindingGroup bindingGroup = value as BindingGroup;
            IDataGridItemSource item = bindingGroup.Items[0] as IDataGridItemSource;

            return item.Validate();
        }

    }
}
