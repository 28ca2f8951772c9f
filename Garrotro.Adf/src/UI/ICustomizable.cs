namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A control whose view the user can customize through the customize dialogs.
	/// </summary>
	public interface ICustomizable
	{
		CustomizeOption SupportedOptions { get; }

		ICustomizeDialog CreateDialog(CustomizeOption option);
	}
}
