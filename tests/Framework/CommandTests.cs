using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.ProductKeyGenerator;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using ToolBar = Garrotro.Adf.UI.ToolBar.ToolBar;
using ToolBarButton = Garrotro.Adf.UI.ToolBar.ToolBarButton;
using Garrotro.Adf.UI.WonderBar;
using Xunit;

namespace Garrotro.Tests.Framework
{
	/// <summary>
	/// The command layer of Garrotro.Adf: menus, shortcuts, command jobs and command states, in the main program
	/// started with the shipped Config/config.xml, each start in an application domain of its own, against the SQL Server
	/// stand-in (PJM_SQL_SERVER...).
	/// </summary>
	public class CommandTests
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
				return (string[])typeof(CommandTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static readonly Dictionary<Type, Action<Form>> answers = new Dictionary<Type, Action<Form>>();

		/// <summary>
		/// Starts the program as the login under the licence; the main window goes to the action (its result first), then
		/// closes; a dialog with an answer goes to it, any other dialog's type and texts are added to the result and it closes.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action, string user = null, string password = null, System.ComponentModel.License license = null)
		{
			App.License = license ?? new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && !(form is FrameWindowBase && !(form is MainFrame)) && handled.Add(form))
						{
							Action<Form> answer;
							if (form is MainFrame)
								form.BeginInvoke((MethodInvoker)delegate
								{
									try
									{
										seen.InsertRange(0, action((MainFrame)form));
									}
									catch (Exception ex)
									{
										seen.Insert(0, ex.ToString());
									}
									form.Close();
								});
							else if (answers.TryGetValue(form.GetType(), out answer))
								answer(form);
							else
							{
								seen.Add(form.GetType().Name + ": " + string.Join(" ", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
								form.Close();
							}
						}
				};
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", user ?? Env("PJM_SQL_USER", "pjm"), "-password", password ?? Env("PJM_SQL_PASSWORD", "pjm"),
					"-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		static string[] PickMenuItem(string[] values)
		{
			return Started(main =>
			{
				ToolStripMenuItem tools = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == values[0]);
				tools.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == values[1]).PerformClick();
				return new string[0];
			});
		}

		[Fact]
		public void AMenuItemReachesTheHandlerTheConfigurationNames()
		{
			string[] seen = Run("PickMenuItem", "Tools", "Notification rules...");
			Assert.True(seen.Length == 1 && seen[0].StartsWith("NotificationRules:"), string.Join("\n", seen));
		}

		const Keys Shortcut = Keys.Control | Keys.Shift | Keys.F11;

		static string[] AssignShortcut(string[] values)
		{
			List<string> seen = new List<string>();
			answers[typeof(KeyboardSettingsDialog)] = form =>
			{
				ListBox categories = (ListBox)All(form).First(c => c.Name == "listCategories");
				categories.SelectedIndex = categories.Items.Cast<object>().ToList().FindIndex(g => g.ToString() == Garrotro.Adf.Properties.Resources.KBD_Help);
				ListView commands = (ListView)All(form).First(c => c.Name == "listCommands");
				commands.SelectedIndices.Clear();
				commands.Items.Cast<ListViewItem>().First(i => i.Text == "About").Selected = true;
				Control box = All(form).First(c => c.Name == "textShortcut");
				box.GetType().GetProperty("HotKey").SetValue(box, Shortcut);
				Application.RaiseIdle(EventArgs.Empty);
				((IButtonControl)All(form).First(c => c.Name == "buttonAssign")).PerformClick();
				seen.AddRange(((ListBox)All(form).First(c => c.Name == "listCurrentShortcuts")).Items.Cast<string>());
				((IButtonControl)All(form).First(c => c.Name == "buttonOK")).PerformClick();
			};
			return Started(main =>
			{
				using (KeyboardSettingsDialog dialog = new KeyboardSettingsDialog())
					seen.Add("dialog " + dialog.ShowDialog(main));
				return seen;
			});
		}

