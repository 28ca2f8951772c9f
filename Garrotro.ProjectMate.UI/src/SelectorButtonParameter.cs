using System;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Limits a selector dialog to the value it is given (the project of the document): checked,
	/// SelectedValue is that value, else DBNull (no limit).
	/// </summary>
	public class SelectorButtonParameter : CheckBox
	{
		private object _value = DBNull.Value;

		public SelectorButtonParameter()
		{
			Height = 24;
		}

		public object Value
		{
			get { return _value; }
			set { _value = value == null ? DBNull.Value : value; }
		}

		public object SelectedValue
		{
			get { return Checked ? _value : DBNull.Value; }
		}
	}
}
