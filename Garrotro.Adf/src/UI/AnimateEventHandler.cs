namespace Garrotro.Adf.UI {
	public delegate void AnimateEventHandler(object sender, AnimateEventArgs e);
}
