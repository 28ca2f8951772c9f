using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Admin.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.WonderBar;
using Xunit;

namespace Garrotro.Tests.Admin
{
	/// <summary>
	/// The admin module (Garrotro.Adf.Admin with Garrotro.Adf.Data.Admin.SqlServer) in the main program started with the shipped Config/config.xml behind the licence
	/// check (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER...).
	/// The screens open as the program opens them: a list of the Administration links, its row opened in its window.
	/// </summary>
	public class AdminTests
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
				return (string[])typeof(AdminTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action on its main window, then closes it; the texts of the message windows that
		/// open meanwhile are added to the result ("message: ..."), and those windows closed.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 200 })
			using (Timer messages = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					MainFrame main = Application.OpenForms.OfType<MainFrame>().FirstOrDefault(f => f.Visible);
					if (main != null && handled.Add(main))
					{
						seen.InsertRange(0, action(main));
						main.Close();
					}
				};
				messages.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && form.GetType().Name.Contains("MessageBox") && handled.Add(form))
						{
							seen.Add("message: " + string.Join(" ", All(form).Select(c => c.Text).Where(t => t.Length > 0)));
							form.Close();
						}
				};
				timer.Start();
				messages.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.Concat(failures).ToArray();
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true)[0];
		}

		static readonly List<string> failures = new List<string>();

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call); a failing
		/// handler closes it and its failure goes to the scenario's result.</summary>
		static void Answer<T>(Action<T> handle) where T : Form
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form != null)
				{
					timer.Dispose();
					try
					{
						handle(form);
					}
					catch (Exception ex)
					{
						failures.Add(ex.ToString());
						form.Close();
					}
				}
			};
			timer.Start();
		}

		/// <summary>Opens the Administration link and, in its list, the row whose column has the value; the window it opens
		/// (modal) goes to the handler.</summary>
		static void Open(MainFrame main, string link, string column, string value, Action<ModalFrame> handle)
		{
			Select(main, link, column, value);
			Answer(handle);
			main.ExecuteCommand(Commands.OpenID);
		}

		/// <summary>Shows the Administration link and selects the row of its list whose column has the value, if given.</summary>
		static void Select(MainFrame main, string link, string column = null, string value = null)
		{
			WonderBar bar = (WonderBar)main.Navigator;
			bar.SelectedButton = All(bar).OfType<WonderBarButton>().First(b => b.Text == "Administration");
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == link)));
			Grid grid = (Grid)main.PresentationControl;
			if (column != null)
				grid.Row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)[column].ToString() == value);
			main.UpdateUI();
		}

		/// <summary>Saves the window's editor (its Save command, Ctrl+S) once the window's commands know its state.</summary>
		static bool Save(FrameWindowBase window)
		{
			window.UpdateUI();
			return window.ExecuteCommand(Commands.SaveID);
		}

		static IEnumerable<string> Logins(ModalFrame window)
		{
			return Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(window, "comboSQL").Items.Cast<object>().Select(i => i.ToString());
		}

		static string[] LinkLogin(string[] values)
		{
			List<string> seen = new List<string>();
			return Started(main =>
			{
				Open(main, "Users", "Name", values[1], window =>
				{
					seen.Add(string.Join(",", Logins(window)));
					Find<CheckBox>(window, "checkSQL").Checked = true;
					Garrotro.Adf.UI.BasicControl.ComboBoxEx combo = Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(window, "comboSQL");
					combo.SelectedIndex = combo.Items.IndexOf(values[0]);
					Save(window);
					window.Close();
				});
				main.ExecuteCommand(Commands.RefreshID);
				Open(main, "Users", "Name", values[2], window =>
				{
					seen.Add(string.Join(",", Logins(window)));
					window.Close();
				});
				Open(main, "Users", "Name", values[1], window =>
				{
					seen.Add(Find<Control>(window, "comboSQL").Text);
					window.Close();
				});
				return seen;
			});
		}

		[Fact]
		public void AUserSavedWithASqlLoginKeepsItAndTheListOffersOnlyUnlinkedLogins()
		{
			string login = "adm" + Guid.NewGuid().ToString("N").Substring(0, 12);
			string user = "User " + login, other = "Other " + login;
			Sql("CREATE USER '" + login + "'@'localhost' IDENTIFIED BY 'x'; GRANT ALL ON `" + Env("PJM_SQL_DATABASE", "ProjectMate") + "`.* TO '" + login + "'@'localhost'");
			try
			{
				Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0), (2, @p1, @p1)", user, other);
				string[] seen = Run("LinkLogin", login, user, other);
				Assert.Contains(login, seen[0].Split(','));
				Assert.DoesNotContain(Env("PJM_SQL_USER", "pjm"), seen[0].Split(','));
				Assert.DoesNotContain(login, seen[1].Split(','));
				Assert.DoesNotContain(Env("PJM_SQL_USER", "pjm"), seen[1].Split(','));
				Assert.Equal(login, seen[2]);
				Assert.Equal(login, Sql("SELECT SQLLogin FROM Trustee WHERE Name = @p0", user));
			}
			finally
			{
				Sql("DROP USER '" + login + "'@'localhost'");
			}
		}

		static string[] EditLocalization(string[] values)
		{
			List<string> seen = new List<string>();
			return Started(main =>
			{
				Open(main, "Localization tables", "Name", "StateGlobal", window =>
				{
					LocalizationObject editor = (LocalizationObject)window.PresentationControl;
					DataGridView view = All(editor).OfType<DataGridView>().First();
					Func<string, int> column = caption => view.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == caption).Index;
					int row = Enumerable.Range(0, view.RowCount).First(i => view[column("Class"), i].Value.ToString() == values[0]
						&& view[column("Language"), i].Value.ToString() == "en");
					view.CurrentCell = view[column("UIText"), row];
					view.BeginEdit(true);
					view.EditingControl.Text = values[1];
					view.EndEdit();
					Save(window);
					seen.Add(editor.Dirty.ToString());
					seen.AddRange(Enumerable.Range(0, view.RowCount).Where(i => view[column("Class"), i].Value.ToString() == values[0])
						.Select(i => view[column("UIText"), i].Value.ToString()));
					window.Close();
				});
				return seen;
			});
		}

		[Fact]
		public void ALocalizationTableEditedAndSavedIsReadBack()
		{
			string text = "Active " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string @class = Sql("SELECT Class FROM Class WHERE Code = 'Adf.Sticker'").ToString();
			string[] seen = Run("EditLocalization", @class, text);
			Assert.Equal(new[] { "False", text }, seen.Take(2));
			Assert.Equal(text, Sql("SELECT UIText FROM StateGlobal WHERE Class = @p0 AND State = 1 AND Language = 'en'", @class));
		}

		/// <summary>Tools, Direct edit..., table Project: from the column of the row with the code (the new row when none has it)
		/// each text typed into its cell and the cell left by Tab, as the keyboard does; then Save.</summary>
		static string[] DirectEdit(string[] values)
		{
			return Started(main =>
			{
				Answer<DirectEditWindow>(window =>
				{
					Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(window, "comboTable").SelectedItem = "Project";
					Garrotro.Adf.UI.BasicControl.GridEx grid = Find<Garrotro.Adf.UI.BasicControl.GridEx>(window, "grid");
					DataGridView view = All(grid).OfType<DataGridView>().Single();
					int row = grid.GetRows().ToList().FindIndex(r => ((DataRowView)r.DataRow)["Code"].ToString() == values[0]);
					view.CurrentCell = view[view.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == values[1]).Index, row < 0 ? view.RowCount - 1 : row];
					foreach (string text in values.Skip(2))
					{
						view.BeginEdit(true);
						view.EditingControl.Text = text;
						typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { Keys.Tab });
						Application.DoEvents();
					}
					Save(window);
					window.Close();
				});
				main.ExecuteCommand("Adf.DirectEdit");
				return new string[0];
			});
		}

		[Fact]
		public void ANewRowTypedAcrossTwoCellsOfDirectEditIsInsertedWithBothValues()
		{
			string code = "D-" + Guid.NewGuid().ToString("N").Substring(0, 12), name = "Name of " + code;
			Sql("INSERT INTO Project (Code, Name) VALUES (@p0, 'Alpha')", code + "x");
			Assert.Empty(Run("DirectEdit", "", "Code", code, name));
			Assert.Equal(code, Sql("SELECT GROUP_CONCAT(Code) FROM Project WHERE Name = @p0", name));
		}

		[Fact]
		public void AValueANumberColumnCannotHoldIsReportedAndNotSaved()
		{
			string code = "E-" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Sql("INSERT INTO Project (Code, Name, PriorityID) VALUES (@p0, 'Alpha', 500)", code);
			string[] seen = Run("DirectEdit", code, "PriorityID", "abc");
			Assert.True(seen.Length == 1 && seen[0].StartsWith("message: "), string.Join("\n", seen));
			Assert.Equal(500, Sql("SELECT PriorityID FROM Project WHERE Code = @p0", code));
		}

		/// <summary>Direct edit, table Project, the new row: the code, then State typed wrong and saved (the message answered),
		/// the focus moved off the grid and back, State corrected and saved again.</summary>
		static string[] DirectEditCorrected(string[] values)
		{
			return Started(main =>
			{
				Answer<DirectEditWindow>(window =>
				{
					Garrotro.Adf.UI.BasicControl.ComboBoxEx combo = Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(window, "comboTable");
					combo.SelectedItem = "Project";
					DataGridView view = All(window).OfType<DataGridView>().Single();
					Func<string, int> column = caption => view.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == caption).Index;
					view.CurrentCell = view[column("Code"), view.RowCount - 1];
					view.BeginEdit(true);
					view.EditingControl.Text = values[0];
					typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { Keys.Tab });
					view.CurrentCell = view[column("State"), view.CurrentCell.RowIndex];
					foreach (string text in values.Skip(1))
					{
						view.BeginEdit(true);
						view.EditingControl.Text = text;
						Save(window);
						combo.Focus();
						view.Focus();
						Application.DoEvents();
					}
					window.Close();
				});
				main.ExecuteCommand("Adf.DirectEdit");
				return new string[0];
			});
		}

		[Fact]
		public void ANewRowOfDirectEditSavesOnceItsWrongValueIsCorrected()
		{
			string code = "F-" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Assert.Equal(new[] { "message: Input string was not in a correct format. OK" }, Run("DirectEditCorrected", code, "abc", "2"));
			Assert.Equal(2, Sql("SELECT State FROM Project WHERE Code = @p0", code));
		}

		static string[] Generate(string[] values)
		{
			return Started(main =>
			{
				DataTable classes = new DataTable();
				using (AdfCommand command = new AdfCommand("SELECT * FROM Class WHERE Code = 'Adf.Sticker'", App.Session.CreateConnection()))
				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					command.CommandType = CommandType.Text;
					adapter.Fill(classes);
				}
				new Garrotro.Adf.Admin.Generator.Generator(classes.Rows[0], values[0]).Generate();
				return new string[0];
			});
		}

		[Fact]
		public void TheGeneratorWritesDocumentEditorAndFilterXmlForADocumentClass()
		{
			string path = Path.Combine(Path.GetTempPath(), "generator-" + Guid.NewGuid().ToString("N"));
			try
			{
				Assert.Empty(Run("Generate", path));
				string document = File.ReadAllText(Path.Combine(path, "StickerDocument.xml"));
				Assert.Contains("<command role=\"retrieve\" name=\"adfStickerGet\" />", document);
				Assert.Contains("<command role=\"delete\" name=\"adfStickerDelete\" />", document);
				Assert.Contains("schema=\"StickerData.xsd\"", document);
				Assert.True(File.Exists(Path.Combine(path, "StickerData.xsd")) && File.Exists(Path.Combine(path, "Sticker_s.png")));
				string editor = File.ReadAllText(Path.Combine(path, "StickerEditor.xml"));
				Assert.Contains("<presentation class=\"Garrotro.Adf.UI.EditorControl, Garrotro.Adf\" />", editor);
				string filter = File.ReadAllText(Path.Combine(path, "StickerFilter.xml"));
				Assert.Contains("<radio text=\"Active\" />", filter);
				Assert.Contains("<binding control=\"State\" property=\"SelectedIndex\" data-member=\"StateSelector\" />", filter);
			}
			finally
			{
				if (Directory.Exists(path))
					Directory.Delete(path, true);
			}
		}

		static string[] RegisterKey(string[] values)
		{
			List<string> seen = new List<string>();
			return Started(main =>
			{
				Open(main, "Users", "Name", values[0], window =>
				{
					Answer<RegisterProductKeyForm>(form =>
					{
						Find<Control>(form, "textProductKey").Text = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";
						((IButtonControl)Find<Control>(form, "buttonOK")).PerformClick();
						seen.Add(form.Visible + " " + form.newkey);
						form.Close();
					});
					window.UpdateUI();
					window.ExecuteCommand("UD.SetRegistrationKey");
					window.Close();
				});
				return seen;
			});
		}

		[Fact]
		public void AKeyEnteredInTheRegistrationFormIsRefused()
		{
			string user = "User " + Guid.NewGuid().ToString("N");
			object id = Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0); SELECT LAST_INSERT_ID()", user);
			string[] seen = Run("RegisterKey", user);
			Assert.Equal(new[] { "True False", "message: The product key is not valid. OK" }, seen);
			Assert.Equal(DBNull.Value, Sql("SELECT ProductKey FROM Trustee WHERE ID = @p0", id));
		}

		/// <summary>Users, Actions > User: the editor's SQL login chosen, saved.</summary>
		static string[] NewUser(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Users");
				Answer<ModalFrame>(window =>
				{
					Find<CheckBox>(window, "checkSQL").Checked = true;
					Garrotro.Adf.UI.BasicControl.ComboBoxEx combo = Find<Garrotro.Adf.UI.BasicControl.ComboBoxEx>(window, "comboSQL");
					combo.SelectedIndex = combo.Items.IndexOf(values[0]);
					Save(window);
					window.Close();
				});
				main.ExecuteCommand("Adf.NewUser");
				return new string[0];
			});
		}

		[Fact]
		public void ANewUserMadeInUsersIsNamedByTheSqlLoginChosenInTheEditor()
		{
			string login = "new" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Sql("CREATE USER '" + login + "'@'localhost' IDENTIFIED BY 'x'; GRANT ALL ON `" + Env("PJM_SQL_DATABASE", "ProjectMate") + "`.* TO '" + login + "'@'localhost'");
			try
			{
				Assert.Empty(Run("NewUser", login));
				Assert.Equal("2 " + login + " " + login, Sql("SELECT CONCAT_WS(' ', Type, Name, DisplayName) FROM Trustee WHERE SQLLogin = @p0", login));
			}
			finally
			{
				Sql("DROP USER '" + login + "'@'localhost'");
			}
		}

		/// <summary>Roles, the list's New (Create): the role's name and display name typed in the window it opens, Save and
		/// Close.</summary>
		static string[] NewRole(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Roles");
				main.ExecuteCommand("Create");
				TabbedChildFrame window = Application.OpenForms.OfType<TabbedChildFrame>().Last();
				string opened = window.Text;
				if (window.PresentationControl is Role)
				{
					Find<Control>(window, "textName").Text = values[0];
					Find<Control>(window, "textDisplayName").Text = values[0];
					window.UpdateUI();
					window.ExecuteCommand(Commands.SaveAndCloseID);
				}
				else
					window.Close();
				return new[] { opened, window.IsDisposed.ToString() };
			});
		}

		[Fact]
		public void ARoleMadeInRolesIsSavedUnderTheNameTyped()
		{
			string role = "Role " + Guid.NewGuid().ToString("N");
			Assert.Equal(new[] { "New - Role", "True" }, Run("NewRole", role));
			Assert.Equal("1 " + role + " 0", Sql("SELECT CONCAT_WS(' ', Type, DisplayName, Locked) FROM Trustee WHERE Name = @p0", role));
		}

		/// <summary>Roles, the role opened, a user added on its Users page through the trustee picker, saved.</summary>
		static string[] AddRoleUser(string[] values)
		{
			return Started(main =>
			{
				Select(main, "Roles", "Name", values[0]);
				main.ExecuteCommand(Commands.OpenID);
				TabbedChildFrame window = Application.OpenForms.OfType<TabbedChildFrame>().Last();
				PresentationBar pages = All(window).OfType<PresentationBar>().First();
				pages.SelectedButton = pages.Buttons.First(b => b.Link.Text == "Users");
				Answer<Garrotro.Adf.Dialogs.TrusteePicker>(picker =>
				{
					((IButtonControl)Find<Control>(picker, "buttonFind")).PerformClick();
					Find<ListView>(picker, "listObjects").Items.Cast<ListViewItem>().First(i => i.Text == values[1]).Selected = true;
					((IButtonControl)Find<Control>(picker, "buttonOK")).PerformClick();
				});
				((IButtonControl)Find<Control>(window, "buttonAddRole")).PerformClick();
				Save(window);
				window.Close();
				return new[] { window.Text };
			});
		}

		[Fact]
		public void AUserAddedToARoleInItsWindowBecomesItsMember()
		{
			string role = "Role " + Guid.NewGuid().ToString("N"), user = "User " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (1, @p0, @p0), (2, @p1, @p1)", role, user);
			Assert.Equal(new[] { role + " - Role" }, Run("AddRoleUser", role, user));
			Assert.Equal(user, Sql("SELECT u.Name FROM RoleMember m JOIN Trustee r ON r.ID = m.RoleID JOIN Trustee u ON u.ID = m.MemberID WHERE r.Name = @p0", role));
		}
	}
}
