/*
 * Holds the counters of one Outlook contact import and turns them into a multi-line summary. The
 * fields are public and written directly by the import service; Reset zeroes them all and is
 * called from the constructor and before each import.
 */
namespace Garrotro.ProjectMate.Data.Import
{
	public class OutlookImportStatus
	{
		private string[] strCompany = 
		{
			Properties.Resources.ImportStringCompany1,
			Properties.Resources.ImportStringCompany2,
			Properties.Resources.ImportStringCompany3
		};

		private string[] strEmployee = 
		{
			Properties.Resources.ImportStringEmployee1,
			Properties.Resources.ImportStringEmployee2,
			Properties.Resources.ImportStringEmployee3
		};

		private string[] strContact = 
		{
			Properties.Resources.ImportStringContact1,
			Properties.Resources.ImportStringContact2,
			Properties.Resources.ImportStringContact3
		};

		#region Public fields

		public int allContacts;
		public int companyContacts;
		public int employeeContacts;
		public int errNoCompanyContacts;
		public int errNoFileAsContacts;

		public int addCompanyContacts;
		public int addEmployeeContacts;

		public int updateCompanyContacts;
		public int updateEmployeeContacts;

		#endregion

		public OutlookImportStatus()
		{
			this.Reset();
		}

		public void Reset()
		{
			this.allContacts = 0;
			this.companyContacts = 0;
			this.employeeContacts = 0;
			this.errNoCompanyContacts = 0;
			this.errNoFileAsContacts = 0;

			this.addCompanyContacts = 0;
			this.addEmployeeContacts = 0;

			this.updateCompanyContacts = 0;
			this.updateEmployeeContacts = 0;
		}

		/// <summary>
		/// Same word-form choice as elsewhere: 1 selects index 0, 2 to 4 select index 1, and any
		/// other count selects index 2.
		/// </summary>
		private int GetNameIndex(int number)
		{
			int result = 0;
			if (number < 5 && number > 1)
				result = 1;
			if (number <= 0 || number >= 5)
				result = 2;
			return result;
		}

		/// <summary>
		/// The imported line is always written, even when both counts are zero; the updated line
		/// appears only when some update happened, and the failure header with its per-cause lines
		/// only for non-zero error counters. Each count picks its company, employee or contact word
		/// through GetNameIndex, so 3 companies use strCompany[1].
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			result += string.Format("{4} {0} {1} {5} {2} {3}.\n",
				this.addCompanyContacts,
				this.strCompany[this.GetNameIndex(this.addCompanyContacts)],
				this.addEmployeeContacts,
				this.strEmployee[this.GetNameIndex(this.addEmployeeContacts)],
				Properties.Resources.ImportedString,
				Properties.Resources.ImportStringAnd);
			if (this.updateCompanyContacts != 0 || this.updateEmployeeContacts != 0)
				result += string.Format("{4} {0} {1} {5} {2} {3}.\n",
					this.updateCompanyContacts,
					this.strCompany[this.GetNameIndex(this.updateCompanyContacts)],
					this.updateEmployeeContacts,
					this.strEmployee[this.GetNameIndex(this.updateEmployeeContacts)],
					Properties.Resources.ImportUpdatedString,
					Properties.Resources.ImportStringAnd);

			if (this.errNoCompanyContacts != 0 || this.errNoFileAsContacts != 0)
			{
				result += Properties.Resources.ImportFailedString + "\n";
				if (this.errNoCompanyContacts != 0)
					result += string.Format(Properties.Resources.ImportFailedNoCompany,
						this.errNoCompanyContacts, 
						this.strContact[this.GetNameIndex(this.errNoCompanyContacts)]) +"\n";
				if (this.errNoFileAsContacts != 0)
					result += string.Format(Properties.Resources.ImportFailedNoFileAs,
						this.errNoFileAsContacts,
						this.strContact[this.GetNameIndex(this.errNoFileAsContacts)]) + "\n";
			}

			return result;
		}
	}
}
