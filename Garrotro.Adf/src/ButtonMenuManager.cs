namespace Garrotro.Adf
{
	/// <summary>
	/// The session's manager of button menus; the session hands it out, nothing asks more of it.
	/// </summary>
	public class ButtonMenuManager
	{
	}
}
