using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Folder;
using Xunit;
using Folder = Garrotro.ProjectMate.Folder.Folder;
using Session = Garrotro.ProjectMate.Folder.Session;

namespace Garrotro.Tests.Folders
{
	/// <summary>
	/// The document folders (Garrotro.ProjectMate.Folder, Garrotro.ProjectMate.Folder.Data) as the program reaches them: the main program started with the shipped
	/// Config/config.xml behind the licence check (set here), each start in an application domain of its own, against the
	/// SQL Server stand-in (PJM_SQL_SERVER...). Each scenario runs once the main window shows, in new folders under the
	/// root folder Documents (ID 1) of a new installation.
	/// </summary>
	public class FolderTests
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

		/// <summary>Runs the scenario (a static method of this class) in a new application domain.</summary>
		static string[] Run(string scenario)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Scenario runner = (Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName);
				return runner.Run(scenario);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario)
			{
				return (string[])typeof(FolderTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			}
		}

		/// <summary>
		/// Starts the program, runs the action once the main window shows and closes the program; a failure of the action
		/// and the texts of other windows that open come back in the result.
		/// </summary>
		static string[] Started(Func<IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form is MainFrame && form.Visible)
						{
							timer.Stop();
							try
							{
								seen.AddRange(action());
							}
							catch (Exception e)
							{
								seen.Add(e.ToString());
							}
							form.Close();
						}
						else if (form.Visible)
						{
							seen.Add(form.GetType().Name + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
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

		static Folder NewFolder(string prefix)
		{
			return Folder.GetFolder(1).Folders.Add(prefix + " " + Guid.NewGuid().ToString("N"));
		}

		/// <summary>
		/// An Office Open XML file whose text is the text, with the custom properties "File ID" (a number) and "FileAs",
		/// "Version", "ProjectMate Folder" (texts), all empty.
		/// </summary>
		static string NewOfficeFile(string name, string text)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			XNamespace custom = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
			XNamespace vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
			using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
			{
				using (StreamWriter writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
					writer.Write(text);
				using (Stream stream = zip.CreateEntry("docProps/custom.xml").Open())
					new XDocument(new XElement(custom + "Properties",
						new XElement(custom + "property", new XAttribute("name", "File ID"), new XElement(vt + "i4", 0)),
						new[] { "FileAs", "Version", "ProjectMate Folder" }.Select(p =>
							new XElement(custom + "property", new XAttribute("name", p), new XElement(vt + "lpwstr", ""))))).Save(stream);
			}
			return path;
		}

		static void ChangeText(string path, string text)
		{
			using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
			{
				zip.GetEntry("word/document.xml").Delete();
				using (StreamWriter writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
					writer.Write(text);
			}
		}

		/// <summary>The file's text, then its custom properties as name=value.</summary>
		static IEnumerable<string> Contents(string path)
		{
			using (ZipArchive zip = ZipFile.OpenRead(path))
			{
				using (StreamReader reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
					yield return reader.ReadToEnd();
				using (Stream stream = zip.GetEntry("docProps/custom.xml").Open())
					foreach (XElement property in XDocument.Load(stream).Root.Elements())
						yield return (string)property.Attribute("name") + "=" + property.Value;
			}
		}

		static string[] FolderTree()
		{
			return Started(() =>
			{
				Folder a = NewFolder("A");
				Folder b = NewFolder("B");
				string name = "C" + a.FileAs;
				a.Rename(name);
				a.MoveTo(b.ID);
				List<string> seen = new List<string> { a.Path, string.Join("|", b.Folders.Select(f => f.FileAs)),
					Folder.GetFolder(1).Folders.Contains(a).ToString() };
				int id = a.ID;
				a.Delete();
				b.Delete();
				seen.Add(Sql("SELECT COUNT(*) FROM Folder WHERE ID IN (@p0, @p1)", id, b.ID).ToString());
				try
				{
					Folder.GetFolder(id);
				}
				catch (InvalidOperationException e)
				{
					seen.Add(e.Message);
				}
				return seen.Concat(new[] { "Documents", b.FileAs, name });
			});
		}

		/// <summary>
		/// A folder holding a card is deleted and the question what to do with its documents is answered Cancel (its window
		/// closed): whether views were told the folder is gone (FolderDeleted), and whether it is still stored.
		/// </summary>
		static string[] FolderKept()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Kept");
				Sql("INSERT INTO DocumentCard (FolderID, FileAs) VALUES (@p0, 'Note')", folder.ID);
				bool deleted = false;
				folder.FolderDeleted += delegate { deleted = true; };
				using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 })
				{
					answer.Tick += delegate
					{
						foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
							if (form.Visible && !(form is MainFrame))
								form.Close();
					};
					answer.Start();
					folder.Delete();
				}
				return new[] { deleted.ToString(), Sql("SELECT COUNT(*) FROM Folder WHERE ID = @p0", folder.ID).ToString() };
			});
		}

		[Fact]
		public void AFolderIsCreatedRenamedMovedAndDeleted()
		{
			string[] seen = Run("FolderTree");
			Assert.Equal(8, seen.Length);
			Assert.Equal(string.Join(Path.DirectorySeparatorChar.ToString(), seen.Skip(5)), seen[0]);
			Assert.Equal(new[] { seen[7], "False", "0", "CanNotReadObject" }, seen.Skip(1).Take(4));
			// A delete the user cancels keeps the folder.
			Assert.Equal(new[] { "False", "1" }, Run("FolderKept"));
		}

		static string[] Refused()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Refused");
				foreach (FolderAccessControl access in folder.AccessCollection.ToList())
					if (access.TrusteeName == "Administrators")
						access.Deleted = true;
					else
						folder.AccessCollection.Add(access.TrusteeID, access.TrusteeName, access.TrusteeFileAs, (int)AccessRight.FolderVisible);
				folder.UpdateProperties(null, folder.FileAs, false, false, null, false);
				List<string> seen = new List<string> { folder.AccessCollection.HasFolderAccessRight(AccessRight.CreateItem).ToString() };
				try
				{
					DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, NewOfficeFile("refused.docx", "text"), false);
				}
				catch (SqlException e)
				{
					seen.Add(e.Errors[0].Message);
				}
				seen.Add(Sql("SELECT COUNT(*) FROM DocumentCard WHERE FolderID = @p0", folder.ID).ToString());
				return seen;
			});
		}

		/// <summary>
		/// Answers Yes to each message box shown until the returned timer is disposed, ticking its check box first when
		/// tick is set.
		/// </summary>
		static Timer AnswerYes(bool tick)
		{
			Type box = typeof(App).Assembly.GetType("Garrotro.Adf.UI.MessageBox+MessageBoxForm");
			Func<Control, IEnumerable<Control>> all = null;
			all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => box.IsInstanceOfType(f) && f.Visible);
				if (question != null)
				{
					if (tick)
						all(question).OfType<CheckBox>().Single().Checked = true;
					((IButtonControl)all(question).First(c => c is IButtonControl && c.Text.Replace("&", "") == "Yes")).PerformClick();
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// In a folder with publication control where the user may edit only his own files, a batch of two files named like
		/// stored ones (his own first, then another user's) is imported, the first question answered Yes with "Apply to
		/// all files" ticked: the failure, then each stored file's text.
		/// </summary>
		static string[] ApplyToAll()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("ApplyToAll");
				folder.AccessCollection.ToList();
				folder.UpdateProperties(null, folder.FileAs, false, true, null, false);
				object own = DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, NewOfficeFile("own.docx", "own"), false);
				object other = DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, NewOfficeFile("other.docx", "other"), false);
				Sql("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0); UPDATE DocumentItem SET CreatedBy = LAST_INSERT_ID() WHERE ID = @p1",
					folder.FileAs, other);
				foreach (FolderAccessControl access in folder.AccessCollection.ToList())
					if (access.TrusteeName == "Administrators")
						access.Deleted = true;
					else
						folder.AccessCollection.Add(access.TrusteeID, access.TrusteeName, access.TrusteeFileAs,
							(int)(AccessRight.FolderVisible | AccessRight.ReadItem | AccessRight.EditOwn));
				folder.UpdateProperties(null, folder.FileAs, false, true, null, false);

				Timer timer = AnswerYes(true);
				List<string> seen = new List<string>();
				try
				{
					DocumentItem.Instance.CreateDocumentItems(folder.ID, new[] { NewOfficeFile("own.docx", "own 2"), NewOfficeFile("other.docx", "other 2") },
						new CopyProgressDialog(), false);
				}
				catch (Exception e)
				{
					seen.Add(e.Message);
				}
				timer.Dispose();
				Document documents = App.DocumentManager.Documents["Pjm5.DocumentItem"];
				foreach (object id in new[] { own, other })
				{
					string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
					DocumentItem.Instance.ReadDocumentItemVersion(documents.GetByID(id), 1, copy);
					seen.Add(Contents(copy).First());
				}
				return seen;
			});
		}

		[Fact]
		public void AUserWithoutTheRightIsRefused()
		{
			Assert.Equal(new[] { "False", "AccessDenied", "0" }, Run("Refused"));
			// "Apply to all files" answers the question, not the rights: another user's file is not replaced.
			Assert.Equal(new[] { "You do not have the right to do this in the folder.", "own 2", "other" }, Run("ApplyToAll"));
		}

		static string[] Versions()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Versions");
				folder.AccessCollection.ToList();
				folder.UpdateProperties(null, folder.FileAs, true, false, null, false);
				string file = NewOfficeFile("plan.docx", "first");
				object id = DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, file, false);
				Document documents = App.DocumentManager.Documents["Pjm5.DocumentItem"];
				IDataItem item = documents.GetByID(id);
				List<string> seen = new List<string> { item["LatestVersion"].ToString(),
					(item.DataSet.Tables["DocumentVersion"].Rows[0]["DataLength"].Equals((int)new FileInfo(file).Length)).ToString() };

				DocumentManager.ChangeDocumentState(item, DocumentState.LockedForEdit);
				item = documents.GetByID(id);
				string copy = Path.Combine(Path.GetDirectoryName(file), "copy.docx");
				seen.Add(DocumentItem.Instance.ReadDocumentItemCurrentVersion(item, copy).ToString());
				seen.AddRange(Contents(copy));
				ChangeText(copy, "second");
				item = DocumentItem.Instance.UpdateDocumentItemVersion(item, copy);
				DocumentManager.ChangeDocumentState(item, DocumentState.InEditing);
				item = documents.GetByID(id);
				seen.Add(item["LatestVersion"].ToString());
				seen.Add(DocumentItem.Instance.CompareDocumentItems(item, 1, 2).ToString());
				string second = Path.Combine(Path.GetDirectoryName(file), "second.docx");
				DocumentItem.Instance.ReadDocumentItemVersion(item, 2, second);
				seen.AddRange(Contents(second));
				return seen.Concat(new[] { id.ToString(), folder.Path });
			});
		}

		[Fact]
		public void AnImportedFileIsOpenedStampedChangedAndSavedAsANewVersion()
		{
			string[] seen = Run("Versions");
			string id = seen[seen.Length - 2], folder = seen[seen.Length - 1];
			Assert.Equal(new[] { "1", "True", "True", "first", "File ID=" + id, "FileAs=plan", "Version=1", "ProjectMate Folder=" + folder,
				"2", "False", "second", "File ID=" + id, "FileAs=plan", "Version=2", "ProjectMate Folder=" + folder, id, folder }, seen);
		}

		static string[] Bin()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Bin");
				Document documents = App.DocumentManager.Documents["Pjm5.DocumentItem"];
				object old = DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, NewOfficeFile("old.docx", "old"), false);
				object recent = DocumentItem.Instance.CreateDocumentItem(folder.ID, DBNull.Value, NewOfficeFile("recent.docx", "recent"), false);
				App.DocumentManager.Delete(documents.GetByID(old));
				App.DocumentManager.Delete(documents.GetByID(recent));
				Sql("UPDATE DocumentCard c JOIN DocumentItem i ON i.DocumentCardID = c.ID SET c.Modified = NOW() - INTERVAL 8 DAY WHERE i.ID = @p0", old);
				App.Session.UserParameters["ExpireBinDaysCount"] = 7;
				Folder.EmptyBin();
				DataTable bin = Folder.GetFolder(-1).FolderCards;
				return new[] { old, recent }.Select(id => bin.Select("ID = " + id).Length + " "
					+ Sql("SELECT COUNT(*) FROM DocumentItem WHERE ID = @p0", id));
			});
		}

		[Fact]
		public void EmptyingTheRecycleBinDeletesTheCardsOlderThanTheUsersSetting()
		{
			Assert.Equal(new[] { "0 0", "1 1" }, Run("Bin"));
		}

		static string[] Favourite()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Favourite");
				Session.AppendFavoriteFolder(new FavoriteFolder { FolderID = folder.ID, FileAs = "Mine", Flag = ShowSubfoldersFlag.Tree });
				Session.ClearFavoriteFolders();
				FavoriteFolder kept = Session.FavoriteFolders[folder.ID];
				return new[] { kept.FileAs, kept.Flag.ToString() };
			});
		}

		[Fact]
		public void AFavouriteFolderIsKept()
		{
			Assert.Equal(new[] { "Mine", "Tree" }, Run("Favourite"));
		}

		static string[] FileDeleted()
		{
			return Started(() =>
			{
				Folder folder = NewFolder("Files");
				object card = Sql("INSERT INTO DocumentCard (FolderID, FileAs) VALUES (@p0, 'Note'); SELECT LAST_INSERT_ID()", folder.ID);
				Sql("INSERT INTO DocumentItem (DocumentCardID, State, FileAs, FileName) VALUES (@p0, 1, 'note.txt', 'note.txt')", card);
				folder.OpenWindow();
				TabbedChildFrame frame = Application.OpenForms.OfType<TabbedChildFrame>().Last();
				for (DateTime until = DateTime.Now.AddSeconds(30); frame.PresentationControl == null && DateTime.Now < until; System.Threading.Thread.Sleep(20))
					Application.DoEvents();
				((Grid)frame.PresentationControl).Row = 0;
				frame.UpdateUI();
				// Its confirmation answered Yes.
				using (AnswerYes(false))
					((Garrotro.Adf.UI.ToolBar.ToolBar)frame.ToolBar).Buttons["Delete"].PerformClick();
				return new[] { Sql("SELECT FolderID FROM DocumentCard WHERE ID = @p0", card).ToString() };
			});
		}

		[Fact]
		public void AFileIsDeletedIntoTheRecycleBinFromTheFolderWindow()
		{
			Assert.Equal(new[] { "-1" }, Run("FileDeleted"));
		}
	}
}
