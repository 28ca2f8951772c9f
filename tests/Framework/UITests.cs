using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Reminder.Controls;
using Garrotro.Adf.UI.WonderBar;
using Garrotro.Adf.UI.Wizard;
using Janus.Windows.GridEX;
using Xunit;

namespace Garrotro.Tests.Framework
{
	/// <summary>
	/// The framework's screens (issue 8): a dialog laid out by GridLayoutManager; lists, quick find, filter pane, view
	/// customisation and a wizard in the main program started with the shipped Config/config.xml behind the licence
	/// check (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER...).
	/// </summary>
	public class UITests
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
				return (string[])typeof(UITests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		static readonly HashSet<string> answered = new HashSet<string>();
		static readonly List<string> seen = new List<string>();

		/// <summary>
		/// Starts the program (its own Main: a wizard takes its icon from the entry assembly) and runs the action once the
		/// main window shows, then closes it. Any other window that shows and no Answer waits for goes to the result as its
		/// type and texts, and is closed.
		/// </summary>
		static string[] Started(Action<MainFrame> action)
		{
			App.License = new AdfRuntimeLicense();
			HashSet<Form> handled = new HashSet<Form>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !answered.Contains(f.GetType().Name) && handled.Add(f)).ToList())
						if (form is MainFrame)
							form.BeginInvoke((MethodInvoker)delegate
							{
								try
								{
									action((MainFrame)form);
								}
								catch (Exception ex)
								{
									seen.Add(ex.ToString());
								}
								form.Close();
							});
						else
						{
							seen.Add(form.GetType().Name + ": " + string.Join(" ", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
							form.Close();
						}
				};
				timer.Start();
				AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectMate.exe"), new[] {
					"-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>Handles the next window of the type (named) when it shows, a modal one opened after this call; a failing
		/// handler closes it and its failure goes to the result.</summary>
		static void Answer(string type, Action<Form> handle)
		{
			answered.Add(type);
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == type);
				if (form == null)
					return;
				timer.Dispose();
				try
				{
					handle(form);
				}
				catch (Exception ex)
				{
					seen.Add(ex.ToString());
					form.Close();
				}
			};
			timer.Start();
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true)[0];
		}

		static void Click(Control control, string name)
		{
			Find<ButtonEx>(control, name).PerformClick();
		}

		static void Choose(ComboBoxEx combo, string text)
		{
			combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == text);
		}

		/// <summary>Opens the navigator's link and returns its list.</summary>
		static Grid List(MainFrame main, string button, string link)
		{
			WonderBar bar = (WonderBar)main.Navigator;
			bar.SelectedButton = All(bar).OfType<WonderBarButton>().First(b => b.Text == button);
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == link)));
			main.UpdateUI();
			return (Grid)main.PresentationControl;
		}

		/// <summary>The values of the column in the list's rows (in their order) that hold the text.</summary>
		static IEnumerable<string> Rows(Grid grid, string column, string text)
		{
			return grid.GetDataRows().Select(r => ((DataRowView)r.DataRow)[column].ToString()).Where(v => v.Contains(text));
		}

		/// <summary>Lets the program run, its idle work too (as its message loop would), until the condition holds, ten
		/// seconds at most.</summary>
		static void Until(Func<bool> done)
		{
			for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(20))
			{
				Application.DoEvents();
				Application.RaiseIdle(EventArgs.Empty);
			}
		}

		static string Tasks(string subject, int count)
		{
			object id = null;
			for (int i = 0; i < count; i++)
				id = Sql("INSERT INTO Task (EmployeeID, Subject) VALUES (adfGetCurrentEmployeeID(), @p0); SELECT LAST_INSERT_ID()", subject + " " + (char)('a' + i));
			return id.ToString();
		}

		[Fact]
		public void ADialogLaidOutByTheGridKeepsItsControlsInTheirCellsWhenResized()
		{
			using (ReminderWindow window = new ReminderWindow())
				foreach (int width in new[] { 520, 640 })
				{
					window.ClientSize = new Size(width, window.ClientSize.Height);
					Control label = Find<Control>(window, "labelType"), type = Find<Control>(window, "dropReminderType"),
						description = Find<Control>(window, "comboDescription"), ok = Find<Control>(window, "buttonOK"), cancel = Find<Control>(window, "buttonCancel");
					// Columns: picture, labels (83 px), fields up to the star column, OK and Cancel (81 px each); margin 12, cells 2.
					Assert.Equal(width - 12 - 2, type.Right);
					Assert.Equal(width - 12 - 2, description.Right);
					Assert.Equal(83, type.Left - label.Left);
					Assert.Equal(width - 12 - 81 + 2 + (79 - cancel.Width) / 2, cancel.Left);
					Assert.Equal(81, cancel.Left - ok.Left);
					Assert.InRange(label.Top + label.Height / 2 - type.Top - type.Height / 2, -1, 1);
					Assert.True(ok.Top > description.Bottom);
				}
		}

		static string[] SelectTask(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				seen.Add(grid.RecordCount + " " + main.PrimarySelection.Guid + " " + ((object[])main.PrimarySelection.ID)[0]
					+ " " + ((IValueMap)main.PrimarySelection)["Subject"]);
			});
		}

		[Fact]
		public void AListShowsTheRowsOfItsCommandAndReportsTheSelectedDocument()
		{
			string subject = "Select " + Guid.NewGuid().ToString("N");
			Tasks(subject, 1);
			string id = Tasks(subject, 2);
			Assert.Equal(new[] { Sql("SELECT COUNT(*) FROM Task") + " 1b62b9f6-1e1c-4f4d-95bc-41484b45741c " + id + " " + subject + " b" },
				Run("SelectTask", id));
		}

		static string[] QuickFind(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				main.ExecuteCommand(Commands.QuickFindID);
				QuickFindPanel panel = All(main).OfType<QuickFindPanel>().Single();
				Choose(Find<ComboBoxEx>(panel, "comboField"), "Subject");
				Find<ComboBoxEx>(panel, "comboFindOperator").SelectedIndex = 0;
				Find<Control>(panel, "textFind").Text = values[0];
				Until(() => Find<ButtonEx>(panel, "buttonFind").Enabled);
				Click(panel, "buttonFind");
				seen.Add(grid.RecordCount + " " + string.Join(",", Rows(grid, "Subject", values[1])));
			});
		}

		[Fact]
		public void QuickFindNarrowsTheListToTheRowsWhoseColumnHasTheText()
		{
			string key = Guid.NewGuid().ToString("N"), subject = "Find " + key;
			Tasks(subject, 2);
			Tasks("Other " + key, 1);
			Assert.Equal(new[] { "2 " + subject + " a," + subject + " b" }, Run("QuickFind", subject, key));
		}

		static string[] FilterUsers(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "Administration", "Users");
				FilterBase filter = All(main).OfType<FilterBase>().Single();
				seen.Add(filter.GetType().Assembly.GetName().Name);
				main.ShowFilterPanel();
				// Applied values are kept for the next start (the user's data folder): each state is set here.
				foreach (bool active in new[] { true, false })
				{
					Find<CheckBox>(filter, "OnlyActive").Checked = active;
					Click(main, "buttonApply");
					seen.Add(string.Join(",", Rows(grid, "Name", values[0])));
				}
			});
		}

		[Fact]
		public void TheFilterPaneNarrowsTheListToTheRowsItsValuesSelect()
		{
			string name = "Filter " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Trustee (Type, Name, DisplayName, Locked) VALUES (2, @p0, @p0, 0), (2, @p1, @p1, 1)", name + " a", name + " b");
			Assert.Equal(new[] { "Garrotro.Adf.UI.Filter", name + " a", name + " a," + name + " b" }, Run("FilterUsers", name));
		}

		static string[] Customize(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				Answer("ChangeCurrentView", view =>
				{
					Answer("ShowFieldsDialog", dialog =>
					{
						ListBox visible = Find<ListBox>(dialog, "listVisible");
						visible.SelectedIndex = visible.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Complete");
						Click(dialog, "buttonRemove");
						Click(dialog, "buttonOK");
					});
					Click(view, "buttonFields");
					Answer("SortByDialog", dialog =>
					{
						Choose(Find<ComboBoxEx>(dialog, "comboColumn0"), "Subject");
						Find<RadioButton>(dialog, "radioDescending0").Checked = true;
						Click(dialog, "buttonOK");
					});
					Click(view, "buttonSorting");
					Answer("GroupByDialog", dialog =>
					{
						Choose(Find<ComboBoxEx>(dialog, "comboColumn0"), "Assigned to");
						Click(dialog, "buttonOK");
					});
					Click(view, "buttonGrouping");
					Click(view, "buttonOK");
				});
				main.ExecuteCommand(Commands.CustomizeCurrentViewID);
				seen.Add(string.Join(",", grid.RootTable.Columns.Cast<GridEXColumn>().Where(c => c.Visible).OrderBy(c => c.Position).Select(c => c.Caption)));
				seen.Add(string.Join(",", grid.GetRows().Select(r => r.RowType).Distinct()));
				seen.Add(string.Join(",", Rows(grid, "Subject", values[0])));
			});
		}

		[Fact]
		public void TheViewDialogsChangeTheListsFieldsSortingAndGrouping()
		{
			string subject = "View " + Guid.NewGuid().ToString("N");
			Tasks(subject, 3);
			Assert.Equal(new[] { "Subject,Assigned to,Due date", "GroupHeader", subject + " c," + subject + " b," + subject + " a" }, Run("Customize", subject));
		}

		static string[] Wizard(string[] values)
		{
			return Started(main =>
			{
				Answer("WizardDialog", form =>
				{
					WizardDialogBase wizard = (WizardDialogBase)form;
					Func<WizardAction, WizardButton> button = action => All(wizard).OfType<WizardButton>().FirstOrDefault(b => b.Action == action && b.Visible && b.Enabled);
					// The buttons follow the page's state when the program is idle.
					Action<WizardAction> click = action => { Until(() => button(action) != null); button(action).PerformClick(); };
					Func<string> title = () => wizard.Controls.OfType<Panel>().First(p => p.Dock == DockStyle.Top).Controls[0].Text;
					seen.Add(title());
					click(WizardAction.Next);
					seen.Add(title());
					Find<RadioButton>(wizard, "radioFile").Checked = true;
					Find<Control>(wizard, "textPath").Text = values[0];
					click(WizardAction.Next);
					seen.Add(title());
					click(WizardAction.Back);
					seen.Add(title());
					click(WizardAction.Next);
					click(WizardAction.Cancel);
					seen.Add(wizard.CurrentPage.GetType().Name + ": " + Find<Control>(wizard, "labelHeader").Text);
					click(WizardAction.Close);
				});
				main.ExecuteCommand("Pjm5.ImportData");
			});
		}

		[Fact]
		public void AWizardWalksThePagesItsXmlDefinesFromTheFirstToTheLast()
		{
			Assert.Equal(new[] { "Data to import", "Source", "Ready to import", "Source", "CompletePage: The import was cancelled" },
				Run("Wizard", Path.Combine(Path.GetTempPath(), "import.xml")));
		}
	}
}
