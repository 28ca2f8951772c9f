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
using Garrotro.Adf.UI;
using Xunit;

namespace Garrotro.Tests.Finance
{
	/// <summary>
	/// The finance documents (Garrotro.ProjectMate.UI) in the main program started with the shipped Config/config.xml behind the licence check
	/// (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER,
	/// PJM_SQL_DATABASE, PJM_SQL_USER, PJM_SQL_PASSWORD, else 127.0.0.1, ProjectMate, pjm, pjm). Each test makes its own rows.
	/// </summary>
	public partial class FinanceTests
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

		/// <summary>A project of an own supplier and a customer, applying VAT at 20 %; its ID.</summary>
		static int Project()
		{
			string code = Guid.NewGuid().ToString("N").Substring(0, 12);
			object supplier = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", "Supplier " + code);
			object customer = Sql("INSERT INTO Company (FileAs, Own) VALUES (@p0, 0); SELECT LAST_INSERT_ID()", "Customer " + code);
			return Convert.ToInt32(Sql("INSERT INTO Project (Code, Name, CurrencyCode, SupplierCompanyID, CustomerCompanyID, ApplyVAT, VATRate) " +
				"VALUES (@p0, @p1, 'RUB', @p2, @p3, 1, 0.2); SELECT LAST_INSERT_ID()", code, "Project " + code, supplier, customer));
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
				return (string[])typeof(FinanceTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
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
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && !answered.Concat(Answering).Any(t => t.IsInstanceOfType(form)) && handled.Add(form))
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
									// a close still refused ends the loop anyway, so the run always ends
									if (!main.IsDisposed && main.Visible)
									{
										seen.Add("main window stayed open");
										Application.ExitThread();
									}
								});
							}
							else if (!(form is FrameWindowBase))
							{
								string text = string.Join(" ", All(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
								seen.Add(form.GetType().Name + ": " + text);
								// closing a changed window asks to save: No drops the change, where closing the question would cancel the close
								Button no = text.Contains(SR.GetString("DataChangedNeedSave")) ? All(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.No) : null;
								if (no != null)
									no.PerformClick();
								else
									form.Close();
							}
						}
				};
				timer.Start();
				AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectMate.exe"), new[] { "-config",
					Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"), "-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"),
					"-database", Env("PJM_SQL_DATABASE", "ProjectMate"), "-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"),
					"-nosingleinstance", "-nopersistlayout" });
			}
			return seen.Concat(Problems).ToArray();
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)All(form).First(c => c.Name == name);
		}

		/// <summary>The window types the running scenario answers itself (Answer); the harness leaves them open.</summary>
		static readonly List<Type> Answering = new List<Type>();

		/// <summary>What went wrong in answers (reported with the scenario's result).</summary>
		static readonly List<string> Problems = new List<string>();

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call).</summary>
		static void Answer<T>(Action<T> handle) where T : Form
		{
			Answer(typeof(T), form => handle((T)form));
		}

		/// <summary>Handles the next window of the type when it shows (for a type the test cannot name).</summary>
		static void Answer(Type type, Action<Form> handle)
		{
			Answering.Add(type);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && type.IsInstanceOfType(f));
				if (form != null)
				{
					timer.Dispose();
					try
					{
						handle(form);
					}
					catch (Exception ex)
					{
						Problems.Add(type.Name + " failed: " + ex);
						form.Close();
					}
				}
			};
			timer.Start();
		}

		/// <summary>Opens the document's window as the program does and gives it to the action.</summary>
		static IEnumerable<string> Opened(string documentClass, int id, Func<FrameWindowBase, IEnumerable<string>> action)
		{
			IDataItem item = App.DocumentManager.Documents[documentClass].GetByID(id);
			FrameWindowBase window = App.WindowManager.Open(item, null);
			try
			{
				Application.DoEvents();
				return action(window).ToList();
			}
			finally
			{
				window.Close();
			}
		}

		/// <summary>Shows the window's tab of the text.</summary>
		static Control Tab(FrameWindowBase window, string text)
		{
			PresentationBar bar = All(window).OfType<PresentationBar>().First();
			bar.SelectedButton = bar.Buttons.First(b => b.Link.Text == text);
			Application.DoEvents();
			return window.PresentationControl;
		}

		// ---- a service saved without a service type opens again

		static string[] ServiceWithoutType(string[] values)
		{
			return Started(main => Opened("Pjm5.Service", int.Parse(values[0]), w => new[] { "opened " + w.Text }));
		}

		[Fact]
		public void AServiceSavedWithoutATypeOpensAgain()
		{
			string name = "Service " + Guid.NewGuid().ToString("N");
			int service = Int(Sql("INSERT INTO Service (FileAs) VALUES (@p0); SELECT LAST_INSERT_ID()", name));
			string[] seen = Run("ServiceWithoutType", service.ToString(Inv));
			NoMessage(seen);
			Has(seen, "opened " + name + " - Service");
		}
	}
}
