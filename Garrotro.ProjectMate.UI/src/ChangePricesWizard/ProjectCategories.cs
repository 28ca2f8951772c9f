/*
 * Wizard page that lets the user pick project categories. It works like the Managers page:
 * selection lives in each ProjectCategory's Selected flag, and both list views are rebuilt from
 * those flags after every change. OnLoad first adds an entry with ID -1 and a fixed label, then
 * only the rows of adfProjectCategoryList whose State is 1, all unselected. Column widths follow
 * the content but never drop below the header text width measured at load. ValidatePage demands at
 * least one selection, and Apply stores the XML string and the list in the shared Data.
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
using Garrotro.ProjectMate;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
  public class ProjectCategories : Garrotro.Adf.UI.Wizard.InteriorWizardPage
  {
    private MouseButtons button;

    /// <summary>
    /// Graphics obtained from CreateGraphics in OnLoad, used only to measure the header text.
    /// </summary>
    private System.Drawing.Graphics g;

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
    /// Pixel width of listAvailable's header text in that list's font, truncated to int, and used
    /// as the minimum column width for both lists.
    /// </summary>
    private int headerWidth;

    private List<ProjectCategory> projectCategoryList = new List<ProjectCategory>();

    public ProjectCategories()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Доступ к общим данным
    /// </summary>
    public Data Data
    {
      get { return ((Data)this.Wizard.StateData); }
    }

    protected List<ProjectCategory> ProjectCategoryList
    {
      get { return projectCategoryList; }
    }

    #region Event Handlers

    protected override  void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      g = this.CreateGraphics();
      headerWidth = (int)g.MeasureString(listAvailable.Columns[0].Text, listAvailable.Font).Width;

      // Added before the database rows, and neither list sets Sorting, so this entry is always
      // shown first on whichever side it is.
      ProjectCategory pc = new ProjectCategory(-1, "(не указана)", false);
      ProjectCategoryList.Add(pc);

      //Добавим актуальные категории проектов
      System.Data.DataView view = App.DataManager.ExecuteDataTable("adfProjectCategoryList", new object[0]).DefaultView;
      // Only rows whose State column equals 1 pass the filter; view.Count and view[i] below see
      // just those rows.
      view.RowFilter="[State]=1";     
      
      //заполняем массив
      for (int i = 0; i < view.Count; i++)
      {
        // The variable is reused but not the object: each row gets its own new ProjectCategory,
        // unselected.
        pc = new ProjectCategory((int)view[i]["ID"], (string)view[i]["Name"], false);
        ProjectCategoryList.Add(pc);
      }

      RefreshLists();
    }

    protected override void Apply()
    {
      base.Apply();      
      
      // As on the Managers page, the full list, including the -1 entry and unselected items, goes
      // to the converter with true.
      this.Data.ProjectCategoriesID = ListToXMLConverter.GetProjectCategoryXML(ProjectCategoryList,true);
      this.Data.ProjectCategoryList = ProjectCategoryList;
    }

    protected override bool ValidatePage()
    {
      if (listSelected.Items.Count == 0)
      {
        App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.WizardSelectItem);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Updates both list boxes based on a global List of project categories.
    /// </summary>
    protected void RefreshLists()
    {
      listAvailable.Items.Clear();
      listSelected.Items.Clear();

      // Load All ListViews:
      foreach (ProjectCategory pc in projectCategoryList)
      {
        ListViewItem Item = new ListViewItem(new string[] { pc.FileAs });
        Item.Tag = pc;

        if (pc.Selected)
          listSelected.Items.Add(Item);
        else
          listAvailable.Items.Add(Item);
      }     

      // First fit the column to its content, then widen it to header size if that came out
      // narrower than headerWidth. With content 40 px wide and header text 87 px, the second call
      // runs and the header is no longer cut off.
      listAvailable.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      if (listAvailable.Columns[0].Width < headerWidth)
        listAvailable.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
      listSelected.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      if (listSelected.Columns[0].Width < headerWidth)
        listSelected.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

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
        foreach (ProjectCategory pc in ProjectCategoryList)
          pc.Selected = true;

        RefreshLists();
      }
      catch (Exception ex)
      {
        // Exceptions that Common.IsCriticalException flags are rethrown; others are shown and the
        // page stays usable.
        if (Common.IsCriticalException(ex))
          throw;
        App.ShowError(ex);
      }
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
      try
      {

        // SelectedIndices is read before RefreshLists clears the views; flags change first, then
        // one rebuild redraws both lists and their column widths.
        foreach (int Index in listAvailable.SelectedIndices)
          ((ProjectCategory)listAvailable.Items[Index].Tag).Selected = true;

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
          ((ProjectCategory)listSelected.Items[Index].Tag).Selected = false;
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

        foreach (ProjectCategory pc in projectCategoryList)
          pc.Selected = false;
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
          // The hit test keeps a double-click on empty space from acting; the move itself uses the
          // current selection, which includes the clicked item.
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
    /// Unlike the Managers page, neither list sets Sorting here, so both show categories in load
    /// order.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectCategories));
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
      this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
      // 
      // buttonRemove
      // 
      resources.ApplyResources(this.buttonRemove, "buttonRemove");
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      // 
      // buttonAdd
      // 
      resources.ApplyResources(this.buttonAdd, "buttonAdd");
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // buttonAddAll
      // 
      resources.ApplyResources(this.buttonAddAll, "buttonAddAll");
      this.buttonAddAll.Name = "buttonAddAll";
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
      this.listAvailable.UseCompatibleStateImageBehavior = false;
      this.listAvailable.View = System.Windows.Forms.View.Details;
      this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
      this.listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
      // 
      // columnHeaderFileAs
      // 
      resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
      // 
      // ProjectCategories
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
      this.Name = "ProjectCategories";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
