using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A filter control whose values are read and written by index (Value1..ValueN).
	/// </summary>
	public interface IDataControl
	{
		object GetValue(int index);
		void SetValue(int index, object value);
		event EventHandler ValueChanged;
	}
}
