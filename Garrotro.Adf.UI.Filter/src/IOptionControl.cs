using System;
using System.Drawing;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// One option of an <see cref="OptionGroup"/>: selectable, with indexed values, the operator
	/// its condition uses, and the height it needs when stacked.
	/// </summary>
	public interface IOptionControl : IDataControl
	{
		bool Selected { get; set; }
		event EventHandler SelectedChanged;
		object[] Values { get; }
		ConditionOperator ConditionOperator { get; }
		bool ReadOnly { get; }
		void AddProperty(string name, int index);
		Size PreferredSize { get; }
	}
}
