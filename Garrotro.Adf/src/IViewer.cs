using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// A control that shows one data item.
	/// </summary>
	public interface IViewer
	{
		void Initialize(IContext context);

		IDataItem DataSource { get; set; }
	}
}
