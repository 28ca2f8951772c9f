/*
 * Imports contracts from an XML document whose /Contracts/Contract nodes each become a Contract,
 * then saves them one by one and reports how many were created. Parse fills the list, Count
 * exposes its size, DoImport saves every entry and raises progress, and ResultImportStatus formats
 * the created count.
 */
using System;
using System.Collections;
using System.Xml;

namespace Garrotro.ProjectMate.Data.Import
{
	public class ImportContractService : BaseImportService
	{
		private int successCount = 0;
		private ArrayList contracts = new ArrayList();
		private string[] strContract = 
		{
			Properties.Resources.ImportStringContract1,
			Properties.Resources.ImportStringContract2,
			Properties.Resources.ImportStringContract3
		};

		public ImportContractService() : base(schemeResourceName)
		{}

		#region BaseImportService abstract members

		public override void DoImport(int flag)
		{
			int i = 0;
			foreach(Contract contract in this.contracts)
			{
				// Only Created counts as a success; Updated or Failed results still advance the
				// progress count.
				ImportResult res = contract.Save(false, flag);
				++i;
				this.NotifyProgress(i);
				if (res == ImportResult.Created)
					this.successCount++;
			}
		}

		protected override void Parse(XmlDocument doc)
		{
			XmlNodeList contracts = doc.SelectNodes("/Contracts/Contract");
			foreach (XmlNode node in contracts)
			{
				// A node that fails to build is reported and skipped; the remaining nodes are
				// still parsed.
				try
				{
					this.contracts.Add(new Contract(node));
				}
				catch (Exception e)
				{
					Adf.App.ShowError(e);
				}
			}
		}

		/// <summary>
		/// Picks one of three resource word forms by count: 1 gives index 0, 2 to 4 give index 1,
		/// and 0, negatives or 5 and above give index 2.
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

		public override string ResultImportStatus
		{
			get
			{
				string result = Properties.Resources.ImportStringContractStart + "\n";
				result += string.Format("{2} {0} {1}.", 
					this.successCount,
					this.strContract[this.GetNameIndex(this.successCount)],
					Properties.Resources.ImportedString);
				return result;
			}
		}
		public override int Count
		{
			get { return this.contracts.Count; }
		}
		static private string schemeResourceName = "Garrotro.ProjectMate.Data.Import.Contract.ImportContract.xsd";
		#endregion
	}
}
