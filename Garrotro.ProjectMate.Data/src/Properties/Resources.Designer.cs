namespace Garrotro.ProjectMate.Data.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to the resources of Garrotro.ProjectMate.Data (Resources.resx).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Garrotro.ProjectMate.Data.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string AccountCodeIsNull
		{
			get { return ResourceManager.GetString("AccountCodeIsNull", resourceCulture); }
		}

		internal static System.Drawing.Bitmap autopreview
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("autopreview", resourceCulture); }
		}

		internal static string CantRevoke
		{
			get { return ResourceManager.GetString("CantRevoke", resourceCulture); }
		}

		internal static string CloseForm
		{
			get { return ResourceManager.GetString("CloseForm", resourceCulture); }
		}

		internal static string CurrencyAccountMismatch
		{
			get { return ResourceManager.GetString("CurrencyAccountMismatch", resourceCulture); }
		}

		internal static string CurrencyCodeIsNull
		{
			get { return ResourceManager.GetString("CurrencyCodeIsNull", resourceCulture); }
		}

		internal static string DeleteInvoice
		{
			get { return ResourceManager.GetString("DeleteInvoice", resourceCulture); }
		}

		internal static string DontImported
		{
			get { return ResourceManager.GetString("DontImported", resourceCulture); }
		}

		internal static string EnterNumericValue
		{
			get { return ResourceManager.GetString("EnterNumericValue", resourceCulture); }
		}

		internal static string EnterPayee
		{
			get { return ResourceManager.GetString("EnterPayee", resourceCulture); }
		}

		internal static string ErrorDataLoad
		{
			get { return ResourceManager.GetString("ErrorDataLoad", resourceCulture); }
		}

		internal static string HaveToChoosePayer
		{
			get { return ResourceManager.GetString("HaveToChoosePayer", resourceCulture); }
		}

		internal static string ImportComplete
		{
			get { return ResourceManager.GetString("ImportComplete", resourceCulture); }
		}

		internal static string ImportContactDescription
		{
			get { return ResourceManager.GetString("ImportContactDescription", resourceCulture); }
		}

		internal static string ImportContactName
		{
			get { return ResourceManager.GetString("ImportContactName", resourceCulture); }
		}

		internal static string ImportContractDescription
		{
			get { return ResourceManager.GetString("ImportContractDescription", resourceCulture); }
		}

		internal static string ImportContractName
		{
			get { return ResourceManager.GetString("ImportContractName", resourceCulture); }
		}

		internal static string ImportedString
		{
			get { return ResourceManager.GetString("ImportedString", resourceCulture); }
		}

		internal static string ImportFailedNoCompany
		{
			get { return ResourceManager.GetString("ImportFailedNoCompany", resourceCulture); }
		}

		internal static string ImportFailedNoFileAs
		{
			get { return ResourceManager.GetString("ImportFailedNoFileAs", resourceCulture); }
		}

		internal static string ImportFailedString
		{
			get { return ResourceManager.GetString("ImportFailedString", resourceCulture); }
		}

		internal static string ImportPaymentCaption
		{
			get { return ResourceManager.GetString("ImportPaymentCaption", resourceCulture); }
		}

		internal static string ImportPaymentDescription
		{
			get { return ResourceManager.GetString("ImportPaymentDescription", resourceCulture); }
		}

		internal static string ImportPaymentName
		{
			get { return ResourceManager.GetString("ImportPaymentName", resourceCulture); }
		}

		internal static string ImportPaymentWithoutContract
		{
			get { return ResourceManager.GetString("ImportPaymentWithoutContract", resourceCulture); }
		}

		internal static string ImportStringAnd
		{
			get { return ResourceManager.GetString("ImportStringAnd", resourceCulture); }
		}

		internal static string ImportStringCompany1
		{
			get { return ResourceManager.GetString("ImportStringCompany1", resourceCulture); }
		}

		internal static string ImportStringCompany2
		{
			get { return ResourceManager.GetString("ImportStringCompany2", resourceCulture); }
		}

		internal static string ImportStringCompany3
		{
			get { return ResourceManager.GetString("ImportStringCompany3", resourceCulture); }
		}

		internal static string ImportStringContact1
		{
			get { return ResourceManager.GetString("ImportStringContact1", resourceCulture); }
		}

		internal static string ImportStringContact2
		{
			get { return ResourceManager.GetString("ImportStringContact2", resourceCulture); }
		}

		internal static string ImportStringContact3
		{
			get { return ResourceManager.GetString("ImportStringContact3", resourceCulture); }
		}

		internal static string ImportStringContract1
		{
			get { return ResourceManager.GetString("ImportStringContract1", resourceCulture); }
		}

		internal static string ImportStringContract2
		{
			get { return ResourceManager.GetString("ImportStringContract2", resourceCulture); }
		}

		internal static string ImportStringContract3
		{
			get { return ResourceManager.GetString("ImportStringContract3", resourceCulture); }
		}

		internal static string ImportStringContractStart
		{
			get { return ResourceManager.GetString("ImportStringContractStart", resourceCulture); }
		}

		internal static string ImportStringEmployee1
		{
			get { return ResourceManager.GetString("ImportStringEmployee1", resourceCulture); }
		}

		internal static string ImportStringEmployee2
		{
			get { return ResourceManager.GetString("ImportStringEmployee2", resourceCulture); }
		}

		internal static string ImportStringEmployee3
		{
			get { return ResourceManager.GetString("ImportStringEmployee3", resourceCulture); }
		}

		internal static string ImportUpdatedString
		{
			get { return ResourceManager.GetString("ImportUpdatedString", resourceCulture); }
		}

		internal static string ImportValidationError
		{
			get { return ResourceManager.GetString("ImportValidationError", resourceCulture); }
		}

		internal static string InvalidPayeeInn
		{
			get { return ResourceManager.GetString("InvalidPayeeInn", resourceCulture); }
		}

		internal static string InvalidValue
		{
			get { return ResourceManager.GetString("InvalidValue", resourceCulture); }
		}

		internal static string NoPayerFind
		{
			get { return ResourceManager.GetString("NoPayerFind", resourceCulture); }
		}

		internal static string OutlookContactFolderError
		{
			get { return ResourceManager.GetString("OutlookContactFolderError", resourceCulture); }
		}

		internal static string PayerDidntFind
		{
			get { return ResourceManager.GetString("PayerDidntFind", resourceCulture); }
		}

		internal static string PaymentFileAs
		{
			get { return ResourceManager.GetString("PaymentFileAs", resourceCulture); }
		}

		internal static string PaymentsNotFound
		{
			get { return ResourceManager.GetString("PaymentsNotFound", resourceCulture); }
		}

		internal static string RevokeComplete
		{
			get { return ResourceManager.GetString("RevokeComplete", resourceCulture); }
		}

		internal static string SelectPayer
		{
			get { return ResourceManager.GetString("SelectPayer", resourceCulture); }
		}

		internal static string StopImport
		{
			get { return ResourceManager.GetString("StopImport", resourceCulture); }
		}

		internal static string UnknownPaymentType
		{
			get { return ResourceManager.GetString("UnknownPaymentType", resourceCulture); }
		}

		internal static string UnsuportedFormatData
		{
			get { return ResourceManager.GetString("UnsuportedFormatData", resourceCulture); }
		}

		internal static string WizardCancelReason
		{
			get { return ResourceManager.GetString("WizardCancelReason", resourceCulture); }
		}

		internal static string WizardContactString1
		{
			get { return ResourceManager.GetString("WizardContactString1", resourceCulture); }
		}

		internal static string WizardContractString1
		{
			get { return ResourceManager.GetString("WizardContractString1", resourceCulture); }
		}

		internal static string WizardOutlookFolderString
		{
			get { return ResourceManager.GetString("WizardOutlookFolderString", resourceCulture); }
		}

		internal static string WizardPaymentString1
		{
			get { return ResourceManager.GetString("WizardPaymentString1", resourceCulture); }
		}

		internal static string WizardStatusText
		{
			get { return ResourceManager.GetString("WizardStatusText", resourceCulture); }
		}

		internal static string WizardString2
		{
			get { return ResourceManager.GetString("WizardString2", resourceCulture); }
		}
	}
}
