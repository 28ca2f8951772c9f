using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI;
using Xunit;

namespace Garrotro.Tests.Framework
{
	/// <summary>
	/// The application core of Garrotro.Adf: data manager, documents, session and parameters, licence. Each
	/// scenario starts the main program (App.Start with the shipped Config/config.xml) in an application domain of its
	/// own against the SQL Server stand-in (PJM_SQL_SERVER...), and calls the framework once the main window shows.
	/// </summary>
	public class CoreTests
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
				return (string[])typeof(CoreTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// Starts the program as the SQL login; the main window goes to the action (its result first), then closes; any other
		/// window goes to the answer when it takes it, else its type and texts are added to the result and it is closed.
		/// </summary>
		static string[] Start(string user, string password, Func<MainFrame, IEnumerable<string>> action, Func<Form, bool> answer = null)
		{
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && handled.Add(form))
						{
							MainFrame main = form as MainFrame;
							if (main != null)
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
							else if (answer == null || !answer(form))
							{
								seen.Add(form.GetType().Name + ": " + string.Join(" ", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
								form.Close();
							}
						}
				};
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", user, "-password", password, "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>Behind the licence check (set here), as the configured user.</summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			return Start(Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"), action);
		}

		static string[] FillTables(string[] values)
		{
			return Started(main =>
			{
				DataTable properties = App.DataManager.ExecuteDataTable("adfPropertyBrowse", short.Parse(values[0]));
				DataTable users = new DataTable();
				App.DataManager.FillDataTable(users, "adfUserBrowse", true);
				DataTable info = App.DataManager.ExecuteDataTable("adfUserInfoGet");
				return properties.Rows.Cast<DataRow>().Select(r => "property " + r["Name"])
					.Concat(users.Rows.Cast<DataRow>().Select(r => "user " + r["SQLLogin"])).Concat(new[] { "current " + info.Rows[0]["Name"] });
			});
		}

		[Fact]
		public void DataManagerCommandsFillDataTables()
		{
			string name = "Property " + Guid.NewGuid().ToString("N");
			Sql("INSERT INTO Property (Class, Name, Type, Format) VALUES (6, @p0, 'string', '')", name);
			string[] seen = Run("FillTables", "6");
			Assert.Contains("property " + name, seen);
			Assert.Contains("user " + Env("PJM_SQL_USER", "pjm"), seen);
			Assert.Equal("current " + Env("PJM_SQL_USER", "pjm"), seen.Last());
		}

		static string[] ServiceRequest(string[] values)
		{
			List<string> operations = new List<string>();
			App.DocumentOperationCompleted += (sender, e) => operations.Add("operation " + e.Operation);
			return Started(main =>
			{
				Document document = App.DocumentManager.Documents["Pjm5.ServiceRequest"];
				IDataItem item = document.GetByID(int.Parse(values[0]));
				string read = (string)item["FileAs"];
				item["FileAs"] = values[1];
				bool saved = App.DocumentManager.Save(item);
				DocumentManager.ChangeDocumentState(item, 2);
				return new[] { "read " + read, "saved " + saved, "can edit " + DocumentManager.CanEdit(document.GetByID(int.Parse(values[0]))) }
					.Concat(operations);
			});
		}

		[Fact]
		public void ADocumentIsReadSavedAndChangesState()
		{
			string fileAs = "Request " + Guid.NewGuid().ToString("N");
			object id = Sql("INSERT INTO ServiceRequest (Date, FileAs, State) VALUES (NOW(), @p0, 1); SELECT LAST_INSERT_ID()", fileAs);
			string[] seen = Run("ServiceRequest", id.ToString(), fileAs + " saved");
			Assert.Equal(new[] { "read " + fileAs, "saved True", "can edit False", "operation Update" }, seen);
			Assert.Equal(fileAs + " saved", Sql("SELECT FileAs FROM ServiceRequest WHERE ID = @p0", id));
			Assert.Equal(2, Convert.ToInt32(Sql("SELECT State FROM ServiceRequest WHERE ID = @p0", id)));
		}

		static string[] Parameters(string[] values)
		{
			App.License = new AdfRuntimeLicense();
			return Start(values[0], values[1], main =>
			{
				Session session = App.Session;
				List<string> seen = new List<string> { "user " + session.User.Name, "vat " + session.GetParameterValue("CommonBusiness", "VATRate") };
				session.SetParameterValue("Pjm6", "LastExportDate", new DateTime(2024, 1, 2));
				seen.Add("export " + ((DateTime)session.GetParameterValue("Pjm6", "LastExportDate")).ToString("yyyy-MM-dd"));
				try
				{
					session.SetParameterValue("Pjm6", values[2], 1);
				}
				catch (ArgumentException)
				{
					seen.Add("unknown refused");
				}
				session.UserParameters[values[2]] = 1;
				seen.Add("own " + new UserParameterCollection()[values[2]]);
				return seen;
			});
		}

		[Fact]
		public void ASessionOfASqlLoginReadsAndWritesParameters()
		{
			string login = "core" + Guid.NewGuid().ToString("N").Substring(0, 12), name = "Param" + Guid.NewGuid().ToString("N");
			Sql("CREATE USER '" + login + "'@'localhost' IDENTIFIED BY 'pw'; GRANT ALL ON `" + Env("PJM_SQL_DATABASE", "ProjectMate") + "`.* TO '" + login + "'@'localhost'");
			try
			{
				object id = Sql("INSERT INTO Trustee (Type, Name, DisplayName, SQLLogin) VALUES (2, @p0, @p0, @p0); SELECT LAST_INSERT_ID()", login);
				string[] seen = Run("Parameters", login, "pw", name);
				Assert.Equal(new[] { "user " + login, "vat 0.18", "export 2024-01-02", "unknown refused", "own 1" }, seen);
				Assert.Equal("1", Sql("SELECT Value FROM UserParameter WHERE UserID = @p0 AND Name = @p1", id, name).ToString());
			}
			finally
			{
				Sql("UPDATE Parameter SET Value = NULL WHERE GroupName = 'Pjm6' AND Name = 'LastExportDate'; DROP USER '" + login + "'@'localhost'");
			}
		}

		static string[] Activation(string[] values)
		{
			List<string> seen = new List<string>();
			string[] shown = Start(Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"), main => new[] { "main window" }, form =>
			{
				if (!(form is ActivateProduct))
					return false;
				form.BeginInvoke((MethodInvoker)delegate
				{
					All(form).First(c => c.Name == "textProductKey").Text = values[0];
					Application.RaiseIdle(EventArgs.Empty);
					((IButtonControl)All(form).First(c => c.Name == "buttonActivate")).PerformClick();
					seen.Add("activation open " + form.Visible);
					form.Close();
				});
				return true;
			});
			return shown.Concat(seen).Concat(new[] { "licence " + (App.License == null) + " context " + (App.Context == null) }).ToArray();
		}

		static string[] Licensed(string[] values)
		{
			AdfRuntimeLicense license = new AdfRuntimeLicense();
			App.License = license;
			return Start(Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"), main => new[] { "kept " + ReferenceEquals(license, App.License) });
		}

		[Fact]
		public void TheLicenceInitialisationRefusesAKeyAndKeepsALicenceSetByTheTest()
		{
			string[] seen = Run("Activation", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
			Assert.StartsWith("MessageBoxForm: " + Garrotro.Adf.Properties.Resources.AP_InvalidProductKey, seen[0]);
			Assert.Equal(new[] { "activation open True", "licence True context True" }, seen.Skip(1));
			Assert.Equal(new[] { "kept True" }, Run("Licensed"));
		}
	}
}
