using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.Data.Import;
using Data = Garrotro.ProjectMate.Data.Import.Wizard.Data;
using Xunit;

namespace Garrotro.Tests.Import
{
	/// <summary>
	/// The data import (Garrotro.ProjectMate.Data) as a user runs it: the program started with the shipped configuration (database from
	/// PJM_SQL_SERVER, PJM_SQL_DATABASE, PJM_SQL_USER, PJM_SQL_PASSWORD, else 127.0.0.1, ProjectMate, pjm, pjm), behind the licence check set here,
	/// File > Import... in the main window, the wizard's pages filled in, and the windows that follow.
	/// </summary>
	public class ImportTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		/// <summary>Runs a text command on the database; the rows of its result as arrays.</summary>
		static List<object[]> Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				List<object[]> rows = new List<object[]>();
				using (SqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				return rows;
			}
		}

		static string Unique()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		static string Digits()
		{
			return string.Concat(Guid.NewGuid().ToByteArray().Take(10).Select(b => (b % 10).ToString()));
		}

		static string File(string name, string text)
		{
			string path = Path.Combine(Path.GetTempPath(), Unique() + name);
			System.IO.File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Runs the scenario (a static method of this class) in a new application domain, as in a new process.</summary>
		static string[] Run(string scenario, params string[] arguments)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Scenario runner = (Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName);
				return runner.Run(scenario, arguments);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario, string[] arguments)
			{
				return (string[])typeof(ImportTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { arguments });
			}
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)All(form).First(c => c.Name == name && c.Visible);
		}

		static IEnumerable<string> Texts(Control control)
		{
			return new[] { control.Text }.Concat(All(control).Select(c => c.Text)).Where(t => !string.IsNullOrEmpty(t));
		}

		static void Click(Form wizard, WizardAction action)
		{
			All(wizard).OfType<WizardButton>().First(b => b.Action == action && b.Visible && b.Enabled).PerformClick();
		}

		/// <summary>
		/// Starts the program logged in as pjm, runs File > Import... once the main window shows and gives each other
		/// window to the handler as it appears; the handler returns true when the run is over, and the program is closed.
		/// </summary>
		static string[] Import(Func<Form, List<string>, bool> handler)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> shown = new HashSet<Form>();
			bool done = false;
			int quiet = 0, ticks = 0;
			MainFrame main = null;
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
						if (shown.Add(form))
						{
							if (form is MainFrame)
							{
								main = (MainFrame)form;
								// Outside the tick, which does not come again until the tick returns.
								main.BeginInvoke((MethodInvoker)delegate { main.ExecuteCommand("Pjm5.ImportData"); });
							}
							else
								try
								{
									done |= handler(form, seen);
								}
								catch (Exception ex)
								{
									seen.Add(ex.ToString());
									done = true;
									form.Close();
								}
						}
					// A run that hangs ends after three minutes, with the windows it left open.
					if (++ticks == 900)
					{
						done = true;
						seen.Add("timeout");
						foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
							form.Close();
					}
					// The main window closes a second after the last window closed (as a user would: under Mono a message
					// loop whose main window closes at once after a dialog may not end).
					if (done && main != null && Application.OpenForms.Cast<Form>().All(f => f == main || !f.Visible) && ++quiet == 5)
						main.Close();
				};
				timer.Start();
				// The program's own Main (the wizard takes its window icon from the entry assembly).
				AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectMate.exe"), new[] {
					"-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>The wizard's pages: what to import, then the file (or Outlook and its folder), then Finish.</summary>
		static bool Wizard(Form wizard, Data.ImportDocument document, string file, List<string> seen)
		{
			Find<ComboBoxEx>(wizard, "comboType").SelectedIndex = (int)document;
			((WizardDialogBase)wizard).NavigateNext();
			if (file != null)
			{
				Find<RadioButton>(wizard, "radioFile").Checked = true;
				Find<Control>(wizard, "textPath").Text = file;
				((WizardDialogBase)wizard).NavigateNext();
			}
			else
			{
				Find<RadioButton>(wizard, "radioApp").Checked = true;
				((WizardDialogBase)wizard).NavigateNext();
				Find<ButtonEx>(wizard, "buttonBrowse").PerformClick();
				seen.Add(Find<Control>(wizard, "textFolder").Text);
				((WizardDialogBase)wizard).NavigateNext();
			}
			Click(wizard, WizardAction.Finish);
			if (wizard.IsDisposed || wizard.DialogResult != DialogResult.None)
				return false;
			seen.Add(Find<Control>(wizard, "label2").Text);
			Click(wizard, WizardAction.Close);
			return true;
		}


		static string[] ImportFile(string[] arguments)
		{
			Data.ImportDocument document = (Data.ImportDocument)Enum.Parse(typeof(Data.ImportDocument), arguments[0]);
			return Import((form, seen) =>
			{
				if (form is WizardDialogBase)
					return Wizard(form, document, arguments[1], seen);
				if (form is PaymentsView)
				{
					PaymentsView view = (PaymentsView)form;
					seen.AddRange(view.Payments.Select(p => p.Number + " " + p.PayerCompanyFileAs + " " + p.InvoiceNumber + " " + p.Import));
					form.Controls.OfType<ToolStrip>().First().Items["toolStripButtonImport"].PerformClick();
					return false;
				}
				seen.AddRange(Texts(form));
				form.Close();
				foreach (Form view in Application.OpenForms.OfType<PaymentsView>().ToList())
					view.Close();
				return true;
			});
		}

		static string[] ImportFromOutlook(string[] arguments)
		{
			return Import((form, seen) => Wizard(form, Data.ImportDocument.Contact, null, seen));
		}

		const string Companies = @"<Companies>
	<Company><FileAs>North {0}</FileAs><LegalCode>{1}1</LegalCode><Phone><Type>work</Type><PhoneNumber>{2}</PhoneNumber></Phone>
		<Employee><FileAs>Ann Lee</FileAs><FirstName>Ann</FirstName><LastName>Lee</LastName><Email><Type>email1</Type><Href>ann@north.test</Href></Email></Employee>
		<Employee><FileAs>Bob Ray</FileAs><FirstName>Bob</FirstName><LastName>Ray</LastName></Employee></Company>
	<Company><FileAs>South {0}</FileAs><LegalCode>{1}2</LegalCode>
		<Employee><FileAs>Cid Fox</FileAs><FirstName>Cid</FirstName><LastName>Fox</LastName></Employee></Company>
