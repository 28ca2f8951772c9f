using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI;
using Janus.Windows.GridEX;
using Xunit;

namespace Garrotro.Tests.Finance
{
	/// <summary>
	/// The finance jobs (Garrotro.ProjectMate.UI), one test a job, each run in the started program on rows the test makes.
	/// </summary>
	public partial class FinanceTests
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>The first row of the first result of the text (a CALL or SELECT).</summary>
		static DataRow Row(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				DataTable table = new DataTable();
				new SqlDataAdapter(command).Fill(table);
				return table.Rows.Count > 0 ? table.Rows[0] : null;
			}
		}

		/// <summary>Asserts the scenario saw the line, showing all it saw when not.</summary>
		static void Has(string[] seen, string line)
		{
			Assert.True(seen.Contains(line), "expected \"" + line + "\" in:\n" + string.Join("\n", seen));
		}

		static int Int(object value)
		{
			return Convert.ToInt32(value, Inv);
		}

		static decimal Dec(object value)
		{
			return Convert.ToDecimal(value, Inv);
		}

		static int ClassOf(string name)
		{
			return Int(Sql("SELECT pjm5ClassOf(@p0)", name));
		}

		/// <summary>The project's supplier (an own company with a bank account in roubles) and customer.</summary>
		static int[] Companies(int project)
		{
			DataRow p = Row("SELECT SupplierCompanyID, CustomerCompanyID FROM Project WHERE ID = @p0", project);
			return new[] { Int(p[0]), Int(p[1]) };
		}

		/// <summary>The company's bank account (made once).</summary>
		static int BankAccount(int company)
		{
			object existing = Sql("SELECT MIN(ID) FROM BankAccount WHERE CompanyID = @p0", company);
			if (!(existing is DBNull))
				return Int(existing);
			return Int(Sql("INSERT INTO BankAccount (CompanyID, Account, CurrencyCode, Bank) VALUES (@p0, @p1, 'RUB', 'Bank'); SELECT LAST_INSERT_ID()",
				company, "40702810" + company.ToString("D12", Inv)));
		}

		static int Employee()
		{
			return Int(Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee, State) VALUES ('Test', @p0, 1, 1); SELECT LAST_INSERT_ID()",
				"Employee " + Guid.NewGuid().ToString("N").Substring(0, 8)));
		}

		static int TimeEntry(int project, int employee, string start, double hours, decimal price)
		{
			DateTime s = DateTime.Parse(start, Inv);
			return Int(Sql("INSERT INTO TimeEntry (EmployeeID, FileAs, StartTime, EndTime, ProjectID, Billable, Price, SentToApprove, State) " +
				"VALUES (@p0, 'Work', @p1, @p2, @p3, 1, @p4, 1, 1); SELECT LAST_INSERT_ID()", employee, s, s.AddHours(hours), project, price));
		}

		/// <summary>A calculation of time entries (or of the kind given) of March 2024 (a draft, no lines).</summary>
		static int Calculation(int project, string kind = "Pjm5.TimeEntry")
		{
			int[] c = Companies(project);
			return Int(Sql("CALL pjm5CalculationCreate(@p0, '2024-03-31', 'Calculation', NULL, NULL, @p1, @p2, @p3, 'RUB', 1, 1, @p4, " +
				"'2024-03-01', '2024-03-31', NULL, 0, NULL, 0, 0, 0, 0, 0, 0, 0, 0)", "C-" + project, project, c[0], c[1], ClassOf(kind)));
		}

		/// <summary>An approved calculation of the project with two lines: 2 h at 100 and 3 h at 200 (cost 800).</summary>
		static int ApprovedCalculation(int project)
		{
			int employee = Employee();
			int calculation = Calculation(project);
			int cls = ClassOf("Pjm5.TimeEntry");
			foreach (var e in new[] { new { Start = "2024-03-05 09:00", Hours = 2.0, Price = 100m }, new { Start = "2024-03-06 10:00", Hours = 3.0, Price = 200m } })
			{
				int entry = TimeEntry(project, employee, e.Start, e.Hours, e.Price);
				Sql("INSERT INTO CalculationLine (CalculationID, DocumentClass, DocumentID, Date, EmployeeID, Description, Amount, Price, PricePC, VATIsIncluded) " +
					"VALUES (@p0, @p1, @p2, @p3, @p4, 'Work', @p5, @p6, @p6, 0)", calculation, cls, entry, DateTime.Parse(e.Start, Inv), employee, (decimal)e.Hours, e.Price);
			}
			Sql("UPDATE Calculation SET State = 2 WHERE ID = @p0", calculation);
			return calculation;
		}

		/// <summary>A draft invoice of the project dated 2024-04-01 for 1000 + 200 VAT (one free line).</summary>
		static int Invoice(int project, string number, bool advance)
		{
			int[] c = Companies(project);
			int account = BankAccount(c[0]);
			int invoice = Int(Sql("CALL pjm5InvoiceCreate(@p0, '2024-04-01', NULL, NULL, @p1, @p2, @p3, 'RUB', 1, 1, '2024-04-15', 0, NULL, NULL, @p4, @p5, NULL, 0)",
				number, project, c[0], c[1], account, advance ? 1 : 0));
			Sql("INSERT INTO FinanceLine (OwnerClass, OwnerID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC, SortKey) " +
				"VALUES (@p0, @p1, 'Services', 1, 0, 0.2, 1000, 200, 1000, 200, '1')", ClassOf("Pjm5.Invoice"), invoice);
			Sql("CALL pjm5FinanceDocumentTotal(@p0, @p1)", ClassOf("Pjm5.Invoice"), invoice);
			return invoice;
		}

		static object Call(object target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
					args.Select(a => a.GetType()).ToArray(), null);
				if (m != null)
					return m.Invoke(target, args);
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		static T Get<T>(object target, string field)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>Clicks the form's OK (the button that closes it with OK, else its accept button).</summary>
		static void Ok(Form form)
		{
			IButtonControl ok = All(form).OfType<IButtonControl>().FirstOrDefault(b => b.DialogResult == DialogResult.OK) ?? form.AcceptButton;
			ok.PerformClick();
			// a refused OK leaves the form open (after its message): close it, so the scenario goes on and reports
			if (!form.IsDisposed && form.Visible && form.DialogResult == DialogResult.None)
			{
				Control c = ok as Control;
				Problems.Add(form.GetType().Name + " stayed open after OK" + (c == null ? "" : string.Format(" ({0} visible {1} enabled {2} can select {3})",
					c.Name, c.Visible, c.Enabled, c.CanSelect)));
				form.Close();
			}
		}

		/// <summary>Ticks every row of a selector grid whose rows carry a Selected column.</summary>
		static void TickAll(GridEX grid)
		{
			DataView view = (DataView)grid.DataSource;
			foreach (DataRowView row in view)
				row["Selected"] = true;
		}

		// ---- a calculation built from time entries totals cost and VAT

		static string[] CalculationFromTimeEntries(string[] values)
		{
			return Started(main => Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
			{
				CalculationGridLines lines = (CalculationGridLines)Tab(w, "Lines");
				Answer<CalculationSelectorDialog>(d =>
				{
					TickAll(Get<GridEX>(d, "gridEX1"));
					Ok(d);
				});
				lines.ContextMenu.MenuItems[0].PerformClick();
				lines = (CalculationGridLines)Tab(w, "Lines");
				lines.Row = 0;
				// The idle update reads the selected line's class (its Guid), as after every click.
				w.UpdateUI();
				int count = lines.RowCount;
				Control editor = Tab(w, "Calculation");
				return new[] { "lines " + count, "cost " + Dec(Find<NumericEditEx>(editor, "numericCost").Value).ToString("0.00", Inv),
					"vat " + Dec(Find<NumericEditEx>(editor, "numericVAT").Value).ToString("0.00", Inv) };
			}));
		}

		[Fact]
		public void CalculationFromTimeEntriesTotalsCostAndVAT()
		{
			int project = Project();
			int employee = Employee();
			TimeEntry(project, employee, "2024-03-05 09:00", 2, 100m);
			TimeEntry(project, employee, "2024-03-06 10:00", 3, 200m);
			TimeEntry(project, employee, "2024-04-02 10:00", 1, 500m);
			int calculation = Calculation(project);
			string[] seen = Run("CalculationFromTimeEntries", calculation.ToString(Inv));
			Has(seen, "lines 2");
			Has(seen, "cost 800.00");
			Has(seen, "vat 160.00");
			DataRow saved = Row("CALL pjm5CalculationGet(@p0)", calculation);
			Assert.Equal(800m, Dec(saved["Total"]));
			Assert.Equal(160m, Dec(saved["VAT"]));
			Assert.Equal(2, Int(Sql("SELECT COUNT(*) FROM CalculationLine WHERE CalculationID = @p0", calculation)));
		}

		// ---- a calculation of phone calls takes the phone calls, whose lines open in the expense window

		static string[] PhoneCallCalculation(string[] values)
		{
			return Started(main => Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
			{
				List<string> seen = new List<string>();
				Answer<CalculationSelectorDialog>(d =>
				{
					seen.AddRange(((DataView)Get<GridEX>(d, "gridEX1").DataSource).Cast<DataRowView>().Select(r => "offered " + r["Description"]));
					TickAll(Get<GridEX>(d, "gridEX1"));
					Ok(d);
				});
				CalculationGridLines lines = (CalculationGridLines)Tab(w, "Lines");
				lines.ContextMenu.MenuItems[0].PerformClick();
				((CalculationGridLines)Tab(w, "Lines")).ContextMenu.MenuItems[3].PerformClick();
				ExpenseControl card = Application.OpenForms.Cast<Form>().SelectMany(All).OfType<ExpenseControl>().Single();
				seen.Add("opened " + card.FindForm().Text + " " + Find<Garrotro.Adf.UI.BasicControl.CheckBoxEx>(card, "checkPhoneCall").Checked);
				card.FindForm().Close();
				return seen;
			}));
		}

		[Fact]
		public void APhoneCallCalculationTakesThePhoneCallsAndOpensThemAsExpenses()
		{
			int project = Project();
			int employee = Employee();
			Sql("INSERT INTO Expense (EmployeeID, ProjectID, Date, FileAs, Amount, Price, PhoneCall) VALUES (@p0, @p1, '2024-03-10', 'Taxi', 1, 300, 0), " +
				"(@p0, @p1, '2024-03-11', 'Call', 2, 50, 1)", employee, project);
			int calculation = Calculation(project, "Pjm5.PhoneCall");
			string[] seen = Run("PhoneCallCalculation", calculation.ToString(Inv));
			Assert.Equal(new[] { "offered Call", "opened Call - Phone call True" }, seen);
			Assert.Equal(100m, Dec(Sql("SELECT SUM(Amount * Price) FROM CalculationLine WHERE CalculationID = @p0", calculation)));
		}

		// ---- Lines -> Add... on a calculation of expenses leaves out the expenses already on it

		static string[] ExpenseCalculationOffers(string[] values)
		{
			return Started(main => Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
			{
				List<string> seen = new List<string>();
				Answer<CalculationSelectorDialog>(d =>
				{
					seen.AddRange(((DataView)Get<GridEX>(d, "gridEX1").DataSource).Cast<DataRowView>().Select(r => "offered " + r["Description"]));
					d.Close();
				});
				((CalculationGridLines)Tab(w, "Lines")).ContextMenu.MenuItems[0].PerformClick();
				return seen;
			}));
		}

		[Fact]
		public void AnExpenseCalculationLeavesOutTheExpensesAlreadyOnIt()
		{
			int project = Project();
			int employee = Employee();
			int taxi = Int(Sql("INSERT INTO Expense (EmployeeID, ProjectID, Date, FileAs, Amount, Price) VALUES (@p0, @p1, '2024-03-10', 'Taxi', 1, 300); " +
				"SELECT LAST_INSERT_ID()", employee, project));
			Sql("INSERT INTO Expense (EmployeeID, ProjectID, Date, FileAs, Amount, Price) VALUES (@p0, @p1, '2024-03-11', 'Hotel', 1, 900)", employee, project);
			int calculation = Calculation(project, "Pjm5.Expense");
			Sql("INSERT INTO CalculationLine (CalculationID, DocumentClass, DocumentID, Date, EmployeeID, Description, Amount, Price, PricePC) " +
				"VALUES (@p0, @p1, @p2, '2024-03-10', @p3, 'Taxi', 1, 300, 300)", calculation, ClassOf("Pjm5.Expense"), taxi, employee);
			Assert.Equal(new[] { "offered Hotel" }, Run("ExpenseCalculationOffers", calculation.ToString(Inv)));
		}

		// ---- an invoice generated from a calculation carries its lines and approving it runs the handler

		static string[] InvoiceFromCalculation(string[] values)
		{
			return Started(main =>
			{
				List<string> r = new List<string>();
				r.AddRange(Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
				{
					Answer<StatementInvoice>(d =>
					{
						Find<Control>(d, "textNumber").Text = values[1];
						Ok(d);
					});
					return new[] { "generated " + w.ExecuteCommand("Pjm5.GenerateInvoiceFromStatement") };
				}));
				object invoice = Sql("SELECT MAX(ID) FROM Invoice WHERE Code = @p0", values[1]);
				r.Add("invoice " + invoice);
				if (invoice is DBNull)
					return r;
				r.AddRange(Opened("Pjm5.Invoice", Int(invoice), w =>
				{
					Garrotro.Adf.CommandBars.Command c = w.CommandManager.Commands["Pjm5.ApproveInvoice"];
					return new[] { "command " + (c == null ? "none" : c.Enabled + " " + c.Verb), "approved " + w.ExecuteCommand("Pjm5.ApproveInvoice") };
				}));
				// An advance invoice whose statements took more than its total: the handler asks, and the answer the harness
				// gives (closing the question) keeps it a draft.
				r.AddRange(Opened("Pjm5.Invoice", int.Parse(values[2]), w => new[] { "advance approved " + w.ExecuteCommand("Pjm5.ApproveInvoice") }));
				return r;
			});
		}

		[Fact]
		public void InvoiceFromCalculationCarriesLinesAndApprovalRunsHandler()
		{
			int project = Project();
			int calculation = ApprovedCalculation(project);
			BankAccount(Companies(project)[0]);
			string number = "INV-" + project;
			int advance = Invoice(project, "ADV-" + project, true);
			int statement = Int(Sql("CALL pjm5StatementCreate(@p0, '2024-04-10', 'Statement', NULL, NULL, @p1, @p2, @p3, 'RUB', 1, 1, NULL, NULL, NULL, 0, 0, NULL)",
				"S-" + project, project, Companies(project)[0], Companies(project)[1]));
			Sql("INSERT INTO StatementAdvanceInvoice (StatementID, InvoiceID, StatementPaymentValue, StatementPaymentVAT, StatementPaymentValuePC, StatementPaymentVATPC) " +
				"VALUES (@p0, @p1, 1500, 250, 1500, 250)", statement, advance);
			string[] seen = Run("InvoiceFromCalculation", calculation.ToString(Inv), number, advance.ToString(Inv));
			Assert.False(seen.Contains("invoice ") || !seen.Contains("generated True"), "no invoice generated:\n" + string.Join("\n", seen));
			int invoice = Int(Sql("SELECT MAX(ID) FROM Invoice WHERE Code = @p0", number));
			int invoiceClass = ClassOf("Pjm5.Invoice");
			// the calculation's two lines, their amounts and the net total 800 with VAT 160
			Assert.Equal(2, Int(Sql("SELECT COUNT(*) FROM FinanceLine WHERE OwnerClass = @p0 AND OwnerID = @p1 AND DocumentClass = @p2 AND DocumentID = @p3",
				invoiceClass, invoice, ClassOf("Pjm5.Calculation"), calculation)));
			Assert.Equal(5m, Dec(Sql("SELECT SUM(Amount) FROM FinanceLine WHERE OwnerClass = @p0 AND OwnerID = @p1", invoiceClass, invoice)));
			DataRow saved = Row("CALL pjm5InvoiceGet(@p0)", invoice);
			Assert.Equal(960m, Dec(saved["TotalWithVAT"]));
			Assert.Equal(160m, Dec(saved["VAT"]));
			// approved (the handler let it through), and the advance one stayed a draft after its question
			Assert.True(Int(Sql("SELECT State FROM Invoice WHERE ID = @p0", invoice)) == 2, "not approved:\n" + string.Join("\n", seen));
			Assert.True(Int(Sql("SELECT State FROM Invoice WHERE ID = @p0", advance)) == 1, "advance approved:\n" + string.Join("\n", seen));
			Assert.Contains(seen, s => s.StartsWith("MessageBoxForm") && s.Contains("statement"));
		}

		// ---- a calculation's Create invoice... shows again on its Calculation tab after the Lines tab, and makes the invoice

		static string[] InvoiceAfterLinesTab(string[] values)
		{
			return Started(main => Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
			{
				Tab(w, "Lines");
				w.UpdateUI();
				Tab(w, "Calculation");
				w.UpdateUI();
				Garrotro.Adf.UI.ToolBar.ToolBarButton button = ((Garrotro.Adf.UI.ToolBar.ToolBar)w.ToolBar).Buttons["Pjm5.GenerateInvoiceFromStatement"];
				if (button == null || !button.Visible || !button.Command.Visible)
					return new[] { "Create invoice... hidden" };
				Answer<StatementInvoice>(d =>
				{
					Find<Control>(d, "textNumber").Text = values[1];
					Ok(d);
				});
				button.PerformClick();
				return new[] { "pressed" };
			}));
		}

		[Fact]
		public void CreateInvoiceShowsAgainAfterTheLinesTab()
		{
			int project = Project();
			int calculation = ApprovedCalculation(project);
			BankAccount(Companies(project)[0]);
			string[] seen = Run("InvoiceAfterLinesTab", calculation.ToString(Inv), "INV-" + project);
			Has(seen, "pressed");
			Assert.Equal(1, Int(Sql("SELECT COUNT(*) FROM Invoice WHERE Code = @p0", "INV-" + project)));
		}

		// ---- a statement allocates an advance invoice

		static string[] StatementAdvance(string[] values)
		{
			return Started(main => Opened("Pjm5.Statement", int.Parse(values[0]), w =>
			{
				Control advances = Tab(w, "Advance invoices");
				Answer<SelectorDialog>(d =>
				{
					// the list fills on activation, which Xvfb does not give: Find fills it as the user can
					((IButtonControl)Find<Control>(d, "buttonFind")).PerformClick();
					GridEX grid = Get<GridEX>(d, "gridEX1");
					grid.Row = 0;
					Answer<StatementAdvanceInvoiceNew>(a => Ok(a));
					Ok(d);
				});
				Call(advances, "AppendAdvanceInvoice");
				return new[] { "allocated" };
			}));
		}

		/// <summary>A draft statement of 2000 + 400 VAT, with an approved advance invoice of its project, dated as given and paid 1200
		/// (or as given, VAT a sixth).</summary>
		static int StatementWithPaidAdvance(int project, int advance, DateTime date, decimal paid = 1200m)
		{
			int[] c = Companies(project);
			Sql("UPDATE Invoice SET State = 2, Date = @p1 WHERE ID = @p0", advance, date);
			int payment = Int(Sql("INSERT INTO Payment (FileAs, Date, Number, PaymentTypeID, CurrencyCode, SupplierCompanyID, CustomerCompanyID, Value, VAT, ProjectID) " +
				"VALUES ('Payment', CURRENT_DATE, @p0, 1, 'RUB', @p1, @p2, @p4, @p4 / 6, @p3); SELECT LAST_INSERT_ID()", "P-" + project, c[0], c[1], project, paid));
			Sql("INSERT INTO PaymentLine (PaymentID, InvoiceID, Sum, VAT) VALUES (@p0, @p1, @p2, @p2 / 6)", payment, advance, paid);
			int statement = Int(Sql("CALL pjm5StatementCreate(@p0, CURRENT_DATE, 'Statement', NULL, NULL, @p1, @p2, @p3, 'RUB', 1, 1, NULL, NULL, NULL, 0, 0, NULL)",
				"S-" + project, project, c[0], c[1]));
			Sql("INSERT INTO FinanceLine (OwnerClass, OwnerID, Description, Amount, VATIsIncluded, VATRate, Price, VAT, PricePC, VATPC, SortKey) " +
				"VALUES (@p0, @p1, 'Services', 1, 0, 0.2, 2000, 400, 2000, 400, '1')", ClassOf("Pjm5.Statement"), statement);
			return statement;
		}

		[Fact]
		public void StatementAllocatesAdvanceInvoice()
		{
			int project = Project();
			int advance = Invoice(project, "ADV-" + project, true);
			// dated within the selector's default period (the last three months): a statement takes only what was paid
			int statement = StatementWithPaidAdvance(project, advance, DateTime.Today);
			string[] seen = Run("StatementAdvance", statement.ToString(Inv));
			Has(seen, "allocated");
			DataRow allocation = Row("SELECT StatementPaymentValue, StatementPaymentVAT FROM StatementAdvanceInvoice WHERE StatementID = @p0 AND InvoiceID = @p1",
				statement, advance);
			Assert.True(allocation != null, string.Join("\n", seen));
			Assert.Equal(1200m, Dec(allocation["StatementPaymentValue"]));
			DataRow saved = Row("CALL pjm5StatementGet(@p0)", statement);
			Assert.Equal(1200m, Dec(saved["AdvanceValue"]));
		}

		// ---- approving a statement offers the paid advance invoices of its contract, of any date, and allocates the one picked: a partly
		// paid one at its total less what statements took (as Statement.StatementAppendInvoiceAdvance offsets it)

		static string[] ApproveStatement(string[] values)
		{
			return Started(main =>
			{
				// "Advance invoices were found for the contract. Add them?": Yes
				Answer(typeof(App).Assembly.GetType("Garrotro.Adf.UI.MessageBox+MessageBoxForm"),
					question => All(question).OfType<IButtonControl>().First(b => b.DialogResult == DialogResult.Yes).PerformClick());
				Answer<MultiSelectorDialog>(d =>
				{
					GridEX grid = Get<GridEX>(d, "gridEX1");
					grid.Row = 0;
					grid.SelectedItems.Add(0);
					Ok(d);
				});
				return new[] { "approved " + Garrotro.ProjectMate.UI.Statement.PreTransitionToApproved(int.Parse(values[0])).Result };
			});
		}

		[Fact]
		public void ApprovingStatementAllocatesAdvanceInvoice()
		{
			int project = Project();
			int advance = Invoice(project, "ADV-" + project, true);
			int statement = StatementWithPaidAdvance(project, advance, new DateTime(2024, 4, 1), 600m);
			string[] seen = Run("ApproveStatement", statement.ToString(Inv));
			Has(seen, "approved True");
			Assert.True(Dec(Sql("SELECT StatementPaymentValue FROM StatementAdvanceInvoice WHERE StatementID = @p0 AND InvoiceID = @p1", statement, advance)) == 1200m,
				string.Join("\n", seen));
		}

		// ---- a payment against an invoice settles it

		static string[] PaymentFromInvoice(string[] values)
		{
			return Started(main => Opened("Pjm5.Invoice", int.Parse(values[0]), w =>
			{
				Answer<PaymentFromInvoiceNew>(d =>
				{
					Find<Control>(d, "textPaymentNumber").Text = values[1];
					Ok(d);
				});
				bool done = w.ExecuteCommand("Pjm5.CreatePaymentFromInvoice");
				Form payment = Application.OpenForms.OfType<FrameWindowBase>().FirstOrDefault(f => f != w && f.PresentationControl is Payment);
				if (payment != null)
					payment.Close();
				return new[] { "paid " + done, "payment window " + (payment != null) };
			}));
		}

		[Fact]
		public void PaymentAgainstInvoiceSettlesIt()
		{
			int project = Project();
			int invoice = Invoice(project, "INV-" + project, false);
			Sql("UPDATE Invoice SET State = 2 WHERE ID = @p0", invoice);
			string number = "PAY-" + project;
			string[] seen = Run("PaymentFromInvoice", invoice.ToString(Inv), number);
			Has(seen, "payment window True");
			DataRow payment = Row("SELECT p.ID, p.Value, l.InvoiceID, l.Sum FROM Payment p JOIN PaymentLine l ON l.PaymentID = p.ID WHERE l.InvoiceID = @p0", invoice);
			Assert.NotNull(payment);
			Assert.Equal(1200m, Dec(payment["Sum"]));
			Assert.Equal(3, Int(Sql("SELECT State FROM Invoice WHERE ID = @p0", invoice)));
		}

		// ---- an invoice paid beyond what its paid advance invoice leaves due shows the excess over that remainder

		static string[] InvoiceTotalLine(string[] values)
		{
			return Started(main => Opened("Pjm5.Invoice", int.Parse(values[0]), w => new[] { Find<Control>(w.PresentationControl, "labelTotal").Text }));
		}

		[Fact]
		public void InvoicePaidBeyondItsAdvanceShowsTheOverpayment()
		{
			int project = Project();
			int[] c = Companies(project);
			int advance = Invoice(project, "ADV-" + project, true);
			int invoice = Invoice(project, "INV-" + project, false);
			Sql("CALL pjm5InvoiceAdvanceAppend(@p0, @p1)", invoice, advance);
			// 600 paid on the advance and 700 on the invoice: of its 1200, 600 was left to pay, so 100 is overpaid
			foreach (var paid in new[] { new { Invoice = advance, Sum = 600m }, new { Invoice = invoice, Sum = 700m } })
			{
				int payment = Int(Sql("INSERT INTO Payment (FileAs, Date, Number, PaymentTypeID, CurrencyCode, SupplierCompanyID, CustomerCompanyID, Value, VAT, ProjectID) " +
					"VALUES ('Payment', CURRENT_DATE, @p0, 1, 'RUB', @p1, @p2, @p4, @p4 / 6, @p3); SELECT LAST_INSERT_ID()", "P-" + paid.Invoice, c[0], c[1], project, paid.Sum));
				Sql("INSERT INTO PaymentLine (PaymentID, InvoiceID, Sum, VAT) VALUES (@p0, @p1, @p2, @p2 / 6)", payment, paid.Invoice, paid.Sum);
			}
			string[] seen = Run("InvoiceTotalLine", invoice.ToString(Inv));
			Has(seen, "Paid: 700.00, overpaid: 100.00 RUB");
		}

		// ---- a new payment (of the default company, picked again) saved without a type or VAT stores 0 VAT; a payment's Currency box
		// and link show the currency it was saved in and keep the one picked

		static string[] PaymentVATAndCurrency(string[] values)
		{
			return Started(main =>
			{
				object company = App.Settings.DefaultCompany;
				App.Settings.DefaultCompany = Convert.ToInt32(Sql("SELECT ID FROM Company WHERE FileAs = @p0", values[0]));
				FrameWindowBase w = Created(main, "Adf.CreatePayment");
				App.Settings.DefaultCompany = company;
				Control payment = w.PresentationControl;
				Answer<CompanySelectorDialog>(d =>
				{
					All(d).OfType<TextBox>().First().Text = values[0];
					d.AcceptButton.PerformClick();
					ListView list = All(d).OfType<ListView>().First();
					list.Items[0].Selected = true;
					Ok(d);
				});
				((IButtonControl)Find<Control>(payment, "buttonSupplier")).PerformClick();
				Find<DocumentReference>(payment, "documentCustomer").Value = int.Parse(values[1]);
				Find<Control>(payment, "textNumber").Text = values[2];
				Find<NumericEditEx>(payment, "numericValue").Value = 600m;
				w.UpdateUI();
				List<string> r = new List<string> { "new saved " + w.ExecuteCommand("Save") };
				w.Close();
				r.AddRange(Opened("Adf.Payment", int.Parse(values[3]), p =>
				{
					DropDownList currency = Find<DropDownList>(p.PresentationControl, "dropDownCurrency");
					string shown = "currency shown " + currency.Value + " " + Find<Control>(p.PresentationControl, "linkCurrencyRate").Text;
					currency.Value = "EUR";
					p.UpdateUI();
					return new[] { shown, "picked saved " + p.ExecuteCommand("Save") };
				}));
				return r;
			});
		}

		[Fact]
		public void PaymentSavesWithoutVATAndKeepsItsCurrency()
		{
			int project = Project();
			int[] c = Companies(project);
			int account = BankAccount(c[0]);
			// a supplier that applies no VAT: the payment's VAT stays as the document gives it
			Sql("UPDATE Company SET ApplyVAT = 0 WHERE ID = @p0", c[0]);
			int rub = Int(Sql("INSERT INTO Payment (FileAs, Date, Number, PaymentTypeID, CurrencyCode, SupplierCompanyID, CustomerCompanyID, PayeeBankAccountID, Value) " +
				"VALUES ('Payment', CURRENT_DATE, @p0, 1, 'USD', @p1, @p2, @p3, 500); SELECT LAST_INSERT_ID()", "R-" + project, c[0], c[1], account));
			string number = "PN-" + project;
			string[] seen = Run("PaymentVATAndCurrency", Sql("SELECT FileAs FROM Company WHERE ID = @p0", c[0]).ToString(), c[1].ToString(Inv), number, rub.ToString(Inv));
			NoMessage(seen);
			Has(seen, "new saved True");
			Has(seen, "currency shown USD Currency: USD");
			DataRow saved = Row("SELECT Value, VAT, CurrencyCode FROM Payment WHERE Number = @p0", number);
			Assert.True(saved != null, string.Join("\n", seen));
			Assert.Equal(600m, Dec(saved["Value"]));
			Assert.Equal(0m, Dec(saved["VAT"]));
			Assert.Equal("RUB", saved["CurrencyCode"]);
			Assert.Equal("EUR", Sql("SELECT CurrencyCode FROM Payment WHERE ID = @p0", rub));
		}

		// ---- a facture takes lines from a calculation, shows them and keeps the payment it stands for

		static string[] FactureFromCalculation(string[] values)
		{
			return Started(main => Opened("Pjm5.Facture", int.Parse(values[0]), w =>
			{
				Control facture = w.PresentationControl;
				Answer<FactureLine>(f =>
				{
					Get<ButtonMenu>(f, "buttonLineType").Value = (int)FactureLineClassValues.Calculation;
					Answer<CalculationSelectorDialog>(d =>
					{
						TickAll(Get<GridEX>(d, "gridEX1"));
						Ok(d);
					});
					Call(f, "OpenSelectDialog");
					Ok(f);
				});
				List<string> r = new List<string> { "appended " + Call(facture, "AppendRow"), "grid rows " + Get<GridEX>(facture, "gridLines").RowCount };
				// the payment the facture stands for, picked with Payments...
				Answer<MultiSelectorDialog>(d =>
				{
					((IButtonControl)Find<Control>(d, "buttonFind")).PerformClick();
					GridEX grid = Get<GridEX>(d, "gridEX1");
					grid.Row = 0;
					grid.SelectedItems.Add(0);
					Ok(d);
				});
				Call(facture, "buttonPayments_Click", w, EventArgs.Empty);
				w.UpdateUI();
				r.Add("saved " + w.ExecuteCommand("Save"));
				// the saved line opened again and kept with OK
				Answer<FactureLine>(Ok);
				r.Add("line edited " + Call(facture, "EditRow"));
				return r;
			}));
		}

		[Fact]
		public void FactureTakesLinesFromCalculation()
		{
			int project = Project();
			int[] c = Companies(project);
			int calculation = ApprovedCalculation(project);
			int facture = Int(Sql("CALL pjm5FactureCreate(@p0, '2024-03-31', 'Facture', NULL, @p1, @p2, @p3, 'RUB', 1, 1, 0)", "F-" + project, project, c[0], c[1]));
			int payment = Int(Sql("INSERT INTO Payment (FileAs, Date, Number, PaymentTypeID, CurrencyCode, SupplierCompanyID, CustomerCompanyID, Value, VAT, ProjectID) " +
				"VALUES ('Payment', CURRENT_DATE, @p0, 1, 'RUB', @p1, @p2, 960, 160, @p3); SELECT LAST_INSERT_ID()", "P-" + project, c[0], c[1], project));
			string[] seen = Run("FactureFromCalculation", facture.ToString(Inv));
			Has(seen, "appended True");
			Has(seen, "grid rows 1");
			Has(seen, "saved True");
			Has(seen, "line edited True");
			Assert.Equal(payment, Int(Sql("SELECT PaymentID FROM Facture WHERE ID = @p0", facture)));
			DataRow line = Row("SELECT DocumentID, Amount, Price, VAT FROM FinanceLine WHERE OwnerClass = @p0 AND OwnerID = @p1 AND DocumentClass = @p2",
				ClassOf("Pjm5.Facture"), facture, ClassOf("Pjm5.Calculation"));
			Assert.NotNull(line);
			Assert.Equal(calculation, Int(line["DocumentID"]));
			Assert.Equal(800m, Dec(line["Amount"]) * Dec(line["Price"]));
			Assert.Equal(160m, Dec(line["VAT"]));
		}

		// ---- export to 1C writes the period's documents

		static string[] Export1C(string[] values)
		{
			return Started(main =>
			{
				string file = values[1];
				Answer<ExportDialogBase>(d =>
				{
					Get<DropDownList>(d, "comboSupplier").Value = int.Parse(values[0]);
					Get<RadioButton>(d, "periodButton").Checked = true;
					DatePeriodControl period = Get<DatePeriodControl>(d, "periodControl");
					Find<ComboBox>(period, "comboPeriod").SelectedItem = DatePeriodControl.PeriodType.Custom;
					Find<CalendarCombo>(period, "calendarStart").Value = new DateTime(2024, 4, 1);
					Find<CalendarCombo>(period, "calendarEnd").Value = new DateTime(2024, 4, 30);
					// what OnOK saves where the file prompt answers
					d.RequestXmlData().Save(file);
					d.Close();
				});
				return new[] { "export " + main.ExecuteCommand("Pjm5.Export1C") };
			});
		}

		[Fact]
		public void Export1CWritesPeriodDocuments()
		{
			int project = Project();
			int supplier = Companies(project)[0];
			int inPeriod = Invoice(project, "E-IN-" + project, false);
			int outside = Invoice(project, "E-OUT-" + project, false);
			Sql("UPDATE Invoice SET Date = '2024-05-20' WHERE ID = @p0", outside);
			Sql("UPDATE Invoice SET State = 2 WHERE ID IN (@p0, @p1)", inPeriod, outside);
			string file = Path.Combine(Path.GetTempPath(), "export1c-" + project + ".xml");
			File.Delete(file);
			string[] seen = Run("Export1C", supplier.ToString(Inv), file);
			Assert.True(File.Exists(file), string.Join("\n", seen));
			string xml = File.ReadAllText(file);
			new XmlDocument().LoadXml(xml);
			Assert.Contains("E-IN-" + project, xml);
			Assert.DoesNotContain("E-OUT-" + project, xml);
		}

		// ---- a locked period refuses a change in it

		static string[] LockedPeriod(string[] values)
		{
			return Started(main =>
			{
				List<string> r = new List<string>();
				Answer<LockPeriodDialog>(d =>
				{
					Get<DropDownList>(d, "comboSupplier").Value = int.Parse(values[0]);
					Get<RadioButton>(d, "radioLock").Checked = true;
					Get<CalendarCombo>(d, "calendarStart").Value = new DateTime(2024, 4, 1);
					Get<CalendarCombo>(d, "calendarEnd").Value = new DateTime(2024, 4, 30);
					Ok(d);
				});
				r.Add("locked " + main.ExecuteCommand("Pjm6.LockFinancePeriod"));
				r.AddRange(Opened("Pjm5.Invoice", int.Parse(values[1]), w =>
				{
					Find<Control>(w, "textFileAs").Text = "Changed";
					w.UpdateUI(); // what the next idle does: Save follows the change
					return new[] { "saved " + w.ExecuteCommand("Save") };
				}));
				return r;
			});
		}

		[Fact]
		public void LockedPeriodRefusesChange()
		{
			int project = Project();
			int supplier = Companies(project)[0];
			int invoice = Invoice(project, "L-" + project, false);
			string[] seen = Run("LockedPeriod", supplier.ToString(Inv), invoice.ToString(Inv));
			Has(seen, "locked True");
			Assert.Contains(seen, s => s.StartsWith("MessageBoxForm") && s.Contains("period of the document is locked"));
			Assert.NotEqual("Changed", Convert.ToString(Sql("SELECT FileAs FROM Invoice WHERE ID = @p0", invoice), Inv));
		}

		// ---- new documents from File -> New: an invoice and a statement with their contract and lines

		/// <summary>Asserts the scenario showed no message, showing all it saw when it did.</summary>
		static void NoMessage(string[] seen)
		{
			Assert.False(seen.Any(s => s.StartsWith("MessageBoxForm")), "a message in:\n" + string.Join("\n", seen));
		}

		/// <summary>Runs the create command (File -> New) and gives the new document's window.</summary>
		static FrameWindowBase Created(MainFrame main, string command)
		{
			main.ExecuteCommand(command);
			Application.DoEvents();
			return Application.OpenForms.OfType<FrameWindowBase>().Last(f => f != main && f.Visible);
		}

		/// <summary>Picks the customer, then the contract among the customer's, and types the number.</summary>
		/// <summary>The project's supplier first: a new document takes the only open contract of its kind, and that
		/// contract's supplier, which other tests may have left.</summary>
		static void Contract(Control document, string customer, string project, string number)
		{
			Find<DocumentReference>(document, "documentSupplier").Value = Companies(int.Parse(project))[0];
			Find<DocumentReference>(document, "documentCustomer").Value = int.Parse(customer);
			Find<DropDownList>(document, "dropContract").Value = int.Parse(project);
			Find<Control>(document, "textNumber").Text = number;
		}

		static string[] NewDocumentWithLines(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, values[0]);
				Control document = w.PresentationControl;
				Contract(document, values[1], values[2], values[3]);
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				for (int i = 1; i <= int.Parse(values[4]); i++)
				{
					Answer<DocumentLineForm>(f =>
					{
						Get<ButtonMenu>(f, "buttonLineType").Value = 1; // a line of no document
						Find<Control>(f, "autoTextName").Text = "Line " + i;
						Find<NumericEditEx>(f, "numericAmount").Value = (decimal)(i + 1);
						Find<NumericEditEx>(Find<Control>(f, "financeLineProject"), "numericPrice").Value = 100m * i;
						Ok(f);
					});
					Get<System.Windows.Forms.ContextMenu>(document, "contextMenu1").MenuItems[0].PerformClick();
				}
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewInvoiceSavesWithTwoLines()
		{
			int project = Project();
			BankAccount(Companies(project)[0]);
			string number = "NEW-" + project;
			string[] seen = Run("NewDocumentWithLines", "Pjm5.CreateInvoice", Companies(project)[1].ToString(Inv), project.ToString(Inv), number, "2");
			Has(seen, "saved True");
			NoMessage(seen);
			DataRow invoice = Row("SELECT ID, CurrencyCode, Value, VAT FROM Invoice WHERE Code = @p0", number);
			Assert.Equal("RUB", invoice["CurrencyCode"]);
			Assert.Equal(800m, Dec(Sql("SELECT SUM(Amount * Price) FROM FinanceLine WHERE OwnerClass = @p0 AND OwnerID = @p1", ClassOf("Pjm5.Invoice"), invoice["ID"])));
			Assert.True(Dec(invoice["VAT"]) > 0 && Dec(invoice["Value"]) == 800m + Dec(invoice["VAT"]), string.Join("\n", seen));
		}

		// ---- a new invoice's supplier whose account is in euros: the rate dialog offers the euro the invoice takes from it

		static string[] InvoiceSupplierCurrency(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateInvoice");
				Control document = w.PresentationControl;
				Find<DocumentReference>(document, "documentSupplier").Value = int.Parse(values[0]);
				List<string> r = new List<string>();
				Answer<CurrencyRatesDialog>(d =>
				{
					r.Add("currencies " + string.Join(" ", Get<DropDownList>(d, "comboCurrency").Items.Cast<object>()));
					d.Close();
				});
				LinkLabel link = Find<LinkLabel>(document, "linkCurrencyRate");
				Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewInvoiceOfASupplierWithAnAccountInEurosOffersTheEuroRate()
		{
			int supplier = Int(Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", "Euro supplier " + Guid.NewGuid().ToString("N")));
			Sql("INSERT INTO BankAccount (CompanyID, Account, CurrencyCode, Bank) VALUES (@p0, 'DE89370400440532013000', 'EUR', 'Bank')", supplier);
			string[] seen = Run("InvoiceSupplierCurrency", supplier.ToString(Inv));
			Has(seen, "currencies EUR");
		}

		[Fact]
		public void StatementTakesContractCurrencyAndLinePrices()
		{
			int project = Project();
			string number = "NEW-" + project;
			string[] seen = Run("NewDocumentWithLines", "Pjm5.CreateStatement", Companies(project)[1].ToString(Inv), project.ToString(Inv), number, "1");
			Has(seen, "saved True");
			NoMessage(seen);
			DataRow statement = Row("SELECT ID, CurrencyCode FROM Statement WHERE Number = @p0", number);
			Assert.Equal("RUB", statement["CurrencyCode"]);
			DataRow line = Row("SELECT Price, VAT, PricePC FROM FinanceLine WHERE OwnerClass = @p0 AND OwnerID = @p1", ClassOf("Pjm5.Statement"), statement["ID"]);
			Assert.Equal(100m, Dec(line["Price"]));
			Assert.Equal(100m, Dec(line["PricePC"]));
			Assert.True(Dec(line["VAT"]) > 0, string.Join("\n", seen));
		}

		/// <summary>A new facture opens in the national currency though it has no contract yet (its rate is looked up for
		/// the date the card gives it) and saves with the contract picked.</summary>
		[Fact]
		public void NewFactureOpensWithoutContractAndSaves()
		{
			int project = Project();
			string number = "NEW-" + project;
			string[] seen = Run("NewDocumentWithLines", "Pjm5.CreateFacture", Companies(project)[1].ToString(Inv), project.ToString(Inv), number, "0");
			Has(seen, "saved True");
			NoMessage(seen);
			Assert.Equal("RUB", Sql("SELECT CurrencyCode FROM Facture WHERE Number = @p0", number));
		}

		// ---- a new credit memo and a new service assignment save

		static string[] NewCreditMemoAndAssignment(string[] values)
		{
			return Started(main =>
			{
				List<string> r = new List<string>();
				FrameWindowBase w = Created(main, "Pjm5.CreateCreditMemo");
				Contract(w.PresentationControl, values[0], values[1], values[2]);
				Find<NumericEditEx>(w.PresentationControl, "numericValue").Value = 1200m;
				w.UpdateUI();
				r.Add("credit memo saved " + w.ExecuteCommand("Save"));
				w.Close();
				w = Created(main, "Pjm5.CreateServiceAssignment");
				Find<Control>(w.PresentationControl, "textFileAs").Text = values[2];
				w.UpdateUI();
				r.Add("assignment saved " + w.ExecuteCommand("Save"));
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewCreditMemoAndServiceAssignmentSave()
		{
			int project = Project();
			BankAccount(Companies(project)[0]);
			string number = "NEW-" + project;
			string[] seen = Run("NewCreditMemoAndAssignment", Companies(project)[1].ToString(Inv), project.ToString(Inv), number);
			Has(seen, "credit memo saved True");
			Has(seen, "assignment saved True");
			NoMessage(seen);
			DataRow memo = Row("SELECT Value, VAT, CurrencyCode FROM CreditMemo WHERE Number = @p0", number);
			Assert.Equal(1200m, Dec(memo["Value"]));
			Assert.Equal("RUB", memo["CurrencyCode"]);
			Assert.Equal(0, Int(Sql("SELECT ManHour FROM ServiceAssignment WHERE FileAs = @p0", number)));
		}

		/// <summary>Clicks the button and, in the selector it opens, finds the list and picks the row of the ID.</summary>
		static void Pick(Control on, string button, string id)
		{
			Answer<SelectorDialog>(d =>
			{
				// the list fills on activation, which Xvfb does not give: Find fills it as the user can
				((IButtonControl)Find<Control>(d, "buttonFind")).PerformClick();
				GridEX found = Get<GridEX>(d, "gridEX1");
				found.Row = ((DataTable)found.DataSource).Rows.Cast<DataRow>().ToList().FindIndex(row => Int(row["ID"]) == int.Parse(id));
				Ok(d);
			});
			((IButtonControl)Find<Control>(on, button)).PerformClick();
		}

		// ---- a new service assignment keeps the project picked through Project... and the price typed

		static string[] AssignmentOfPickedProject(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateServiceAssignment");
				Control document = w.PresentationControl;
				Pick(document, "buttonProject", values[0]);
				if (values.Length > 2)
				{
					// then Service...: the service of the id, picked the same way
					Pick(document, "buttonService", values[2]);
				}
				else
					Find<NumericEditEx>(document, "numericPrice").Value = 1500m;
				Find<Control>(document, "textFileAs").Text = values[1];
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewServiceAssignmentKeepsPickedProjectAndPrice()
		{
			int project = Project();
			string name = "SA-" + project;
			string[] seen = Run("AssignmentOfPickedProject", project.ToString(Inv), name);
			Has(seen, "saved True");
			NoMessage(seen);
			DataRow row = Row("SELECT ProjectID, Price, RateMultiplier, FinanceEnable FROM ServiceAssignment WHERE FileAs = @p0", name);
			Assert.Equal(project, Int(row["ProjectID"]));
			Assert.Equal(1500m, Dec(row["Price"]));
			// a new assignment is billed, as the table's default
			Assert.Equal(1, Int(row["FinanceEnable"]));
			// a service request line takes the price times the multiplier
			Assert.Equal(1m, Dec(row["RateMultiplier"]));
		}

		[Fact]
		public void NewServiceAssignmentTakesTheVATIncludedPriceOfItsServiceOnAContractWithVAT()
		{
			int project = Project();
			int service = Int(Sql("INSERT INTO Service (FileAs, VATIsIncluded) VALUES ('Service with VAT', 1); SELECT LAST_INSERT_ID()"));
			Sql("INSERT INTO ServicePrice (ServiceID, CurrencyCode, Price) VALUES (@p0, 'RUB', 1200)", service);
			string name = "SAV-" + project;
			string[] seen = Run("AssignmentOfPickedProject", project.ToString(Inv), name, service.ToString(Inv));
			Has(seen, "saved True");
			NoMessage(seen);
			// the project applies VAT, so the service's price is taken as it is, with VAT included
			DataRow row = Row("SELECT ServiceID, Price, VATIsIncluded FROM ServiceAssignment WHERE FileAs = @p0", name);
			Assert.True(row != null, string.Join("\n", seen));
			Assert.Equal(service, Int(row["ServiceID"]));
			Assert.Equal(1200m, Dec(row["Price"]));
			Assert.Equal(1, Int(row["VATIsIncluded"]));
		}

		// ---- an assignment of a service with no payment term opens; Create invoice... and Create statement... show and take its price

		static string[] AssignmentInvoiceAndStatement(string[] values)
		{
			return Started(main => Opened("Pjm5.ServiceAssignment", int.Parse(values[0]), w =>
			{
				List<string> r = new List<string>();
				foreach (string command in new[] { "Pjm5.GenerateInvoiceFromServiceAssignment", "Pjm6.GenerateStatementFromServiceAssignment" })
				{
					Answer(command.Contains("Invoice") ? typeof(InvoiceFromServiceAssignment) : typeof(StatementFromServiceAssignment), d =>
					{
						r.Add(d.GetType().Name + " " + Dec(Find<NumericEditEx>(d, "numericInvoice").Value).ToString("0.00", Inv) + " VAT "
							+ Dec(Find<NumericEditEx>(d, "numericInvoiceVAT").Value).ToString("0.00", Inv));
						Find<Control>(d, "textNumber").Text = values[1];
						Ok(d);
					});
					r.Add(command + " " + w.ExecuteCommand(command));
				}
				return r;
			}));
		}

		[Fact]
		public void AssignmentOfServiceWithoutTermMakesInvoiceAndStatementOfItsPrice()
		{
			int project = Project();
			BankAccount(Companies(project)[0]);
			int service = Int(Sql("INSERT INTO Service (FileAs) VALUES ('Service without term'); SELECT LAST_INSERT_ID()"));
			// 1200 with VAT included: 1000 + 200 VAT at the project's 20 %
			int assignment = Int(Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, ServiceID, Price, VATIsIncluded) VALUES ('Support', @p0, @p1, 1200, 1); " +
				"SELECT LAST_INSERT_ID()", project, service));
			string number = "SA-" + project;
			string[] seen = Run("AssignmentInvoiceAndStatement", assignment.ToString(Inv), number);
			NoMessage(seen);
			Has(seen, "InvoiceFromServiceAssignment 1200.00 VAT 200.00");
			Has(seen, "StatementFromServiceAssignment 1200.00 VAT 200.00");
			DataRow invoice = Row("CALL pjm5InvoiceGet(@p0)", Int(Sql("SELECT ID FROM Invoice WHERE Code = @p0", number)));
			Assert.Equal(1200m, Dec(invoice["TotalWithVAT"]));
			Assert.Equal(200m, Dec(invoice["VAT"]));
			DataRow statement = Row("CALL pjm5StatementGet(@p0)", Int(Sql("SELECT ID FROM Statement WHERE Number = @p0", number)));
			Assert.Equal(1200m, Dec(statement["TotalWithVAT"]));
			Assert.Equal(200m, Dec(statement["VAT"]));
		}

		// ---- Create invoice... on an assignment in a currency other than its contract's makes an invoice in it at its rate

		static string[] AssignmentInvoiceInItsCurrency(string[] values)
		{
			return Started(main => Opened("Pjm5.ServiceAssignment", int.Parse(values[0]), w =>
			{
				List<string> r = new List<string>();
				Answer<InvoiceFromServiceAssignment>(d =>
				{
					r.Add("rate " + Dec(Find<NumericEditEx>(d, "numericRate").Value).ToString("0.00", Inv));
					Find<Control>(d, "textNumber").Text = values[1];
					Ok(d);
				});
				r.Add("invoice " + w.ExecuteCommand("Pjm5.GenerateInvoiceFromServiceAssignment"));
				return r;
			}));
		}

		[Fact]
		public void AssignmentInAnotherCurrencyMakesAnInvoiceInItAtItsRate()
		{
			int project = Project();
			int supplier = Companies(project)[0];
			// the supplier's account in tenge, the assignment's currency; 0.2 roubles (the contract's currency) a tenge today
			Sql("INSERT INTO BankAccount (CompanyID, Account, CurrencyCode, Bank) VALUES (@p0, @p1, 'KZT', 'Bank')", supplier, "40702398" + supplier.ToString("D12", Inv));
			Sql("INSERT INTO CurrencyRate (CurrencyCode, BaseCurrencyCode, Date, Rate) VALUES ('KZT', 'RUB', CURRENT_DATE, 0.2) ON DUPLICATE KEY UPDATE Rate = 0.2");
			int assignment = Int(Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, Price, CurrencyCode) VALUES ('Tenge support', @p0, 1000, 'KZT'); " +
				"SELECT LAST_INSERT_ID()", project));
			string number = "SAK-" + project;
			string[] seen = Run("AssignmentInvoiceInItsCurrency", assignment.ToString(Inv), number);
			NoMessage(seen);
			Has(seen, "rate 0.20");
			DataRow invoice = Row("CALL pjm5InvoiceGet(@p0)", Int(Sql("SELECT ID FROM Invoice WHERE Code = @p0", number)));
			Assert.Equal("KZT", invoice["CurrencyCode"]);
			// 1000 tenge and the contract's 20 % VAT
			Assert.Equal(1200m, Dec(invoice["TotalWithVAT"]));
		}

		// ---- a new service request takes lines of the services assigned to its contract

		static string[] NewServiceRequest(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateServiceRequest");
				Control document = w.PresentationControl;
				Contract(document, values[0], values[1], values[2]);
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				for (int i = 1; i <= 2; i++)
				{
					Answer<ServiceRequestLineForm>(f =>
					{
						Pick(f, "buttonService", values[3]);
						Find<Control>(f, "autoTextDescr").Text = "Line " + i;
						Ok(f);
					});
					Get<System.Windows.Forms.ContextMenu>(document, "contextMenu1").MenuItems[0].PerformClick();
				}
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewServiceRequestTakesTwoLines()
		{
			int project = Project();
			int assignment = Int(Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, Price, State) VALUES ('Consulting', @p0, 500, 1); SELECT LAST_INSERT_ID()", project));
			string number = "NEW-" + project;
			string[] seen = Run("NewServiceRequest", Companies(project)[1].ToString(Inv), project.ToString(Inv), number, assignment.ToString(Inv));
			Has(seen, "saved True");
			NoMessage(seen);
			Assert.Equal(2, Int(Sql("SELECT COUNT(*) FROM ServiceRequestLine l JOIN ServiceRequest r ON r.ID = l.ServiceRequestID " +
				"WHERE r.Number = @p0 AND l.ServiceAssignmentID = @p1", number, assignment)));
			Assert.Equal(1, Int(Sql("SELECT FinanceEnable FROM ServiceRequest WHERE Number = @p0", number)));
		}

		// ---- a service request switched to another contract of its employee takes that contract's currency

		static string[] ServiceRequestSwitchedContract(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateServiceRequest");
				Control document = w.PresentationControl;
				Contract(document, values[0], values[1], values[3]);
				Find<DocumentReference>(document, "documentEmployee").Value = int.Parse(values[4]);
				Find<DropDownList>(document, "dropContract").Value = int.Parse(values[2]);
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				w.Close();
				return r;
			});
		}

		[Fact]
		public void AServiceRequestSwitchedToAnotherContractOfItsEmployeeTakesItsCurrency()
		{
			int project = Project();
			int[] c = Companies(project);
			int euroProject = Int(Sql("INSERT INTO Project (Code, Name, CurrencyCode, SupplierCompanyID, CustomerCompanyID, ApplyVAT, VATRate) " +
				"VALUES (@p0, @p0, 'EUR', @p1, @p2, 1, 0.2); SELECT LAST_INSERT_ID()", "EUR-" + project, c[0], c[1]));
			int employee = Employee();
			Sql("INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (@p0, @p1)", euroProject, employee);
			string number = "SRC-" + project;
			string[] seen = Run("ServiceRequestSwitchedContract", c[1].ToString(Inv), project.ToString(Inv), euroProject.ToString(Inv), number,
				employee.ToString(Inv));
			Has(seen, "saved True");
			NoMessage(seen);
			DataRow request = Row("SELECT ProjectID, EmployeeID, CurrencyCode FROM ServiceRequest WHERE Number = @p0", number);
			Assert.True(request != null, string.Join("\n", seen));
			Assert.Equal(euroProject, Int(request["ProjectID"]));
			// the employee works on the contract, so is kept
			Assert.Equal(employee, Int(request["EmployeeID"]));
			Assert.Equal("EUR", request["CurrencyCode"]);
		}

		// ---- Lines -> Add... on a calculation saved without a contract opens the entry selector

		static string[] CalculationWithoutContract(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateCalculation");
				Find<Control>(w.PresentationControl, "textNumber").Text = values[0];
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				CalculationGridLines lines = (CalculationGridLines)Tab(w, "Lines");
				Answer<CalculationSelectorDialog>(d =>
				{
					r.Add("selector opened");
					d.Close();
				});
				lines.ContextMenu.MenuItems[0].PerformClick();
				w.Close();
				return r;
			});
		}

		[Fact]
		public void CalculationWithoutContractOpensEntrySelector()
		{
			string[] seen = Run("CalculationWithoutContract", "NC-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Has(seen, "saved True");
			Has(seen, "selector opened");
			NoMessage(seen);
		}

		// ---- a new calculation takes a contract without a start date; its period is the current month, to its last day

		[Fact]
		public void ANewCalculationTakesAContractWithoutAStartDate()
		{
			int project = Project();
			string number = "UC-" + project;
			string[] seen = Run("NewDocumentWithLines", "Pjm5.CreateCalculation", Companies(project)[1].ToString(Inv), project.ToString(Inv), number, "0");
			Has(seen, "saved True");
			NoMessage(seen);
			Assert.Equal(project, Int(Sql("SELECT ProjectID FROM Calculation WHERE Number = @p0", number)));
			DateTime today = DateTime.Today;
			Assert.Equal(new DateTime(today.Year, today.Month, DateTime.DaysInMonth(today.Year, today.Month)), Sql("SELECT PeriodEnd FROM Calculation WHERE Number = @p0", number));
		}

		// ---- a new calculation closed untouched asks nothing, though it took its contract's dates and discount

		static string[] NewCalculationClosed(string[] values)
		{
			return Started(main =>
			{
				// the supplier's only contract is taken by the new calculation, so its load fills the project's defaults
				object company = App.Settings.DefaultCompany;
				App.Settings.DefaultCompany = int.Parse(values[0]);
				try
				{
					FrameWindowBase w = Created(main, "Pjm5.CreateCalculation");
					List<string> r = new List<string> { "contract " + Find<DropDownList>(w.PresentationControl, "dropContract").Value,
						"dirty " + ((EditorControl)w.PresentationControl).Dirty };
					w.Close();
					return r;
				}
				finally
				{
					App.Settings.DefaultCompany = company;
				}
			});
		}

		[Fact]
		public void NewCalculationClosedUntouchedAsksNothing()
		{
			int project = Project();
			Sql("UPDATE Project SET ProjectTypeID = 1, StartDate = '2024-03-01' WHERE ID = @p0", project);
			string[] seen = Run("NewCalculationClosed", Companies(project)[0].ToString(Inv));
			Has(seen, "contract " + project);
			Has(seen, "dirty False");
			NoMessage(seen);
		}

		// ---- the billing assistant lists a project's schedule, and its row's actions run

		static string[] BillingAssistant(string[] values)
		{
			return Started(main =>
			{
				Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
				for (int i = 0; !bar.SelectedButton.Links.Any(l => l.Text == "Billing assistant"); i++)
					bar.SelectedIndex = i;
				bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Billing assistant")));
				List<string> r = new List<string>();
				foreach (string command in new[] { "Pjm6.NextPaymentPeriod", "Pjm5.OpenCalculation" })
				{
					Grid grid = (Grid)main.PresentationControl;
					grid.Row = grid.GetRows().ToList().FindIndex(row => Convert.ToString(((DataRowView)row.DataRow)["ProjectID"]) == values[0]);
					main.UpdateUI(); // what the next idle does: the list's commands follow the row
					r.Add(command + " " + main.ExecuteCommand(command));
				}
				FrameWindowBase opened = Application.OpenForms.OfType<FrameWindowBase>().FirstOrDefault(f => f != main && f.PresentationControl is Garrotro.ProjectMate.UI.Calculation);
				r.Add("calculation window " + (opened != null));
				if (opened != null)
					opened.Close();
				return r;
			});
		}

		[Fact]
		public void BillingAssistantRowRunsItsActions()
		{
			int project = Project();
			Calculation(project);
			int schedule = Int(Sql("INSERT INTO AssistantRecurrence (ProjectID, DocumentType, StartDate, RecurrenceType, `Interval`, DayOfMonth) " +
				"VALUES (@p0, 1, '2024-01-01', 2, 1, 1); SELECT LAST_INSERT_ID()", project));
			Sql("UPDATE Project SET CalculationRecurrencePatternID = @p0, CalculationNextPaymentDate = '2030-01-01' WHERE ID = @p1", schedule, project);
			string[] seen = Run("BillingAssistant", project.ToString(Inv));
			Has(seen, "Pjm6.NextPaymentPeriod True");
			Has(seen, "Pjm5.OpenCalculation True");
			Has(seen, "calculation window True");
			NoMessage(seen);
			Assert.Equal(new DateTime(2030, 2, 1), Convert.ToDateTime(Sql("SELECT CalculationNextPaymentDate FROM Project WHERE ID = @p0", project)));
		}

		// ---- a statement is made from an invoice made from a calculation

		static string[] StatementOfInvoice(string[] values)
		{
			return Started(main => Opened("Pjm5.Invoice", int.Parse(values[0]), w =>
			{
				Answer<StatementFromInvoice>(d =>
				{
					Find<Control>(d, "textNumber").Text = values[1];
					Ok(d);
				});
				return new[] { "statement " + w.ExecuteCommand("Pjm5.GenerateStatementFromInvoice") };
			}));
		}

		[Fact]
		public void StatementFromInvoiceOfCalculation()
		{
			int project = Project();
			int calculation = ApprovedCalculation(project);
			int account = BankAccount(Companies(project)[0]);
			int invoice = Int(Row("CALL pjm5GenerateInvoiceFromRecord(@p0, @p1, @p2, '2024-04-01', 'Invoice', @p3, 'RUB', 1, 0, NULL, NULL)",
				"<CalculationData><Calculation><ID>" + calculation + "</ID></Calculation></CalculationData>", ClassOf("Pjm5.Calculation"), "I-" + project, account)["ID"]);
			string number = "S-" + project;
			string[] seen = Run("StatementOfInvoice", invoice.ToString(Inv), number);
			NoMessage(seen);
			DataRow statement = Row("SELECT ID, CurrencyCode, PeriodStart FROM Statement WHERE Number = @p0", number);
			Assert.True(statement != null, string.Join("\n", seen));
			Assert.Equal("RUB", statement["CurrencyCode"]);
			Assert.Equal(new DateTime(2024, 3, 1), Convert.ToDateTime(statement["PeriodStart"]));
		}

		// ---- approving a calculation removes the billable mark of its entries

		static string[] ApproveCalculation(string[] values)
		{
			return Started(main =>
			{
				// the approval's transition handlers as the command runs them (the command finds the post handler among all loaded
				// assemblies, which in a test's domain include some whose types do not load)
				int id = int.Parse(values[0]);
				Garrotro.Adf.CommandBars.ProcessData pre = Garrotro.ProjectMate.UI.Calculation.PreTransitionToApproved(id);
				return new[] { "approved " + Garrotro.ProjectMate.UI.Calculation.PostTransitionToApproved(id, pre).Result };
			});
		}

		[Fact]
		public void ApprovingCalculationRemovesBillableMark()
		{
			int project = Project();
			int calculation = ApprovedCalculation(project);
			Sql("UPDATE Calculation SET State = 1 WHERE ID = @p0", calculation);
			string[] seen = Run("ApproveCalculation", calculation.ToString(Inv));
			Has(seen, "approved True");
			// the question about the billable mark is the only message
			Assert.True(seen.Count(s => s.StartsWith("MessageBoxForm")) == 1, string.Join("\n", seen));
			Assert.Equal(0, Int(Sql("SELECT COUNT(*) FROM CalculationLine l JOIN TimeEntry t ON t.ID = l.DocumentID WHERE l.CalculationID = @p0 AND t.Billable",
				calculation)));
		}

		// ---- a new calculation's discount (Discount, Percent, 10 typed key by key) is stored with it

		static string[] CalculationDiscount(string[] values)
		{
			return Started(main =>
			{
				FrameWindowBase w = Created(main, "Pjm5.CreateCalculation");
				Control document = w.PresentationControl;
				Contract(document, values[0], values[1], values[2]);
				Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(document, "comboBoxDiscountType").SelectedIndex = 1; // Discount
				Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(document, "comboBoxDiscountView").SelectedIndex = 0; // Percent
				TextBox box = All(Find<NumericEditEx>(document, "numericDiscountPercent")).OfType<TextBox>().Single();
				box.Focus();
				foreach (char key in "10")
					box.SelectedText = key.ToString(); // typed: each key at the caret
				w.UpdateUI();
				List<string> r = new List<string> { "saved " + w.ExecuteCommand("Save") };
				w.Close();
				return r;
			});
		}

		[Fact]
		public void NewCalculationKeepsItsDiscount()
		{
			int project = Project();
			Sql("UPDATE Project SET ProjectTypeID = 1, StartDate = '2024-03-01' WHERE ID = @p0", project);
			string number = "D-" + project;
			string[] seen = Run("CalculationDiscount", Companies(project)[1].ToString(Inv), project.ToString(Inv), number);
			Has(seen, "saved True");
			NoMessage(seen);
			DataRow c = Row("SELECT DiscountType, DiscountView, DiscountPercent FROM Calculation WHERE Number = @p0", number);
			Assert.Equal(new object[] { 1, 0, 0.1m }, new object[] { Int(c[0]), Int(c[1]), Dec(c[2]) });
		}

		// ---- a service's unit picked on its card is stored

		static string[] ServiceUnit(string[] values)
		{
			return Started(main => Opened("Pjm5.Service", int.Parse(values[0]), w =>
			{
				DropDownList unit = Find<DropDownList>(w.PresentationControl, "comboUOM");
				unit.SelectedIndex = unit.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "day");
				w.UpdateUI();
				return new[] { "saved " + w.ExecuteCommand("Save") };
			}));
		}

		[Fact]
		public void AServicesUnitPickedOnItsCardIsStored()
		{
			int type = Int(Sql("INSERT INTO ServiceType (Code, FileAs, State) VALUES ('ST', 'Support', 1); SELECT LAST_INSERT_ID()"));
			int service = Int(Sql("INSERT INTO Service (Code, FileAs, ServiceTypeID) VALUES ('U', @p0, @p1); SELECT LAST_INSERT_ID()",
				"Service " + Guid.NewGuid().ToString("N"), type));
			string[] seen = Run("ServiceUnit", service.ToString(Inv));
			Has(seen, "saved True");
			NoMessage(seen);
			Assert.Equal(3, Int(Sql("SELECT UOMID FROM Service WHERE ID = @p0", service)));
		}

		// ---- Word document by template... on a calculation's Lines tab writes the calculation's lines for {Lines}

		/// <summary>Answers a file dialog (Mono's form of it) with the file, as typed into its name box and opened.</summary>
		static void PickFile(Form dialog, string file)
		{
			FileDialog owner = Get<FileDialog>(dialog, "owner");
			Get<ComboBox>(owner, "fileNameComboBox").Text = file;
			Get<Button>(owner, "openSaveButton").PerformClick();
		}

		static string[] WordByTemplate(string[] values)
		{
			return Started(main => Opened("Pjm5.Calculation", int.Parse(values[0]), w =>
			{
				Type dialog = typeof(Form).Assembly.GetType("System.Windows.Forms.CommonDialog+DialogForm");
				Answer(dialog, open =>
				{
					PickFile(open, values[1]);
					Answer(dialog, save => PickFile(save, values[2]));
				});
				Tab(w, "Lines");
				return new[] { "word " + w.ExecuteCommand("Pjm5.CreateWordDocumentByTemplate") };
			}));
		}

		[Fact]
		public void WordDocumentByTemplateWritesTheCalculationsLines()
		{
			int calculation = ApprovedCalculation(Project());
			string template = Path.Combine(Path.GetTempPath(), "template-" + calculation + ".txt"), target = Path.ChangeExtension(template, ".doc");
			File.WriteAllText(template, "{Number}\n{Lines}");
			File.Delete(target);
			string[] seen = Run("WordByTemplate", calculation.ToString(Inv), template, target);
			Assert.True(File.Exists(target), string.Join("\n", seen));
			Assert.Equal(2, File.ReadAllLines(target).Count(l => l.Contains("\tWork\t")));
		}

		// ---- an invoice's amounts in the contract currency show its lines' prices and totals with VAT

		static string[] InvoiceContractCurrencyPrice(string[] values)
		{
			return Started(main => Opened("Pjm5.Invoice", int.Parse(values[0]), w =>
			{
				w.ExecuteCommand("Pjm5.ShowPaymentProjectCurrency");
				GridEX grid = Get<GridEX>(Get<AccountingGrid>(w.PresentationControl, "gridLines"), "gridLines");
				object price = grid.GetRow(0).Cells["PriceWithVAT"].Value, total = grid.GetRow(0).Cells["SumWithVAT"].Value;
				w.ExecuteCommand("Pjm5.ShowPaymentCurrency");
				return new[] { "price " + Convert.ToString(price, Inv), "total " + Convert.ToString(total, Inv) };
			}));
		}

		[Fact]
		public void InvoiceShowsItsPricesInTheContractCurrency()
		{
			int invoice = Invoice(Project(), "CC-" + Guid.NewGuid().ToString("N").Substring(0, 8), false);
			string[] seen = Run("InvoiceContractCurrencyPrice", invoice.ToString(Inv));
			Has(seen, "price 1200.0000");
			Has(seen, "total 1200.0000");
		}

		// ---- Create statement... on an assignment in another currency than its contract's: the dialog, the lines and the card in the contract's

		static string[] AssignmentStatementInContractCurrency(string[] values)
		{
			return Started(main =>
			{
				List<string> r = new List<string>();
				r.AddRange(Opened("Pjm5.ServiceAssignment", int.Parse(values[0]), w =>
				{
					Answer<StatementFromServiceAssignment>(d =>
					{
						r.Add("dialog " + string.Join(" ", new[] { "numericRate", "numericPayment", "numericPaymentVAT" }
							.Select(n => Dec(Find<NumericEditEx>(d, n).Value).ToString("0.00", Inv))));
						Find<Control>(d, "textNumber").Text = values[1];
						Ok(d);
					});
					return new[] { "statement " + w.ExecuteCommand("Pjm6.GenerateStatementFromServiceAssignment") };
				}));
				object statement = Sql("SELECT MAX(ID) FROM Statement WHERE Number = @p0", values[1]);
				if (!(statement is DBNull))
					r.AddRange(Opened("Pjm5.Statement", Int(statement), w => new[] { Find<Control>(w.PresentationControl, "labelTotal").Text }));
				return r;
			});
		}

		[Fact]
		public void AssignmentInAnotherCurrencyMakesAStatementInTheContractsCurrency()
		{
			int project = Project();
			Sql("INSERT INTO CurrencyRate (CurrencyCode, BaseCurrencyCode, Date, Rate) VALUES ('EUR', 'RUB', CURRENT_DATE, 90) ON DUPLICATE KEY UPDATE Rate = 90");
			int assignment = Int(Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, Price, CurrencyCode) VALUES ('Euro support', @p0, 100, 'EUR'); " +
				"SELECT LAST_INSERT_ID()", project));
			string number = "SAE-" + project;
			string[] seen = Run("AssignmentStatementInContractCurrency", assignment.ToString(Inv), number);
			NoMessage(seen);
			// 100 euros at 90 roubles and the contract's 20 % VAT
			Has(seen, "dialog 90.00 10800.00 1800.00");
			Has(seen, "Total: 10800.00, VAT: 1800.00 RUB");
			DataRow line = Row("SELECT l.Price, l.VAT, l.PricePC, l.VATPC FROM FinanceLine l JOIN Statement s ON s.ID = l.OwnerID WHERE l.OwnerClass = @p0 AND s.Number = @p1",
				ClassOf("Pjm5.Statement"), number);
			Assert.Equal(new[] { 9000m, 1800m, 9000m, 1800m }, line.ItemArray.Select(Dec));
		}
	}
}
