namespace Garrotro.Adf.UI
{
	public partial class OptionButton
	{
		/// <summary>
		/// The values of a radio option are fixed by its XML (it is read-only), so a value written
		/// back is not taken.
		/// </summary>
		public void SetValue(int index, object value)
		{
		}
	}
}
