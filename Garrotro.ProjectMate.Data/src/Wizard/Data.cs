/*
 * Holds the import wizard's choices: the kind of document, whether it comes from an application or
 * a file, the file path, the Outlook folder, the update switch and the flag index. It also holds
 * display strings for applications and document kinds, and a status text. The wizard reads these
 * values through its StateData when it runs an import. The Outlook and contract imports write
 * their result back into StatusText. ToString turns the current choices into a readable summary.
 */
using System;
using System.Text;
using Garrotro.ProjectMate.Data.Properties;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
	/// <summary>
	/// Data class containing workflow data
	/// </summary>
	///
	
	# region Data
	public class Data
	{
		#region Enums

		public enum ImportApp
		{
			Outlook = 0,
		}

		public enum ImportDocument
		{
			Contact = 0,
			Payment = 1,
			Contract = 2,
		};

		public enum ImportSource
		{
			Application = 0,
			File = 1,
		};
		#endregion

		#region Constructor
		/// <summary>
		/// Defaults mean importing contacts from Outlook with an empty path. outlookFolder stays
		/// null, and replaceOutlookItems and flagIndex keep their type defaults of false and 0.
		/// </summary>
		public Data()
		{
			type = ImportDocument.Contact;
			source = ImportSource.Application;
			app = ImportApp.Outlook;
			filePath = String.Empty;
		}
		#endregion

		#region Members
		protected ImportDocument type;
		protected ImportSource source;
		protected ImportApp app;
		protected string filePath;
		protected string outlookFolder;
		protected bool replaceOutlookItems;
		protected int flagIndex;
		/// <summary>
		/// ToString indexes this array with (int)AppType, so entries must stay in ImportApp order:
		/// Outlook = 0 selects the first entry.
		/// </summary>
		protected String[] appStrings = { "Microsoft Outlook" };
		/// <summary>
		/// Names here, and descriptions below, are listed in the same order as the ImportDocument
		/// values Contact, Payment, Contract.
		/// </summary>
		protected String[] docStrings = {Resources.ImportContactName, Resources.ImportPaymentName,
	                                        Resources.ImportContractName};
		protected String[] docComment = {Resources.ImportContactDescription, Resources.ImportPaymentDescription,
	                                        Resources.ImportContractDescription};
		/// <summary>
		/// Created together with the Data object. The wizard reads Count from this same instance,
		/// attaches its progress handler to it and runs the Outlook import through it.
		/// </summary>
		protected OutlookContactService service = new OutlookContactService();
		protected string statusImportText = Resources.WizardStatusText;
		#endregion

		#region Accesor
		public string StatusText
		{
			get { return statusImportText; }
			set { statusImportText = value; }
		}

		public string[] AppNames
		{
			get { return appStrings; }
		}

		public string[] DocNames
		{
			get { return docStrings; }
		}

		public string[] DocComment
		{
			get { return docComment; }
		}

		public ImportDocument ImportType
		{
			get { return type; }
			set { type = value; }
		}

		public ImportSource SourceType
		{
			get { return source; }
			set { source = value; }
		}

		public string FilePath
		{
			get { return filePath; }
			set { filePath = value; }
		}

		public ImportApp AppType
		{
			get { return app; }
			set { app = value; }
		}
	
		public OutlookContactService OutlookService
		{
			get { return service; }
		}

		public string OutlookFolder
		{
			get { return outlookFolder; }
			set { outlookFolder = value; }
		}

		/// <summary>
		/// Stored as replaceOutlookItems and passed as the first argument of the Outlook service's
		/// DoImport.
		/// </summary>
		public bool MakeUpdate
		{
			get { return replaceOutlookItems; }
			set { replaceOutlookItems = value; }
		}

	    public int FlagIndex
	    {
	        get { return flagIndex; }
	        set { flagIndex = value; }
	    }

	    /// <summary>
	    /// True only when the source is an application and that application is Outlook; a file
	    /// source is never an Outlook source.
	    /// </summary>
	    public bool IsOutlookSource
        {
            get
            {
                if (this.SourceType == Data.ImportSource.Application && this.AppType == Data.ImportApp.Outlook)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the summary in this order: the document kind's text, a new line, WizardString2
        /// and a space, then either the application name followed by a line with the Outlook
        /// folder, or the file path. For example, contacts from Outlook folder X give the contact
        /// text, then a line ending in "Microsoft Outlook", then the folder label and X; a null
        /// folder formats as empty.
        /// </summary>
        public override string ToString()
	    {
	        var sb = new StringBuilder();

            if (ImportType == Data.ImportDocument.Contact)
            {
                sb.Append(Resources.WizardContactString1);
            }

			if (ImportType == Data.ImportDocument.Payment)
			{
				sb.Append(Resources.WizardPaymentString1);
			}

			if (ImportType == Data.ImportDocument.Contract)
			{
				sb.Append(Resources.WizardContractString1);
			}

	        sb.AppendFormat("\r\n{0} ", Resources.WizardString2);

            if (SourceType == Data.ImportSource.Application)
            {
                sb.AppendFormat("{0}", appStrings[(int)AppType]);

                if (AppType == Data.ImportApp.Outlook)
                {
                    sb.AppendFormat("\r\n{1} {0}", OutlookFolder, Resources.WizardOutlookFolderString);
                }
            }

            if (SourceType == Data.ImportSource.File)
            {
                sb.AppendFormat("{0}", FilePath);
            }

	        return sb.ToString();
	    }

	    #endregion
		
	}

	# endregion Data
}
