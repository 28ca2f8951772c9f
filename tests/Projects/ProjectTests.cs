using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI;
using Janus.Windows.GridEX;
using Xunit;

namespace Garrotro.Tests.Projects
{
	/// <summary>
	/// The project screens (Garrotro.ProjectMate.UI) in the main program started with the shipped Config/config.xml behind the licence check
	/// (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER,
	/// PJM_SQL_DATABASE, PJM_SQL_USER, PJM_SQL_PASSWORD, else 127.0.0.1, ProjectMate, pjm, pjm). Each test makes its own rows.
	/// </summary>
	public class ProjectTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static object Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		static string Unique(string text)
		{
			return text + " " + Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		/// <summary>Runs the scenario (a static method of this class taking the values) in a new application domain.</summary>
		static string[] Run(string scenario, params string[] values)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Scenario runner = (Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName);
				return runner.Run(scenario, values);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario, string[] values)
			{
				return (string[])typeof(ProjectTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action once the main window shows, then closes it. Any other window that shows
		/// and is not of a type the test answers itself is added to the result as its type and texts, and closed.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action, params Type[] answered)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && !answered.Any(t => t.IsInstanceOfType(form)) && handled.Add(form))
						{
							if (form is MainFrame)
							{
								MainFrame main = (MainFrame)form;
								main.BeginInvoke((MethodInvoker)delegate
								{
									try
									{
										seen.InsertRange(0, action(main));
									}
									catch (Exception ex)
									{
										seen.Insert(0, ex.ToString());
									}
									main.Close();
								});
							}
							else
							{
								seen.Add(form.GetType().Name + ": " + string.Join(" ", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
								form.Close();
							}
						}
				};
				timer.Start();
				// The program's own Main (a wizard takes its window icon from the entry assembly).
				AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectMate.exe"), new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)All(form).First(c => c.Name == name && c.Visible);
		}

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call).</summary>
		static void Answer<T>(Action<T> handle) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form != null)
				{
					timer.Dispose();
					handle(form);
				}
			};
			timer.Start();
		}

		/// <summary>Runs the wizard of the main window's command, its pages answered by the steps in turn (each given the dialog).</summary>
		static string[] Wizard(FrameWindowBase main, string command, params Action<WizardDialogBase>[] steps)
		{
			List<string> seen = new List<string>();
			Answer<WizardDialogBase>(wizard =>
			{
				try
				{
					foreach (Action<WizardDialogBase> step in steps)
					{
						step(wizard);
					}
					// A progress page runs the wizard's job once it shows; the completion page follows.
					for (DateTime until = DateTime.Now.AddSeconds(30); !(wizard.CurrentPage is CompleteWizardPage) && DateTime.Now < until; Thread.Sleep(20))
						Application.DoEvents();
					seen.Add(Find<Control>(wizard, "labelHeader").Text);
				}
				catch (Exception ex)
				{
					seen.Add(ex.ToString());
				}
				wizard.Close();
			});
			main.ExecuteCommand(command);
			return seen.ToArray();
		}

		static void Next(WizardDialogBase wizard)
		{
			All(wizard).OfType<WizardButton>().First(b => b.Action == WizardAction.Next && b.Visible && b.Enabled).PerformClick();
		}

		static void Finish(WizardDialogBase wizard)
		{
			All(wizard).OfType<WizardButton>().First(b => b.Action == WizardAction.Finish && b.Visible && b.Enabled).PerformClick();
		}

		/// <summary>Moves the item of the page's available list named so to its chosen list.</summary>
		static void Choose(WizardDialogBase wizard, string name)
		{
			ListView available = Find<ListView>(wizard, "listAvailable");
			available.SelectedItems.Clear();
			available.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
			Find<ButtonEx>(wizard, "buttonAdd").PerformClick();
		}

		/// <summary>Ticks the row of the page's grid whose column holds the text, by a click on its box.</summary>
		static void Tick(WizardDialogBase wizard, string grid, string column, string text)
		{
			GridEX gridEX = Find<GridEX>(wizard, grid);
			GridEXRow row = gridEX.GetRows().First(r => Convert.ToString(r.Cells[column].Value) == text);
			DataGridView view = All(gridEX).OfType<DataGridView>().First();
			System.Drawing.Rectangle box = view.GetCellDisplayRectangle(view.Columns.Cast<DataGridViewColumn>().First(c => c.Tag == gridEX.RootTable.Columns["Selected"]).Index, row.Position, false);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0);
			foreach (string e in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
				typeof(Control).GetMethod(e, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { click });
		}

		static string[] ActivityTypesAndExpenseCodes(string[] values)
		{
			return Started(main => Wizard(main, "Pjm5.InvokeActivityExpenseWizard",
				Next,
				w => { Find<RadioButton>(w, "radiobutton2").Checked = true; Next(w); },
				w => { Find<CheckBox>(w, "checkBox4").Checked = true; Next(w); },
				w => { Choose(w, values[0]); Next(w); },
				w => { Tick(w, "gridEX1", "Code", values[1]); Next(w); },
				w => { Choose(w, values[2]); Next(w); },
				w => { Choose(w, values[3]); Next(w); },
				Finish), typeof(WizardDialogBase));
		}

		static string[] ProjectFromTemplate(string[] values)
		{
			List<string> seen = new List<string>();
			string[] wizard = Started(main =>
			{
				string[] result = Wizard(main, "Pjm5.CreateProjectUsingTemplate",
					w => { ListView list = Find<ListView>(w, "listView1"); list.Items.Cast<ListViewItem>().First(i => i.Text == values[0]).Selected = true; Next(w); },
					w => { Find<Janus.Windows.CalendarCombo.CalendarCombo>(w, "calendarStart").Value = new DateTime(2031, 9, 1); Next(w); },
					Next,
					Next,
					w => { Find<CheckBox>(w, "chkSetProjectStateOpen").Checked = true; Next(w); },
					Finish);
				// The new project opens in its window.
				TabbedChildFrame frame = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault();
				if (frame != null)
				{
					seen.Add(frame.PresentationName);
					frame.Close();
				}
				return result;
			}, typeof(WizardDialogBase), typeof(TabbedChildFrame));
			return wizard.Concat(seen).ToArray();
		}

		[Fact]
		public void AProjectCreatedFromATemplateGetsTheTemplatesTasksAndParticipants()
		{
			string template = Unique("Template"), supplier = Unique("Supplier");
			object supplierID = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", supplier);
			object templateID = Sql("INSERT INTO Project (Code, Name, State, ProjectTypeID, SupplierCompanyID, StartDate, EndDate) "
				+ "VALUES (@p0, @p0, 4, 2, @p1, '2030-01-07', '2030-01-31'); SELECT LAST_INSERT_ID()", template, supplierID);
			Sql("INSERT INTO Task (EmployeeID, Subject, StartDate, DueDate, ProjectID, TaskIndex) VALUES "
				+ "(1, 'Survey', '2030-01-07', '2030-01-09', @p0, 1), (1, 'Report', '2030-01-14', '2030-01-15', @p0, 2)", templateID);
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", Unique("Employee"));
			Sql("INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (@p0, @p1)", templateID, employee);
			string[] seen = Run("ProjectFromTemplate", template);
			Assert.Equal(new[] { "The project is created", "Project" }, seen);
			object project = Sql("SELECT ID FROM Project WHERE TemplateID = @p0 AND State = 2", templateID);
			Assert.Equal("Survey 2031-09-01|Report 2031-09-08", Sql("SELECT GROUP_CONCAT(CONCAT(Subject, ' ', DATE(StartDate)) ORDER BY TaskIndex SEPARATOR '|') FROM Task WHERE ProjectID = @p0", project));
			Assert.Equal(Convert.ToInt64(employee), Convert.ToInt64(Sql("SELECT EmployeeID FROM Assignment WHERE ProjectID = @p0", project)));
		}

		static string[] EditedTemplate(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Project templates", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Template");
				Find<Control>(frame, "textComments").Text = values[1];
				frame.UpdateUI();
				frame.ExecuteCommand("SaveAndClose");
				bool closed = WaitFor(() => !frame.Visible);
				if (!closed)
					frame.ExecuteCommand("Undo"); // the card left unsaved would stop the program's close with its question
				return new[] { "closed " + closed };
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AProjectTemplateIsSavedFromItsCard()
		{
			string template = Unique("Template"), comments = Unique("Kick-off first");
			Sql("INSERT INTO Project (Code, Name, State) VALUES (@p0, @p0, 4)", template);
			Assert.Equal(new[] { "closed True" }, Run("EditedTemplate", template, comments));
			Assert.Equal(comments, Sql("SELECT Comments FROM Project WHERE Code = @p0", template));
		}

		/// <summary>Shows the navigator's list and selects its row whose column holds the text.</summary>
		static void Select(MainFrame main, string list, string column, string text)
		{
			Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
			for (int i = 0; !bar.SelectedButton.Links.Any(l => l.Text == list); i++)
				bar.SelectedIndex = i;
			Garrotro.Adf.UI.WonderBar.WonderBarButton button = bar.SelectedButton;
			button.SelectLink(button.Links.IndexOf(button.Links.First(l => l.Text == list)));
			Grid grid = (Grid)main.PresentationControl;
			grid.Row = grid.GetRows().ToList().FindIndex(r => Convert.ToString(((System.Data.DataRowView)r.DataRow)[column]) == text);
			main.UpdateUI(); // what the next idle does: the list's commands follow the row
		}

		static string[] EmployeeRates(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				FrameWindowBase window = main;
				if (values.Length > 2)
				{
					// From the project's window, a task of its Tasks tab selected.
					main.ExecuteCommand("Open");
					window = Frame("Tasks");
					((Grid)window.PresentationControl).Row = 0;
				}
				return Wizard(window, "Pjm5.ChangeEmployeeRates",
					w => { Find<Janus.Windows.CalendarCombo.CalendarCombo>(w, "calendarStartDate").Value = new DateTime(2031, 1, 1);
						Find<Janus.Windows.CalendarCombo.CalendarCombo>(w, "calendarEndDate").Value = new DateTime(2031, 12, 31); Next(w); },
					w =>
					{
						GridEX grid = Find<GridEX>(w, "gridEmployees");
						GridEXRow row = grid.GetRows().First(r => Convert.ToString(r.Cells["Name"].Value) == values[1]);
						// The rate typed (Equal rates ticked), then Return.
						DataGridView view = All(grid).OfType<DataGridView>().First();
						view.CurrentCell = view[view.Columns.Cast<DataGridViewColumn>().First(c => (c.Tag as GridEXColumn)?.Key == "Rate").Index, row.Position];
						view.BeginEdit(true);
						view.EditingControl.Text = "45";
						view.EndEdit();
						row.Cells["OvertimeRate"].Value = 60m;
						Finish(w);
					});
			}, typeof(WizardDialogBase), typeof(TabbedChildFrame));
		}

		/// <summary>From the Projects list, and from the project's window with a task selected (the task's ID is no project's here).</summary>
		[Fact]
		public void TheRatesWizardSavesTheRatesTypedForTheProjectsEmployees()
		{
			string code = Unique("P"), name = Unique("Employee");
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", name);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", code);
			object assignment = Sql("INSERT INTO Assignment (ProjectID, EmployeeID, StandardRate, OvertimeRate) VALUES (@p0, @p1, 30, 30); SELECT LAST_INSERT_ID()", project, employee);
			Assert.Equal(new[] { "The rates are changed" }, Run("EmployeeRates", code, name));
			Assert.Equal("45.0000 60.0000", Sql("SELECT CONCAT(StandardRate, ' ', OvertimeRate) FROM Assignment WHERE ID = @p0", assignment));
			Sql("UPDATE Assignment SET StandardRate = 30, OvertimeRate = 30 WHERE ID = @p0; INSERT INTO Task (ID, EmployeeID, Subject, ProjectID) "
				+ "SELECT GREATEST(COALESCE(MAX(ID), 0), @p1) + 1, 1, 'Survey', @p1 FROM Task", assignment, project);
			Assert.Equal(new[] { "The rates are changed" }, Run("EmployeeRates", code, name, "Tasks"));
			Assert.Equal("45.0000 60.0000", Sql("SELECT CONCAT(StandardRate, ' ', OvertimeRate) FROM Assignment WHERE ID = @p0", assignment));
		}

		/// <summary>Runs the command (values[3]) on the row of the list (values[0]) whose column (values[1]) holds values[2].</summary>
		static string[] CommandOnARow(string[] values)
		{
			return Started(main =>
			{
				Select(main, values[0], values[1], values[2]);
				main.ExecuteCommand(values[3]);
				return new string[0];
			});
		}

		/// <summary>The service's ID is a project's too.</summary>
		[Fact]
		public void EmployeeRatesOnTheServicesListOpensNoWizard()
		{
			string service = Unique("Audit");
			Sql("INSERT INTO Service (ID, FileAs) SELECT GREATEST(COALESCE(MAX(ID), 0), (SELECT COALESCE(MAX(ID), 0) FROM Project)) + 1, @p0 FROM Service", service);
			Sql("INSERT INTO Project (ID, Code, Name) SELECT ID, FileAs, FileAs FROM Service WHERE FileAs = @p0", service);
			Assert.Empty(Run("CommandOnARow", "Services", "FileAs", service, "Pjm5.ChangeEmployeeRates"));
		}

		[Fact]
		public void ServicePriceOnTheTasksListOpensNoWizard()
		{
			string task = Unique("Survey");
			Sql("INSERT INTO Task (EmployeeID, Subject) VALUES (1, @p0)", task);
			Assert.Empty(Run("CommandOnARow", "Tasks", "Subject", task, "Pjm5.ChangeServicePrice"));
		}

		static string[] ChangePrices(string[] values)
		{
			return Started(main => Wizard(main, "Pjm5.ChangePrices",
				Next,
				w => { Choose(w, values[0]); Next(w); },
				w => { Choose(w, values[1]); Next(w); },
				w => { Choose(w, "(не указан)"); Next(w); },
				w => { Choose(w, "(не указана)"); Next(w); },
				w => { Find<ComboBoxEx>(w, "comboBox1").SelectedItem = "RUB"; Next(w); },
				w =>
				{
					ComboBox services = Find<ComboBox>(w, "comboService");
					services.SelectedIndex = services.FindStringExact(values[2]);
					Find<NumericEditEx>(w, "numericPrice").Value = 150m;
					Next(w);
				},
				Finish), typeof(WizardDialogBase));
		}

		/// <summary>A service of the price list (RUB 200) assigned at 100 to a project of the customer and manager, and to another project.</summary>
		static object[] ServiceAssignments(string customer, string manager, string service)
		{
			object customerID = Sql("INSERT INTO Company (FileAs) VALUES (@p0); SELECT LAST_INSERT_ID()", customer);
			object managerID = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", manager);
			object project = Sql("INSERT INTO Project (Code, Name, CustomerCompanyID, ManagerID) VALUES (@p0, @p0, @p1, @p2); SELECT LAST_INSERT_ID()",
				Unique("P"), customerID, managerID);
			object other = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			object serviceID = Sql("INSERT INTO Service (Code, FileAs) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", service);
			Sql("INSERT INTO ServicePrice (ServiceID, CurrencyCode, Price) VALUES (@p0, 'RUB', 200)", serviceID);
			object assignment = Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, ServiceID, CurrencyCode, Price) VALUES (@p0, @p1, @p2, 'RUB', 100); "
				+ "SELECT LAST_INSERT_ID()", service, project, serviceID);
			object otherAssignment = Sql("INSERT INTO ServiceAssignment (FileAs, ProjectID, ServiceID, CurrencyCode, Price) VALUES (@p0, @p1, @p2, 'RUB', 100); "
				+ "SELECT LAST_INSERT_ID()", service, other, serviceID);
			return new[] { assignment, otherAssignment };
		}

		[Fact]
		public void TheChangePricesWizardGivesTheFilteredProjectsAssignmentsOfTheServiceTheNewPrice()
		{
			string customer = Unique("Customer"), manager = Unique("Manager"), service = Unique("Audit");
			object[] assignments = ServiceAssignments(customer, manager, service);
			Assert.Equal(new[] { "The prices are changed" }, Run("ChangePrices", customer, manager, service));
			Assert.Equal(150m, Sql("SELECT Price FROM ServiceAssignment WHERE ID = @p0", assignments[0]));
			Assert.Equal(100m, Sql("SELECT Price FROM ServiceAssignment WHERE ID = @p0", assignments[1]));
		}

		static string[] ServicePrice(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Services", "FileAs", values[1]);
				return Wizard(main, "Pjm5.ChangeServicePrice",
					Next,
					w =>
					{
						Find<ListView>(w, "listView2").Items[0].Selected = true;
						NumericEditEx price = Find<NumericEditEx>(w, "textBox1");
						price.Select();
						price.Text = "250";
						Find<ListView>(w, "listView2").Select();
						Next(w);
					},
					w => { Find<CheckBox>(w, "checkBox3").Checked = true; Next(w); },
					w => { Find<CheckBox>(w, "checkBox4").Checked = true; Next(w); },
					w => { Choose(w, values[0]); Next(w); },
					w => { Tick(w, "gridEX1", "Price", "100"); Next(w); },
					Finish);
			}, typeof(WizardDialogBase));
		}

		[Fact]
		public void TheServicePriceWizardGivesTheChosenProjectsAssignmentsThePriceListsPrice()
		{
			string customer = Unique("Customer"), service = Unique("Audit");
			object[] assignments = ServiceAssignments(customer, Unique("Manager"), service);
			Assert.Equal(new[] { "The service's assignments are changed" }, Run("ServicePrice", customer, service));
			Assert.Equal(250m, Sql("SELECT Price FROM ServiceAssignment WHERE ID = @p0", assignments[0]));
			Assert.Equal(100m, Sql("SELECT Price FROM ServiceAssignment WHERE ID = @p0", assignments[1]));
			Assert.Equal(250m, Sql("SELECT p.Price FROM ServicePrice p JOIN Service s ON s.ID = p.ServiceID WHERE s.FileAs = @p0", service));
		}

		/// <summary>Lets the program run until the condition holds, 30 s at most.</summary>
		static bool WaitFor(Func<bool> condition)
		{
			for (DateTime until = DateTime.Now.AddSeconds(30); !condition() && DateTime.Now < until; Thread.Sleep(20))
				Application.DoEvents();
			return condition();
		}

		/// <summary>The document window that opens, shown on its tab.</summary>
		static TabbedChildFrame Frame(string tab)
		{
			TabbedChildFrame frame = null;
			WaitFor(() => (frame = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault(f => f.Visible)) != null && frame.PresentationControl != null);
			frame.LinkManager.Links.Cast<Link>().First(l => l.Text == tab).Navigate();
			WaitFor(() => frame.PresentationName == tab);
			return frame;
		}

		static string[] AssignedTask(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Tasks", "Subject", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Task");
				Answer<AssignmentSelectorDialog>(dialog =>
				{
					GridEX grid = Find<GridEX>(dialog, "gridList");
					grid.Row = grid.GetRows().ToList().FindIndex(r => Convert.ToString(((System.Data.DataRowView)r.DataRow)["FileAs"]) == values[1]);
					Find<ButtonEx>(dialog, "buttonOK").PerformClick();
				});
				Find<ButtonEx>(frame, "pictureButtonAssignment").PerformClick();
				frame.UpdateUI(); // what the next idle does: Save follows the change
				List<string> seen = new List<string> { "saved " + frame.ExecuteCommand("Save") };
				frame.Close();
				// The employee's window lists his tasks.
				Select(main, "Contacts", "FileAs", values[1]);
				main.ExecuteCommand("Open");
				frame = Frame("Tasks");
				seen.Add((string)((Garrotro.ProjectMate.Booking.UI.EmployeeTasksGrid)frame.PresentationControl).SelectedRow["TaskName"]);
				frame.Close();
				return seen;
			}, typeof(AssignmentSelectorDialog), typeof(TabbedChildFrame));
		}

		[Fact]
		public void ATaskAssignedToAnEmployeeShowsInHisAssignments()
		{
			string name = Unique("Employee"), subject = Unique("Survey");
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", name);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			object assignment = Sql("INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", project, employee);
			Sql("INSERT INTO Task (EmployeeID, Subject, StartDate, DueDate, ProjectID) VALUES (1, @p0, '2031-06-02', '2031-06-04', @p1)", subject, project);
			Assert.Equal(new[] { "saved True", subject }, Run("AssignedTask", subject, name));
			Assert.Equal(Convert.ToInt64(employee), Convert.ToInt64(Sql("SELECT t.EmployeeID FROM Task t JOIN TaskAssignment a ON a.TaskID = t.ID WHERE a.AssignmentID = @p0", assignment)));
		}

		/// <summary>Opens the task (its Assignments tab) and the card of its first assignee by a click on the name.</summary>
		static TabbedChildFrame AssignmentCard(MainFrame main, string subject, out TabbedChildFrame task)
		{
			Select(main, "Tasks", "Subject", subject);
			main.ExecuteCommand("Open");
			TabbedChildFrame tab = task = Frame("Assignments"), card = null;
			DataGridView view = All(tab.PresentationControl).OfType<DataGridView>().First();
			typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view,
				new object[] { new DataGridViewCellEventArgs(view.Columns.Cast<DataGridViewColumn>().First(c => c is DataGridViewLinkColumn).Index, 0) });
			WaitFor(() => (card = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault(f => f != tab && f.Visible)) != null && card.PresentationControl != null);
			return card;
		}

		/// <summary>A task of the project (its subject) whose one assignee is a new employee; returns the assignment's ID.</summary>
		static object TaskOfANewEmployee(object project, string subject)
		{
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", Unique("Employee"));
			object assignment = Sql("INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", project, employee);
			Sql("INSERT INTO Task (EmployeeID, Subject, StartDate, DueDate, ProjectID) VALUES (1, @p0, '2031-06-02', '2031-06-04', @p1); "
				+ "INSERT INTO TaskAssignment (TaskID, AssignmentID) VALUES (LAST_INSERT_ID(), @p2)", subject, project, assignment);
			return assignment;
		}

		static string[] ChangedAssignment(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame task, card = AssignmentCard(main, values[0], out task);
				Find<NumericEditEx>(card, "numericStandardRate").Value = 55m;
				Find<CheckBoxEx>(card, "checkApprover").Checked = true;
				card.UpdateUI(); // what the next idle does: Save follows the change
				List<string> seen = new List<string> { card.PresentationName, "saved " + card.ExecuteCommand("Save") };
				card.Close();
				task.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AnAssignmentOpensFromItsTasksAssignmentsTabAndKeepsWhatIsChangedThere()
		{
			string subject = Unique("Survey");
			object assignment = TaskOfANewEmployee(Sql("INSERT INTO Project (Code, Name, ProjectTypeID) VALUES (@p0, @p0, 1); SELECT LAST_INSERT_ID()", Unique("P")), subject);
			Assert.Equal(new[] { "Assignment", "saved True" }, Run("ChangedAssignment", subject));
			Assert.Equal("55.0000 1", Sql("SELECT CONCAT(StandardRate, ' ', Approver) FROM Assignment WHERE ID = @p0", assignment));
		}

		static string[] QualifiedAssignment(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame task, card = AssignmentCard(main, values[0], out task);
				Find<DropDownList>(card, "comboQualificationID").Value = int.Parse(values[1]);
				card.UpdateUI(); // what the next idle does: Save follows the change
				List<string> seen = new List<string> { "open " + card.Visible, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00} {1:0.00}",
					Find<NumericEditEx>(card, "numericStandardRate").Value, Find<NumericEditEx>(card, "numericOvertimeRate").Value), "saved " + card.ExecuteCommand("Save") };
				card.Close();
				task.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AQualificationPickedOnAnAssignmentGivesItsRateInTheProjectsCurrency()
		{
			string subject = Unique("Survey"), lawyer = Unique("Lawyer");
			// The start-up master given the qualification's rates in roubles and euros; a project in euros.
			Sql("CALL pjm6MasterCreateSystemObjects(@p0, 1, @r)", "<MasterInfo><QualificationList><Qualification Description=\"" + lawyer + "\">" +
				"<QualificationRate Standard=\"1500\" CurrencyCode=\"RUB\" /><QualificationRate Standard=\"10\" CurrencyCode=\"EUR\" /></Qualification></QualificationList></MasterInfo>");
			object qualification = Sql("SELECT ID FROM Qualification WHERE FileAs = @p0", lawyer);
			object assignment = TaskOfANewEmployee(Sql("INSERT INTO Project (Code, Name, ProjectTypeID, CurrencyCode) VALUES (@p0, @p0, 1, 'EUR'); SELECT LAST_INSERT_ID()",
				Unique("P")), subject);
			Assert.Equal(new[] { "open True", "10.00 10.00", "saved True" }, Run("QualifiedAssignment", subject, qualification.ToString()));
			Assert.Equal("10.0000 10.0000", Sql("SELECT CONCAT(StandardRate, ' ', OvertimeRate) FROM Assignment WHERE ID = @p0", assignment));
		}

		/// <summary>Whether the main window's list shows a row whose column holds the text.</summary>
		static bool Listed(MainFrame main, string list, string column, string text)
		{
			Select(main, list, column, text);
			Grid grid = (Grid)main.PresentationControl;
			return grid.GetRows().Any(r => Convert.ToString(((System.Data.DataRowView)r.DataRow)[column]) == text);
		}

		static string[] AcceptedRequest(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Task requests", "FileAs", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Task request");
				frame.UpdateUI();
				Garrotro.Adf.UI.ToolBar.ToolBar bar = (Garrotro.Adf.UI.ToolBar.ToolBar)frame.ToolBar;
				List<string> seen = new List<string> { "accept offered " + bar.Buttons["Pjm5.AcceptTaskRequest"].Visible };
				Answer<TaskRequestAcceptDialog>(dialog => Find<ButtonEx>(dialog, "buttonOK").PerformClick());
				frame.ExecuteCommand("Pjm5.AcceptTaskRequest");
				seen.Add("closed " + WaitFor(() => !frame.Visible));
				// His tasks list it now.
				seen.Add("listed " + Listed(main, "Tasks", "Subject", values[0]));
				return seen;
			}, typeof(TaskRequestAcceptDialog), typeof(TabbedChildFrame));
		}

		[Fact]
		public void ATaskRequestAcceptedByTheEmployeeBecomesHisTask()
		{
			string subject = Unique("Review");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			// Asked of the user's employee (1, ProjectMate Administrator) by someone else.
			object request = Sql("INSERT INTO TaskRequest (FileAs, ProjectID, EmployeeID, StartTime, DueTime, ManHour) " +
				"VALUES (@p0, @p1, 1, '2031-07-01 09:00', '2031-07-03 18:00', 240); SELECT LAST_INSERT_ID()", subject, project);
			Sql("INSERT INTO TaskRequestAssignment (TaskRequestID, EmployeeID) VALUES (@p0, 1)", request);
			Assert.Equal(new[] { "accept offered True", "closed True", "listed True" }, Run("AcceptedRequest", subject));
			Assert.Equal(1L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM Task t JOIN TaskRequestAssignment a ON a.TaskID = t.ID " +
				"WHERE a.TaskRequestID = @p0 AND a.Accepted AND t.EmployeeID = 1 AND t.Subject = @p1 AND t.ProjectID = @p2", request, subject, project)));
		}

		static string[] EditedRequest(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Task requests", "FileAs", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Task request");
				Find<Control>(frame, "textFileAs").Text = values[0] + " edited";
				frame.UpdateUI();
				return new[] { frame.Text, "saved " + frame.ExecuteCommand("Save") };
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void ATaskRequestIsEditedAndSavedInItsWindow()
		{
			string subject = Unique("Request");
			Sql("INSERT INTO TaskRequest (FileAs, EmployeeID) VALUES (@p0, 1)", subject);
			Assert.Equal(new[] { subject + " - Task request", "saved True" }, Run("EditedRequest", subject));
			Assert.Equal(1L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM TaskRequest WHERE FileAs = @p0", subject + " edited")));
		}

		static string[] IssueWithField(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Issues", "Subject", "");
				// A new issue starts in the project last used (the user's settings, kept between runs).
				Garrotro.ProjectMate.Data.Settings.SetDefaultProject(typeof(Issue), int.Parse(values[0]));
				main.ExecuteCommand("New");
				TabbedChildFrame frame = Frame("Issue");
				Find<Garrotro.Adf.UI.DocumentReference>(frame, "listProject").Value = int.Parse(values[0]);
				Find<Garrotro.Adf.UI.BasicControl.TextBoxEx>(frame, "textFileAs").Text = values[1];
				UDFComboBox field = Find<UDFComboBox>(frame, "comboUDF1");
				List<string> seen = new List<string> { Find<Label>(frame, "labelUDF1").Text + ": " + string.Join(",", field.Items.Cast<object>()) };
				field.SelectedItem = values[2];
				frame.UpdateUI();
				seen.Add("saved " + frame.ExecuteCommand("Save"));
				frame.Close();
				// Opened again from the list, refreshed as the user does, the issue shows the code kept.
				main.ExecuteCommand("Refresh");
				Select(main, "Issues", "Subject", values[1]);
				main.ExecuteCommand("Open");
				frame = Frame("Issue");
				seen.Add(Find<UDFComboBox>(frame, "comboUDF1").Text);
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AnIssueSavedWithAUserDefinedFieldKeepsIt()
		{
			string subject = Unique("Crash"), code = Unique("P");
			// The card limits its assignees to the own company's employees.
			Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1)", Unique("Own"));
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", code);
			object list = Sql("INSERT INTO NamedList (ProjectID, Name) VALUES (@p0, 'Components'); SELECT LAST_INSERT_ID()", project);
			Sql("INSERT INTO NamedListEntry (NamedListID, Code) VALUES (@p0, 'Screens'), (@p0, 'Database')", list);
			Sql("INSERT INTO NamedListBinding (ProjectID, UDFIndex, NamedListID, UDFCaption) VALUES (@p0, 1, @p1, 'Component')", project, list);
			Assert.Equal(new[] { "Component: ,Database,Screens", "saved True", "Database" },
				Run("IssueWithField", Convert.ToString(project), subject, "Database"));
			Assert.Equal("Database", Sql("SELECT UDF1 FROM Issue WHERE Subject = @p0 AND ProjectID = @p1", subject, project));
			Assert.Equal(code + "-", ((string)Sql("SELECT Number FROM Issue WHERE Subject = @p0", subject)).Substring(0, code.Length + 1));
		}

		static string[] IssueDue(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Issues", "Subject", "");
				Garrotro.ProjectMate.Data.Settings.SetDefaultProject(typeof(Issue), int.Parse(values[0]));
				main.ExecuteCommand("New");
				TabbedChildFrame frame = Frame("Issue");
				Find<Garrotro.Adf.UI.BasicControl.TextBoxEx>(frame, "textFileAs").Text = values[1];
				// The Due box's date picked as its drop-down's Right key picks the next day, then its hour stepped by Up.
				Control[] parts = Find<Garrotro.Adf.UI.Calendar>(frame, "calendarDueTime").Controls.Cast<Control>().OrderBy(c => c.Left).ToArray();
				Janus.Windows.CalendarCombo.CalendarCombo date = (Janus.Windows.CalendarCombo.CalendarCombo)parts[0], time = (Janus.Windows.CalendarCombo.CalendarCombo)parts[1];
				date.Value = date.Value.AddDays(1);
				time.Value = time.Value.AddHours(3);
				List<string> seen = new List<string> { time.Text };
				frame.UpdateUI();
				seen.Add("saved " + frame.ExecuteCommand("Save"));
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		/// <summary>An issue's due date is stored with the time its Due box shows (the date picked carries none of its own).</summary>
		[Fact]
		public void AnIssuesDueDateIsStoredWithTheTimeItsDueBoxShows()
		{
			string subject = Unique("Crash");
			Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1)", Unique("Own"));
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			Assert.Equal(new[] { "15:00", "saved True" }, Run("IssueDue", Convert.ToString(project), subject));
			Assert.Equal(DateTime.Today.AddDays(1).AddHours(15), Sql("SELECT DueDate FROM Issue WHERE Subject = @p0", subject));
		}

		static string[] IssueResolution(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Issues", "Subject", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Resolution");
				Find<DropDownList>(frame, "comboResolution").Value = 2;
				Find<Control>(frame, "textResolution").Text = values[1];
				frame.UpdateUI();
				List<string> seen = new List<string> { frame.PresentationControl.GetType().Name, "saved " + frame.ExecuteCommand("Save") };
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AnIssuesResolutionIsSavedFromItsResolutionTab()
		{
			string subject = Unique("Crash"), resolution = Unique("Works as designed");
			Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1)", Unique("Own"));
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			Sql("INSERT INTO Issue (ProjectID, Subject, Number) VALUES (@p0, @p1, 'N1')", project, subject);
			Assert.Equal(new[] { "IssueResolution", "saved True" }, Run("IssueResolution", subject, resolution));
			Assert.Equal("2 " + resolution, Sql("SELECT CONCAT(ResolutionID, ' ', Resolution) FROM Issue WHERE Subject = @p0", subject));
		}

		static string[] IssueProjects(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Issues", "Subject", values[0]);
				Control extension = ((Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator).SelectionControl;
				Grid grid = (Grid)main.PresentationControl;
				Func<string> rows = () => string.Join(",", grid.GetRows().Select(r => Convert.ToString(((System.Data.DataRowView)r.DataRow)["Subject"])));
				List<string> seen = new List<string> { extension.GetType().Name + ": " + rows() };
				All(extension).OfType<RadioButton>().First(r => r.Text == values[1]).Checked = true;
				seen.Add(rows());
				return seen;
			});
		}

		/// <summary>The Issues list shows its issue projects (IssueExtension) in the navigator: the first filters it at once, another when chosen.</summary>
		[Fact]
		public void TheIssuesListsProjectsInTheNavigatorFilterIt()
		{
			string first = Unique("P"), second = first + "B", a = Unique("Crash"), b = Unique("Crash");
			object p1 = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", first);
			object p2 = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", second);
			Sql("INSERT INTO Issue (ProjectID, Subject, Number) VALUES (@p0, @p1, 'N1'), (@p2, @p3, 'N2')", p1, a, p2, b);
			Sql("INSERT INTO IssueProject (UserID, ProjectID) VALUES (adfGetCurrentUserID(), @p0), (adfGetCurrentUserID(), @p1)", p1, p2);
			try
			{
				Assert.Equal(new[] { "IssueExtension: " + a, b }, Run("IssueProjects", a, second));
			}
			finally
			{
				// Other tests find their issues in the unfiltered list.
				Sql("DELETE FROM IssueProject WHERE ProjectID IN (@p0, @p1)", p1, p2);
			}
		}

		/// <summary>The project's Contract tab makes a contract addendum (its toolbar's command), saved in its window.</summary>
		static string[] ContractAddendum(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame project = Frame("Contract");
				project.ExecuteCommand("Pjm5.CreateContractAddendum");
				TabbedChildFrame addendum = null;
				WaitFor(() => (addendum = Application.OpenForms.OfType<TabbedChildFrame>().LastOrDefault(f => f != project)) != null && addendum.PresentationControl != null);
				Find<Control>(addendum, "textFileAs").Text = values[1];
				addendum.UpdateUI();
				List<string> seen = new List<string> { Find<Control>(addendum, "listProject").Text, "saved " + addendum.ExecuteCommand("Save") };
				addendum.Close();
				project.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AnAddendumMadeOnAProjectsContractTabIsSavedUnderTheProject()
		{
			string code = Unique("P"), subject = Unique("Extra works");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", code);
			Assert.Equal(new[] { code, "saved True" }, Run("ContractAddendum", code, subject));
			Assert.Equal(Convert.ToInt64(project), Convert.ToInt64(Sql("SELECT ProjectID FROM ContractAddendum WHERE FileAs = @p0", subject)));
		}

		[Fact]
		public void TheActivityTypesWizardAddsTheChosenTypesAndCodesToTheFilteredProjects()
		{
			string customer = Unique("Customer"), code = Unique("P"), type = Unique("Design"), expense = Unique("Travel");
			object customerID = Sql("INSERT INTO Company (FileAs) VALUES (@p0); SELECT LAST_INSERT_ID()", customer);
			object project = Sql("INSERT INTO Project (Code, Name, CustomerCompanyID) VALUES (@p0, @p0, @p1); SELECT LAST_INSERT_ID()", code, customerID);
			object other = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			object typeID = Sql("INSERT INTO ActivityType (Name) VALUES (@p0); SELECT LAST_INSERT_ID()", type);
			object expenseID = Sql("INSERT INTO ExpenseCode (Name) VALUES (@p0); SELECT LAST_INSERT_ID()", expense);
			Assert.Equal(new[] { "The projects are updated" }, Run("ActivityTypesAndExpenseCodes", customer, code, type, expense));
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM ProjectActivityType WHERE ProjectID = @p0 AND ActivityTypeID = @p1 AND State = 1", project, typeID));
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM ProjectExpenseCode WHERE ProjectID = @p0 AND ExpenseCodeID = @p1 AND State = 1", project, expenseID));
			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM ProjectActivityType WHERE ProjectID = @p0", other));
		}

		/// <summary>Clicks the button of the window's toolbar that runs the command, as the user does.</summary>
		static void Click(FrameWindowBase frame, string command)
		{
			frame.UpdateUI();
			((Garrotro.Adf.UI.ToolBar.ToolBar)frame.ToolBar).Buttons[command].PerformClick();
		}

		/// <summary>The framework's message box, answered Yes by <see cref="Yes"/>.</summary>
		static readonly Type Box = typeof(App).Assembly.GetType("Garrotro.Adf.UI.MessageBox+MessageBoxForm");

		/// <summary>Answers the next message box (opened after this call) Yes.</summary>
		static void Yes()
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => Box.IsInstanceOfType(f) && f.Visible);
				if (box != null)
				{
					timer.Dispose();
					All(box).OfType<IButtonControl>().First(b => ((Control)b).Text.Replace("&", "") == "Yes").PerformClick();
				}
			};
			timer.Start();
		}

		/// <summary>File -> New on the Projects list, the number (also its name) and the supplier typed.</summary>
		static TabbedChildFrame NewProject(MainFrame main, string number, string supplier)
		{
			Select(main, "Projects", "Number", "");
			main.ExecuteCommand("New");
			TabbedChildFrame frame = Frame("Project");
			Find<Control>(frame, "textNumber").Text = number;
			Find<Control>(frame, "textFileAs").Text = number;
			Find<DocumentReference>(frame, "listSupplierID").Value = int.Parse(supplier);
			return frame;
		}

		static string[] ProjectWithNumber(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = NewProject(main, values[0], values[1]);
				Find<Janus.Windows.CalendarCombo.CalendarCombo>(frame, "calendarEndDate").Value = new DateTime(2031, 6, 30);
				Find<Janus.Windows.CalendarCombo.CalendarCombo>(frame, "calendarDate").Value = new DateTime(2031, 3, 3);
				frame.UpdateUI();
				List<string> seen = new List<string> { "saved " + frame.ExecuteCommand("Save") };
				frame.Close();
				// Opened again from the list (with no invoice expiration period), every tab of its card.
				Sql("UPDATE Project SET InvoiceExpirationPeriod = NULL WHERE Code = @p0", values[0]);
				main.ExecuteCommand("Refresh");
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				frame = Frame("Project");
				seen.Add(Find<Control>(frame, "textNumber").Text);
				foreach (Link link in frame.LinkManager.Links.Cast<Link>().Skip(1))
				{
					link.Navigate();
					seen.Add(frame.PresentationName);
				}
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void AProjectSavedWithATypedNumberOpensFromTheListWithEachTabOfItsCard()
		{
			string number = Unique("ALPHA");
			object supplier = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", Unique("Own"));
			string[] seen = Run("ProjectWithNumber", number, supplier.ToString());
			Assert.Equal(new[] { "saved True", number, "Parameters", "Tasks", "Task budget", "MS Project", "Contract", "Billing", "Balance" }, seen.Take(9));
			// Besides, only the question whether the manager joins the participants.
			Assert.All(seen.Skip(9), s => Assert.Contains("participants", s));
		}

		static string[] ProjectWithoutEnd(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = NewProject(main, values[0], values[1]);
				Find<Janus.Windows.CalendarCombo.CalendarCombo>(frame, "calendarDate").Value = new DateTime(2026, 12, 10);
				frame.UpdateUI();
				List<string> seen = new List<string> { "saved " + frame.ExecuteCommand("Save") };
				Find<NumericEditEx>(frame, "numericDuration").Text = "8";
				seen.Add(string.Format("end {0:yyyy-MM-dd}", Find<Janus.Windows.CalendarCombo.CalendarCombo>(frame, "calendarEndDate").BindableValue));
				((EditorControl)frame.PresentationControl).Dirty = false; // closed without a question, saved or not
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void ANewProjectIsSavedWithoutAnEndAndADurationTypedGivesTheEnd()
		{
			string number = Unique("OPEN");
			object supplier = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", Unique("Own"));
			string[] seen = Run("ProjectWithoutEnd", number, supplier.ToString());
			Assert.Equal(new[] { "saved True", "end 2026-12-21" }, seen.Take(2));
			Assert.All(seen.Skip(2), s => Assert.Contains("participants", s));
			Assert.Equal(DBNull.Value, Sql("SELECT EndDate FROM Project WHERE Code = @p0", number));
		}

		static string[] ProjectWithPlan(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Project");
				List<string> seen = new List<string> { "start " + Find<Janus.Windows.CalendarCombo.CalendarCombo>(frame, "calendarDate").ReadOnly,
					"currency " + Find<DropDownList>(frame, "comboCurrencyCode").ReadOnly, "stage " + Find<DropDownList>(frame, "comboProjectStage").ReadOnly };
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		/// <summary>A stored project linked to an MS Project plan opens with its start, currency and stage locked.</summary>
		[Fact]
		public void AProjectLinkedToAPlanOpensWithItsStageLocked()
		{
			string code = Unique("P");
			object project = Sql("INSERT INTO Project (Code, Name, ProjectStageID) VALUES (@p0, @p0, 2); SELECT LAST_INSERT_ID()", code);
			Sql("INSERT INTO MsProject (ProjectID, Guid, DatabaseGuid, Name) VALUES (@p0, UUID(), UUID(), @p1)", project, code);
			Assert.Equal(new[] { "start True", "currency True", "stage True" }, Run("ProjectWithPlan", code));
		}

		static string[] ProjectChoices(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Parameters");
				Find<CheckBox>(frame, "checkCloseIssue").Checked = true;
				Find<CheckBox>(frame, "checkUseSubProjects").Checked = true;
				frame.UpdateUI();
				List<string> seen = new List<string> { "saved " + frame.ExecuteCommand("Save") };
				frame = Frame("Contract");
				Find<ComboBoxEx>(frame, "comboStatementCurrency").SelectedIndex = 1;
				Find<ComboBoxEx>(frame, "comboInvoiceCurrency").SelectedIndex = 1;
				Find<ComboBoxEx>(frame, "comboBoxStatementCurrencyPoint").SelectedIndex = 1;
				Find<RadioButton>(frame, "radioInvoiceCurrencyPoint").PerformClick();
				Find<DropDownList>(frame, "comboBankAccount").Value = int.Parse(values[1]);
				frame.UpdateUI();
				seen.Add("saved " + frame.ExecuteCommand("Save"));
				frame = Frame("Billing");
				Find<Control>(frame, "textFileAs").Text = values[0];
				foreach (string box in Billing)
					Find<CheckBox>(frame, box).Checked = true;
				frame.UpdateUI();
				seen.Add("saved " + frame.ExecuteCommand("Save"));
				frame.Close();
				// Opened again from the list: what its tabs show.
				main.ExecuteCommand("Refresh");
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				frame = Frame("Parameters");
				seen.Add(string.Join(" ", new[] { "checkRequestSupport", "checkOpenIssue", "checkCloseIssue", "checkUseSubProjects" }.Select(n => Find<CheckBox>(frame, n).Checked)));
				frame = Frame("Contract");
				seen.Add(string.Join(" | ", new[] { "comboStatementCurrency", "comboInvoiceCurrency", "comboBoxStatementCurrencyPoint", "comboBankAccount" }.Select(n => Find<Control>(frame, n).Text)));
				seen.Add("invoice rate " + Find<RadioButton>(frame, "radioInvoiceCurrencyPoint").Checked);
				frame = Frame("Billing");
				seen.Add(Find<Control>(frame, "textFileAs").Text + " " + string.Join(" ", Billing.Select(n => Find<CheckBox>(frame, n).Checked)));
				frame.Close();
				return seen;
			}, typeof(TabbedChildFrame));
		}

		static readonly string[] Billing = { "checkGroupCalculationLines", "checkShowRates", "checkShowReportActivityTypes", "checkGroupByProjects" };

		/// <summary>A project's issue flags (Parameters), print currencies, statement and invoice rates and bank account
		/// (Contract) and billing name and options are stored from its tabs and shown again when it reopens.</summary>
		[Fact]
		public void AProjectsParametersContractAndBillingChoicesAreKeptWhenItReopens()
		{
			string code = Unique("P");
			object supplier = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", Unique("Own"));
			object account = Sql("INSERT INTO BankAccount (CompanyID, Account, CurrencyCode, Bank) VALUES (@p0, 'A-1', 'RUB', 'Bank'); SELECT LAST_INSERT_ID()", supplier);
			Sql("INSERT INTO Project (Code, Name, State, SupplierCompanyID, CurrencyCode, Color) VALUES (@p0, @p0, 2, @p1, 'RUB', 255)", code, supplier);
			Assert.Equal(new[] { "saved True", "saved True", "saved True", "True False True True",
				"National currency | National currency | Payment date | A-1, Bank", "invoice rate True", code + " True True True True" }, Run("ProjectChoices", code, account.ToString()));
			Assert.Equal("1 0 1 1 1 1 1 1 " + account + " 1 1 1 1", Sql("SELECT CONCAT_WS(' ', SupportsRequestManagement, OpenIssue, CloseIssue, UseSubProjects, StatementPrintCurrency, "
				+ "InvoicePrintCurrency, StatementCurrencyPoint, PaymentCurrencyPoint, BankAccountID, GroupCalculationLines, ShowRates, ShowReportActivityTypes, "
				+ "GroupByProjects) FROM Project WHERE Code = @p0", code));
			// The colour box is hidden (time entries take their colour elsewhere), so the stored colour stays.
			Assert.Equal("255", Sql("SELECT Color FROM Project WHERE Code = @p0", code).ToString());
		}

		static string[] CommandsOfWindows(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Project");
				Click(frame, "Pjm6.AddFrequentlyUsed");
				List<string> seen = new List<string> { "frequent " + Sql("SELECT COUNT(*) FROM FrequentProject WHERE ProjectID = @p0", values[1]) };
				frame.Close();
				// The card of a task request opens from its Documents tab.
				Select(main, "Task requests", "FileAs", values[2]);
				main.ExecuteCommand("Open");
				frame = Frame("Documents");
				((Grid)frame.PresentationControl).Row = 0;
				Click(frame, "Pjm5.OpenDocumentCard");
				TabbedChildFrame card = null;
				WaitFor(() => (card = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault(f => f != frame && f.Visible && f.PresentationControl != null)) != null);
				seen.Add(card.Text + ": " + string.Join(",", ((Grid)card.PresentationControl).GetRows().Select(r => ((System.Data.DataRowView)r.DataRow)["FileAs"])));
				return seen;
			}, typeof(TabbedChildFrame));
		}

		[Fact]
		public void TheCommandsTheWindowsHandleRunFromTheirToolbars()
		{
			string code = Unique("P"), request = Unique("Sign");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", code);
			object card = Sql("INSERT INTO DocumentCard (FolderID, FileAs) VALUES (1, 'Lease'); SELECT LAST_INSERT_ID()");
			Sql("INSERT INTO DocumentItem (DocumentCardID, State, FileAs, FileName) VALUES (@p0, 1, 'lease.pdf', 'lease.pdf')", card);
			object id = Sql("INSERT INTO TaskRequest (FileAs, ProjectID, EmployeeID, DocumentCardID) VALUES (@p0, @p1, 1, @p2); SELECT LAST_INSERT_ID()", request, project, card);
			Sql("INSERT INTO TaskRequestAssignment (TaskRequestID, EmployeeID) VALUES (@p0, 1)", id);
			Assert.Equal(new[] { "frequent 1", "Lease - Document card: lease.pdf" }, Run("CommandsOfWindows", code, project.ToString(), request));
		}

		static string[] CompletedTask(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Tasks", "Subject", "");
				main.ExecuteCommand("New");
				TabbedChildFrame frame = Frame("Task");
				// The project typed by name is looked up among the active projects as the box is left.
				DocumentReference project = Find<DocumentReference>(frame, "listProject");
				project.Text = values[2];
				typeof(TextListBox).GetMethod("ResolveText", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(project, null);
				if (project.Value == DBNull.Value)
				{
					project.Text = "";
					frame.Close();
					return new[] { "no active project " + values[2] };
				}
				Find<TextBoxEx>(frame, "textFileAs").Text = values[0];
				Find<CheckBox>(frame, "checkReminder").Checked = true;
				Find<Calendar>(frame, "calendarDueTime").Value = DateTime.Now.AddDays(1);
				frame.UpdateUI();
				frame.ExecuteCommand("Save");
				Click(frame, "Pjm5.CompleteTask");
				List<string> seen = new List<string> { Sql("SELECT CONCAT(State, ' ', Complete) FROM Task WHERE Subject = @p0", values[0]).ToString(),
					Sql("SELECT ID FROM Task WHERE Subject = @p0", values[0]).ToString() };
				frame.Close();
				main.ExecuteCommand("Refresh");
				Select(main, "Tasks", "Subject", values[0]);
				Yes();
				main.ExecuteCommand("Delete");
				return seen;
			}, typeof(TabbedChildFrame), Box);
		}

		[Fact]
		public void ANewTaskRaisesItsNamedEventIsCompletedAndDeletedWithItsReminder()
		{
			string subject = Unique("Call");
			string code = Unique("P");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", code);
			object rule = Sql("INSERT INTO SubscriptionRule (UserID, FileAs, State) VALUES (2, @p0, 1); SELECT LAST_INSERT_ID()", subject);
			Sql("INSERT INTO SubscriptionRuleType VALUES (@p0, 1); INSERT INTO SubscriptionRuleWay (SubscriptionRuleID, NotificationWayID) VALUES (@p0, 1)", rule);
			try
			{
				string[] seen = Run("CompletedTask", subject, project.ToString(), code);
				Assert.Equal("3 1", seen[0]);
				Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Task WHERE Subject = @p0", subject));
				Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Reminder WHERE DocumentClass = 2 AND DocumentID = @p0", seen[1]));
				Assert.Equal(1L, Sql("SELECT COUNT(*) FROM SubscriptionEvent WHERE SubscriptionTypeID = 1 AND DocumentFileAs = @p0", subject));
			}
			finally
			{
				Sql("DELETE FROM SubscriptionRuleType WHERE SubscriptionRuleID = @p0; DELETE FROM SubscriptionRuleWay WHERE SubscriptionRuleID = @p0; " +
					"DELETE FROM SubscriptionRule WHERE ID = @p0; DELETE FROM SubscriptionEvent WHERE DocumentFileAs = @p1", rule, subject);
			}
		}

		/// <summary>Each project is opened from the list and closed by its window's Close project: the first on its card, the next on its Tasks tab with a task selected,
		/// whose card asks about its active task (answered Yes); then whether the window shows it read-only.</summary>
		static string[] ClosedProjects(string[] values)
		{
			return Started(main => values.Select(code =>
			{
				Select(main, "Projects", "Number", code);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame(code == values[0] ? "Project" : "Tasks");
				if (frame.PresentationControl is Grid)
				{
					((Grid)frame.PresentationControl).Row = 0;
					Yes();
				}
				Click(frame, "Pjm5.ProjectClose");
				WaitFor(() => frame.ReadOnly);
				string closed = code + " " + Sql("SELECT State FROM Project WHERE Code = @p0", code) + " read-only " + frame.ReadOnly;
				frame.Close();
				return closed;
			}).ToList(), typeof(TabbedChildFrame), Box);
		}

		[Fact]
		public void AProjectIsClosedFromItsCardAndFromItsTasksTab()
		{
			string first = Unique("P"), second = Unique("P");
			Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0)", first);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", second);
			Sql("INSERT INTO Task (EmployeeID, Subject, ProjectID, Complete) VALUES (1, 'Survey', @p0, 0)", project);
			Assert.Equal(new[] { first + " 5 read-only True", second + " 5 read-only True" }, Run("ClosedProjects", first, second));
		}

		static string[] ProjectActivityTypes(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Projects", "Number", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Parameters");
				Answer<ContractActivityExpense>(dialog =>
				{
					Find<ButtonEx>(dialog, "buttonAllDestination").PerformClick();
					Find<ButtonEx>(dialog, "buttonOK").PerformClick();
				});
				Find<ButtonEx>(frame, "btnAddActivityTypes").PerformClick();
				frame.UpdateUI();
				List<string> seen = new List<string> { "saved " + frame.ExecuteCommand("Save") };
				frame.Close();
				return seen;
			}, typeof(ContractActivityExpense), typeof(TabbedChildFrame));
		}

		[Fact]
		public void TheActivityTypesChosenOnAProjectsParametersTabAreSaved()
		{
			string code = Unique("P");
			object project = Sql("INSERT INTO Project (Code, Name, ProjectTypeID) VALUES (@p0, @p0, 1); SELECT LAST_INSERT_ID()", code);
			object type = Sql("INSERT INTO ActivityType (Name) VALUES (@p0); SELECT LAST_INSERT_ID()", Unique("Design"));
			Assert.Equal(new[] { "saved True" }, Run("ProjectActivityTypes", code));
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM ProjectActivityType WHERE ProjectID = @p0 AND ActivityTypeID = @p1 AND State = 1", project, type));
		}

		static string[] DeletedIssue(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Issues", "Subject", values[0]);
				main.ExecuteCommand("Open");
				TabbedChildFrame frame = Frame("Issue");
				Yes();
				Click(frame, "Delete");
				return new[] { "closed " + WaitFor(() => !frame.Visible) };
			}, typeof(TabbedChildFrame), Box);
		}

		[Fact]
		public void AnIssueIsDeletedFromItsCard()
		{
			string subject = Unique("Crash");
			Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1)", Unique("Own"));
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", Unique("P"));
			Sql("INSERT INTO Issue (ProjectID, Subject, Number) VALUES (@p0, @p1, 'N1')", project, subject);
			Assert.Equal(new[] { "closed True" }, Run("DeletedIssue", subject));
			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Issue WHERE Subject = @p0", subject));
		}
	}
}
