/*
 * Lets the user filter the grid shown in the parent frame by picking a field and an operator and
 * typing a value. RefreshContent runs when the panel is shown or the frame's presentation changes,
 * and fills the field list from the grid's Text and List columns. Picking a field rebuilds the
 * operator list from the column's data type, with each entry being a Condition. Find turns the
 * selected Condition and the typed text into a GridEX filter condition and ANDs it onto any
 * existing filter, while Clear removes the whole filter. An Application.Idle handler keeps the
 * buttons and text box enabled to match the current operator and filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Janus.Windows.GridEX;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Properties;
using Garrotro.Adf.UI.Layout;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Expects to sit on a FrameWindowBase form, and most handlers reach the grid by casting the
	/// frame's PresentationControl to Grid.
	/// </summary>
	public class QuickFindPanel : UserControl
    {
        private PanelHeader panel1;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonClear;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFind;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textFind;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboField;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFindOperator;
        private System.ComponentModel.IContainer components;
        private GridLayoutManager gridLayoutManager1;
        private RowDefinition rowDefinition1;
        private ColumnDefinition columnDefinition1;
        /// <summary>
        /// The parent form's AcceptButton from before the panel took focus, put back in OnLeave.
        /// </summary>
        private System.Windows.Forms.IButtonControl _saveAcceptButton;
        /// <summary>
        /// True once the autocomplete list has been built; a presentation change clears it so that
        /// textFind_Enter builds the list on first focus.
        /// </summary>
        private bool _dataLoaded = false;
        /// <summary>
        /// Reported by IsActive; Activate sets it, and running the quick-find command from the
        /// header button clears it.
        /// </summary>
        private bool active = true;
        /// <summary>
        /// False from a presentation change until RefreshContent finishes; while it is false,
        /// InitializeAutoComplete does nothing.
        /// </summary>
        private bool _presentationChanged = true;

		public QuickFindPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Application.Idle is a static event that keeps a reference to this handler, so it
				// is removed here, or the handler would go on being called for a disposed panel.
				Application.Idle -= new EventHandler(Application_Idle);

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickFindPanel));
            this.panel1 = new Garrotro.Adf.UI.PanelHeader();
            this.comboFindOperator = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.comboField = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.buttonClear = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonFind = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textFind = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboFindOperator);
            this.panel1.Controls.Add(this.comboField);
            this.panel1.Controls.Add(this.buttonClear);
            this.panel1.Controls.Add(this.buttonFind);
            this.panel1.Controls.Add(this.textFind);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.ButtonClick += new System.EventHandler(this.panel1_ButtonClick);
            // 
            // comboFindOperator
            // 
            this.comboFindOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFindOperator.DropDownWidth = 136;
            resources.ApplyResources(this.comboFindOperator, "comboFindOperator");
            this.comboFindOperator.Name = "comboFindOperator";
            this.gridLayoutManager1.SetRowKey(this.comboFindOperator, "rowDefinition1");
            this.comboFindOperator.SelectedIndexChanged += new System.EventHandler(this.comboFindOperator_SelectedIndexChanged);
            // 
            // comboField
            // 
            this.comboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField.DropDownWidth = 136;
            resources.ApplyResources(this.comboField, "comboField");
            this.comboField.Name = "comboField";
            this.gridLayoutManager1.SetRowKey(this.comboField, "rowDefinition1");
            this.comboField.SelectedIndexChanged += new System.EventHandler(this.comboField_SelectedIndexChanged);
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.gridLayoutManager1.SetRowKey(this.buttonClear, "rowDefinition1");
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.gridLayoutManager1.SetRowKey(this.buttonFind, "rowDefinition1");
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // textFind
            // 
            resources.ApplyResources(this.textFind, "textFind");
            this.textFind.MinimumSize = new System.Drawing.Size(0, 21);
            this.textFind.Name = "textFind";
            this.gridLayoutManager1.SetRowKey(this.textFind, "rowDefinition1");
            this.textFind.Enter += new System.EventHandler(this.textFind_Enter);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1});
            this.gridLayoutManager1.ContainerControl = this.panel1;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Height = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Auto);
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // QuickFindPanel
            // 
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "QuickFindPanel";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion



        private FrameWindowBase ParentFrame
        {
            // The cast throws InvalidCastException when the hosting form is not a FrameWindowBase,
            // and gives null when the panel has no parent form.
            get { return (FrameWindowBase)ParentForm; }
        }

        protected override void OnLoad(EventArgs e)
        {
            FrameWindowBase frame = ParentFrame;
            // Done here rather than in the constructor because ParentForm is null until the
            // control sits on a form.
            frame.PresentationChanged += new System.EventHandler(this.frame_PresentationChanged);
            // Idle fires each time the message loop empties, so Application_Idle follows every
            // edit and selection without per-control handlers.
            Application.Idle += new EventHandler(Application_Idle);
            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Pressing Enter anywhere in the panel now clicks Find; the previous button is kept so
            // OnLeave can restore it.
            _saveAcceptButton = ParentForm.AcceptButton;
            ParentForm.AcceptButton = buttonFind;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ParentForm.AcceptButton = _saveAcceptButton;
        }

        private void panel1_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                ParentFrame.CommandManager.Commands[Commands.QuickFindID].Execute();
                // Set only after the command ran; if it throws, the panel stays active and the
                // error is shown.
                active = false;
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void frame_PresentationChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Both flags are cleared first, so a presentation that is not a grid leaves the
                // autocomplete marked unbuilt.
                _presentationChanged = false;
                _dataLoaded = false;
                // Quick find works only on Grid presentations; for any other presentation the old
                // field list is left as it was.
                if (!(ParentFrame.PresentationControl is Grid))
                    return;

                RefreshContent();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            try
            {
                if (Visible)
                {
                    // Each time the panel becomes visible, the field list and the text are reset
                    // to the current grid.
                    RefreshContent();
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void RefreshContent()
        {
            // While offline, the text, field list and flag are all left as they were.
            if (!App.Offline)
            {
                textFind.Text = string.Empty;
                Grid grid = (Grid)ParentFrame.PresentationControl;
                int itemNo = 0, selectedIndex = 0;
                comboField.Items.Clear();
                // A column qualifies only if it is offered in the field chooser and its
                // ViewColumn, held in Tag, has Text or List style.
                foreach (GridEXColumn column in grid.RootTable.Columns)
                {
                    if (column.ShowInFieldChooser)
                    {
                        ViewColumn viewColumn = (ViewColumn)column.Tag;

                        if (viewColumn.Style == ViewColumnStyle.Text || viewColumn.Style == ViewColumnStyle.List)
                        {
                            // A FileAs column, compared case-insensitively, becomes the default;
                            // otherwise the first qualifying column does. For example, qualifying
                            // columns Subject, FileAs, City give selectedIndex 1.
                            if (string.Compare(viewColumn.DataMember, "FileAs", true) == 0)
                            {
                                selectedIndex = itemNo;
                            }
                            comboField.Items.Add(viewColumn);
                            itemNo++;
                        }
                    }
                }

                // Items.Clear reset the selection to -1, so this assignment is a change and raises
                // comboField_SelectedIndexChanged, which builds the operator list.
                comboField.SelectedIndex = selectedIndex;

                // Set after the selection above, so when the refresh comes from a presentation
                // change that selection skips the autocomplete build and textFind_Enter does it
                // later.
                _presentationChanged = true;
            }

        }  

        private void buttonFind_Click(object sender, EventArgs e)
        {
            try
            {
                Grid grid = (Grid)ParentFrame.PresentationControl;
                ViewColumn viewColumn = (ViewColumn)comboField.SelectedItem;
                // The ViewColumn's Key names the matching GridEX column.
                GridEXColumn column = grid.RootTable.Columns[viewColumn.Key];

                Condition condition = (Condition)comboFindOperator.SelectedItem;

                if (grid.RootTable.FilterCondition == null)
                {
                    grid.RootTable.FilterCondition = condition.CreateFilterCondition(column, textFind.Text);
                }
                else
                {
                    GridEXFilterCondition curCondition = grid.RootTable.FilterCondition;
                    // The current condition is detached, extended with AND and assigned back as a
                    // fresh value, so each Find narrows the rows further. For example, Contains
                    // "a" and then Equals 5 keeps only rows that match both.
                    grid.RootTable.FilterCondition = null;
                    curCondition.AddCondition(LogicalOperator.And, condition.CreateFilterCondition(column, textFind.Text));
                    grid.RootTable.FilterCondition = curCondition;
                }
                // Marks the column as filtered; buttonClear_Click removes these marks together
                // with the filter.
                GridCommandHandler.AddFilterMark(grid, viewColumn.Key);
                grid.Focus();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                Grid grid = ParentFrame.PresentationControl as Grid;
                if (Visible && grid != null)
                {
                    Condition condition = (Condition)comboFindOperator.SelectedItem;

                    // Find is enabled only when an operator is selected and there is text or the
                    // operator takes none. For example, Is Empty enables it with an empty box, and
                    // Contains does not.
                    buttonFind.Enabled = condition != null && (textFind.Text.Length > 0 || !condition.NeedArguments);
                    if (condition != null)
                    {
                        // The text box is usable only for operators that take a typed value; with
                        // no operator selected, its state is left unchanged.
                        textFind.Enabled = condition.NeedArguments;
                    }

                    // Clear is enabled whenever the grid has any filter, including one not set
                    // from this panel.
                    buttonClear.Enabled = grid.RootTable != null && grid.RootTable.FilterCondition != null;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            try
            {
                Grid grid = (Grid)ParentFrame.PresentationControl;
                // Removes the marks and then the whole filter, including every condition ANDed by
                // repeated Find clicks.
                GridCommandHandler.ClearFilterMarks(grid);
                grid.RootTable.FilterCondition = null;
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void ResetAutoComplete()
        {
            // Stops suggestions from the previous field, and keeps them off for fields that are
            // not text.
            textFind.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
        }

        private void InitializeAutoComplete(GridEXColumn column)
        {
            // Skipped between a presentation change and the end of RefreshContent; _dataLoaded
            // then stays false, so textFind_Enter tries again.
            if (_presentationChanged)
            {
                Grid grid = (Grid)ParentFrame.PresentationControl;

                GridEXRow[] rows = grid.GetDataRows();
                AutoCompleteStringCollection autoCompleteCollection = new AutoCompleteStringCollection();

                // Suggestions are the distinct display texts of the column across the grid's data
                // rows, so they match what the user sees in the cells.
                autoCompleteCollection.AddRange(rows.Select(row => row.Cells[column].Text).Distinct().ToArray());

                textFind.AutoCompleteSource = AutoCompleteSource.CustomSource;
                textFind.AutoCompleteCustomSource = autoCompleteCollection;
                textFind.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;

                _dataLoaded = true;
            }
        }

        private void comboField_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!App.Offline)
                {
                    ResetAutoComplete();

                    // The operator list and the text are reset for every field, because a value
                    // typed for one type may not parse as another.
                    comboFindOperator.Items.Clear();
                    ViewColumn key = (ViewColumn)comboField.SelectedItem;
                    Grid grid = (Grid)ParentFrame.PresentationControl;

                    GridEXColumn column = grid.RootTable.Columns[key.Key];
                    // The type comes from the DataTable column named by DataMember, not from the
                    // grid column.
                    Type type = (grid.DataTable.Columns[key.DataMember]).DataType;
                    textFind.Text = string.Empty;

                    // A column compared by its text counts as a string even when its data is not,
                    // so it gets the text operators and string values.
                    if (type == typeof(string) || column.CompareTarget == ColumnCompareTarget.Text)
                    {
                        type = typeof(string);

                        // Entries holding UserArgument take the typed text, and entries holding
                        // null values, such as Empty, take none.
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Contains, ConditionOperator.Contains, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_DoesNotContain, ConditionOperator.NotContains, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_IsExactly, ConditionOperator.Equal, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Empty, ConditionOperator.IsEmpty, null, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_IsNotEmpty, ConditionOperator.NotIsEmpty, null, null));

                        InitializeAutoComplete(column);
                    }
                    else if (type == typeof(DateTime))
                    {
                        // Yesterday
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Yesterday, ConditionOperator.Between, DateTime.Today.AddDays(-1), DateTime.Today));

                        // Today           
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Today, ConditionOperator.Between, DateTime.Today, DateTime.Today.AddDays(1)));

                        // Tomorrow
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Tomorrow, ConditionOperator.Between, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)));

                        // Last 7 Days
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_LastSevenDays, ConditionOperator.Between, DateTime.Today.AddDays(-6), DateTime.Today.AddDays(1)));

                        // Next 7 Days
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_NextSevenDays, ConditionOperator.Between, DateTime.Today.AddDays(1), DateTime.Today.AddDays(8)));

                        // Last Week
                        DateTime startOfWeek = Common.GetStartOfWeek(DateTime.Today);
                        // Presets are fixed from DateTime.Today when the field is selected, and
                        // each range ends at the start of the next period. For example, on the
                        // 10th, Last 7 Days spans the 4th at 00:00 to the 11th at 00:00. Week
                        // ranges count from Common.GetStartOfWeek.
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_LastWeek, ConditionOperator.Between, startOfWeek.AddDays(-7), startOfWeek));

                        // This Week
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_ThisWeek, ConditionOperator.Between, startOfWeek, startOfWeek.AddDays(7)));

                        // Next Week
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_NextWeek, ConditionOperator.Between, startOfWeek.AddDays(7), startOfWeek.AddDays(14)));

                        // Last Month
                        DateTime startOfMonth = Condition.GetStartOfMonth(DateTime.Today);
                        // Month ranges start on day 1. For example, on 15 March, Last Month is 1
                        // February to 1 March and Next Month is 1 April to 1 May. On takes one
                        // typed date, and its end of day is added in CreateFilterCondition.
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_LastMonth, ConditionOperator.Between, startOfMonth.AddMonths(-1), startOfMonth));

                        // This Month
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_ThisMonth, ConditionOperator.Between, startOfMonth, startOfMonth.AddMonths(1)));

                        // Next Month
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_NextMonth, ConditionOperator.Between, startOfMonth.AddMonths(1), startOfMonth.AddMonths(2)));

                        // On or After       
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_OnOrAfter, ConditionOperator.GreaterThanOrEqualTo, Condition.UserArgument, null));

                        // On or Before
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_OnOrBefore, ConditionOperator.LessThanOrEqualTo, Condition.UserArgument, null));

                        // On
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_On, ConditionOperator.Between, Condition.UserArgument, null));

                        // Between
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Between, ConditionOperator.Between, Condition.UserArgument, Condition.UserArgument));

                        // Empty
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Empty, ConditionOperator.IsNull, null, null));

                        // Not Empty
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_IsNotEmpty, ConditionOperator.NotIsNull, null, null));
                    }
                    else if (type == typeof(Boolean))
                    {
                        // Yes
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Yes, ConditionOperator.Equal, true, null));

                        // no
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_No, ConditionOperator.Equal, false, null));

                        // Empty
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Empty, ConditionOperator.IsNull, null, null));

                        // Not Empty
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_IsNotEmpty, ConditionOperator.NotIsNull, null, null));
                    }
                    else if (type == typeof(Int32) || type == typeof(Decimal) || type == typeof(Int16))
                    {
                        // For Between, both values are typed in one box and separated by a space,
                        // for example "10 20".
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Equals, ConditionOperator.Equal, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_LessThan, ConditionOperator.LessThan, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_LessThanOrEqual, ConditionOperator.LessThanOrEqualTo, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_GreaterThan, ConditionOperator.GreaterThan, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_GreaterThanOrEqual, ConditionOperator.GreaterThanOrEqualTo, Condition.UserArgument, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Between, ConditionOperator.Between, Condition.UserArgument, Condition.UserArgument));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_Empty, ConditionOperator.IsNull, null, null));
                        comboFindOperator.Items.Add(new Condition(type, Resources.QF_IsNotEmpty, ConditionOperator.NotIsNull, null, null));
                    }
                    // Each field starts on the first operator of its type, and Application_Idle
                    // then sets the Find and text states from it.
                    comboFindOperator.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void comboFindOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void textFind_Enter(object sender, EventArgs e)
        {
            try
            {
                // Builds suggestions for the selected field on the first focus after a
                // presentation change.
                if (!_dataLoaded)
                {
                    ViewColumn viewColumn = (ViewColumn)comboField.SelectedItem;
                    Grid grid = (Grid)ParentFrame.PresentationControl;

                    GridEXColumn column = grid.RootTable.Columns[viewColumn.Key];

                    InitializeAutoComplete(column);
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        public void Activate()
        {
            // If the panel was hidden, this raises OnVisibleChanged, which resets the fields and
            // text before focus is set.
            Visible = true;
            // Uses the Enabled state last set by Application_Idle from the selected operator.
            if (textFind.Enabled)
            {
                textFind.SelectAll();
                textFind.Focus();
            }
            else
            {
                comboFindOperator.Focus();
            }
            active = true;
        }

        public bool IsActive
        {
            get { return active; }
        }

        /// <summary>
        /// One operator entry holds the display text, the GridEX operator and up to two values.
        /// Each value is fixed, null, or UserArgument, which means it is taken from the text box.
        /// </summary>
        private class Condition
        {
            private System.Type dataType;
            private string text;
            private ConditionOperator op;
            private object value1;
            private object value2;

            /// <summary>
            /// Compared only by reference, so no real value can match it.
            /// </summary>
            public static readonly object UserArgument = new object();

            public Condition(System.Type dataType, string text, ConditionOperator op, object value1, object value2)
            {
                this.dataType = dataType;
                this.text = text;
                this.op = op;
                this.value1 = value1;
                this.value2 = value2;
            }

            public static DateTime GetStartOfMonth(DateTime dt)
            {
                // Returns midnight on day 1 of dt's month; for example, 15 March 10:30 gives 1
                // March 00:00.
                return new DateTime(dt.Year, dt.Month, 1);
            }

            public bool NeedArguments
            {
                get { return value1 == UserArgument || value2 == UserArgument; }
            }

            public object Value1
            {
                get { return value1; }
            }

            public object Value2
            {
                get { return value2; }
            }

            public GridEXFilterCondition CreateFilterCondition(GridEXColumn column, string textValue)
            {
                // Preset conditions ignore the typed text.
                if (value1 != UserArgument && value2 != UserArgument)
                {
                    return new GridEXFilterCondition(column, op, value1, value2);
                }
                else if (value1 == UserArgument && value2 == UserArgument)
                {
                    // The trimmed text is split at its first space, and each part is converted
                    // with the data type's TypeConverter; for example, " 5  12 " gives "5" and
                    // "12". Text with no space throws ArgumentException, and buttonFind_Click
                    // shows that as an error.
                    textValue = textValue.Trim();

                    int idx = textValue.IndexOf(' ');
                    if (idx < 0)
                        throw new ArgumentException();

                    string s1 = textValue.Substring(0, idx);
                    string s2 = textValue.Substring(idx + 1).Trim();

                    System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(this.dataType);
                    object val1 = converter.ConvertFromString(s1);
                    object val2 = converter.ConvertFromString(s2);

                    return new GridEXFilterCondition(column, op, val1, val2);
                }
                else // one only
                {
                    // Value2 passes through as stored, and every single-value entry built in this
                    // panel has null there.
                    object userValue = this.value2;
                    System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(this.dataType);

                    object val = converter.ConvertFromString(textValue.Trim());

                    // Dates are cut to midnight. For On (Between), the upper bound becomes
                    // 23:59:59.999 of that day, so a value typed as the 5th at 14:00 matches the
                    // whole of the 5th.
                    if (this.dataType == typeof(DateTime))
                    {
                        val = ((DateTime)val).Date;
                        if (op == ConditionOperator.Between)
                        {
                            DateTime dt = (DateTime)val;
                            userValue = dt.Add(new TimeSpan(0, 23, 59, 59, 999));
                        }
                    }
                    return new GridEXFilterCondition(column, op, val, userValue);
                }
            }

            public override string ToString()
            {
                // The combo box shows this text for each entry.
                return text;
            }

        }

        private enum ConditionType
        {
            Text,
            DateTime,
            YesNo,
            Number,
        }

    }
}
