using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.Security;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// Trustee selection dialog.
	/// </summary>
	public partial class TrusteePicker : ModalDialog
	{

	}//TrusteePicker
}//Garrotro.Adf.Dialogs
