/*
 * Base view model for ModalDialog: the OK and Cancel commands set Result and close the window
 * through an ICurrentWindowService, and derived classes plug in through OnOkCore, CanPressOkCore
 * and OnClosingCore. ModalDialog.OnClosing calls OnClosing and copies Result into DialogResult.
 * The commands need that window service, which RegisterService adds to the ServiceContainer.
 */
using System.Windows;
using DevExpress.Mvvm;

namespace Garrotro.Adf.UI.WPF
{
	public class ModalDialogViewModel : AdfViewModelBase
	{
		protected ModalDialogViewModel()
		{
			OkCommand = new DelegateCommand(OnOk, CanPressOk);
			CancelCommand = new DelegateCommand(OnCancel, CanPressCancel);
		}

		public DelegateCommand OkCommand { get; private set; }
		public DelegateCommand CancelCommand { get; private set; }
		public bool Result { get; private set; }
		
		private ICurrentWindowService CurrentWindowService
		{
			get { return this.GetService<ICurrentWindowService>(); }
		}

		/// <summary>
		/// If OnOkCore throws, Result is left unchanged and the window stays open.
		/// </summary>
		private void OnOk()
		{
			OnOkCore();
			Result = true;
			CurrentWindowService.Close();
		}

		protected virtual void OnOkCore()
		{
		}

		private bool CanPressOk()
		{
			return CanPressOkCore();
		}

		protected virtual bool CanPressOkCore()
		{
			return true;
		}

		private void OnCancel()
		{
			Result = false;
			CurrentWindowService.Close();
		}

		private bool CanPressCancel()
		{
			return true;
		}
		
		public void OnClosing()
		{
			OnClosingCore();
		}

		protected virtual void OnClosingCore()
		{
		}
		
		public void RegisterService(ICurrentWindowService currentWindowService)
		{
			ServiceContainer.RegisterService(currentWindowService);
		}
	}
}
