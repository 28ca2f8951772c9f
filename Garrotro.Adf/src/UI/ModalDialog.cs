using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Services;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Base of the application's modal dialogs. The dialog is scaled to the screen once, its size
	/// (and for some dialogs its place) is restored and saved by the registered
	/// IFormLayoutService, and OnUpdateUI runs on every Idle while it is shown.
	/// </summary>
	public class ModalDialog : Form
	{
		protected IContainer components;

		private bool customAutoScale = true;
		private bool scaled;
		private bool idleAttached;

		public ModalDialog()
		{
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Whether the dialog is scaled to the screen when it loads.
		/// </summary>
		[DefaultValue(true)]
		public bool CustomAutoScale
		{
			get { return customAutoScale; }
			set { customAutoScale = value; }
		}

		/// <summary>
		/// Scales a form designed at 96 DPI to the screen's DPI.
		/// </summary>
		public static void ScaleForm(Form form)
		{
			float x = SystemParameters.ScaleX;
			float y = SystemParameters.ScaleY;
			if (x != 1F || y != 1F)
			{
				form.Scale(new SizeF(x, y));
			}
		}

		private static IFormLayoutService LayoutService
		{
			get { return ServiceManager.GetService(typeof(IFormLayoutService)) as IFormLayoutService; }
		}

		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
			{
				if (customAutoScale && !scaled)
				{
					ScaleForm(this);
					scaled = true;
				}

				IFormLayoutService service = LayoutService;
				if (service != null)
				{
					service.LoadLayout(this);
				}

				if (!idleAttached)
				{
					Application.Idle += new EventHandler(Application_Idle);
					idleAttached = true;
				}
			}
			base.OnLoad(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			DetachIdle();
			if (!DesignMode)
			{
				IFormLayoutService service = LayoutService;
				if (service != null)
				{
					try
					{
						service.SaveLayout(this);
					}
					catch (Exception ex)
					{
						if (Common.IsCriticalException(ex))
						{
							throw;
						}
					}
				}
			}
			base.OnClosed(e);
		}

		private void DetachIdle()
		{
			if (idleAttached)
			{
				Application.Idle -= new EventHandler(Application_Idle);
				idleAttached = false;
			}
		}

		/// <summary>
		/// Errors of the update are swallowed (unless critical) so that an Idle error does not
		/// show a message on every tick.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			try
			{
				if (Visible && !IsDisposed)
				{
					OnUpdateUI(EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Runs on Idle while the dialog is shown: enable and disable controls here.
		/// </summary>
		protected virtual void OnUpdateUI(EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DetachIdle();
				if (components != null)
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
