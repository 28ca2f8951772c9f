using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.WonderBar;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Settings;
using Janus.Windows.GridEX;
using Xunit;

namespace Garrotro.Tests.Dashboard
{
	/// <summary>
	/// The start page's gadgets and the settings form (Garrotro.ProjectMate.UI) in the main program started with the shipped
	/// Config/config.xml behind the licence check (set here), each start in an application domain of its own, against the
	/// SQL Server stand-in (PJM_SQL_SERVER...).
	/// </summary>
	public class DashboardTests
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

		/// <summary>A parameter of the program (Parameter) as adfParameterGet reads it.</summary>
		static object Parameter(string group, string name)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand("adfParameterGet", connection) { CommandType = CommandType.StoredProcedure })
			{
				connection.Open();
				SqlCommandBuilder.DeriveParameters(command);
				command.Parameters["@Group"].Value = group;
				command.Parameters["@Name"].Value = name;
				command.ExecuteNonQuery();
				return command.Parameters["@Value"].Value;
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
				return (string[])typeof(DashboardTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>Starts the program, runs the action on its main window once it shows, then closes it.</summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && form is MainFrame && handled.Add(form))
						{
							seen.AddRange(action((MainFrame)form));
							form.Close();
						}
				};
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call).</summary>
		static void Answer<T>(Action<T> handle) where T : Form
		{
			Timer timer = new Timer { Interval = 100 };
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

		static IEnumerable<Control> All(Control control)
		{
			return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>The start page (the navigator's link Today).</summary>
		static Garrotro.Adf.UI.Dashboard Today(MainFrame main)
		{
			WonderBar bar = (WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Today")));
			return (Garrotro.Adf.UI.Dashboard)main.PresentationControl;
		}

		static string[] Announcements(string[] values)
		{
			return Started(main => Find<ListView>(Today(main).Controls.Find("Announcements", true).Single(), "listView").Items.Cast<ListViewItem>()
				.Select(i => i.Text + "|" + i.Group.Name));
		}

		[Fact]
		public void ANewAnnouncementIsGroupedUnderToday()
		{
			string subject = "Announcement " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Announcement (FileAs) VALUES (@p0)", subject);
			Assert.Contains(subject + "|groupToday", Run("Announcements"));
		}

		/// <summary>The announcements gadget's New..., its subject and text typed and saved (Save, Ctrl+S's command); the boxes shown, then
		/// whether the window's announcement is still unsaved (changed, or without an ID).</summary>
		static string[] NewAnnouncement(string[] values)
		{
			return Started(main =>
			{
				List<string> seen = new List<string>();
				AnnouncementGadget gadget = All(Today(main)).OfType<AnnouncementGadget>().Single();
				Answer<ModalFrame>(frame =>
				{
					Find<Control>(frame, "textFileAs").Text = values[0];
					All(frame).OfType<CommentsControl>().Single().Text = "The text of " + values[0];
					using (Timer boxes = new Timer { Interval = 100 })
					{
						boxes.Tick += delegate
						{
							foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
							{
								seen.Add(string.Join(" ", All(box).OfType<Label>().Select(l => l.Text)));
								box.Close();
							}
						};
						boxes.Start();
						frame.UpdateUI();
						frame.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveID);
					}
					seen.Add((((EditorControl)frame.PresentationControl).Dirty || frame.DataItem["ID"] is DBNull).ToString());
					frame.Close(true);
				});
				((ToolStripItem)typeof(AnnouncementGadget).GetField("_buttonAdd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gadget)).PerformClick();
				return seen;
			});
		}

		[Fact]
		public void ANewAnnouncementIsSavedWithoutAnError()
		{
			string subject = "V8 announcement " + Guid.NewGuid().ToString("N");
			Assert.Equal(new[] { "False" }, Run("NewAnnouncement", subject));
			Assert.Equal(1L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM Announcement WHERE FileAs = @p0 AND Comments = @p1", subject, "The text of " + subject)));
		}

		/// <summary>The to-do list's items after its settings show tasks and appointments, then tasks only.</summary>
		static string[] ToDo(string[] values)
		{
			return Started(main =>
			{
				ToDoGadget gadget = All(main).OfType<ToDoGadget>().Single();
				List<string> seen = new List<string>();
				foreach (string classes in new[] { "checkBox03 checkBox04", "checkBox03" })
				{
					Answer<ToDoSettings>(dialog =>
					{
						foreach (string box in new[] { "checkBox01", "checkBox02", "checkBox03", "checkBox04", "checkBox05", "checkBox06", "checkBox07", "checkContactBirthdays" })
							Find<CheckBoxEx>(dialog, box).Checked = classes.Contains(box);
						Find<ButtonEx>(dialog, "buttonOK").PerformClick();
					});
					gadget.Controls.OfType<ToolStrip>().Single().Items["tsButtonSettings"].PerformClick();
					seen.Add(string.Join("|", Find<GridEX>(gadget, "gridEX1").GetRows().Select(r => ((DataRowView)r.DataRow)["FileAs"])));
				}
				return seen;
			});
		}

		[Fact]
		public void TheToDoListShowsTheUsersOpenItemsAndItsSettingsNarrowThem()
		{
			string id = Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Task (EmployeeID, Subject, DueDate) VALUES (adfGetCurrentEmployeeID(), @p0, CURRENT_DATE)", "Open " + id);
			Sql("INSERT INTO Task (EmployeeID, Subject, Complete) VALUES (adfGetCurrentEmployeeID(), @p0, 1)", "Done " + id);
			Sql("INSERT INTO Task (EmployeeID, Subject) VALUES (adfGetCurrentEmployeeID() + 1000, @p0)", "Others " + id);
			Sql("INSERT INTO Appointment (EmployeeID, Subject, StartTime, EndTime) VALUES (adfGetCurrentEmployeeID(), @p0, " +
				"CURRENT_DATE + INTERVAL 23 HOUR, CURRENT_DATE + INTERVAL 1439 MINUTE)", "Meeting " + id);
			string[] lists = Run("ToDo");
			string[] all = lists[0].Split('|'), tasks = lists[1].Split('|');
			Assert.Contains("Open " + id, all);
			Assert.Contains("Meeting " + id, all);
			Assert.DoesNotContain("Done " + id, all);
			Assert.DoesNotContain("Others " + id, all);
			Assert.Contains("Open " + id, tasks);
			Assert.DoesNotContain("Meeting " + id, tasks);
		}

		/// <summary>Right-clicks the task in the to-do list, picks Expense, gives the card a price and saves it.</summary>
		static string[] ToDoExpense(string[] values)
		{
			return Started(main =>
			{
				ToDoGadget todo = All(main).OfType<ToDoGadget>().Single();
				GridEX grid = Find<GridEX>(todo, "gridEX1");
				GridEXRow row = grid.GetRows().Single(r => ((DataRowView)r.DataRow)["FileAs"].ToString() == values[0]);
				System.Drawing.Rectangle cell = All(grid).OfType<DataGridView>().Single().GetCellDisplayRectangle(1, row.Position, false);
				System.Drawing.Point point = new System.Drawing.Point(cell.X + 5, cell.Y + cell.Height / 2);
				Cursor.Position = grid.PointToScreen(point);
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0) });
				ContextMenuStrip menu = (ContextMenuStrip)typeof(ToDoGadget).GetField("contextItemMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(todo);
				menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Expense").PerformClick();
				TabbedChildFrame window = Application.OpenForms.OfType<TabbedChildFrame>().Single();
				ExpenseControl card = All(window).OfType<ExpenseControl>().Single();
				string subject = Find<TextBoxEx>(card, "textFileAs").Text;
				Find<Garrotro.Adf.UI.NumericEditEx>(card, "numericPrice").Value = 120m;
				window.UpdateUI();
				window.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveAndCloseID);
				return new[] { subject, window.IsDisposed.ToString() };
			});
		}

		[Fact]
		public void TheToDoListMakesAnExpenseOfATaskInItsProject()
		{
			string subject = "Offer " + Guid.NewGuid().ToString("N");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", subject);
			Sql("INSERT INTO Task (EmployeeID, Subject, DueDate, ProjectID) VALUES (adfGetCurrentEmployeeID(), @p0, CURRENT_DATE, @p1)", subject, project);
			Assert.Equal(new[] { subject, "True" }, Run("ToDoExpense", subject));
			Assert.Equal(120m, Sql("SELECT Price FROM Expense WHERE FileAs = @p0 AND ProjectID = @p1 AND NOT PhoneCall", subject, project));
		}

		/// <summary>Sets the employees' expense code and the export-once option in the settings form, then opens it again.</summary>
		static string[] Settings(string[] values)
		{
			return Started(main =>
			{
				Answer<SettingsFormNew>(form =>
				{
					Find<TextBoxEx>(form, "textEmployeeExpenceCode").Text = values[0];
					Find<CheckBoxEx>(form, "checkExportOnce").Checked = values[1] == "True";
					Find<ButtonEx>(form, "buttonOK").PerformClick();
				});
				main.ExecuteCommand("Options");
				string[] read = null;
				Answer<SettingsFormNew>(form =>
				{
					read = new[] { Find<TextBoxEx>(form, "textEmployeeExpenceCode").Text, Find<CheckBoxEx>(form, "checkExportOnce").Checked.ToString() };
					form.Close();
				});
				main.ExecuteCommand("Options");
				return read;
			});
		}

		[Fact]
		public void ASettingChangedInTheSettingsFormIsSavedInTheParameterStoreAndReadBack()
		{
			string code = "E" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string once = (!(bool)Parameter("Pjm6", "ExportOnce")).ToString();
			Assert.Equal(new[] { code, once }, Run("Settings", code, once));
			Assert.Equal(code, Parameter("Pjm5", "EmployeeExpenseCode"));
			Assert.Equal(once, Parameter("Pjm6", "ExportOnce").ToString());
		}

		/// <summary>The colleagues gadget's note to a colleague, picked from the menu that a left click on the colleague's row (on
		/// its status icon, off the name) opens, written and saved (Save and Close), then read.</summary>
		static string[] Sticker(string[] values)
		{
			return Started(main =>
			{
				Today(main);
				PresenceControl presence = All(main).OfType<PresenceControl>().Single();
				ListView list = All(presence).OfType<ListView>().Single();
				System.Drawing.Rectangle row = list.Items.Cast<ListViewItem>().Single(i => i.Text == values[0]).Bounds;
				// The click as Mono's ListView gets it: on the area that holds its items.
				Control items = (Control)typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
				System.Drawing.Point screen = list.PointToScreen(new System.Drawing.Point(row.Left + 5, row.Top + row.Height / 2)), point = items.PointToClient(screen);
				Cursor.Position = screen;
				foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
					typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(items, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
				ContextMenuStrip menu = (ContextMenuStrip)typeof(PresenceControl).GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presence);
				if (!menu.Visible)
					return new[] { "no menu" };
				menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Send Note").PerformClick();
				StickerWindow window = Application.OpenForms.OfType<StickerWindow>().Single();
				TextBox notes = All(window).OfType<TextBox>().Single();
				notes.Text = values[1];
				notes.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Save and Close").PerformClick();
				Garrotro.Adf.Data.StickerDocument read = Garrotro.Adf.Data.StickerDocument.Load(window.DataSource.Id);
				return new[] { read.Comments };
			});
		}

		[Fact]
		public void ALeftClickOnAColleagueOffersSendNoteWhoseNoteIsSavedAndReadAsRead()
		{
			string colleague = "Colleague " + Guid.NewGuid().ToString("N"), text = "Please look at the task " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0)", colleague);
			Assert.Equal(new[] { text }, Run("Sticker", colleague, text));
			Assert.Equal(1L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM Sticker s JOIN Trustee t ON t.ID = s.RecipientUserID JOIN DocumentRead r ON r.DocumentID = s.ID "
				+ "AND r.DocumentClass = (SELECT Class FROM Class WHERE Code = 'Adf.Sticker') WHERE t.Name = @p0 AND s.Comments = @p1", colleague, text)));
		}

		/// <summary>The notes received, as the notification agent's poll shows them (its timer set to tick soon).</summary>
		static string[] Received(string[] values)
		{
			return Started(main =>
			{
				object agent = App.ExtensionManager.GetExtension(typeof(Garrotro.ProjectMate.Notification.NotificationAgentExtension));
				((Timer)agent.GetType().GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent)).Interval = 300;
				Func<List<string>> notes = () => Application.OpenForms.OfType<StickerWindow>().Select(w => All(w).OfType<TextBox>().Single().Text)
					.Where(t => t.StartsWith(values[0])).OrderBy(t => t).ToList();
				for (DateTime until = DateTime.Now.AddSeconds(30); notes().Count < 2 && DateTime.Now < until; System.Threading.Thread.Sleep(20))
					Application.DoEvents();
				return notes();
			});
		}

		[Fact]
		public void TheRunningProgramShowsTheNotesItsUserReceivedAndMarksThemRead()
		{
			string colleague = "Colleague " + Guid.NewGuid().ToString("N"), text = "Note " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0)", colleague);
			foreach (string note in new[] { text + " 1", text + " 2" })
				Sql("INSERT INTO Sticker (RecipientUserID, FileAs, Comments, Settings, CreatedBy, ModifiedBy) SELECT adfGetCurrentUserID(), @p1, @p1, "
					+ "'<Settings><Color>Yellow</Color></Settings>', ID, ID FROM Trustee WHERE Name = @p0", colleague, note);
			Assert.Equal(new[] { text + " 1", text + " 2" }, Run("Received", text));
			Assert.Equal(2L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM Sticker s JOIN DocumentRead r ON r.DocumentID = s.ID AND r.UserID = s.RecipientUserID "
				+ "AND r.DocumentClass = (SELECT Class FROM Class WHERE Code = 'Adf.Sticker') WHERE s.Comments LIKE @p0", text + "%")));
		}

		/// <summary>The user's presence once the program runs and after he picks Busy in the colleagues gadget; a colleague's in Contacts.</summary>
		static string[] Presence(string[] values)
		{
			return Started(main =>
			{
				List<string> seen = new List<string> { Convert.ToString(Sql("SELECT Status FROM UserPresence WHERE UserID = adfGetCurrentUserID()")) };
				Today(main);
				PresenceControl presence = All(main).OfType<PresenceControl>().Single();
				((ToolStripItem)typeof(PresenceControl).GetField("itemBusy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presence)).PerformClick();
				seen.Add(Convert.ToString(Sql("SELECT Status FROM UserPresence WHERE UserID = adfGetCurrentUserID()")));
				WonderBarButton group = ((WonderBar)main.Navigator).SelectedButton;
				group.SelectLink(group.Links.IndexOf(group.Links.First(l => l.Text == "Contacts")));
				GridEXRow row = ((Grid)main.PresentationControl).GetRows().Single(r => ((DataRowView)r.DataRow)["FileAs"].ToString() == values[0]);
				seen.Add(row.Cells["Presence"].Text);
				return seen;
			});
		}

		[Fact]
		public void TheRunningProgramSetsItsUsersPresenceAndContactsShowAColleagues()
		{
			string login = "c" + Guid.NewGuid().ToString("N").Substring(0, 12), name = "Colleague " + login;
			Sql("INSERT INTO Trustee (Type, Name, DisplayName, SQLLogin) VALUES (2, @p0, @p1, @p0); INSERT INTO UserPresence (UserID, Status) VALUES (LAST_INSERT_ID(), 2)", login, name);
			Sql("INSERT INTO Contact (FirstName, IsEmployee, Login) VALUES (@p0, 1, @p1)", name, login);
			Assert.Equal(new[] { "1", "3", "Away" }, Run("Presence", name));
			Assert.Equal(0, Sql("SELECT Status FROM UserPresence WHERE UserID = adfGetCurrentUserID()"));
		}
	}
}
