/*
 * Lets the user pick a set of activity items by moving them between two grids. One grid holds the
 * origin-table rows that are not active in the selection table, and the other holds the active
 * selection rows. The caller sets OriginDataSource, SelectDataSource, CaptionForm and ProjectType
 * before showing the dialog, and ProjectType must not be null, since OnLoad calls Equals on it.
 * OnLoad fills two BindingLists in FillLists, and every rebind shows a Name-sorted copy of a list
 * through InitDataGridView. Move handlers turn list events off, shift ActivityExpense objects from
 * one list to the other, then turn events back on so each grid is rebound once. OK updates the
 * selection table in place by adding rows for new IDs and setting Actively and Billable on the
 * rows already there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BorderStyle = System.Windows.Forms.BorderStyle;

using Janus.Windows.GridEX;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using System.ComponentModel;
using System.Linq;

namespace Garrotro.ProjectMate.UI
{
    #region Class ContractActivityExpense

    /// <summary>
    /// The dialog keeps no copy of the selection table. All changes are written straight into the
    /// table passed to SelectDataSource, and only when OK is clicked.
    /// </summary>
    public sealed class ContractActivityExpense : ModalDialog
    {
        #region Class ActivityExpense

        /// <summary>
        /// Items sort by Name. Comparing with any other type throws.
        /// </summary>
        private class ActivityExpense : IComparable
        {
            /// <summary>
            /// ID links an item to its rows in both tables and to the hidden ID grid column that
            /// GetItem reads.
            /// </summary>
            public int ID { get; private set;  }
            public string Name { get; private set; }
            /// <summary>
            /// Billable can be set so that GetOriginItem can reset it. A move adds the same object
            /// to the other list, so its Billable value goes with it.
            /// </summary>
            public bool Billable { get; set; }
            /// <summary>
            /// The row must have Billable, ID and Name of type bool, int and string. A DBNull in
            /// any of them makes the cast throw.
            /// </summary>
            public static ActivityExpense FromDataRow(DataRow dataRow)
            {
                return new ActivityExpense { Billable = (Boolean) dataRow["Billable"], ID = (Int32) dataRow["ID"], Name = (String) dataRow["Name"]};
            }

            /// <summary>
            /// A null argument is not an ActivityExpense either, so it throws as well. Names are
            /// compared with string.CompareTo, which is culture-sensitive.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj is ActivityExpense)
                {
                    return Name.CompareTo(((ActivityExpense) obj).Name);
                }
                throw new ArgumentException("Object is not a Activity");
            }
        }

        #endregion
        // ============================================================== //
        #region class Data member

        private DataGridView _sourceDataGridView;
        private DataGridView _destinationDataGridView;
        /// <summary>
        /// Cancel closes the dialog without writing anything, so the selection table stays exactly
        /// as it was passed in.
        /// </summary>
        private ButtonEx buttonCancel;
        private ButtonEx buttonOK;
        private ButtonEx buttonDestination;
        private ButtonEx buttonSource;
        private ButtonEx buttonAllSource;
        private ButtonEx buttonAllDestination;
        private Label labelSource;
        private Label labelDestination;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds every available item. It is only read, in FillLists and GetOriginItem, and is
        /// never changed.
        /// </summary>
        private DataTable _originDataSource;
        /// <summary>
        /// Needs ID, Name, Billable and Actively columns. Rows with Actively false are left out of
        /// the selected list but stay in the table.
        /// </summary>
        private DataTable _selectDataSource;

        /// <summary>
        /// Compared with the Int32 value 1 in OnLoad to switch billable mode on or off.
        /// </summary>
        private object projectType;
        private DataGridViewCheckBoxColumn _columnCheckBoxDestination;
        private DataGridViewTextBoxColumn _columnTextBoxDestination;
        private DataGridViewCheckBoxColumn _columnCheckBoxSource;
        private DataGridViewTextBoxColumn _columnTextBoxSource;
        private DataGridViewTextBoxColumn _columnTagSource;
        private DataGridViewTextBoxColumn _columnTagDestination;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel4;
        private string captionForm;
        /// <summary>
        /// Both lists keep insertion order. The grids never bind to them directly, only to sorted
        /// List copies that hold the same item objects.
        /// </summary>
        private BindingList<ActivityExpense> _destinationBindingList;
        private BindingList<ActivityExpense> _sourceBindingList;
        /// <summary>
        /// Each rebind points these at a new List, so a list change shows in the grid only after
        /// another InitDataGridView call.
        /// </summary>
        private BindingSource _destinationBindingSource;
        private BindingSource _sourceBindingSource;
        #endregion


        // ============================================================== //

        #region contractor

        /// <summary>
        /// Constructor
        /// </summary>
        public ContractActivityExpense()
        {
            //
            // Required for Windows Form Designer support                
            //

            InitializeComponent();
            // Runs after InitializeComponent, which sets the row height to 18. For moderate DPI
            // scaling the rows are made taller.
            if (SystemParameters.DpiX > 96 && SystemParameters.DpiX < 140)
            {
                _sourceDataGridView.RowTemplate.Height = 20;
                _destinationDataGridView.RowTemplate.Height = 20;
            }
        }
        #endregion

        // ============================================================== //

        #region Dispose. Clean up any resources being used.

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        // ============================================================== //

        #region Windows Form Designer

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (ContractActivityExpense));
            _sourceDataGridView = new DataGridView();
            _destinationDataGridView = new DataGridView();
            _columnCheckBoxDestination = new DataGridViewCheckBoxColumn();
            _columnTextBoxDestination = new DataGridViewTextBoxColumn();
            _columnCheckBoxSource = new DataGridViewCheckBoxColumn();
            _columnTextBoxSource = new DataGridViewTextBoxColumn();
            _columnTagSource = new DataGridViewTextBoxColumn();
            _columnTagDestination = new DataGridViewTextBoxColumn();
            _destinationBindingSource = new BindingSource();
            _sourceBindingList = new BindingList<ActivityExpense>();
            _sourceBindingSource = new BindingSource();
            _destinationBindingList = new BindingList<ActivityExpense>();
            buttonCancel = new ButtonEx();
            buttonOK = new ButtonEx();
            buttonDestination = new ButtonEx();
            buttonSource = new ButtonEx();
            buttonAllSource = new ButtonEx();
            buttonAllDestination = new ButtonEx();
            labelSource = new Label();
            labelDestination = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            flowLayoutPanel3 = new FlowLayoutPanel();
            flowLayoutPanel4 = new FlowLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            flowLayoutPanel4.SuspendLayout();
            SuspendLayout();
            // 
            // _columnCheckBoxDestination
            // 
            _columnCheckBoxDestination.DataPropertyName = "Billable";
            _columnCheckBoxDestination.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // 
            // _columnTextBoxDestination
            // 
            _columnTextBoxDestination.DataPropertyName = "Name";
            _columnTextBoxDestination.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // _columnCheckBoxSource
            // 
            _columnCheckBoxSource.DataPropertyName = "Billable";
            _columnCheckBoxSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // 
            // _columnTextBoxSource
            // 
            _columnTextBoxSource.DataPropertyName = "Name";
            _columnTextBoxSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // _columnTagSource
            // 
            _columnTagSource.Visible = false;
            _columnTagSource.DataPropertyName = "ID";
            _columnTagSource.Name = "ID";
            // 
            // _columnTagDestination
            // 
            _columnTagDestination.Visible = false;
            _columnTagDestination.DataPropertyName = "ID";
            _columnTagDestination.Name = "ID";
            _destinationBindingList.ListChanged += _destinationBindingList_ListChanged;
            _sourceBindingList.ListChanged += _sourceBindingList_ListChanged;
            // 
            // _sourceDataGridView
            // 
            _sourceDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            _columnCheckBoxDestination,
            _columnTextBoxDestination,
            _columnTagDestination});
            resources.ApplyResources(_sourceDataGridView, "_sourceDataGridView");
            _sourceDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _sourceDataGridView.ColumnHeadersVisible = false;
            _sourceDataGridView.RowHeadersVisible = false;
            _sourceDataGridView.SelectionChanged += listView_SelectionChanged;
            _sourceDataGridView.DataSource = _sourceBindingSource;
            _sourceDataGridView.AutoGenerateColumns = false;
            _sourceDataGridView.BorderStyle = BorderStyle.Fixed3D;
            _sourceDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            _sourceDataGridView.AllowUserToAddRows = false;
            _sourceDataGridView.AllowUserToDeleteRows = false;
            _sourceDataGridView.AllowUserToOrderColumns = false;
            _sourceDataGridView.AllowUserToResizeColumns = false;
            _sourceDataGridView.AllowUserToResizeRows = false;
            _sourceDataGridView.BackgroundColor = Color.White;
            _sourceDataGridView.RowTemplate.Height = 18;
            _sourceDataGridView.ReadOnly = true;
            _sourceDataGridView.Enter += dataGridViewSource_Enter;
            _sourceDataGridView.CellDoubleClick += _sourcenataGridView_CellDoubleClick;
            // 
            // _destinationDataGridView
            // 
            _destinationDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            _columnCheckBoxSource,
            _columnTextBoxSource,
            _columnTagSource});
            resources.ApplyResources(_destinationDataGridView, "_destinationDataGridView");
            _destinationDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _destinationDataGridView.ColumnHeadersVisible = false;
            _destinationDataGridView.RowHeadersVisible = false;
            _destinationDataGridView.SelectionChanged += listView_SelectionChanged;
            _destinationDataGridView.DataSource = _destinationBindingSource;
            _destinationDataGridView.AutoGenerateColumns = false;
            _destinationDataGridView.BorderStyle = BorderStyle.Fixed3D;
            _destinationDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            _destinationDataGridView.AllowUserToAddRows = false;
            _destinationDataGridView.AllowUserToDeleteRows = false;
            _destinationDataGridView.AllowUserToOrderColumns = false;
            _destinationDataGridView.AllowUserToResizeColumns = false;
            _destinationDataGridView.AllowUserToResizeRows = false;
            _destinationDataGridView.BackgroundColor = Color.White;
            _destinationDataGridView.RowTemplate.Height = 18;
            _destinationDataGridView.ReadOnly = true;
            _destinationDataGridView.CellDoubleClick += _destinationDataGridView_CellDoubleClick;
            _destinationDataGridView.Enter += dataGridViewDestination_Enter;
            _destinationDataGridView.CellContentClick += dataGridViewDestination_CellContentClick;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Name = "buttonOK";
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonDestination
            //             
            resources.ApplyResources(buttonDestination, "buttonDestination");            
            buttonDestination.Name = "buttonDestination";
            buttonDestination.Click += buttonDestination_Click;
            // 
            // buttonSource
            // 
            resources.ApplyResources(buttonSource, "buttonSource");            
            buttonSource.Name = "buttonSource";
            buttonSource.Click += buttonSource_Click;
            // 
            // buttonAllSource
            // 
            resources.ApplyResources(buttonAllSource, "buttonAllSource");
            buttonAllSource.Name = "buttonAllSource";
            buttonAllSource.Click += buttonAllSource_Click;
            // 
            // buttonAllDestination
            // 
            resources.ApplyResources(buttonAllDestination, "buttonAllDestination");            
            buttonAllDestination.Name = "buttonAllDestination";
            buttonAllDestination.Click += buttonAllDestination_Click;
            // 
            // labelSource
            // 
            resources.ApplyResources(labelSource, "labelSource");
            labelSource.BackColor = Color.Transparent;
            labelSource.Name = "labelSource";
            // 
            // labelDestination
            // 
            resources.ApplyResources(labelDestination, "labelDestination");
            labelDestination.BackColor = Color.Transparent;
            labelDestination.Name = "labelDestination";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.Transparent;
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 2, 2);
            tableLayoutPanel1.Controls.Add(_sourceDataGridView, 0, 1);
            tableLayoutPanel1.Controls.Add(_destinationDataGridView, 2, 1);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 2, 0);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel3, 0, 0);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel4, 1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(buttonCancel);
            flowLayoutPanel1.Controls.Add(buttonOK);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Controls.Add(labelDestination);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(flowLayoutPanel3, "flowLayoutPanel3");
            flowLayoutPanel3.Controls.Add(labelSource);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // flowLayoutPanel4
            // 
            resources.ApplyResources(flowLayoutPanel4, "flowLayoutPanel4");
            flowLayoutPanel4.Controls.Add(buttonAllDestination);
            flowLayoutPanel4.Controls.Add(buttonDestination);
            flowLayoutPanel4.Controls.Add(buttonSource);
            flowLayoutPanel4.Controls.Add(buttonAllSource);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // ContractActivityExpense
            // 
            DoubleBuffered = true;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            resources.ApplyResources(this, "$this");
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.Sizable;
            Name = "ContractActivityExpense";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            flowLayoutPanel4.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        // ============================================================== //

        #region  Property

        public DataTable OriginDataSource
        {
            // There is no getter. The value must be set before the dialog loads, or the available
            // list stays empty.
            set { _originDataSource = value; }
        }

        /// <summary>
        /// The getter returns the same table object that was set, after buttonOK_Click has changed
        /// it in place.
        /// </summary>
        public DataTable SelectDataSource
        {
            get { return _selectDataSource; }
            set { _selectDataSource = value; }
        }
        public string CaptionForm
        {
            set { captionForm = value; }
        }
        public object ProjectType
        {
            set { projectType = value; }
        }

        #endregion

        // ============================================================== //
        #region Методы
        private ActivityExpense GetOriginItem(ActivityExpense item)
        {
            // Copies Billable from every origin row whose ID equals item.ID, then returns the same
            // object rather than a new one. With no match the item keeps its current value, and
            // with several matches the last one wins. Boxed Equals matches only when the ID column
            // holds Int32 values.
            foreach(var dataRow in _originDataSource.AsEnumerable().Cast<DataRow>().Where(dataRow => dataRow["ID"].Equals(item.ID)))
            {
                item.Billable = Convert.ToBoolean(dataRow["Billable"]);
            }
            return item;
        }
        /// <summary>
        /// Each move button depends on the grid it takes items from. A single move needs a selected
        /// row, and a move-all needs any row at all.
        /// </summary>
        private void UpdateButton()
        {
            buttonDestination.Enabled = _sourceDataGridView.SelectedRows.Count != 0;
            buttonAllDestination.Enabled = _sourceDataGridView.Rows.Count != 0;
            buttonSource.Enabled = _destinationDataGridView.SelectedRows.Count != 0;
            buttonAllSource.Enabled = _destinationDataGridView.Rows.Count != 0;
        }

        /// <summary>
        /// Column 0 is the Billable check box. Its visibility also serves as the flag for billable
        /// mode.
        /// </summary>
        private static bool IsDataGridViewCheckBoxes(DataGridView dataGridView)
        {
            return dataGridView.Columns[0].Visible;
        }

        /// <summary>
        /// Shows or hides column 0, which IsDataGridViewCheckBoxes later reads back as the billable
        /// flag.
        /// </summary>
        private static void SetDataGridViewCheckBoxes(DataGridView dataGridView, bool value)
        {
            dataGridView.Columns[0].Visible = value;
        }

        /// <summary>
        /// Adds to the existing lists instead of replacing them, so it is meant to run once, from
        /// OnLoad.
        /// </summary>
        private void FillLists()
        {
            try
            {
                // Events stay off during the bulk adds. Turning them back on rebinds both grids
                // once.
                RaiseListChangedEvents(false);
                if (_selectDataSource != null)
                {
                    // The selected list gets only rows with Actively set, sorted by Name. The
                    // source list gets every origin row whose ID is not among those active IDs.
                    var allProducts = from row in _selectDataSource.AsEnumerable().Where(row => row.Field<bool>("Actively")).OrderBy(row => row.Field<String>("Name"))
                                      select ActivityExpense.FromDataRow(row);

                    _destinationBindingList.RaiseListChangedEvents = false;
                    foreach (var item in allProducts)
                    {
                        _destinationBindingList.Add(item);
                    }
                }
                if (_originDataSource != null)
                {
                    // The active IDs of the selection table are scanned again for each origin row.
                    // For example, origin IDs 1, 2 and 3 with only ID 2 active give source items 1
                    // and 3.
                    var notUsedProducts = from row in _originDataSource.AsEnumerable().Where(
                        row => !_selectDataSource.AsEnumerable()
                                    .Where(item => item.Field<bool>("Actively")).Select(
                                        item => item.Field<int>("ID")).Contains(row.Field<int>("ID")))
                                          select ActivityExpense.FromDataRow(row);

                    foreach (var item in notUsedProducts)
                    {
                        _sourceBindingList.Add(item);
                    }
                }
                RaiseListChangedEvents(true);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Adds made while events are off raise no ListChanged, so switching them on must rebind
        /// both grids by hand.
        /// </summary>
        private void RaiseListChangedEvents(bool value)
        {            
            _destinationBindingList.RaiseListChangedEvents = value;
            _sourceBindingList.RaiseListChangedEvents = value;          
            if(value)
            {
                InitDataGridView(_destinationDataGridView, _destinationBindingSource, _destinationBindingList);
                InitDataGridView(_sourceDataGridView, _sourceBindingSource, _sourceBindingList);
            }
        }

        /// <summary>
        /// Runs on every add, remove or clear made while events are on, and rebuilds the sorted
        /// copy each time.
        /// </summary>
        private void _sourceBindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            InitDataGridView(_sourceDataGridView, _sourceBindingSource, _sourceBindingList);
        }

        /// <summary>
        /// Same as the source handler, but for the selected list.
        /// </summary>
        private void _destinationBindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            InitDataGridView(_destinationDataGridView, _destinationBindingSource, _destinationBindingList);
        }

        /// <summary>
        /// The grid shows the list ordered by Name, while the binding list keeps insertion order.
        /// An empty list unbinds the grid so Rows.Count is 0, which UpdateButton and
        /// SetActivecControl rely on.
        /// </summary>
        private static void InitDataGridView(DataGridView dataGridView, BindingSource bindingSource, IEnumerable<ActivityExpense> list)
        {
            // Under Mono, BindingSource resets an enumerable's enumerator (a sorted sequence refuses), so a list is given, and
            // a grid shows no values from a binding source whose list changed under it, so the grid is bound anew.
            bindingSource.DataSource = list.OrderBy(p => p.Name).ToList();
            dataGridView.DataSource = null;
            dataGridView.DataSource = list.Count() > 0 ? bindingSource : null;
        }
        #endregion
        // ============================================================== //

        #region Алгоритм работы класса-формы.

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = captionForm;
            // The check box column shows only when ProjectType is the Int32 value 1. A boxed value
            // of another numeric type does not match.
            SetDataGridViewCheckBoxes(_sourceDataGridView, projectType.Equals(1));
            SetDataGridViewCheckBoxes(_destinationDataGridView, projectType.Equals(1));
            // Buttons are updated only after the lists are filled and bound, because their state
            // comes from the grids' row counts.
            FillLists();
            UpdateButton();
            // Destination is tried first so that the source grid takes focus whenever it has rows.
            SetActivecControl(_destinationDataGridView);
            SetActivecControl(_sourceDataGridView);
        }

        /// <summary>
        /// Selects the first row and gives the grid focus. An empty grid is skipped, so if both
        /// grids are empty, focus is left unchanged.
        /// </summary>
        private void SetActivecControl(DataGridView dataGridView)
        {
            if (dataGridView.Rows.Count > 0)
            {
                dataGridView.Rows[0].Selected = true;
                ActiveControl = dataGridView;
            }
        }
        #endregion

        // ============================================================== //

        #region Обработка событий

        private void buttonAllDestination_Click(object sender, EventArgs e)
        {
            RaiseListChangedEvents(false);
            // The same objects are added to the other list. The source is cleared after the loop
            // rather than emptied item by item, because removing from a BindingList while a
            // foreach walks it throws.
            foreach (ActivityExpense activity in _sourceBindingList)
            {
                _destinationBindingList.Add(activity);
            }
            _sourceBindingList.Clear();
            RaiseListChangedEvents(true);
            // The selection is set only after rebinding, because rebinding replaces the grid's
            // rows.
            MakeSelection(_destinationDataGridView, 0);
            UpdateButton();
        }

        private void buttonDestination_Click(object sender, EventArgs e)
        {
            MoveFromSourceToDestination();
        }

        private void buttonSource_Click(object sender, EventArgs e)
        {
            MoveFromDestinationToSource();
        }

        private void buttonAllSource_Click(object sender, EventArgs e)
        {
            RaiseListChangedEvents(false);
            foreach (ActivityExpense activity in _destinationBindingList)
            {
                // Items returning to the available list get their Billable reset from the origin
                // table.
                _sourceBindingList.Add(GetOriginItem(activity));
            }
            _destinationBindingList.Clear();
            RaiseListChangedEvents(true);
            MakeSelection(_sourceDataGridView,0);
            UpdateButton();
        }

        /// <summary>
        /// Both grids share this handler. Any change in selection re-checks all four move buttons.
        /// </summary>
        private void listView_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButton();
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes even when an error is shown here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The first pass adds a row only for IDs with no row yet. An inactive row with the
                // same ID is not duplicated, since the second pass turns it back on.
                foreach (ActivityExpense item in _destinationBindingList)
                {                    
                    // The ID is quoted in the filter, and the DataTable expression converts it to
                    // compare with the column.
                    var rowSelect = _selectDataSource.Select(String.Format("ID = '{0}'", item.ID));
                    if (rowSelect.Length < 1)
                    {
                        DataRow row = _selectDataSource.NewRow();

                        row["ID"] = item.ID;
                        row["Name"] = item.Name;
                        // When the check box column is hidden, Billable is always saved as false.
                        row["Billable"] = IsDataGridViewCheckBoxes(_destinationDataGridView) ? item.Billable : false;
                        // Assigning 1 relies on the DataTable converting it to the column's type,
                        // and FillLists reads the column back as bool.
                        row["Actively"] = 1;
                        _selectDataSource.Rows.Add(row);
                    }
                }
                // Rows are never deleted. A row whose ID is not in the selected list only gets
                // Actively = 0, and FillLists hides such rows the next time the dialog opens.
                foreach (DataRow dataRow in _selectDataSource.Rows)
                {
                    // isDing stays true when no selected item has this row's ID.
                    bool isDing = true;
                    foreach (ActivityExpense item in _destinationBindingList)
                    {
                        // IDs are compared as text, so a row ID of 5 matches an item ID of 5
                        // whatever the column's numeric type.
                        if (dataRow["ID"].ToString() == item.ID.ToString())
                        {
                            dataRow["Actively"] = 1;
                            dataRow["Billable"] = IsDataGridViewCheckBoxes(_destinationDataGridView) ? item.Billable : false;
                            isDing = false;
                            break;
                        }
                    }
                    if (isDing)
                    {
                        dataRow["Actively"] = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Clamps idx to the last row. With 5 rows and idx 7, row 4 is selected. Does nothing on an
        /// empty grid.
        /// </summary>
        private static void MakeSelection(DataGridView dataGridView, int idx)
        {
            if (dataGridView.Rows.Count > 0)
            {
                dataGridView.Rows[dataGridView.Rows.Count > idx ? idx : dataGridView.Rows.Count - 1].Selected = true;                
            }
        }

        private void MoveFromDestinationToSource()
        {
            MoveItems(_destinationDataGridView, _sourceDataGridView, _destinationBindingList, _sourceBindingList, true);
        }

        /// <summary>
        /// Items moving into the selection keep their current Billable value.
        /// </summary>
        private void MoveFromSourceToDestination()
        {
            MoveItems(_sourceDataGridView, _destinationDataGridView, _sourceBindingList, _destinationBindingList, false);
        }

        /// <summary>
        /// Moves the selected rows of one grid into the other list. ListChanged stays off while
        /// looping, so the grid is not rebound in the middle and SelectedRows keeps pointing at the
        /// rows being moved. When toOrigin is true, each item's Billable goes back to its value in
        /// the origin table.
        /// </summary>
        private void MoveItems(DataGridView sourceDGV, DataGridView destinationDGV, BindingList<ActivityExpense> sourceBL, BindingList<ActivityExpense> destinationBS, bool toOrigin)
        {
            try
            {
                RaiseListChangedEvents(false);

                // With no selected row nothing moves, but the grids are still rebound by the final
                // RaiseListChangedEvents(true).
                if (sourceDGV.SelectedRows.Count > 0)
                {
                    // Taken before any removal, so the selection can be restored near the same
                    // position afterwards.
                    int index = sourceDGV.SelectedRows[0].Index;

                    ActivityExpense item;
                    foreach (DataGridViewRow row in sourceDGV.SelectedRows)
                    {
                        // The grid shows a sorted copy whose row order differs from the list
                        // order, so the item is looked up by its hidden ID cell and not by its
                        // position.
                        item = GetItem(row.Cells["ID"].Value, sourceBL);
                        if (toOrigin)
                        {
                            item = GetOriginItem(item);
                        }
                        destinationBS.Add(item);
                        // ActivityExpense does not override Equals, so Remove takes out this exact
                        // object, the one just added to the other list.
                        sourceBL.Remove(item);
                    }
                    MakeSelection(sourceDGV, index);

                    if (sourceDGV.SelectedRows.Count == 0)
                    {
                        // Once nothing is left to select in the source grid, focus passes to the
                        // other grid.
                        ActiveControl = destinationDGV;
                        MakeSelection(destinationDGV, 0);                        
                    }
                    UpdateButton();
                }                
                // Sits outside the if, so both grids are rebound and the moved items appear in
                // their new sorted places.
                RaiseListChangedEvents(true);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Returns null when no item has that ID. The id must be a boxed Int32 for the cast.
        /// </summary>
        private static ActivityExpense GetItem(object id, IEnumerable<ActivityExpense> source)                
        {
            // FirstOrDefault takes the first match, so if two items share an ID, the one added
            // earlier is returned.
            return source.FirstOrDefault(item => item.ID == (int) id);
        }

        /// <summary>
        /// Moves every selected row, not only the row that was clicked.
        /// </summary>
        private void _destinationDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MoveFromDestinationToSource();
        }

        private void _sourcenataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            MoveFromSourceToDestination();
        }

        /// <summary>
        /// The grid is read-only, so a click in the check box column flips the value in code.
        /// </summary>
        private void dataGridViewDestination_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The cast needs a non-null cell value. This column is bound to the bool Billable
            // property.
            if (e.ColumnIndex == 0)
                _destinationDataGridView[e.ColumnIndex, e.RowIndex].Value = !(bool)_destinationDataGridView[e.ColumnIndex, e.RowIndex].Value;
        }

        private void dataGridViewSource_Enter(object sender, EventArgs e)
        {
            // Enter triggers AcceptButton, so it moves items out of the focused grid. On an empty
            // grid it points the other way.
            AcceptButton = _sourceDataGridView.Rows.Count>0? (IButtonControl) buttonDestination:buttonSource;
        }

        private void dataGridViewDestination_Enter(object sender, EventArgs e)
        {
            // Mirrors the source grid's Enter handler. Enter moves items back out of the
            // selection, or inward when this grid is empty.
            AcceptButton = _destinationDataGridView.Rows.Count > 0 ? (IButtonControl) buttonSource : buttonDestination;
        }
        #endregion

    }

    #endregion   
}
