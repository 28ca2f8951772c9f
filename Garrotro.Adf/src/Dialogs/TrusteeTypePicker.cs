using System.Windows.Forms;
using Garrotro.Adf.Security;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// Trustee type selection dialog.
	/// </summary>
	public partial class TrusteeTypePicker : ModalDialog
	{

	}//TrusteeTypePicker
}//Garrotro.Adf.Dialogs
