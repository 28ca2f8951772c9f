/*
 * Holds the state shared by the change-prices wizard pages, which reach it by casting
 * Wizard.StateData to Data. Pages fill it on Apply: Managers and ProjectCategories each store an
 * XML string from ListToXMLConverter together with the list it was built from. The Show flags, the
 * ID strings and the lists are plain get/set storage with no checks. The base currency is read
 * once per application domain and is shared by every instance.
 */
using System.Collections.Generic;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.ProjectMate.UI;

using System.Xml.Serialization;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
  public class Data
  {
    private int serviceID;
    private string costCentersID;
    private string customersID;
    private string managersID;
    private string projectCategoriesID;
    private string currencyCode;
    private string serviceName;
    private double newPrice;

    private bool showCostCentersPage = false;
    private bool showProjectManagersPage = false;
    private bool showCustomersPage = false;
    private bool showProjectCategoriesPage = false;
    private bool showProjectCurrencyPage = false;


    private List<ProjectCategory> _projectCategoryList;

    private List<int> projectsID = new List<int>();
    private List<int> priceListsID = new List<int>();
    
    private List<Project> selectedProjects = new List<Project>();
    private List<ServiceAssignment> selectedServiceAssignments = new List<ServiceAssignment>();
    /// <summary>
    /// Static initializer that runs once, on first use of Data, so App.Session must already be
    /// usable by then and later changes to the parameter are not seen. A null value casts to null,
    /// while a value of another type throws InvalidCastException, which surfaces as
    /// TypeInitializationException.
    /// </summary>
    private static string baseCurrency = (string)App.Session.GetParameterValue("CommonBusiness", "BaseCurrency");

    public Data()
    {
    }

    public string ServiceName
    {
      get { return serviceName; }
      set { serviceName = value; }
    }


    public List<Project> SelectedProjects
    {
      get { return selectedProjects; }
      set { selectedProjects = value; }
    }

    public List<ServiceAssignment> SelectedServiceAssignments
    {
      get { return selectedServiceAssignments; }
      set { selectedServiceAssignments = value; }
    }

    public string CurrencyCode
    {
      get { return currencyCode; }
      set { currencyCode = value; }
    }


    public int ServiceID
    {
      get { return serviceID; }
      set { serviceID = value; }
    }

    public double NewPrice
    {
      get { return newPrice; }
      set { newPrice = value; }
    }

    /// <summary>
    /// Set by the Managers page's Apply to the string ListToXMLConverter builds from that page's
    /// whole manager list.
    /// </summary>
    public string ManagersID
    {
      get { return managersID; }
      set { managersID = value; }
    }

    public string CustomersID
    {
      get { return customersID; }
      set { customersID = value; }
    }

    public string CostCentersID
    {
      get { return costCentersID; }
      set { costCentersID = value; }
    }

    /// <summary>
    /// Set by the ProjectCategories page's Apply in the same way, from a list whose first entry has
    /// ID -1.
    /// </summary>
    public string ProjectCategoriesID
    {
      get { return projectCategoriesID; }
      set { projectCategoriesID = value; }
    }

    public IContext Context
    {
      get { return context; }
      set { context = value; }
    }
    /// <summary>
    /// Public field behind Context, so callers can change the value either directly or through the
    /// property.
    /// </summary>
    public IContext context;


    public bool ShowCostCenterPage
    {
      get { return showCostCentersPage; }
      set { showCostCentersPage = value; }
    }
    public bool ShowProjectManagerPage
    {
      get { return showProjectManagersPage; }
      set { showProjectManagersPage = value; }
    }
    public bool ShowCustomerPage
    {
      get { return showCustomersPage; }
      set { showCustomersPage = value; }
    }
    public bool ShowProjectCategoriesPage
    {
      get { return showProjectCategoriesPage; }
      set { showProjectCategoriesPage = value; }
    }
    public bool ShowProjectCurrencyPage
    {
      get { return showProjectCurrencyPage; }
      set { showProjectCurrencyPage = value; }
    }
    public static string BaseCurrency
    {
      get { return baseCurrency; }
    }
    public string StatusText
    {
      get
      {
        return Resources.PriceWizardStatusText;
      }
    } 
    public IDataItem Service;
    public List<Manager> ManagerList;
    public List<CostCenter> CostCentersList;
    public List<Customer> CustomerList;
    /// <summary>
    /// Apply stores the page's own list object here, not a copy, so Selected changes made later on
    /// that page show through this property.
    /// </summary>
    public List<ProjectCategory> ProjectCategoryList
    {
      get
      {
        return _projectCategoryList;
      }
      set
      {
        _projectCategoryList = value;
      }
    }
    /// <summary>
    /// Returns an empty string, so anything that displays this object as text shows nothing.
    /// </summary>
    public override string ToString()
    {
      return string.Empty;
    }
  }
}
