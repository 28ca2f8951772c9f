using System;
using System.Collections;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The presentation of a schedule layout: time items listed like a grid. A document created
	/// from it takes the time range and owner of the current item (else the next hour).
	/// </summary>
	public class Schedule : Grid, IPresentationControl
	{
		/// <summary>
		/// The column holding an item's owner: the presentation parameter "owner-member", else
		/// EmployeeID.
		/// </summary>
		public string OwnerMember
		{
			get
			{
				object member = Presentation != null ? Presentation.Parameters["owner-member"] : null;
				return member != null ? (string)member : "EmployeeID";
			}
		}

		/// <summary>
		/// StartTime, EndTime and Owner for a new item.
		/// </summary>
		public new IDictionary PresentationDefaults
		{
			get
			{
				Hashtable defaults = new Hashtable();
				DateTime start = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
				defaults["StartTime"] = start;
				defaults["EndTime"] = start.AddHours(1);
				IDataItem item = PrimarySelection;
				if (item != null)
				{
					foreach (string key in new string[] { "StartTime", "EndTime" })
						if (item.Contains(key) && item[key] is DateTime)
							defaults[key] = item[key];
					if (item.Contains(OwnerMember))
						defaults["Owner"] = item[OwnerMember];
				}
				return defaults;
			}
		}
	}
}
