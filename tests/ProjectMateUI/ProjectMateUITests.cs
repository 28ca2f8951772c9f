using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI;
using Xunit;

namespace Garrotro.Tests.ProjectMateUI
{
	/// <summary>
	/// The common ProjectMate screens (Garrotro.ProjectMate.UI) in the main program started with the shipped Config/config.xml behind the
	/// licence check (set here), each start in an application domain of its own, against the SQL Server stand-in
	/// (PJM_SQL_SERVER...); each screen is reached the way the program reaches it.
	/// </summary>
	public class ProjectMateUITests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static object[] Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					if (!reader.Read())
						return null;
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					return row;
				}
			}
		}

		static string NewName(string prefix)
		{
			return prefix + " " + Guid.NewGuid().ToString("N");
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
				return (string[])typeof(ProjectMateUITests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action once its main window shows, then closes the program; message boxes are
		/// closed and their texts, or the action's failure, come back in the result.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			bool started = false;
			using (System.Windows.Forms.Timer boxes = new System.Windows.Forms.Timer { Interval = 200 })
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				boxes.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
					{
						seen.Add(string.Join(" ", All(box).OfType<Label>().Select(c => c.Text)));
						box.Close();
					}
				};
				timer.Tick += delegate
				{
					MainFrame main = Application.OpenForms.OfType<MainFrame>().FirstOrDefault(f => f.Visible);
					if (main != null && !started)
					{
						started = true;
						timer.Stop();
						try
						{
							seen.AddRange(action(main));
						}
						catch (Exception ex)
						{
							seen.Add(ex.ToString());
						}
						main.Close();
					}
				};
				boxes.Start();
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>Handles the next window that matches when it shows (a modal one, opened after this call).</summary>
		static void Answer(Func<Form, bool> match, Action<Form> handle)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
				if (form != null)
				{
					timer.Dispose();
					handle(form);
				}
			};
			timer.Start();
		}

		static IEnumerable<Control> All(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		static void Click(Control parent, string name)
		{
			((IButtonControl)Find<Control>(parent, name)).PerformClick();
		}

		/// <summary>The selector made and read as the timer's edit dialog (Garrotro.Adf.SuperTimer) does: by type name, its SelectedItem.</summary>
		static string[] PickAProject(string[] values)
		{
			return Started(main =>
			{
				Answer(f => f is ProjectSelectorDialog, selector =>
				{
					Find<ComboBox>(selector, "comboSource").SelectedIndex = 4;
					ListViewItem item = Find<ListView>(selector, "listView1").Items.Cast<ListViewItem>().Single(i => i.Text == values[0]);
					item.Selected = true;
					item.Focused = true;
					Click(selector, "buttonOK");
				});
				using (Form form = (Form)Activator.CreateInstance(Type.GetType("Garrotro.ProjectMate.UI.ProjectSelectorDialog, Garrotro.ProjectMate.UI")))
				{
					DialogResult result = form.ShowDialog();
					DocumentRecord picked = (DocumentRecord)System.ComponentModel.TypeDescriptor.GetProperties(form)["SelectedItem"].GetValue(form);
					return new[] { result.ToString(), picked.Class.ToString(), picked.ID.ToString(), picked.FileAs };
				}
			});
		}

		[Fact]
		public void PickingAProjectInTheSelectorReturnsIt()
		{
			string code = NewName("P");
			int project = Convert.ToInt32(Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", code, "Name of " + code)[0]);
			Assert.Equal(new[] { "OK", "20", project.ToString(), "Name of " + code }, Run("PickAProject", code).Take(4));
		}

		/// <summary>The contract selector as the service assignment opens it: filtered by the typed name, then picked.</summary>
		static string[] PickAContract(string[] values)
		{
			return Started(main =>
			{
				int rows = -1;
				Answer(f => f is SelectorDialog, selector =>
				{
					Find<Control>(selector, "textName").Text = values[0];
					Click(selector, "buttonFind");
					rows = ((SelectorDialog)selector).RowCount;
					Click(selector, "buttonOK");
				});
				using (SelectorDialog dialog = new SelectorDialog("ContractSelector", false))
				{
					DialogResult result = dialog.ShowDialog(main);
					DocumentRecord picked = dialog.Selected;
					return new[] { result.ToString(), rows.ToString(), picked.Class.ToString(), picked.ID.ToString() };
				}
			});
		}

		[Fact]
		public void TheXmlSelectorFiltersAndReturnsAContract()
		{
			string code = NewName("C");
			int contract = Convert.ToInt32(Sql("INSERT INTO Project (Code, Name, ContractNumber) VALUES (@p0, 'Contract', @p0); SELECT LAST_INSERT_ID()", code)[0]);
			Sql("INSERT INTO Project (Code, Name, ContractNumber) VALUES (@p0, 'Other contract', @p0)", NewName("C"));
			Assert.Equal(new[] { "OK", "1", "20", contract.ToString() }, Run("PickAContract", code).Take(4));
		}

		/// <summary>Tools > Exchange rates: the rates of 10 January 2024 from the rates service (stand-in), saved.</summary>
		static string[] DownloadRates(string[] values)
		{
			return Started(main =>
			{
				string[] ticked = null;
				Answer(f => f is GetExchangeRatesDialog, dialog =>
				{
					Find<Garrotro.Adf.UI.CalendarCombo>(dialog, "calendarDate").Value = new DateTime(2024, 1, 10);
					Click(dialog, "buttonRefresh");
					Janus.Windows.GridEX.GridEX grid = Find<Janus.Windows.GridEX.GridEX>(dialog, "gridEX1");
					ticked = grid.GetCheckedRows().Select(r => (string)r.Cells["Code"].Value).OrderBy(c => c).ToArray();
					Click(dialog, "buttonOK");
					Click(dialog, "buttonCancel");
				});
				main.ExecuteCommand("Pjm5.GetExchangeRates");
				return ticked;
			});
		}

		[Fact]
		public void RatesDownloadedForADateAreSaved()
		{
			Sql("DELETE FROM CurrencyRate WHERE Date = '2024-01-10'");
			System.Net.HttpListener service = CurrencyRatesStandIn.CurrencyRatesServer.Start(8025, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rates.csv"));
			try
			{
				string[] seen = Run("DownloadRates");
				Assert.Equal(new[] { "All exchange rates are saved.", "EUR", "USD" }, seen.Take(3));
			}
			finally
			{
				service.Close();
			}
			Assert.Equal(new object[] { "EUR:98.8528 USD:90.4040" }, Sql("SELECT GROUP_CONCAT(CONCAT(CurrencyCode, ':', Rate) ORDER BY CurrencyCode SEPARATOR ' ') FROM CurrencyRate WHERE Date = '2024-01-10' AND BaseCurrencyCode = 'RUB'"));
		}

		/// <summary>
		/// A new calendar day as the settings form adds it, then Tools > Calendar employees: all removed, the one
		/// given added.
		/// </summary>
		static string[] NewCalendar(string[] values)
		{
			return Started(main =>
			{
				Answer(f => f is CalendarSettings, dialog =>
				{
					Find<Garrotro.Adf.UI.CalendarCombo>(dialog, "calendarDate").Value = DateTime.Parse(values[0]);
					Find<CheckBox>(dialog, "checkNonWorkingTime").Checked = true;
					Find<Control>(dialog, "textDescription").Text = values[1];
					Click(dialog, "buttonOK");
				});
				using (CalendarSettings settings = new CalendarSettings())
					settings.ShowDialog(main);
				Answer(f => f is CalendarEmployeeSettingsDialog, dialog =>
				{
					Click(dialog, "buttonRemoveAll");
					Find<ListView>(dialog, "listAvailable").Items.Cast<ListViewItem>().Single(i => i.Text == values[2]).Selected = true;
					// The dialog enables Add on its next idle.
					Answer(f => f == dialog && Find<Control>(f, "buttonAdd").Enabled, added =>
					{
						Click(added, "buttonAdd");
						Click(added, "buttonOK");
					});
				});
				main.ExecuteCommand("Pjm5.CalendarEmployees");
				return new string[0];
			});
		}

		[Fact]
		public void ANewCalendarWithEmployeesIsSaved()
		{
			string description = NewName("Holiday");
			DateTime day = new DateTime(2040, 1, 1).AddDays(new Random().Next(3000));
			string employee = NewName("Employee");
			int id = Convert.ToInt32(Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", employee)[0]);
			Assert.Empty(Run("NewCalendar", day.ToString("o"), description, employee));
			Assert.Equal(new object[] { day, true, false }, Sql("SELECT Date, NonWorkingTime, Recurrent FROM CalendarExclusion WHERE Description = @p0", description));
			Assert.Equal(new object[] { id.ToString() }, Sql("SELECT GROUP_CONCAT(EmployeeID) FROM CalendarEmployee WHERE UserID = adfGetCurrentUserID()"));
		}

		/// <summary>File > New > Activity type (a create command of the database with its CreateDocument job), then saved and
		/// opened from its list (Administration > Activity types).</summary>
		static string[] NewActivityType(string[] values)
		{
			return Started(main =>
			{
				List<string> seen = new List<string>();
				Answer(f => f is ModalFrame, frame =>
				{
					ActivityType editor = All(frame).OfType<ActivityType>().Single();
					seen.AddRange(new[] { editor.DataSource.Document.ClassName, editor.DataSource.State.ToString(), (editor.DataSource.ID == null).ToString(),
						Find<Control>(editor, "textFileAs").Text });
					Find<Control>(editor, "textFileAs").Text = values[0];
					Find<Control>(editor, "textCode").Text = "AT";
					((ModalFrame)frame).UpdateUI();
					((ModalFrame)frame).ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveID);
					frame.Close();
				});
				main.ExecuteCommand("Adf.NewActivityType");
				SelectActivityType(main, values[0]);
				Answer(f => f is ModalFrame, frame =>
				{
					seen.Add(frame.Text);
					frame.Close();
				});
				main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.OpenID);
				return seen;
			});
		}

		[Fact]
		public void ANewDocumentCommandOpensAnEmptyDocumentOfItsClass()
		{
			string name = NewName("Activity");
			string[] seen = Run("NewActivityType", name);
			Assert.Equal(new[] { "Adf.ActivityType", "0", "True", "", name + " - Activity type" }, seen);
			Assert.Equal(new object[] { "AT", 1 }, Sql("SELECT Code, State FROM ActivityType WHERE Name = @p0", name));
		}

		/// <summary>The activity type of the name selected in its list (Administration > Activity types).</summary>
		static void SelectActivityType(MainFrame main, string name)
		{
			Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<Garrotro.Adf.UI.WonderBar.WonderBarButton>().First(b => b.Link.Text == "Administration");
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Activity types")));
			Grid grid = (Grid)main.PresentationControl;
			grid.CurrentRow = grid.GetDataRows().First(r => ((DataRowView)r.DataRow)["FileAs"].ToString() == name);
			main.UpdateUI();
		}

		/// <summary>An activity type opened from its list (Administration > Activity types), its code changed and saved.</summary>
		static string[] SavedActivityType(string[] values)
		{
			return Started(main =>
			{
				SelectActivityType(main, values[0]);
				Answer(f => f is ModalFrame, frame =>
				{
					ActivityType editor = All(frame).OfType<ActivityType>().Single();
					Find<Control>(editor, "textCode").Text = "AT2";
					((ModalFrame)frame).UpdateUI();
					((ModalFrame)frame).ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveID);
					frame.Close();
				});
				main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.OpenID);
				return new string[0];
			});
		}

		[Fact]
		public void SavingAnActivityTypeWithTheColourPickerHiddenKeepsItsColour()
		{
			string name = NewName("Activity");
			Sql("INSERT INTO ActivityType (Name, Code, Color) VALUES (@p0, 'AT', -65536)", name);
			Assert.Empty(Run("SavedActivityType", name));
			Assert.Equal(new object[] { "AT2", -65536 }, Sql("SELECT Code, Color FROM ActivityType WHERE Name = @p0", name));
		}

		/// <summary>The navigator's link of the ProjectMate group; the row whose column has the value, if given, is selected.</summary>
		static Control Show(MainFrame main, string link, string column = null, string value = null)
		{
			Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<Garrotro.Adf.UI.WonderBar.WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == link)));
			Grid grid = (Grid)main.PresentationControl;
			if (column != null)
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)[column].ToString() == value);
			main.UpdateUI();
			return grid;
		}

		/// <summary>Runs the command of the main window and saves and closes the document window it opens once filled.</summary>
		static void Create(MainFrame main, string command, Action<TabbedChildFrame> fill)
		{
			main.ExecuteCommand(command);
			TabbedChildFrame window = Application.OpenForms.OfType<TabbedChildFrame>().Last();
			fill(window);
			window.UpdateUI();
			window.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveAndCloseID);
		}

		/// <summary>Opens the selected row of the main window's list; the window it opens.</summary>
		static TabbedChildFrame Open(MainFrame main)
		{
			main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.OpenID);
			return Application.OpenForms.OfType<TabbedChildFrame>().Last();
		}

		/// <summary>File > New > Company saved as the own company, then its row of Contacts opened.</summary>
		static string[] NewCompany(string[] values)
		{
			return Started(main =>
			{
				Show(main, "Contacts");
				Create(main, "Adf.NewCompany", window =>
				{
					Find<Control>(window, "textFileAs").Text = values[0];
					Find<Control>(window, "textCode").Text = "7701000001";
					Find<CheckBox>(window, "checkOwn").Checked = true;
				});
				main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.RefreshID);
				Show(main, "Contacts", "FileAs", values[0]);
				TabbedChildFrame opened = Open(main);
				return new[] { opened.Text, Find<CheckBox>(opened, "checkOwn").Checked.ToString(), Find<Control>(opened, "textCode").Text };
			});
		}

		[Fact]
		public void AnOwnCompanyMadeInContactsIsSavedAndOpensInItsWindow()
		{
			string name = NewName("Company");
			Assert.Equal(new[] { name + " - Company", "True", "7701000001" }, Run("NewCompany", name));
			Assert.Equal(new object[] { "7701000001", true }, Sql("SELECT LegalCode, Own FROM Company WHERE FileAs = @p0", name));
		}

		/// <summary>File > New > Contact of a company, then its row of Contacts opened.</summary>
		static string[] NewContact(string[] values)
		{
			return Started(main =>
			{
				Show(main, "Contacts");
				Create(main, "Adf.NewContact", window =>
				{
					Find<Control>(window, "textFirstName").Text = "Ivan";
					Find<Control>(window, "textLastName").Text = values[0];
					Find<DropDownList>(window, "comboCompany").Value = int.Parse(values[1]);
				});
				main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.RefreshID);
				Show(main, "Contacts", "FileAs", "Ivan " + values[0]);
				TabbedChildFrame opened = Open(main);
				return new[] { opened.Text, Find<DropDownList>(opened, "comboCompany").Value.ToString() };
			});
		}

		[Fact]
		public void APersonOfACompanyMadeInContactsIsSavedWithItsCompanyAndOpensInItsWindow()
		{
			string company = NewName("Company"), name = NewName("Petrov");
			object id = Sql("INSERT INTO Company (FileAs) VALUES (@p0); SELECT LAST_INSERT_ID()", company)[0];
			Assert.Equal(new[] { "Ivan " + name + " - Contact", id.ToString() }, Run("NewContact", name, id.ToString()));
			Assert.Equal(new object[] { company, false }, Sql("SELECT CompanyName, IsEmployee FROM Contact WHERE LastName = @p0", name));
		}

		/// <summary>The Appointments schedule, then a new appointment made in it with the selected one's row.</summary>
		static string[] NewAppointment(string[] values)
		{
			return Started(main =>
			{
				Schedule schedule = (Schedule)Show(main, "Appointments", "Subject", values[1]);
				List<string> seen = schedule.GetRows().Select(r => ((DataRowView)r.DataRow)["Subject"].ToString())
					.Where(s => s.StartsWith(values[0])).ToList();
				seen.Add(schedule.Presentation.Layout.GetType().Name);
				Create(main, "Pjm5.NewAppointment", window =>
				{
					seen.Add(Find<Garrotro.Adf.UI.CalendarCombo>(window, "calendarStartTime").Value.ToString("o"));
					Find<Control>(window, "textFileAs").Text = values[0] + " new";
				});
				return seen;
			});
		}

		[Fact]
		public void TheScheduleShowsAppointmentsByTimeAndANewOneTakesTheSelectedOnesTime()
		{
			string name = NewName("Meeting");
			DateTime day = new DateTime(2041, 1, 1).AddDays(new Random().Next(3000)).AddHours(10);
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", name)[0];
			Sql("INSERT INTO Appointment (EmployeeID, Subject, StartTime, EndTime) VALUES (@p0, @p1, @p2, @p3), (@p0, @p4, @p5, @p6)",
				employee, name + " b", day.AddDays(1), day.AddDays(1).AddHours(1), name + " a", day, day.AddHours(1));
			Assert.Equal(new[] { name + " a", name + " b", "ScheduleLayout", day.AddDays(1).ToString("o") }, Run("NewAppointment", name, name + " b"));
			Assert.Equal(new object[] { day.AddDays(1), day.AddDays(1).AddHours(1), Convert.ToInt32(employee) },
				Sql("SELECT StartTime, EndTime, EmployeeID FROM Appointment WHERE Subject = @p0", name + " new"));
		}

		/// <summary>Administration > Currencies: the list's New (the main window's Create) makes a currency, saved and listed.</summary>
		static string[] NewCurrency(string[] values)
		{
			return Started(main =>
			{
				Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
				bar.SelectedButton = bar.Controls.OfType<Garrotro.Adf.UI.WonderBar.WonderBarButton>().First(b => b.Link.Text == "Administration");
				bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Currencies")));
				main.UpdateUI();
				Create(main, "Create", window =>
				{
					Find<Control>(window, "textCode").Text = values[0];
					Find<Control>(window, "textFileAs").Text = values[1];
				});
				main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.RefreshID);
				return ((Grid)main.PresentationControl).GetRows().Select(r => ((DataRowView)r.DataRow)["FileAs"].ToString()).Where(n => n == values[1]);
			});
		}

		[Fact]
		public void ACurrencyIsAddedFromTheCurrenciesListsNew()
		{
			string code = "Z" + Guid.NewGuid().ToString("N").Substring(0, 2).ToUpperInvariant(), name = NewName("Currency");
			Sql("DELETE FROM Currency WHERE Code = @p0", code);
			Assert.Equal(new[] { name }, Run("NewCurrency", code, name));
			Assert.Equal(new object[] { code, 1 }, Sql("SELECT Code, State FROM Currency WHERE Name = @p0", name));
		}
	}
}
