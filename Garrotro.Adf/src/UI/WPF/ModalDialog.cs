/*
 * DevExpress window base for modal dialogs that restores a saved layout on load and saves it on
 * close through an IFormLayoutService from ServiceManager, when one is registered. On closing it
 * notifies a ModalDialogViewModel data context and, on a modal thread, copies that view model's
 * Result into DialogResult. A preload instance instead shows itself almost invisibly and closes at
 * once, skipping layout and closing work.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Media;
using Garrotro.Adf.Logging;
using Garrotro.Adf.Services;
using DevExpress.Xpf.Core;

namespace Garrotro.Adf.UI.WPF
{
	/// <summary>
	/// Модальное окно.
	/// </summary>
	public class ModalDialog : DXWindow, IModalDialog, IDisposable
	{
		private readonly IErrorLogger errorLogger;
		/// <summary>
		/// When true, Show displays a nearly invisible window and closes it immediately, with no
		/// layout load or save.
		/// </summary>
		protected readonly bool preload;
		private WindowInteropHelper helper;

		/// <summary>
		/// errorLogger stays null here, so exceptions caught in OnClosing go unlogged.
		/// </summary>
		public ModalDialog(bool preload = false)
		{
			this.preload = preload;

			SnapsToDevicePixels = true;
			
			WireEvents();
		}
		
		protected ModalDialog(IErrorLogger errorLogger, bool preload = false)
		{
			SnapsToDevicePixels = true;

			this.errorLogger = errorLogger;
			this.preload = preload;
			
			WireEvents();
		}
		
		public void SetOwner(IntPtr ownerWindowHandle)
		{
			helper = new WindowInteropHelper(this) { Owner = ownerWindowHandle };
		}
		
		private void WireEvents()
		{
			Loaded += ModalDialog_Loaded;
		}
		
		private void UnwireEvents()
		{
			Loaded -= ModalDialog_Loaded;
		}

		/// <summary>
		/// Resolved on every use; when nothing is registered it is null and the layout steps are
		/// skipped.
		/// </summary>
		private IFormLayoutService FormLayoutService => ServiceManager.GetService<IFormLayoutService>();
		
		private void ModalDialog_Loaded(object sender, RoutedEventArgs e)
		{
			if (preload) return;
			
			var service = FormLayoutService;
			service?.LoadLayout(this);
		}

		/// <summary>
		/// Hides Window.Show, so a call through a Window reference bypasses the preload handling.
		/// AllowsTransparency can only be set before the window is first shown and requires
		/// WindowStyle.None, hence this setup precedes base.Show.
		/// </summary>
		public void Show()
		{
			if (preload)
			{
				UnwireEvents();
				AllowsTransparency = true;
				Background = Brushes.Transparent;
				WindowStyle = WindowStyle.None;
				Opacity = 0.01;
			}
			
			// Lets a WPF window shown modelessly from Windows Forms receive keyboard input.
			ElementHost.EnableModelessKeyboardInterop(this);
                
			base.Show();
			
			if (preload) Close();
		}
		
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (preload) return;

			UnwireEvents();

			// Events are unwired even for a cancelled close, but the view model and layout are
			// only touched when the close goes ahead.
			if (e.Cancel) return;

			try
			{
				if (DataContext is ModalDialogViewModel contextDataModel)
				{
					contextDataModel.OnClosing();

					// WPF allows setting DialogResult only on a window shown with ShowDialog;
					// IsModal checks the thread's modal state for this.
					if (this.IsModal())
					{
						DialogResult = contextDataModel.Result;
					}
				}

				var service = FormLayoutService;
				service?.SaveLayout(this);
			}
			catch (Exception ex)
			{
				errorLogger?.LogError(ex);
			}
		}
		
		public virtual void Dispose()
		{
		}
		
		ResizeMode IModalDialog.ResizeMode
		{
			get { return ResizeMode; }
			set { ResizeMode = value; }
		}

		double IModalDialog.Left
		{
			get { return Left; }
			set { Left = value; }
		}

		double IModalDialog.Top
		{
			get { return Top; }
			set { Top = value; }
		}

		WindowState IModalDialog.WindowState
		{
			get { return WindowState; }
			set { WindowState = value; }
		}
	}
}
