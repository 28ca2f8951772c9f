namespace Garrotro.Adf.UI.InfoPanel
{
	/// <summary>
	/// What a click on an info panel does (the clickevent's type attribute).
	/// </summary>
	internal enum JobType
	{
		None,
		Command,
		Method
	}
}
