namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Whether a dashboard gadget shows its body or only its caption.
	/// </summary>
	public enum GadgetState
	{
		Normal,
		Minimized
	}
}