		static string[] PressShortcut(string[] values)
		{
			string path = Path.Combine(App.UserAppDataPath, "shortcuts.xml");
			try
			{
				return Started(main =>
				{
					Message message = new Message();
					object[] args = { message, Shortcut };
					typeof(FrameWindowBase).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, args);
					return new[] { "mapped " + App.Shortcuts[Shortcut].Name };
				});
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void AShortcutSetInTheKeyboardSettingsIsSavedAndAppliesAfterReadingBack()
		{
			string[] assigned = Run("AssignShortcut");
			string[] pressed = Run("PressShortcut");
			Assert.Equal(new[] { "Ctrl+Shift+F11", "dialog OK" }, assigned);
			Assert.True(pressed.Length == 2 && pressed[0] == "mapped About" && pressed[1].StartsWith("AboutDialog:"), string.Join("\n", pressed));
		}

		static string[] NewFromToolbar(string[] values)
		{
			return Started(main =>
			{
				WonderBar bar = (WonderBar)main.Navigator;
				bar.SelectedButton = bar.Controls.OfType<WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
				bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == values[0])));
				main.UpdateUI();
				// With a second value, the keys go to the window's key handling instead.
				if (values.Length > 1)
					typeof(FrameWindowBase).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { new Message(), Keys.Control | Keys.N });
				else
					((ToolBarButton)((ToolBar)main.ToolBar).FindButton(Commands.NewID)).PerformClick();
				FrameWindowBase window = Application.OpenForms.OfType<FrameWindowBase>().First(f => !(f is MainFrame));
				string opened = window.GetType().Name + " " + window.DataItem.Guid + " " + window.DataItem.State;
				window.Close();
				return new[] { opened };
			});
		}

		[Fact]
		public void TheToolbarsNewRunsTheCreateDocumentJobOfThePresentation()
		{
			Assert.Equal(new[] { "TabbedChildFrame d94b2e6c-1a7f-4c3d-8e5b-2f6a0c9d4b17 0" }, Run("NewFromToolbar", "Issues"));
		}

		[Fact]
		public void CtrlNOpensANewDocumentOfTheListsClass()
		{
			Assert.Equal(new[] { "TabbedChildFrame 1b62b9f6-1e1c-4f4d-95bc-41484b45741c 0" }, Run("NewFromToolbar", "Tasks", "Ctrl+N"));
		}

		static string[] NewMenu(string[] values)
		{
			return Started(main => main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == "File").DropDownItems
				.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == "New").DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text).ToList());
		}

		[Fact]
		public void FileNewNamesTheClassesOfTheDocumentsItCreates()
		{
			string[] items = Run("NewMenu");
			Assert.True(items.Contains("Calculation") && items.Contains("Invoice"), string.Join("|", items));
		}

		/// <summary>An addendum is made on a project's Contract tab, which gives its project; File -> New can give none.</summary>
		[Fact]
		public void FileNewLeavesOutTheContractAddendum()
		{
			Assert.DoesNotContain("Contract addendum", Run("NewMenu"));
		}

		/// <summary>The enabled state of the command in the windows of the service requests.</summary>
		static string[] CloseRequest(string[] values)
		{
			return Started(main => values.Skip(3).Select(id =>
			{
				IDataItem item = App.DocumentManager.Documents["Pjm5.ServiceRequest"].GetByID(int.Parse(id));
				FrameWindowBase window = App.WindowManager.Open(item, null);
				try
				{
					Application.DoEvents();
					window.UpdateUI();
					return id + " " + window.CommandManager.Commands[values[2]].Enabled;
				}
				finally
				{
					window.Close();
				}
			}).ToList(), values[0], values[1]);
		}

		static string[] Unlicensed(string[] values)
		{
			return Started(main =>
			{
				main.UpdateUI();
				return new[] { "refresh " + main.CommandManager.Commands[Commands.RefreshID].Enabled, "about " + main.CommandManager.Commands[Commands.AboutID].Enabled };
			}, license: new RuntimeLicense(new SerialNumber(values[0], SerialNumberType.None), DateTime.Today));
		}

		[Fact]
		public void ACommandThatTheUsersRightsOrStateForbidStaysDisabled()
		{
			string open = Sql("INSERT INTO ServiceRequest (Date, FileAs, State) VALUES (NOW(), 'Open', 1); SELECT LAST_INSERT_ID()").ToString();
			string closed = Sql("INSERT INTO ServiceRequest (Date, FileAs, State) VALUES (NOW(), 'Closed', 2); SELECT LAST_INSERT_ID()").ToString();
			string login = "cmd" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Sql("CREATE USER '" + login + "'@'localhost' IDENTIFIED BY 'pw'; GRANT ALL ON `" + Env("PJM_SQL_DATABASE", "ProjectMate") + "`.* TO '" + login + "'@'localhost'");
			try
			{
				Sql("INSERT INTO Trustee (Type, Name, DisplayName, SQLLogin) VALUES (2, @p0, @p0, @p0)", login);
				Assert.Equal(new[] { open + " False" }, Run("CloseRequest", login, "pw", "Pjm5.CloseServiceRequest", open));
			}
			finally
			{
				Sql("DROP USER '" + login + "'@'localhost'");
			}
			Assert.Equal(new[] { open + " True", closed + " False" }, Run("CloseRequest", Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"),
				"Pjm5.CloseServiceRequest", open, closed));
			Assert.Equal(new[] { "refresh False", "about True" }, Run("Unlicensed", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"));
		}

		[Fact]
		public void TheToolsMenuOpensTheKeyboardSettings()
		{
			string[] seen = Run("PickMenuItem", "Tools", "Keyboard shortcuts...");
			Assert.True(seen.Length == 1 && seen[0].StartsWith("KeyboardSettingsDialog:"), string.Join("\n", seen));
		}

		/// <summary>Runs the action in the window of the task (then closed) and returns its result.</summary>
		static string[] InTask(string id, Func<FrameWindowBase, IEnumerable<string>> action)
		{
			return Started(main =>
			{
				FrameWindowBase window = App.WindowManager.Open(App.DocumentManager.Documents["Pjm5.Task"].GetByID(int.Parse(id)), null);
				try
				{
					Application.DoEvents();
					return action(window).ToList();
				}
				finally
				{
					window.Close();
				}
			});
		}

		/// <summary>Clicks the button of the command in the window's toolbar.</summary>
		static void Press(FrameWindowBase window, CommandID command)
		{
			window.UpdateUI();
			((ToolBarButton)((ToolBar)window.ToolBar).FindButton(command)).PerformClick();
		}

		static string[] UndoTyping(string[] values)
		{
			return InTask(values[0], window =>
			{
				Control subject = All(window).First(c => c.Name == "textFileAs");
				subject.Text += " typed";
				Press(window, Commands.UndoID);
				return new[] { subject.Text };
			});
		}

		[Fact]
		public void UndoInATasksWindowPutsBackWhatWasTyped()
		{
			string subject = "Undo " + Guid.NewGuid().ToString("N");
			string id = Sql("INSERT INTO Task (EmployeeID, Subject) VALUES (adfGetCurrentEmployeeID(), @p0); SELECT LAST_INSERT_ID()", subject).ToString();
			Assert.Equal(new[] { subject }, Run("UndoTyping", id));
		}

		static string[] AttachAndCategory(string[] values)
		{
			answers[typeof(AttachmentSelector)] = form =>
			{
				((RadioButton)All(form).First(c => c.Name == "radioFile")).Checked = true;
				All(form).First(c => c.Name == "textFile").Text = values[1];
				((IButtonControl)All(form).First(c => c.Name == "buttonOK")).PerformClick();
			};
			answers[Type.GetType("Garrotro.Adf.UI.Dialogs.CategoryDialog, Garrotro.Adf.Business.UI")] = form =>
			{
				CheckedListBox list = (CheckedListBox)All(form).First(c => c.Name == "listCategories");
				list.SetItemChecked(list.Items.IndexOf(values[2]), true);
				All(form).First(c => c.Name == "textNew").Text = values[3];
				((IButtonControl)All(form).First(c => c.Name == "buttonOK")).PerformClick();
			};
			return InTask(values[0], window =>
			{
				Press(window, Commands.AttachID);
				((IButtonControl)All(window).First(c => c.Name == "buttonCategories")).PerformClick();
				Press(window, Commands.SaveID);
				return new[] { All(window).First(c => c.Name == "textAttachments").Text, All(window).First(c => c.Name == "listCategories").Text };
			});
		}

		[Fact]
		public void AFileAttachedToATaskAndACategoryPickedForItAreKeptWithTheTask()
		{
			string key = Guid.NewGuid().ToString("N"), category = "Category " + key, typed = "Typed " + key;
			string file = Path.Combine(Path.GetTempPath(), "offer-" + key + ".txt");
			File.WriteAllText(file, "Offer " + key);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", key.Substring(0, 10));
			string id = Sql("INSERT INTO Task (EmployeeID, Subject, ProjectID) VALUES (adfGetCurrentEmployeeID(), @p0, @p1); SELECT LAST_INSERT_ID()",
				"Attach " + key, project).ToString();
			Sql("INSERT INTO Category (ClassGuid, Name) VALUES ('1b62b9f6-1e1c-4f4d-95bc-41484b45741c', @p0)", category);
			string[] seen = Run("AttachAndCategory", id, file, category, typed);
			Assert.Equal(new[] { Path.GetFileName(file), category + "; " + typed }, seen.Where(s => !s.StartsWith("MessageBoxForm")));
			Assert.Equal("Offer " + key, Encoding.UTF8.GetString((byte[])Sql("SELECT Data FROM Attachment WHERE DocumentClass = 2 AND DocumentID = @p0", id)));
			Assert.Equal(category + "; " + typed, Sql("SELECT GROUP_CONCAT(Name ORDER BY Name SEPARATOR '; ') FROM DocumentCategory WHERE DocumentClass = 2 AND DocumentID = @p0", id));
			// The typed category joined the class's master list.
			Assert.Equal(typed, Sql("SELECT Name FROM Category WHERE ClassGuid = '1b62b9f6-1e1c-4f4d-95bc-41484b45741c' AND Name = @p0", typed));
		}

		static string[] AttachOpenAndLink(string[] values)
		{
			// Attach File... three times: the file, the project as a document, then the clipboard's picture.
			Queue<string> sources = new Queue<string>(new[] { "radioFile", "radioItem", "radioClipboard" });
			answers[typeof(AttachmentSelector)] = form =>
			{
				string source = sources.Dequeue();
				((RadioButton)All(form).First(c => c.Name == source)).Checked = true;
				if (source == "radioFile")
					All(form).First(c => c.Name == "textFile").Text = values[1];
				if (source == "radioItem")
					((DocumentReference)All(form).First(c => c.Name == "refItem")).SelectedItem = DocumentRecord.Load(20, int.Parse(values[2]));
				((IButtonControl)All(form).First(c => c.Name == "buttonOK")).PerformClick();
			};
			// Opening the file answers Save... and names the file (Mono's form of the save dialog).
			answers[typeof(OpenAttachmentDialog)] = form => form.BeginInvoke((MethodInvoker)((IButtonControl)All(form).First(c => c.Name == "buttonOK")).PerformClick);
			answers[typeof(Form).Assembly.GetType("System.Windows.Forms.CommonDialog+DialogForm")] = form =>
			{
				object owner = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Func<string, Control> field = name => (Control)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
				field("fileNameComboBox").Text = values[3];
				((Button)field("openSaveButton")).PerformClick();
			};
			return InTask(values[0], window =>
			{
				Press(window, Commands.AttachID);
				Press(window, Commands.AttachID);
				// A picture on the clipboard in the one form Mono keeps it in (Clipboard.SetImage keeps none).
				Clipboard.SetData(typeof(System.Drawing.Bitmap).FullName, new System.Drawing.Bitmap(8, 8));
				Press(window, Commands.AttachID);
				TextListBox strip = (TextListBox)All(window).First(c => c.Name == "textAttachments");
				MethodInfo open = typeof(TextListBox).GetMethod("OnOpenObject", BindingFlags.Instance | BindingFlags.NonPublic);
				foreach (string name in new[] { Path.GetFileName(values[1]), values[4] })
				{
					strip.SelectionStart = strip.Text.IndexOf(name);
					open.Invoke(strip, new object[] { EventArgs.Empty });
				}
				List<FrameWindowBase> opened = Application.OpenForms.OfType<FrameWindowBase>().Where(f => !(f is MainFrame) && f != window).ToList();
				List<string> seen = new[] { strip.Text }.Concat(opened.Select(f => f.DataItem.Name)).ToList();
				opened.ForEach(f => f.Close());
				return seen;
			});
		}

		[Fact]
		public void AnAttachedFileIsSavedOutAndAProjectAndTheClipboardsPictureAreAttachedToATask()
		{
			string key = Guid.NewGuid().ToString("N"), name = "Project " + key.Substring(0, 10);
			string file = Path.Combine(Path.GetTempPath(), "note-" + key + ".txt"), saved = Path.Combine(Path.GetTempPath(), "saved-" + key + ".txt");
			File.WriteAllText(file, "Note " + key);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", key.Substring(0, 10), name);
			string id = Sql("INSERT INTO Task (EmployeeID, Subject) VALUES (adfGetCurrentEmployeeID(), @p0); SELECT LAST_INSERT_ID()", "Attach " + key).ToString();
			string[] seen = Run("AttachOpenAndLink", id, file, project.ToString(), saved, name);
			Assert.Equal(new[] { Path.GetFileName(file) + "; " + name + "; Picture.png", name }, seen);
			Assert.Equal("Note " + key, File.ReadAllText(saved));
			Assert.Equal(project.ToString(), Sql("SELECT LinkID FROM Attachment WHERE DocumentClass = 2 AND DocumentID = @p0 AND LinkClass = 20", id).ToString());
			Assert.Equal(0x89, ((byte[])Sql("SELECT Data FROM Attachment WHERE DocumentClass = 2 AND DocumentID = @p0 AND Name = 'Picture.png'", id))[0]);
		}
	}
}
