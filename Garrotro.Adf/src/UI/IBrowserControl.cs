using System;
using System.Collections;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A list control of a presentation: records, selection and requery.
	/// </summary>
	public interface IBrowserControl
	{
		int RecordCount { get; }

		bool HasSelection { get; }

		int SelectionCount { get; }

		int Row { get; set; }

		IDataItem PrimarySelection { get; }

		ICollection GetSelectedItems();

		void Requery();

		void Reset();

		event EventHandler SelectionChanged;
	}
}
