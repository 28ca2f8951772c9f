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
	/// The framework's screens: a dialog laid out by GridLayoutManager; lists, quick find, filter pane, view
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
			return main.PresentationControl as Grid;
		}

		/// <summary>The values of the column in the list's rows (in their order) that hold the text.</summary>
		static IEnumerable<string> Rows(Grid grid, string column, string text)
		{
			return grid.GetDataRows().Select(r => ((DataRowView)r.DataRow)[column].ToString()).Where(v => v.Contains(text));
		}

		/// <summary>Clicks the item of the window's main menu at the path of texts (without the mnemonic &amp;).</summary>
		static void Pick(FrameWindowBase form, params string[] path)
		{
			ToolStripItemCollection items = form.MainMenuStrip.Items;
			ToolStripMenuItem item = null;
			foreach (string text in path)
			{
				item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
				items = item.DropDownItems;
			}
			item.PerformClick();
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
				seen.Add(grid.RecordCount + " " + main.PrimarySelection.Guid + " " + main.PrimarySelection.ID[0]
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
			Assert.Equal(new[] { "Name Descending,User name Ascending,SQL login Ascending,Windows login Ascending" }, Run("SortByMoreKeys"));
		}

		/// <summary>The Group By and Sort dialogs of the Tasks list, which has no groups and no sort keys: whether the second
		/// level and the first level's order are enabled, then again once a field is picked in the first level.</summary>
		static string[] ViewDialogLevels(string[] values)
		{
			return Started(main =>
			{
				List(main, "ProjectMate", "Tasks");
				foreach (string type in new[] { "GroupByDialog", "SortByDialog" })
				{
					Answer(type, dialog =>
					{
						for (int i = 0; i < 2; i++)
						{
							if (i == 1)
								Choose(Find<ComboBoxEx>(dialog, "comboColumn0"), "Assigned to");
							seen.Add(type + ": " + Find<ComboBoxEx>(dialog, "comboColumn1").Enabled + "," + Find<RadioButton>(dialog, "radioAscending0").Enabled);
						}
						Click(dialog, "buttonCancel");
					});
					main.ExecuteCommand(type == "GroupByDialog" ? Commands.GroupingID : Commands.SortingID);
				}
			});
		}

		[Fact]
		public void TheGroupByAndSortDialogsEnableALevelOnlyOnceTheLevelAboveHasAField()
		{
			Assert.Equal(new[] { "GroupByDialog: False,False", "GroupByDialog: True,True", "SortByDialog: False,False", "SortByDialog: True,True" },
				Run("ViewDialogLevels"));
		}

		static string[] SortByMoreKeys(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "Administration", "Users");
				// Five sort keys, one more than the sort dialog has levels: the last one is the first column.
				List<GridEXColumn> columns = grid.RootTable.Columns.Cast<GridEXColumn>().ToList();
				foreach (GridEXColumn column in columns.Skip(1).Concat(columns.Take(1)))
					grid.RootTable.SortKeys.Add(column, Janus.Windows.GridEX.SortOrder.Ascending);
				Answer("ChangeCurrentView", view =>
				{
					Answer("SortByDialog", dialog =>
					{
						Find<RadioButton>(dialog, "radioDescending0").Checked = true;
						Click(dialog, "buttonOK");
					});
					Click(view, "buttonSorting");
					Click(view, "buttonOK");
				});
				main.ExecuteCommand(Commands.CustomizeCurrentViewID);
				seen.Add(string.Join(",", grid.RootTable.SortKeys.Cast<GridEXSortKey>().Select(k => k.Column.Caption + " " + k.SortOrder)));
			});
		}

		static string[] DoubleClick(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				main.UpdateUI();
				// The hosted view raises the double click of a cell as a mouse double click does.
				DataGridView view = All(grid).OfType<DataGridView>().Single();
				typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new DataGridViewCellEventArgs(0, grid.Row) });
				Form window = Application.OpenForms.OfType<FrameWindowBase>().Single(f => f != main);
				seen.Add(window.Text);
				window.Close();
			});
		}

		[Fact]
		public void ADoubleClickOnAListsRowOpensItsDocument()
		{
			string subject = "Open " + Guid.NewGuid().ToString("N");
			Assert.Equal(new[] { subject + " a - Task" }, Run("DoubleClick", Tasks(subject, 1)));
		}

		/// <summary>The Tasks list grouped by "Assigned to" through the Group By dialog.</summary>
		static Grid TasksByAssignee(MainFrame main)
		{
			Grid grid = List(main, "ProjectMate", "Tasks");
			Answer("GroupByDialog", dialog =>
			{
				Choose(Find<ComboBoxEx>(dialog, "comboColumn0"), "Assigned to");
				Click(dialog, "buttonOK");
			});
			main.ExecuteCommand(Commands.GroupingID);
			return grid;
		}

		static string[] Group(string[] values)
		{
			return Started(main =>
			{
				Grid grid = TasksByAssignee(main);
				int first = Enumerable.Range(0, grid.RowCount).First(i => grid.GetRow(i).DataRow != null && ((DataRowView)grid.GetRow(i).DataRow)["Employee"].ToString() == values[0]);
				GridEXRow header = grid.GetRow(first - 1);
				seen.Add(header.RowType + ": " + string.Join(",", header.GetChildRows().Select(r => ((DataRowView)r.DataRow)["Subject"])));
			});
		}

		[Fact]
		public void GroupingAListShowsAHeaderRowAboveTheRowsOfEachGroup()
		{
			string name = "Group" + Guid.NewGuid().ToString("N"), subject = "Grouped " + name;
			string employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT FileAs FROM Contact WHERE ID = LAST_INSERT_ID()", name).ToString();
			Sql("INSERT INTO Task (EmployeeID, Subject) SELECT ID, CONCAT(@p1, ' ', n) FROM Contact, (SELECT 'a' n UNION SELECT 'b') t WHERE FirstName = @p0", name, subject);
			Assert.Equal(new[] { "GroupHeader: " + subject + " a," + subject + " b" }, Run("Group", employee));
		}

		static string[] CollapseGroups(string[] values)
		{
			return Started(main =>
			{
				Grid grid = TasksByAssignee(main);
				main.UpdateUI();
				foreach (string command in new[] { "Collapse All Groups", "Expand All Groups" })
				{
					Pick(main, "View", "Expand/Collapse Groups", command);
					seen.Add(string.Join(",", Enumerable.Range(0, grid.RowCount).Select(i => grid.GetRow(i).DataRow as DataRowView)
						.Where(r => r != null && r["Subject"].ToString().StartsWith(values[0])).Select(r => r["Subject"])));
				}
			});
		}

		[Fact]
		public void CollapseAllGroupsHidesTheRowsUnderTheGroupHeadersAndExpandAllShowsThem()
		{
			string subject = "Collapse " + Guid.NewGuid().ToString("N");
			Tasks(subject, 2);
			Assert.Equal(new[] { "", subject + " a," + subject + " b" }, Run("CollapseGroups", subject));
		}

		static string[] GroupByBox(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				DataGridView view = grid.Controls.OfType<DataGridView>().Single();
				Control box = grid.Controls.Cast<Control>().Single(c => c != view);
				// A list shows the box unless its presentation says group-box="false": the command hides it and shows it again.
				Pick(main, "View", "Group By Box");
				seen.Add("box shown " + box.Visible);
				Pick(main, "View", "Group By Box");
				Action<Control, string, int, int> mouse = (control, name, x, y) => typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
				// The header of "Assigned to" dragged into the box above the headers.
				Rectangle header = view.GetCellDisplayRectangle(view.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Assigned to").Index, -1, false);
				mouse(view, "OnMouseDown", header.Left + 5, header.Top + 5);
				mouse(view, "OnMouseUp", 20, box.Top - view.Top + 10);
				int first = Enumerable.Range(0, grid.RowCount).First(i => grid.GetRow(i).DataRow != null && ((DataRowView)grid.GetRow(i).DataRow)["Employee"].ToString() == values[0]);
				GridEXRow group = grid.GetRow(first - 1);
				seen.Add(group.RowType + ": " + string.Join(",", group.GetChildRows().Select(r => ((DataRowView)r.DataRow)["Subject"])));
				// Its box dragged back onto the headers.
				mouse(box, "OnMouseDown", 10, 10);
				mouse(box, "OnMouseUp", 10, box.Height + 10);
				seen.Add("grouped " + grid.GetRows().Any(r => r.RowType == RowType.GroupHeader));
			});
		}

		[Fact]
		public void ColumnHeadersDraggedIntoTheGroupByBoxGroupTheListAndOutOfItUngroupIt()
		{
			string name = "Box" + Guid.NewGuid().ToString("N"), subject = "Boxed " + name;
			string employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT FileAs FROM Contact WHERE ID = LAST_INSERT_ID()", name).ToString();
			Sql("INSERT INTO Task (EmployeeID, Subject) SELECT ID, CONCAT(@p1, ' ', n) FROM Contact, (SELECT 'a' n UNION SELECT 'b') t WHERE FirstName = @p0", name, subject);
			Assert.Equal(new[] { "box shown False", "GroupHeader: " + subject + " a," + subject + " b", "grouped False" }, Run("GroupByBox", employee));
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

		static string[] Export(string[] values)
		{
			return Started(main =>
			{
				TasksByAssignee(main);
				foreach (string[] export in new[] { new[] { "Export to Excel", "xml" }, new[] { "Export to Word", "htm" } })
				{
					string file = Path.Combine(Path.GetTempPath(), "Tasks." + export[1]);
					File.Delete(file);
					Pick(main, "File", export[0]);
					seen.Add(export[1] + " " + (File.ReadAllText(file).Split(new[] { values[0] }, StringSplitOptions.None).Length - 1));
				}
			});
		}

		[Fact]
		public void ExportToExcelAndToWordWriteTheRecordsOfAGroupedListIntoFiles()
		{
			string subject = "Export " + Guid.NewGuid().ToString("N");
			Tasks(subject, 2);
			Assert.Equal(new[] { "xml 2", "htm 2" }, Run("Export", subject));
		}

		static string[] FilterBySelection(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["Subject"].ToString() == values[0]);
				grid.CurrentColumn = grid.RootTable.Columns["Subject"];
				main.UpdateUI();
				Pick(main, "Records", "Filter by Selection");
				seen.Add(grid.RecordCount + " " + string.Join(",", Rows(grid, "Subject", values[0])));
			});
		}

		[Fact]
		public void FilterBySelectionKeepsTheRowsWithTheValueOfTheCurrentCell()
		{
			string subject = "Selection " + Guid.NewGuid().ToString("N");
			Tasks(subject, 2);
			Assert.Equal(new[] { "1 " + subject + " b" }, Run("FilterBySelection", subject + " b"));
		}

		static string[] ReadingPane(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				foreach (string place in values)
				{
					Pick(main, "View", "Reading Pane", place);
					Control pane = All(main).OfType<ReadingPane>().Single().Parent;
					Rectangle list = grid.RectangleToScreen(grid.ClientRectangle), at = pane.RectangleToScreen(pane.ClientRectangle);
					seen.Add(place + ": " + (!pane.Visible ? "none" : at.Top >= list.Bottom ? "below" : at.Left >= list.Right ? "beside" : "over"));
				}
			});
		}

		[Fact]
		public void TheViewMenuPutsTheReadingPaneBelowOrBesideTheListOrHidesIt()
		{
			Assert.Equal(new[] { "Bottom: below", "Right: beside", "Off: none" }, Run("ReadingPane", "Bottom", "Right", "Off"));
		}

		static string[] PaneShows(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				Pick(main, "View", "Reading Pane", "Right");
				ReadingPane pane = All(main).OfType<ReadingPane>().Single();
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				Until(() => pane.DataSource != null && pane.DataSource.ID[0].ToString() == values[0]);
				// Mono has no browser engine to keep the page: the pane's item goes through the pane's own preview again.
				DocumentPreview preview = App.DocumentManager.Documents[pane.DataSource.Guid].DocumentPreview;
				seen.Add(preview == null ? "no preview" : preview.Transform(pane.DataSource));
				Pick(main, "View", "Reading Pane", "Off");
			});
		}

		[Fact]
		public void TheReadingPaneShowsTheSelectedTask()
		{
			string subject = "Preview " + Guid.NewGuid().ToString("N");
			string[] seen = Run("PaneShows", Tasks(subject, 1));
			Assert.True(seen.Length == 1 && seen[0].Contains("<h3>" + subject + " a</h3>"), string.Join("\n", seen));
		}

		static string[] Reminders(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				Pick(main, "Edit", "Reminder", "Tomorrow");
				Answer("ReminderListWindow", window =>
				{
					seen.Add(string.Join(",", All(window).OfType<GridEX>().Single().GetRows().Select(r => r.Cells["Description"].Text + ": " + r.Cells["ReminderTimeFormatted"].Text)));
					window.Close();
				});
				Pick(main, "Edit", "Reminder", "Reminder List");
			});
		}

		[Fact]
		public void TheReminderMenuGivesTheSelectedTaskAReminderForTomorrowAndListsIt()
		{
			string id = Tasks("Remind " + Guid.NewGuid().ToString("N"), 1);
			string[] seen = Run("Reminders", id);
			object time = Sql("SELECT EventTime FROM Reminder WHERE DocumentClass = 2 AND DocumentID = @p0; DELETE FROM Reminder WHERE DocumentClass = 2 AND DocumentID = @p0", id);
			Assert.Equal(DateTime.Today.AddDays(1), Convert.ToDateTime(time).Date);
			// Listed under the description the reminder window would give a custom reminder.
			Assert.True(seen.Length == 1 && seen[0].StartsWith("Follow up: Tomorrow"), string.Join("\n", seen));
		}

		/// <summary>Edit -> Reminder's items on Today (no selection) as enabled or not; then Today on the Users list's user.</summary>
		static string[] UserReminder(string[] values)
		{
			return Started(main =>
			{
				WonderBar bar = (WonderBar)main.Navigator;
				bar.SelectedButton = All(bar).OfType<WonderBarButton>().First(b => b.Text == "ProjectMate");
				bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Today")));
				main.UpdateUI();
				seen.Add(string.Join(",", main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == "Edit").DropDownItems.OfType<ToolStripMenuItem>()
					.First(i => i.Text.Replace("&", "") == "Reminder").DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Enabled)));
				Grid grid = List(main, "Administration", "Users");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["Name"].ToString() == values[0]);
				main.UpdateUI();
				Pick(main, "Edit", "Reminder", "Today");
			});
		}

		[Fact]
		public void TheReminderMenuIsOffOnTodayAndGivesTheUserPickedInTheUsersListAReminderForToday()
		{
			string login = "remind" + Guid.NewGuid().ToString("N").Substring(0, 8);
			object id = Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0); SELECT LAST_INSERT_ID()", login);
			Assert.Equal(new[] { "False,False,False,False,False,False,False" }, Run("UserReminder", login));
			// Read and deleted at once: a reminder due today must not pop up in the tests that follow.
			object time = Sql("SELECT EventTime FROM Reminder WHERE DocumentClass = (SELECT Class FROM Class WHERE Code = 'Adf.User') AND DocumentID = @p0; " +
				"DELETE FROM Reminder WHERE DocumentClass = (SELECT Class FROM Class WHERE Code = 'Adf.User') AND DocumentID = @p0", id);
			Assert.Equal(DateTime.Today, Convert.ToDateTime(time).Date);
		}

		static string[] AddReminder(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				Answer("ReminderWindow", window =>
				{
					Find<DropDownList>(window, "dropReminderType").Value = "TD";
					Click(window, "buttonOK");
				});
				Pick(main, "Edit", "Reminder", "Add Reminder...");
				Answer("ReminderListWindow", window =>
				{
					Answer("ReminderWindow", edit =>
					{
						Find<ComboBoxEx>(edit, "comboDescription").Text = values[1];
						Click(edit, "buttonOK");
					});
					Click(window, "buttonEdit");
					seen.Add(string.Join(",", All(window).OfType<GridEX>().Single().GetRows().Select(r => r.Cells["Type"].Text + " " + r.Cells["Description"].Text)));
					window.Close();
				});
				Pick(main, "Edit", "Reminder", "Reminder List");
			});
		}

		[Fact]
		public void AddReminderGivesTheSelectedTaskAReminderOfThePickedTypeThatTheListWindowEdits()
		{
			string id = Sql("INSERT INTO Task (EmployeeID, Subject, DueDate) VALUES (adfGetCurrentEmployeeID(), @p0, '2031-05-06'); SELECT LAST_INSERT_ID()",
				"Add reminder " + Guid.NewGuid().ToString("N")).ToString();
			Assert.Equal(new[] { "TD Call the customer" }, Run("AddReminder", id, "Call the customer"));
			// Reminded at 9:00 (the type's default) of the due date.
			Assert.Equal(new DateTime(2031, 5, 6, 9, 0, 0), Convert.ToDateTime(Sql("SELECT EventTime - INTERVAL NextInterval MINUTE FROM Reminder WHERE DocumentClass = 2 AND DocumentID = @p0", id)));
		}

		/// <summary>Add Reminder... on the Contacts list's employee values[0]; the reminder time its window offers for the
		/// birthday type, closed unsaved.</summary>
		static string[] BirthdayReminder(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Contacts");
				grid.CurrentRow = grid.GetDataRows().First(r => ((DataRowView)r.DataRow)["Class"].ToString() == "27" && ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				main.UpdateUI();
				Answer("ReminderWindow", window =>
				{
					Find<DropDownList>(window, "dropReminderType").Value = "CB";
					seen.Add(((DateTime)Find<Calendar>(window, "calendarReminderTime").Value).ToString("MM-dd HH:mm"));
					window.Close();
				});
				Pick(main, "Edit", "Reminder", "Add Reminder...");
			});
		}

		[Fact]
		public void TheBirthdayReminderOfAnEmployeeBornOnTheTwentyNinthOfFebruaryFallsOnTheLastDayOfFebruary()
		{
			string employee = Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee, State, BirthDate) VALUES ('Born', @p0, 1, 1, '1980-02-29'); SELECT LAST_INSERT_ID()",
				"Leap " + Guid.NewGuid().ToString("N")).ToString();
			// At 9:00 (the type's default) of the next birthday: the 28th in a year with no 29th.
			Assert.Contains(Run("BirthdayReminder", employee).Single(), new[] { "02-28 09:00", "02-29 09:00" });
		}

		static string[] FindThenExit(string[] values)
		{
			return Started(main =>
			{
				List(main, "Administration", "Localization tables");
				Answer("FindDialog", dialog => Click(dialog, "buttonCancel"));
				Pick(main, "Edit", "Find...");
				Pick(main, "File", "Exit");
				seen.Add("closed " + main.IsDisposed);
				main.Enabled = true; // else a main window Exit left open would stay disabled and the test would never end
			});
		}

		[Fact]
		public void FileExitClosesTheMainWindowAfterTheFindDialogIsCancelled()
		{
			Assert.Equal(new[] { "closed True" }, Run("FindThenExit"));
		}

		/// <summary>Find Next in the Tasks list from the row Other assigned to values[0] x, for values[0] in Subject: searching
		/// All, then, in the dialog left open, Up; the subject and column of each match.</summary>
		static string[] FindInAField(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["Employee"].ToString() == values[0] + " x" && ((DataRowView)r.DataRow)["Subject"].ToString() == "Other");
				grid.Col = 0;
				Action<Form, string> findNext = (dialog, direction) =>
				{
					Choose(Find<ComboBoxEx>(dialog, "comboDirection"), direction);
					Click(dialog, "buttonFindNext");
					seen.Add(((DataRowView)grid.GetRow().DataRow)["Subject"] + " " + grid.RootTable.Columns[grid.Col].Key);
				};
				Answer("FindDialog", dialog =>
				{
					Find<ComboBoxEx>(dialog, "comboText").Text = values[0];
					Choose(Find<ComboBoxEx>(dialog, "comboField"), "Subject");
					findNext(dialog, "All");
					Answer("FindDialog", open =>
					{
						findNext(open, "Up");
						open.Close();
					});
				});
				Pick(main, "Edit", "Find...");
			});
		}

		[Fact]
		public void FindNextLooksOnlyInTheChosenFieldGoesUpWhenUpIsChosenAndLeavesTheDialogOpen()
		{
			string key = "Seek" + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee) VALUES (@p0, 'x', 1)", key);
			// Due after the other tests' tasks: the list's last rows, in this order; each assignee's name has the text.
			foreach (string[] task in new[] { new[] { key + " a", "2099-01-01" }, new[] { "Other", "2099-01-02" }, new[] { key + " c", "2099-01-03" } })
				Sql("INSERT INTO Task (EmployeeID, Subject, DueDate) SELECT ID, @p1, @p2 FROM Contact WHERE FirstName = @p0", key, task[0], task[1]);
			Assert.Equal(new[] { key + " c Subject", key + " a Subject" }, Run("FindInAField", key));
		}

		/// <summary>Add Reminder... on a row of each finance list (list text, ID); the types its window offers, closed unsaved.</summary>
		static string[] FinanceReminders(string[] values)
		{
			return Started(main =>
			{
				for (int i = 0; i < values.Length; i += 2)
				{
					Grid grid = List(main, "Finance", values[i]);
					grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[i + 1]);
					Answer("ReminderWindow", window =>
					{
						seen.Add(values[i] + ": " + string.Join(",", Find<DropDownList>(window, "dropReminderType").Items.Cast<NamedObject>().Select(t => t.Value)));
						window.Close();
					});
					Pick(main, "Edit", "Reminder", "Add Reminder...");
				}
			});
		}

		[Fact]
		public void AddReminderOnTheInvoicesStatementsAndServiceRequestsOffersTheTypesOfTheirDates()
		{
			object invoice = Sql("INSERT INTO Invoice (Code, Date, DueDate, SupplierCompanyID, CustomerCompanyID, CurrencyCode, Value) " +
				"VALUES ('R-1', '2031-05-01', '2031-05-31', 0, 0, 'RUB', 100); SELECT LAST_INSERT_ID()");
			object statement = Sql("INSERT INTO Statement (Number, Date, ReturnDate) VALUES ('R-1', '2031-05-01', '2031-05-31'); SELECT LAST_INSERT_ID()");
			object request = Sql("INSERT INTO ServiceRequest (Number, Date, EndDate) VALUES ('R-1', '2031-05-01', '2031-05-31'); SELECT LAST_INSERT_ID()");
			Assert.Equal(new[] { "Invoices: VP,VA,UR", "Statements: MD,UR", "Service requests: SD,UR" }, Run("FinanceReminders",
				"Invoices", invoice.ToString(), "Statements", statement.ToString(), "Service requests", request.ToString()));
		}

		static string[] Preview(string[] values)
		{
			return Started(main =>
			{
				// File, Print Preview waits for an installed printer; the list's own preview is what it runs.
				List(main, "ProjectMate", "Tasks").PrintPreview();
				Form preview = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "PrintPreview");
				Garrotro.Adf.UI.ToolBar.ToolBar bar = All(preview).OfType<Garrotro.Adf.UI.ToolBar.ToolBar>().Single();
				PrintPreviewControl page = All(preview).OfType<PrintPreviewControl>().Single();
				((Garrotro.Adf.UI.ToolBar.ToolBarButton)bar.FindButton(Commands.ZoomInID)).PerformClick();
				seen.Add("toolbar above the page " + (page.Top >= bar.Bottom) + ", zoom " + page.Zoom);
				((Garrotro.Adf.UI.ToolBar.ToolBarButton)bar.FindButton(Commands.ClosePreviewID)).PerformClick();
				seen.Add("main window shown " + main.Visible);
			});
		}

		[Fact]
		public void ThePrintPreviewsToolbarZoomsThePageAndClosesThePreview()
		{
			Tasks("Preview " + Guid.NewGuid().ToString("N"), 1);
			Assert.Equal(new[] { "toolbar above the page True, zoom 1.25", "main window shown True" }, Run("Preview"));
		}

		static string[] ListCategories(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Tasks");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["ID"].ToString() == values[0]);
				Answer("CategoryDialog", dialog =>
				{
					CheckedListBox list = Find<CheckedListBox>(dialog, "listCategories");
					list.SetItemChecked(list.Items.IndexOf(values[1]), true);
					Find<Button>(dialog, "buttonOK").PerformClick();
				});
				Pick(main, "Edit", "Categories...");
				// an employee's row of Contacts (an Adf.Employee document)
				grid = List(main, "ProjectMate", "Contacts");
				grid.CurrentRow = grid.GetDataRows().First(r => ((DataRowView)r.DataRow)["Class"].ToString() == "27" && ((DataRowView)r.DataRow)["ID"].ToString() == values[2]);
				main.UpdateUI();
				Answer("CategoryDialog", dialog =>
				{
					CheckedListBox list = Find<CheckedListBox>(dialog, "listCategories");
					list.SetItemChecked(list.Items.IndexOf(values[1]), true);
					Find<Button>(dialog, "buttonOK").PerformClick();
				});
				Pick(main, "Edit", "Categories...");
			});
		}

		[Fact]
		public void TheListsCategoriesCommandGivesTheSelectedTaskOrEmployeeTheCategoryTickedInTheDialog()
		{
			string category = "Category " + Guid.NewGuid().ToString("N");
			string id = Tasks(category, 1);
			string employee = Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee, State) VALUES ('Test', @p0, 1, 1); SELECT LAST_INSERT_ID()", category).ToString();
			Sql("INSERT INTO Category (ClassGuid, Name) VALUES ('1b62b9f6-1e1c-4f4d-95bc-41484b45741c', @p0), ('c9d4e6a1-8b3f-4f27-a6e0-1b5d7c9f4e83', @p0)", category);
			Assert.Empty(Run("ListCategories", id, category, employee));
			Assert.Equal(category, Sql("SELECT Name FROM DocumentCategory WHERE DocumentClass = 2 AND DocumentID = @p0", id));
			Assert.Equal(category, Sql("SELECT Name FROM DocumentCategory WHERE DocumentClass = 27 AND DocumentID = @p0", employee));
		}

		/// <summary>The window's caption and Previous/Next Item states, then again after Next Item; the window then closes.</summary>
		static void NextItem(FrameWindowBase window)
		{
			Func<CommandID, Garrotro.Adf.UI.ToolBar.ToolBarButton> button = id => (Garrotro.Adf.UI.ToolBar.ToolBarButton)((Garrotro.Adf.UI.ToolBar.ToolBar)window.ToolBar).FindButton(id);
			for (int i = 0; i < 2; i++)
			{
				window.UpdateUI();
				seen.Add(window.Text + ": previous " + button(Commands.PreviousItemID).Enabled + ", next " + button(Commands.NextItemID).Enabled);
				if (i == 0)
					button(Commands.NextItemID).PerformClick();
			}
			window.Close();
		}

		/// <summary>Next Item in the window of a contact opened from the Contacts list narrowed by quick find to values[0],
		/// then in the window (modal) of the user values[1] a, opened from the Users list.</summary>
		static string[] StepItems(string[] values)
		{
			return Started(main =>
			{
				Grid grid = List(main, "ProjectMate", "Contacts");
				main.ExecuteCommand(Commands.QuickFindID);
				QuickFindPanel panel = All(main).OfType<QuickFindPanel>().Single();
				Choose(Find<ComboBoxEx>(panel, "comboField"), "Name");
				Find<Control>(panel, "textFind").Text = values[0];
				Until(() => Find<ButtonEx>(panel, "buttonFind").Enabled);
				Click(panel, "buttonFind");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["FileAs"].ToString() == values[0] + " b");
				Pick(main, "File", "Open");
				NextItem(Application.OpenForms.OfType<FrameWindowBase>().Single(f => f != main));
				grid = List(main, "Administration", "Users");
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["DisplayName"].ToString() == values[1] + " a");
				Answer("ModalFrame", window => NextItem((FrameWindowBase)window));
				Pick(main, "File", "Open");
			});
		}

		[Fact]
		public void NextItemStepsToTheListsNextItemOfTheSameKindWithTheContextOfTheList()
		{
			string name = "Step " + Guid.NewGuid().ToString("N");
			// Contacts narrowed to a company, a contact, a company and a contact.
			Sql("INSERT INTO Company (FileAs) VALUES (@p0), (@p1)", name + " a", name + " c");
			Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee) VALUES (@p0, 'b', 0), (@p0, 'd', 0)", name);
			// The user card looks through its owner's list for the logins taken.
			Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0), (2, @p1, @p1)", name + " a", name + " b");
			string[] seen = Run("StepItems", name, name);
			Assert.True(seen.Length == 4 && seen[0] == name + " b - Contact: previous False, next True" && seen[1] == name + " d - Contact: previous True, next False"
				&& seen[3].StartsWith(name + " b - User:"), string.Join("\n", seen));
		}

		/// <summary>Next Item in the window of the task values[0] a, opened from the Tasks list grouped by "Assigned to", where
		/// the next row is the header of the next assignee's group.</summary>
		static string[] StepGroupedItems(string[] values)
		{
			return Started(main =>
			{
				Grid grid = TasksByAssignee(main);
				grid.Row = Enumerable.Range(0, grid.RowCount).First(i => grid.GetRow(i).DataRow != null && ((DataRowView)grid.GetRow(i).DataRow)["Subject"].ToString() == values[0] + " a");
				Pick(main, "File", "Open");
				NextItem(Application.OpenForms.OfType<FrameWindowBase>().Single(f => f != main));
			});
		}

		[Fact]
		public void NextItemInAGroupedListStepsOverTheNextGroupsHeader()
		{
			string name = "Step" + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Contact (FirstName, LastName, IsEmployee) VALUES (@p0, 'a', 1), (@p0, 'b', 1)", name);
			Sql("INSERT INTO Task (EmployeeID, Subject) SELECT ID, CONCAT(FirstName, ' ', LastName) FROM Contact WHERE FirstName = @p0", name);
			string[] seen = Run("StepGroupedItems", name);
			Assert.True(seen.Length == 2 && seen[0].EndsWith("next True") && seen[1].StartsWith(name + " b - Task:"), string.Join("\n", seen));
		}

		static string[] ViewMenu(string[] values)
		{
			return Started(main =>
			{
				// Activated as by a window manager, the window updates its commands and status bar whenever the program is idle.
				typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { EventArgs.Empty });
				// Today has no list to filter.
				List(main, "ProjectMate", "Today");
				Pick(main, "View", "Apply Filter");
				List(main, "ProjectMate", "Tasks");
				Pick(main, "View", "Status Bar");
				StatusBar bar = All(main).OfType<StatusBar>().Single();
				// The program's loop closes this window after a second and a half. Should only its idle passes run for ten
				// seconds, the status bar is shown again from one of them, so that the loop goes on.
				answered.Add("Form");
				using (Form wait = new Form())
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1500 })
				{
					DateTime frozen = DateTime.Now.AddSeconds(10);
					EventHandler idle = delegate
					{
						if (!bar.Visible && DateTime.Now > frozen)
						{
							seen.Add("only idle passes ran");
							Pick(main, "View", "Status Bar");
						}
					};
					Application.Idle += idle;
					timer.Tick += delegate { timer.Stop(); seen.Add("the loop ran, status bar shown " + bar.Visible); wait.Close(); };
					timer.Start();
					wait.ShowDialog(main);
					Application.Idle -= idle;
				}
			});
		}

		[Fact]
		public void ApplyFilterIsOffOnTodayAndAHiddenStatusBarLeavesTheProgramRunning()
		{
			Assert.Equal(new[] { "the loop ran, status bar shown False" }, Run("ViewMenu"));
		}
	}
}
