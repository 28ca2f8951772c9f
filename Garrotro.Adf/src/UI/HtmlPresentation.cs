using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A presentation that shows a web page in a browser filling the control, with the browser's
	/// history (back, forward).
	/// </summary>
	public class HtmlPresentation : UserControl
	{
		private System.Windows.Forms.WebBrowser browser;
		private Presentation presentation;

		public HtmlPresentation(Presentation presentation)
		{
			this.presentation = presentation;
			browser = new System.Windows.Forms.WebBrowser();
			browser.Dock = DockStyle.Fill;
			browser.Name = "browser";
			Controls.Add(browser);
		}

		public Presentation Presentation
		{
			get { return presentation; }
			set { presentation = value; }
		}

		public bool ScrollBarsEnabled
		{
			get { return browser.ScrollBarsEnabled; }
			set { browser.ScrollBarsEnabled = value; }
		}

		public bool CanGoBack
		{
			get { return browser.CanGoBack; }
		}

		public bool CanGoForward
		{
			get { return browser.CanGoForward; }
		}

		public void Navigate(string url)
		{
			browser.Navigate(url);
		}

		public void GoBack()
		{
			browser.GoBack();
		}

		public void GoForward()
		{
			browser.GoForward();
		}
	}
}
