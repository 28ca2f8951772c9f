/*
 * Wizard page that lets the user pick project managers from a list loaded through
 * adfProjectManagerEmployeeBrowse. The Selected flag on each Manager in managerList is the only
 * selection state, and OnLoad creates every entry unselected. Buttons and double-clicks only flip
 * flags and then call RefreshLists, which rebuilds both list views and refreshes the button states
 * through UpdateUI. ValidatePage refuses to go on with nothing selected, and Apply hands the XML
 * string and the list to the shared Data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI.Properties;
using System.Drawing;
using System.Collections.Generic;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
  public class Managers : Garrotro.Adf.UI.Wizard.InteriorWizardPage
  {
    /// <summary>
    /// Last mouse button pressed on either list view; DoubleClick carries no button, so the
    /// double-click handlers read it from here.
    /// </summary>
    private MouseButtons button;

    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Label label2;
    protected System.Windows.Forms.Label label1;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveAll;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddAll;
    protected System.Windows.Forms.ListView listSelected;
    private System.Windows.Forms.ColumnHeader columnHeaderFileAsSelected;
    protected System.Windows.Forms.ListView listAvailable;
    private System.Windows.Forms.ColumnHeader columnHeaderFileAs;

    /// <summary>
    /// Щас мы наполним этот список данными из БД
    /// </summary>
    private List<Manager> managerList = new List<Manager>();

    public Managers()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Доступ к общим данным
    /// </summary>
    public Data Data
    {
      // Needs the page attached to a wizard whose StateData is a Data: a null Wizard throws
      // NullReferenceException, and any other state type throws InvalidCastException.
      get { return ((Data)this.Wizard.StateData); }
    }


    public List<Manager> ManagerList
    {
      get { return managerList; }
    }

    #region Event Handlers

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      //загружаем список имен чуваков с помощью функции

      System.Data.DataView view = App.DataManager.ExecuteDataTable("adfProjectManagerEmployeeBrowse", new object[0]).DefaultView;
      //заполняем массив
      for (int i = 0; i < view.Count; i++)
      {
        // The direct casts need an int ID and a non-null string FileAs; a DBNull in either column
        // throws here.
        Manager m = new Manager((int)view[i]["ID"], (string)view[i]["FileAs"],false);
        ManagerList.Add(m);        
      }    

      // Every entry starts unselected, so this first rebuild puts all managers in listAvailable
      // and disables both remove buttons.
      RefreshLists();
    }

    protected override void Apply()
    {
      base.Apply();
      
      // The whole list, unselected entries included, is passed with true; each Manager carries its
      // own Selected flag into the converter.
      this.Data.ManagersID = ListToXMLConverter.GetProjectManagersXML(ManagerList, true);
      this.Data.ManagerList = ManagerList;
    }

    protected override bool ValidatePage()
    {
      // listSelected was last rebuilt from the flags, so it holds exactly the managers whose
      // Selected is true.
      if (listSelected.Items.Count == 0)
      {
        App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.WizardSelectItem);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Updates both list boxes based on a global List of managers.
    /// </summary>
    protected void RefreshLists()
    {
      // Both views are cleared and refilled from the flags, so a ListViewItem never outlives one
      // refresh; its Tag keeps the Manager so the handlers can flip that flag.
      listAvailable.Items.Clear();
      listSelected.Items.Clear();

      // Load All ListViews:
      foreach (Manager cc in ManagerList)
      {
        ListViewItem Item = new ListViewItem(new string[] { cc.Name });
        Item.Tag = cc;

        if (cc.Selected)
          listSelected.Items.Add(Item);
        else
          listAvailable.Items.Add(Item);
      }        

      UpdateUI();
    }

    protected void UpdateUI()
    {
      buttonAdd.Enabled = listAvailable.Items.Count > 0;
      buttonAddAll.Enabled = listAvailable.Items.Count > 0;
      buttonRemove.Enabled = listSelected.Items.Count > 0;
      buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
    }

    #endregion

    #region Control Events

    private void buttonAddAll_Click(object sender, EventArgs e)
    {
      try
      {
        foreach (Manager cc in ManagerList)
          cc.Selected = true;

        RefreshLists();
      }
      catch (Exception ex)
      {
        // Exceptions that Common.IsCriticalException flags are rethrown; others are shown to the
        // user and the page stays usable.
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
      try
      {

        // SelectedIndices is read before RefreshLists clears the views; all flags are set first
        // and the views are rebuilt once afterwards.
        foreach (int Index in listAvailable.SelectedIndices)
          ((Manager)listAvailable.Items[Index].Tag).Selected = true;

        RefreshLists();
      }
      catch (Exception ex)
      {
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void buttonRemove_Click(object sender, EventArgs e)
    {
      try
      {
        foreach (int Index in listSelected.SelectedIndices)
          ((Manager)listSelected.Items[Index].Tag).Selected = false;
        RefreshLists();
      }
      catch (Exception ex)
      {
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void buttonRemoveAll_Click(object sender, EventArgs e)
    {
      try
      {

        foreach (Manager cc in ManagerList)
          cc.Selected = false;
        RefreshLists();
      }
      catch (Exception ex)
      {
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void listAvailable_DoubleClick(object sender, EventArgs e)
    {
      try
      {
        if (button == MouseButtons.Left)
        {
          // The hit test on the cursor position stops a double-click on empty space from acting;
          // the add itself uses the current selection, which the double-click's first click has
          // set to include the clicked item.
          Point p = listAvailable.PointToClient(System.Windows.Forms.Control.MousePosition);
          ListViewHitTestInfo itemHit = listAvailable.HitTest(p);
          if (itemHit.Item != null)
            buttonAdd_Click(buttonAdd, e);
        }
      }
      catch (Exception ex)
      {
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void listSelected_DoubleClick(object sender, EventArgs e)
    {
      try
      {
        if (button == MouseButtons.Left)
        {
          Point p = listSelected.PointToClient(System.Windows.Forms.Control.MousePosition);
          ListViewHitTestInfo itemHit = listSelected.HitTest(p);
          if (itemHit.Item != null)
            buttonRemove_Click(buttonRemove, e);
        }
      }
      catch (Exception ex)
      {
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void OnListViewMouseDown(object sender, MouseEventArgs e)
    {
      this.button = e.Button;
    }


    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// listAvailable is sorted ascending while listSelected keeps managerList order, so a manager
    /// can appear at a different position after it moves.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Managers));
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonRemoveAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.buttonAddAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.listSelected = new System.Windows.Forms.ListView();
      this.columnHeaderFileAsSelected = new System.Windows.Forms.ColumnHeader();
      this.listAvailable = new System.Windows.Forms.ListView();
      this.columnHeaderFileAs = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Name = "label1";
      // 
      // buttonRemoveAll
      // 
      resources.ApplyResources(this.buttonRemoveAll, "buttonRemoveAll");
      this.buttonRemoveAll.Name = "buttonRemoveAll";
      this.buttonRemoveAll.UseVisualStyleBackColor = true;
      this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
      // 
      // buttonRemove
      // 
      resources.ApplyResources(this.buttonRemove, "buttonRemove");
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.UseVisualStyleBackColor = true;
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      // 
      // buttonAdd
      // 
      resources.ApplyResources(this.buttonAdd, "buttonAdd");
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // buttonAddAll
      // 
      resources.ApplyResources(this.buttonAddAll, "buttonAddAll");
      this.buttonAddAll.Name = "buttonAddAll";
      this.buttonAddAll.UseVisualStyleBackColor = true;
      this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
      // 
      // listSelected
      // 
      this.listSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeaderFileAsSelected});
      this.listSelected.FullRowSelect = true;
      this.listSelected.HideSelection = false;
      resources.ApplyResources(this.listSelected, "listSelected");
      this.listSelected.Name = "listSelected";
      this.listSelected.UseCompatibleStateImageBehavior = false;
      this.listSelected.View = System.Windows.Forms.View.Details;
      this.listSelected.DoubleClick += new System.EventHandler(this.listSelected_DoubleClick);
      this.listSelected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
      // 
      // columnHeaderFileAsSelected
      // 
      resources.ApplyResources(this.columnHeaderFileAsSelected, "columnHeaderFileAsSelected");
      // 
      // listAvailable
      // 
      this.listAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeaderFileAs});
      this.listAvailable.FullRowSelect = true;
      this.listAvailable.HideSelection = false;
      resources.ApplyResources(this.listAvailable, "listAvailable");
      this.listAvailable.Name = "listAvailable";
      this.listAvailable.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.listAvailable.UseCompatibleStateImageBehavior = false;
      this.listAvailable.View = System.Windows.Forms.View.Details;
      this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
      this.listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
      // 
      // columnHeaderFileAs
      // 
      resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
      // 
      // Managers
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.buttonRemoveAll);
      this.Controls.Add(this.buttonRemove);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.buttonAddAll);
      this.Controls.Add(this.listSelected);
      this.Controls.Add(this.listAvailable);
      resources.ApplyResources(this, "$this");
      this.Name = "Managers";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
