using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Garrotro.Adf;
using Garrotro.Adf.StartupMaster;
using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Dictionaries.Initializers;
using Xunit;

namespace Garrotro.Tests.StartupMaster
{
	/// <summary>
	/// The start-up master (Garrotro.Adf.StartupMaster) without its WPF window (Mono has none, and EntryPoint.Main cannot be compiled by it): the
	/// session is set as EntryPoint.Main sets it from its arguments (the shipped Config/config.xml and its MasterData,
	/// the database through the SQL Server stand-in, PJM_SQL_*), then the master's own classes run as MasterNavigator
	/// and its pages call them, each run in an application domain of its own (the master's state is process-wide).
	/// </summary>
	public class StartupMasterTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static string ConnectionString
		{
			get
			{
				return string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}", Env("PJM_SQL_SERVER", "127.0.0.1"),
					Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"));
			}
		}

		static object Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		static string[] Run(string scenario, params string[] values)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				return ((Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName)).Run(scenario, values);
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
				return (string[])typeof(StartupMasterTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>The session of EntryPoint.Main (-connectionstring, -baseuri, -adfdocumenturi, -fill), then MasterNavigator's start.</summary>
		static List<PageInfo> Start(string fill, out int page, out int lastPage)
		{
			StartupMasterApp app = StartupMasterApp.Instance;
			Uri config = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"));
			app.Session.ConnectionString = ConnectionString;
			app.Session.BaseUri = config;
			app.Session.AdfDocument = Resolver.GetXmlDocument(config);
			if (fill != null)
			{
				app.ImportMode = true;
				app.RequiredPage = fill;
			}
			app.MasterSync = new MasterSynchronization();
			return app.MasterSync.LoadNavigationList(out page, out lastPage);
		}

		static string[] Pages(string[] values)
		{
			int page, lastPage;
			List<PageInfo> pages = Start(values[0] == "" ? null : values[0], out page, out lastPage);
			return pages.Select(p => p.Title + ":" + p.Type + ":" + p.Path + string.Concat(p.AdditionalOptions.Select(o => "+" + o)) + (p.IsFinish ? "!" : ""))
				.Concat(new[] { "at " + page + " of " + lastPage, "country " + StartupMasterApp.Instance.CountryID,
					"department " + DictionariesManager.Instance.IsDepartment }).ToArray();
		}

		static string[] SaveAndClose(string[] values)
		{
			int page, lastPage;
			Start(null, out page, out lastPage);
			StartupMasterApp.Instance.SaveExtraValue("IndustryBranchID", values[2]);
			return new[] { StartupMasterApp.Instance.MasterSync.WriteXml(int.Parse(values[0]), int.Parse(values[1])).ToString() };
		}

		static string[] FillActivityTypes(string[] values)
		{
			int page, lastPage;
			Start("4", out page, out lastPage);
			DictionariesManager dictionaries = DictionariesManager.Instance;
			string branch = values[0] == "ALL" ? values[0]
				: dictionaries.GetDictionaryByName("Сферы_деятельности").FirstSheet[int.Parse(values[0])].StringOptions["Код_РМ"];
			foreach (DictionaryItem item in dictionaries.GetDictionaryByName("Виды_деятельности").GetSheetByName(branch))
				InitializeActivityTypeDictionary.AddItem(item.StringOptions["Наименование"], item.IntOptions["Код"].ToString(),
					item.IntOptions["Тип_проекта"].ToString(), bool.Parse(item.StringOptions["Оплачивается"]));
			return new[] { StartupMasterApp.Instance.MasterSync.CreateContentDB().ToString() };
		}

		[Fact]
		public void PagesFollowTheNavigationListOfTheDatabase()
		{
			Sql("UPDATE XmlParameter SET Value = NULL WHERE Name = 'MasterInfo'");
			Assert.Equal(new[] { "CompanyInfo:menuItem:CompanyInfo/", "StartPage:xaml:CompanyInfo/", "RegionalPage:xaml:CompanyInfo/",
				"LegalAddressPage:xaml:CompanyInfo/", "CalendarPage:xaml:CompanyInfo/", "ReferenceData:menuItem:", "HelloDictionaryPage:xaml:../../",
				"PositionListPage:xaml:", "QualificationListPage:xaml:StartUp/+NotForDepartment", "ExpenseCodeListPage:xaml:StartUp/",
				"ActivityTypeListPage:xaml:StartUp/", "SystemUsers:menuItem:", "RolePage:xaml:StartUp/", "UserIdentificationPage:xaml:SystemUsers/",
				"FinalPage:xaml:!", "at 0 of 0", "country -1", "department False" }, Run("Pages", ""));
		}

		[Fact]
		public void ImportKeepsTheRequestedPageAndTakesTheCountryFromTheNationalCurrency()
		{
			Sql("UPDATE Parameter SET Value = 'UAH' WHERE GroupName = 'CommonBusiness' AND Name = 'NationalCurrency'");
			try
			{
				Assert.Equal(new[] { "ReferenceData:menuItem:", "ExpenseCodeListPage:xaml:StartUp/", "at 0 of 0", "country 1", "department False" },
					Run("Pages", "3"));
			}
			finally
			{
				Sql("UPDATE Parameter SET Value = 'RUB' WHERE GroupName = 'CommonBusiness' AND Name = 'NationalCurrency'");
			}
		}

		[Fact]
		public void SavedAnswersBringTheMasterBackToItsPage()
		{
			Sql("UPDATE XmlParameter SET Value = NULL WHERE Name = 'MasterInfo'");
			Assert.Equal(new[] { "True" }, Run("SaveAndClose", "7", "9", "2"));
			string[] resumed = Run("Pages", "");
			Assert.Equal(new[] { "at 7 of 9", "country -1", "department True" }, resumed.Skip(resumed.Length - 3));
		}

		[Fact]
		public void SavedPageOutsideTheListStartsAtTheFirstPage()
		{
			Sql("UPDATE XmlParameter SET Value = NULL WHERE Name = 'MasterInfo'");
			Run("SaveAndClose", "15", "40", "0");
			Assert.Contains("at 0 of 0", Run("Pages", ""));
		}

		[Fact]
		public void ImportFillsTheBranchActivityTypesFromMasterDataIntoTheDatabase()
		{
			Assert.Equal(new[] { "True" }, Run("FillActivityTypes", "0"));
			Assert.Equal("Консультация 1 1, Подготовка документов 1 1, Участие в судебном заседании 2 1", Sql("SELECT GROUP_CONCAT(CONCAT_WS(' ', " +
				"Name, ProjectTypeID, Billable) ORDER BY Name SEPARATOR ', ') FROM ActivityType WHERE Name IN ('Консультация', 'Подготовка документов', " +
				"'Участие в судебном заседании')"));
		}

		[Fact]
		public void ImportFillsTheGeneralActivityTypesWhoseProjectTypeIsZero()
		{
			Assert.Equal(new[] { "True" }, Run("FillActivityTypes", "ALL"));
			Assert.Equal("Внутренняя работа 0, Встреча 1, Телефонный разговор 1", Sql("SELECT GROUP_CONCAT(CONCAT_WS(' ', Name, ProjectTypeID, " +
				"Billable) ORDER BY Name SEPARATOR ', ') FROM ActivityType WHERE Name IN ('Встреча', 'Телефонный разговор', 'Внутренняя работа')"));
		}
	}
}
