using System;
using System.Diagnostics;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf
{
	/// <summary>
	/// A web accelerator of Accelerators.xml. Clicking it opens its search address with the text
	/// put in place of {0}; the setup accelerator opens the accelerator setup dialog instead.
	/// </summary>
	public class Accelerator : IAccelerator
	{
		private readonly string name;
		private readonly string category;
		private readonly string searchUrl;
		private readonly CommandID commandID;
		private readonly bool launchSetup;
		private bool enabled;
		private bool byDefault;
		private MenuItem menuItem;

		public Accelerator(string name, string category, string searchUrl, CommandID commandID, bool launchSetup)
		{
			this.name = name;
			this.category = category;
			this.searchUrl = searchUrl;
			this.commandID = commandID;
			this.launchSetup = launchSetup;
		}

		public Accelerator(Accelerator source)
			: this(source.name, source.category, source.searchUrl, source.commandID, source.launchSetup)
		{
			this.enabled = source.enabled;
			this.byDefault = source.byDefault;
		}

		public string Name
		{
			get { return name; }
		}

		public string Category
		{
			get { return category; }
		}

		/// <summary>The text of the accelerator's command, without mnemonics.</summary>
		public string Text
		{
			get { return ApplicationCommandCollection.Instance[commandID].Text.Replace("&", ""); }
		}

		public CommandID CommandID
		{
			get { return commandID; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool ByDefault
		{
			get { return byDefault; }
			set { byDefault = value; }
		}

		public MenuItem MenuItem
		{
			get
			{
				if (menuItem == null)
					menuItem = new MenuItem(commandID);
				return menuItem;
			}
		}

		public void Click(string text, AcceleratorCollection collection)
		{
			if (launchSetup)
			{
				using (AcceleratorsSetupDialog dialog = new AcceleratorsSetupDialog(collection))
					dialog.ShowDialog();
			}
			else if (!string.IsNullOrEmpty(text))
			{
				Process.Start(string.Format(searchUrl, Uri.EscapeDataString(text)));
			}
		}
	}
}
