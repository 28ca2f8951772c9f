using System.Windows.Forms;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A control that edits one data item.
	/// </summary>
	public interface IEditor
	{
		IDataItem DataSource { get; set; }

		bool Dirty { get; }

		bool IsEditorKey(Keys keyData);
	}
}
