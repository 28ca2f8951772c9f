using System.Collections.Generic;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
	/// <summary>
	/// What the service price wizard collects: the service (the item the wizard was started on),
	/// its prices per currency and the new one, which of price, name and additional fields are
	/// changed, the filters (customers, managers, cost centres as XML ID lists) and the service
	/// assignments of the projects chosen.
	/// </summary>
	public class Data
	{
		public IContext context;
		public Dictionary<string, double> prices;
		public List<Manager> ManagerList;
		public List<Customer> CustomerList;
		public List<CostCenter> CostCentersList;

		private IDataItem service;
		private string serviceName;
		private string currencyCode;
		private double newPrice;
		private bool isOnlyNameChanging;
		private bool changePrice;
		private bool changeName;
		private bool changeAdditionalName;
		private bool showChangePricePage;
		private bool showAdditionalDataPage;
		private bool showCostCenterPage;
		private bool showProjectManagerPage;
		private bool showCustomerPage;
		private string costCentersID;
		private string customersID;
		private string managersID;
		private List<Project> selected;

		public IContext Context
		{
			get { return context; }
			set
			{
				context = value;
				service = context != null ? context.SelectedItem : null;
				serviceName = service != null ? ((IValueMap)service)["FileAs"] as string : null;
			}
		}

		public IDataItem Service
		{
			get { return service; }
		}

		public string ServiceName
		{
			get { return serviceName; }
		}

		public string CurrencyCode
		{
			get { return currencyCode; }
			set { currencyCode = value; }
		}

		public double NewPrice
		{
			get { return newPrice; }
			set { newPrice = value; }
		}

		public bool IsOnlyNameChanging
		{
			get { return isOnlyNameChanging; }
			set { isOnlyNameChanging = value; }
		}

		public bool ChangePrice
		{
			get { return changePrice; }
			set { changePrice = value; }
		}

		public bool ChangeName
		{
			get { return changeName; }
			set { changeName = value; }
		}

		public bool ChangeAdditionalName
		{
			get { return changeAdditionalName; }
			set { changeAdditionalName = value; }
		}

		public bool ShowChangePricePage
		{
			get { return showChangePricePage; }
			set { showChangePricePage = value; }
		}

		public bool ShowAdditionalDataPage
		{
			get { return showAdditionalDataPage; }
			set { showAdditionalDataPage = value; }
		}

		public bool ShowCostCenterPage
		{
			get { return showCostCenterPage; }
			set { showCostCenterPage = value; }
		}

		public bool ShowProjectManagerPage
		{
			get { return showProjectManagerPage; }
			set { showProjectManagerPage = value; }
		}

		public bool ShowCustomerPage
		{
			get { return showCustomerPage; }
			set { showCustomerPage = value; }
		}

		public string CostCentersID
		{
			get { return costCentersID; }
			set { costCentersID = value; }
		}

		public string CustomersID
		{
			get { return customersID; }
			set { customersID = value; }
		}

		public string ManagersID
		{
			get { return managersID; }
			set { managersID = value; }
		}

		public List<Project> Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		public string StatusText
		{
			get { return Properties.Resources.PriceWizardStatusText; }
		}

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
