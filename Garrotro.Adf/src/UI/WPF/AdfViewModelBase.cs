/*
 * Empty common base over the DevExpress ViewModelBase, extended by ModalDialogViewModel.
 */
using DevExpress.Mvvm;

namespace Garrotro.Adf.UI.WPF
{
	public class AdfViewModelBase : ViewModelBase
	{
	}
}