</Companies>";

		[Fact]
		public void ContactsOfAnXmlFileAreCreatedAndUpdatedWhenImportedAgain()
		{
			string name = Unique(), code = Digits();
			string[] seen = Run("ImportFile", "Contact", File(".xml", string.Format(Companies, name, code, "111")));
			Assert.Contains("The import is complete.", seen);
			Run("ImportFile", "Contact", File(".xml", string.Format(Companies, name, code, "222")));
			List<object[]> companies = Sql("SELECT c.FileAs, p.Phone FROM Company c LEFT JOIN Phone p ON p.CompanyID = c.ID WHERE c.LegalCode LIKE CONCAT(@p0, '_') ORDER BY c.FileAs", code);
			Assert.Equal(new[] { "North " + name + " 222", "South " + name + " " }, companies.Select(r => r[0] + " " + r[1]));
			List<object[]> people = Sql("SELECT p.FirstName, p.Email FROM Contact p JOIN Company c ON c.ID = p.CompanyID WHERE c.LegalCode LIKE CONCAT(@p0, '_') ORDER BY p.FirstName", code);
			Assert.Equal(new[] { "Ann ann@north.test", "Bob ", "Cid " }, people.Select(r => r[0] + " " + r[1]));
		}

		[Fact]
		public void AContractFileCreatesItsProject()
		{
			string code = Digits(), number = "C-" + Unique();
			Sql("INSERT INTO Company (FileAs, LegalCode) VALUES (@p0, @p1)", "Supplier " + code, code);
			Run("ImportFile", "Contract", File(".xml", string.Format(@"<Contracts><Contract><FileAs>Support {0}</FileAs><Number>{0}</Number>
				<Date>2024-03-01</Date><SupplierCompanyLegalCode>{1}</SupplierCompanyLegalCode><Currency>RUB</Currency></Contract></Contracts>", number, code)));
			List<object[]> projects = Sql("SELECT p.Name, p.ContractNumber, c.LegalCode, p.CurrencyCode FROM Project p JOIN Company c ON c.ID = p.SupplierCompanyID WHERE p.Code = @p0", number);
			Assert.Equal(new object[] { "Support " + number, number, code, "RUB" }, projects.Single());
		}

		[Fact]
		public void ABankStatementListsItsPaymentsAndImportsThemAgainstTheirInvoices()
		{
			string account = Digits() + Digits(), payer = Digits(), invoice = "I-" + Unique(), contract = "C-" + Unique(), number = Unique();
			Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); INSERT INTO BankAccount (CompanyID, Account, CurrencyCode) VALUES (LAST_INSERT_ID(), @p1, 'RUB')", "Own " + payer, account);
			Sql("INSERT INTO Company (FileAs, LegalCode) VALUES (@p0, @p1)", "Payer " + payer, payer);
			Sql("INSERT INTO Project (Code, ContractNumber) VALUES (@p0, @p0)", contract);
			Sql("INSERT INTO Invoice (Code, Date, ProjectID, SupplierCompanyID, CustomerCompanyID, CurrencyCode, Value, VAT) SELECT @p0, '2024-02-20', p.ID, " +
				"(SELECT ID FROM Company WHERE FileAs = @p1), (SELECT ID FROM Company WHERE LegalCode = @p2), 'RUB', 1180, 180 FROM Project p WHERE p.Code = @p3",
				invoice, "Own " + payer, payer, contract);
			string[] seen = Run("ImportFile", "Payment", File(".xml", string.Format(@"<BankStatement Account=""{0}"" Currency=""RUB"">
	<Document Number=""{1}"" Date=""01.03.2024"" Sum=""1180.00"" VAT=""180.00""><Payer Name=""Payer {2}"" INN=""{2}"" /><Purpose>Invoice {3}</Purpose>
		<Invoice Number=""{3}"" Date=""20.02.2024"" Contract=""{4}"" Sum=""1180.00"" VAT=""180.00"" VATRate=""18"" /></Document>
</BankStatement>", account, number, payer, invoice, contract)));
			Assert.Equal(number + " Payer " + payer + " " + invoice + " True", seen[0]);
			Assert.Contains("1 payments imported.", seen);
			List<object[]> lines = Sql("SELECT p.State, l.Sum, i.Code FROM Payment p JOIN PaymentLine l ON l.PaymentID = p.ID JOIN Invoice i ON i.ID = l.InvoiceID WHERE p.Number = @p0", number);
			Assert.Equal(new object[] { 3, 1180m, invoice }, lines.Single());
		}

		[Fact]
		public void ABankFileOfAnotherFormatIsReported()
		{
			string[] seen = Run("ImportFile", "Payment", File(".xml", "<Statement><Payment Number=\"1\" /></Statement>"));
			Assert.Contains(seen, t => t.Contains("The payments could not be read.") && t.Contains("The file is not in a known bank statement format."));
		}

		[Fact]
		public void OutlookContactsAreImportedAsCompaniesAndTheirPeople()
		{
			string name = Unique(), folder = Path.Combine(Path.GetTempPath(), "Contacts" + name);
			Directory.CreateDirectory(folder);
			System.IO.File.WriteAllText(Path.Combine(folder, "1.contact"), "FileAs=West " + name + "\nCompanyName=West " + name + "\nBusinessTelephoneNumber=333\n");
			System.IO.File.WriteAllText(Path.Combine(folder, "2.contact"), "FileAs=Lee, Dan\nFullName=Dan Lee\nFirstName=Dan\nLastName=Lee\nCompanyName=West " + name +
				"\nEmail1Address=dan@west.test\nEmail1AddressType=SMTP\nMobileTelephoneNumber=444\n");
			Environment.SetEnvironmentVariable("OUTLOOK_CONTACTS", folder);
			string[] seen = Run("ImportFromOutlook");
			Assert.Equal("Contacts" + name, seen[0]);
			List<object[]> people = Sql("SELECT c.FileAs, p.FileAs, p.Email, p.MobilePhone FROM Company c JOIN Contact p ON p.CompanyID = c.ID WHERE c.FileAs = @p0", "West " + name);
			Assert.Equal(new object[] { "West " + name, "Dan Lee", "dan@west.test", "444" }, people.Single());
		}
	}
}
