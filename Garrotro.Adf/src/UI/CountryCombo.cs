using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A combo box of the country names the system knows; any other name can be typed.
	/// </summary>
	public class CountryCombo : ComboBox
	{
		public CountryCombo()
		{
			List<string> names = new List<string>();
			foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
			{
				try
				{
					string name = new RegionInfo(culture.Name).DisplayName;
					if (!names.Contains(name))
						names.Add(name);
				}
				catch (ArgumentException)
				{
				}
			}
			names.Sort();
			Items.AddRange(names.ToArray());
			AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		}
	}
}
