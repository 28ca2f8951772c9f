/*
 * Shows a task's man-hour and budget figures from the bound DataSource and fills four read-only
 * percentage controls with ratios worked out from those figures. The order is fixed. The
 * constructor builds the grid of controls. PostInitialize sets the currency labels, lets the base
 * class run, then applies the project-type visibility rule and computes the ratios from the values
 * the edit controls then hold. OnUpdateUI runs separately and shows or hides the overdraft check
 * box from the session on every update.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Editor panel for a task's planned and actual man-hours and budget, with ratios computed from
	/// the bound edit controls.
	/// </summary>
	public class ProjectTaskBudget : Garrotro.Adf.UI.EditorControl
	{
        /// <summary>
        /// Owns gridLayoutManager1, which is built with this container, so disposing it in Dispose
        /// also releases the layout manager.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition3;
        private ColumnDefinition columnDefinition4;
        /// <summary>
        /// The rows are declared in their grid order, not in numeric order. From the top:
        /// separator1 (9), the man-hour norm (10), actual man-hours and their ratios (2), the
        /// overdraft check box (8), separator4 (3), then the budget rows (4, 5, 13, 6).
        /// rowDefinition7 holds no control.
        /// </summary>
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition13;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private NumericEditEx numericBudgetCompleted;
        private Label labelCurrency3;
        private Label label3;
        private Label labelCurrency1;
        /// <summary>
        /// This is the only value control not set ReadOnly, and the ratio methods never read it.
        /// </summary>
        private NumericEditEx numericBudgetApproved;
        private Label label1;
        private NumericEditEx numericBudgetIndicator;
        private Label labelO2;
        private NumericEditEx numericManHourIndicator;
        private Label labelO1;
        private Separator separator4;
        private Label labelCurrency2;
        private Label label7;
        /// <summary>
        /// These four ratio controls use the Percent mask with no decimals and AllowDBNull. Only
        /// SetWorkIndicators and SetBudgetIndicators write to them.
        /// </summary>
        private NumericEditEx numericBudgetPercent;
        private NumericEditEx numericManHourPercent;
        private Label labelF3;
        private Label labelF2;
        private NumericEditEx numericRealBudget;
        private NumericEditEx numericRealManHour;
        private NumericEditEx numericBudget;
        private NumericEditEx numericManHour;
        private Label label5;
        private Label labelBudget;
        private Separator separator1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkCheckTaskWorkOverdraft;

        /// <summary>
        /// Write-only switch for the budget rows only; the man-hour rows and separator1 stay
        /// visible whatever is set.
        /// </summary>
        private bool visibleValue
        {
            // The property has no getter, so the current state cannot be read back. It needs the
            // controls from InitializeComponent, and SetVisible is its only caller.
            set
            {
                label3.Visible = value;
                label1.Visible = value;
                this.numericBudget.Visible = value;
                this.numericBudgetApproved.Visible = value;
                this.numericBudgetCompleted.Visible = value;
                this.numericBudgetIndicator.Visible = value;
                this.numericBudgetPercent.Visible = value;
                this.numericRealBudget.Visible = value;
                this.separator4.Visible = value;
                this.labelBudget.Visible = value;
                this.labelF3.Visible = value;
                this.labelO2.Visible = value;
                this.labelCurrency1.Visible = value;
                this.labelCurrency2.Visible = value;
                this.labelCurrency3.Visible = value;
            }
        }

		public ProjectTaskBudget()
		{
			// Must run first, because every other member uses the controls created here.
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

        protected override void OnUpdateUI()
        {
            // The base update runs before the check box visibility is applied.
            base.OnUpdateUI();

            // Re-evaluated on every UI update, so the overdraft option follows the session setting
            // without reloading the panel.
            checkCheckTaskWorkOverdraft.Visible = 
                App.Session.EnabledTasks.Value;
        }

        /// <summary>
        /// The DataSource must already be bound here, because this method and its helpers read the
        /// CurrencyCode, ProjectTypeID, EstimatedManHour and EstimatedBudget columns.
        /// </summary>
        protected override void PostInitialize()
        {
            // DataSource["CurrencyCode"].ToString() throws if the column value is null; the same
            // code goes into all three currency labels.
            labelCurrency1.Text = labelCurrency2.Text = labelCurrency3.Text =
                DataSource["CurrencyCode"].ToString();


            base.PostInitialize ();


            // These run after base.PostInitialize so they read the edit controls' values as that
            // call leaves them.
            SetVisible();
            SetWorkIndicators();
            // Each ratio method has its own catch, so an error in the man-hour ratios still lets
            // the budget ratios run.
            SetBudgetIndicators();

        }

        /// <summary>
        /// The cast unboxes and accepts only a boxed Int32; any other type throws. There is no
        /// catch here, so such an error leaves PostInitialize before either ratio method runs.
        /// </summary>
        private void SetVisible()
        {
            // Only ProjectTypeID 1 shows the budget rows; a DBNull type hides them.
            visibleValue = DataSource["ProjectTypeID"] != DBNull.Value ?
                            (Int32)DataSource["ProjectTypeID"] == 1 : false;
        }

        /// <summary>
        /// Fills two man-hour ratios, each left as DBNull when the norm is DBNull or zero. Example:
        /// real 30 and norm 120 give 0.25, shown as 25% by the Percent mask with no decimals.
        /// </summary>
        private void SetWorkIndicators()
        {
            // One try covers both ratios. If the first unboxing throws, neither control is written
            // and both keep their earlier values.
            try
            {
                object manHourPercent = DBNull.Value;
                // A missing actual value counts as 0, so the first ratio shows 0% rather than
                // blank.
                decimal manHourWorkaccomplish = 
                    numericRealManHour.Value == DBNull.Value ?
                        0 : (decimal)numericRealManHour.Value;

                if (numericManHour.Value != DBNull.Value)
                {
                    // The unboxing cast needs a boxed decimal in the control's Value.
                    decimal totalManHourWorkNorm = (decimal)numericManHour.Value;
                    if (totalManHourWorkNorm != 0)
                        manHourPercent = manHourWorkaccomplish / totalManHourWorkNorm;
                }
                // Assigning DBNull shows an empty field, because the control's NullBehavior is
                // AllowDBNull.
                this.numericManHourPercent.Value = manHourPercent;

                manHourPercent = DBNull.Value;
                // A DBNull EstimatedManHour counts as 0; its norm is then DBNull too, so the second
                // ratio stays blank.
                decimal planManHourWorkAccomplish = DataSource["EstimatedManHour"] == DBNull.Value ? 0 : (decimal)DataSource["EstimatedManHour"];
                if (numericManHour.Value != DBNull.Value)
                {
                    decimal totalManHourWorkNorm = (decimal)numericManHour.Value;
                    if (totalManHourWorkNorm != 0)
                        manHourPercent = planManHourWorkAccomplish / totalManHourWorkNorm;
                }
                // The ratio is not capped. An estimate of 150 against 120 shows 125%, and negative
                // inputs give negative percentages because AllowNegative is set.
                this.numericManHourIndicator.Value = manHourPercent;
            }
            catch (Exception exc)
            {
                // Critical exceptions propagate; anything else is reported and swallowed so the
                // panel still loads.
                if (Garrotro.Adf.Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Same rules as SetWorkIndicators, applied to money. Example: real 5000 and norm 20000
        /// give 25%.
        /// </summary>
        private void SetBudgetIndicators()
        {
            try
            {
                object budgetPercent = DBNull.Value;
                // Example: an empty actual budget against a norm of 20000 gives 0 / 20000 = 0,
                // shown as 0%, not blank.
                decimal budgetWorkaccomplish = 
                    numericRealBudget.Value == DBNull.Value ?
                        0 : (decimal)numericRealBudget.Value;

                if (numericBudget.Value != DBNull.Value)
                {
                    decimal totalBudgetWorkNorm = (decimal)numericBudget.Value;
                    // A zero budget norm leaves both budget ratios as DBNull, so both show blank.
                    if (totalBudgetWorkNorm != 0)
                        budgetPercent = budgetWorkaccomplish / totalBudgetWorkNorm;
                }
                this.numericBudgetPercent.Value = budgetPercent;

                budgetPercent = DBNull.Value;
                // A DBNull EstimatedBudget counts as 0, the same way as EstimatedManHour.
                decimal planBudgetWorkAccomplish = DataSource["EstimatedBudget"] == DBNull.Value ? 0 : (decimal)DataSource["EstimatedBudget"];
                if (numericBudget.Value != DBNull.Value)
                {
                    decimal totalBudgetWorkNorm = (decimal)numericBudget.Value;
                    if (totalBudgetWorkNorm != 0)
                        budgetPercent = planBudgetWorkAccomplish / totalBudgetWorkNorm;
                }
                // Example: EstimatedBudget 24000 against a norm of 20000 gives 1.2, shown as 120%.
                this.numericBudgetIndicator.Value = budgetPercent;
            }
            catch (Exception exc)
            {
                // Non-critical errors are shown to the user and the panel keeps loading. This
                // matches SetWorkIndicators.
                if (Garrotro.Adf.Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }

        }

        #region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, and the finalizer path
			// skips them. base.Dispose runs on both paths.
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTaskBudget));
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.checkCheckTaskWorkOverdraft = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.numericBudgetCompleted = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurrency3 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelCurrency1 = new System.Windows.Forms.Label();
            this.numericBudgetApproved = new Garrotro.Adf.UI.NumericEditEx();
            this.label1 = new System.Windows.Forms.Label();
            this.numericBudgetIndicator = new Garrotro.Adf.UI.NumericEditEx();
            this.labelO2 = new System.Windows.Forms.Label();
            this.numericManHourIndicator = new Garrotro.Adf.UI.NumericEditEx();
            this.labelO1 = new System.Windows.Forms.Label();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.labelCurrency2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numericBudgetPercent = new Garrotro.Adf.UI.NumericEditEx();
            this.numericManHourPercent = new Garrotro.Adf.UI.NumericEditEx();
            this.labelF3 = new System.Windows.Forms.Label();
            this.labelF2 = new System.Windows.Forms.Label();
            this.numericRealBudget = new Garrotro.Adf.UI.NumericEditEx();
            this.numericRealManHour = new Garrotro.Adf.UI.NumericEditEx();
            this.numericBudget = new Garrotro.Adf.UI.NumericEditEx();
            this.numericManHour = new Garrotro.Adf.UI.NumericEditEx();
            this.label5 = new System.Windows.Forms.Label();
            this.labelBudget = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition9,
            this.rowDefinition10,
            this.rowDefinition2,
            this.rowDefinition8,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition13,
            this.rowDefinition6,
            this.rowDefinition7});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(26, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(26, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition3
            // 
            this.rowDefinition3.Key = "rowDefinition3";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition13
            // 
            this.rowDefinition13.Key = "rowDefinition13";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // checkCheckTaskWorkOverdraft
            // 
            resources.ApplyResources(this.checkCheckTaskWorkOverdraft, "checkCheckTaskWorkOverdraft");
            this.checkCheckTaskWorkOverdraft.BackColor = System.Drawing.Color.Transparent;
            this.checkCheckTaskWorkOverdraft.Name = "checkCheckTaskWorkOverdraft";
            this.gridLayoutManager1.SetRowKey(this.checkCheckTaskWorkOverdraft, "rowDefinition8");
            // 
            // numericBudgetCompleted
            // 
            resources.ApplyResources(this.numericBudgetCompleted, "numericBudgetCompleted");
            this.gridLayoutManager1.SetAlignment(this.numericBudgetCompleted, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericBudgetCompleted.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudgetCompleted, "columnDefinition2");
            this.numericBudgetCompleted.IsNull = true;
            this.numericBudgetCompleted.Name = "numericBudgetCompleted";
            this.numericBudgetCompleted.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericBudgetCompleted.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetCompleted, "rowDefinition13");
            // 
            // labelCurrency3
            // 
            resources.ApplyResources(this.labelCurrency3, "labelCurrency3");
            this.gridLayoutManager1.SetAlignment(this.labelCurrency3, System.Drawing.ContentAlignment.MiddleLeft);
            this.labelCurrency3.Name = "labelCurrency3";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency3, "rowDefinition13");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition13");
            // 
            // labelCurrency1
            // 
            resources.ApplyResources(this.labelCurrency1, "labelCurrency1");
            this.gridLayoutManager1.SetAlignment(this.labelCurrency1, System.Drawing.ContentAlignment.MiddleLeft);
            this.labelCurrency1.Name = "labelCurrency1";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency1, "rowDefinition5");
            // 
            // numericBudgetApproved
            // 
            resources.ApplyResources(this.numericBudgetApproved, "numericBudgetApproved");
            this.gridLayoutManager1.SetAlignment(this.numericBudgetApproved, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericBudgetApproved.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudgetApproved, "columnDefinition2");
            this.numericBudgetApproved.IsNull = true;
            this.numericBudgetApproved.Name = "numericBudgetApproved";
            this.numericBudgetApproved.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetApproved, "rowDefinition5");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition5");
            // 
            // numericBudgetIndicator
            // 
            resources.ApplyResources(this.numericBudgetIndicator, "numericBudgetIndicator");
            this.numericBudgetIndicator.AllowNegative = true;
            this.numericBudgetIndicator.DecimalDigits = 0;
            this.numericBudgetIndicator.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            this.numericBudgetIndicator.IsNull = false;
            this.numericBudgetIndicator.Name = "numericBudgetIndicator";
            this.numericBudgetIndicator.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericBudgetIndicator.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetIndicator, "rowDefinition6");
            // 
            // labelO2
            // 
            resources.ApplyResources(this.labelO2, "labelO2");
            this.labelO2.Name = "labelO2";
            this.gridLayoutManager1.SetRowKey(this.labelO2, "rowDefinition6");
            // 
            // numericManHourIndicator
            // 
            resources.ApplyResources(this.numericManHourIndicator, "numericManHourIndicator");
            this.numericManHourIndicator.AllowNegative = true;
            this.numericManHourIndicator.DecimalDigits = 0;
            this.numericManHourIndicator.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            this.numericManHourIndicator.IsNull = false;
            this.numericManHourIndicator.Name = "numericManHourIndicator";
            this.numericManHourIndicator.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericManHourIndicator.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHourIndicator, "rowDefinition2");
            // 
            // labelO1
            // 
            resources.ApplyResources(this.labelO1, "labelO1");
            this.labelO1.Name = "labelO1";
            this.gridLayoutManager1.SetRowKey(this.labelO1, "rowDefinition2");
            // 
            // separator4
            // 
            resources.ApplyResources(this.separator4, "separator4");
            this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 4);
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelCurrency2
            // 
            resources.ApplyResources(this.labelCurrency2, "labelCurrency2");
            this.gridLayoutManager1.SetAlignment(this.labelCurrency2, System.Drawing.ContentAlignment.MiddleLeft);
            this.labelCurrency2.Name = "labelCurrency2";
            this.gridLayoutManager1.SetRowKey(this.labelCurrency2, "rowDefinition4");
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition10");
            // 
            // numericBudgetPercent
            // 
            resources.ApplyResources(this.numericBudgetPercent, "numericBudgetPercent");
            this.gridLayoutManager1.SetAlignment(this.numericBudgetPercent, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericBudgetPercent.AllowNegative = true;
            this.numericBudgetPercent.DecimalDigits = 0;
            this.numericBudgetPercent.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            this.numericBudgetPercent.IsNull = false;
            this.numericBudgetPercent.Name = "numericBudgetPercent";
            this.numericBudgetPercent.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericBudgetPercent.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudgetPercent, "rowDefinition6");
            // 
            // numericManHourPercent
            // 
            resources.ApplyResources(this.numericManHourPercent, "numericManHourPercent");
            this.numericManHourPercent.AllowNegative = true;
            this.numericManHourPercent.DecimalDigits = 0;
            this.numericManHourPercent.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percent;
            this.numericManHourPercent.IsNull = false;
            this.numericManHourPercent.Name = "numericManHourPercent";
            this.numericManHourPercent.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericManHourPercent.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHourPercent, "rowDefinition2");
            // 
            // labelF3
            // 
            resources.ApplyResources(this.labelF3, "labelF3");
            this.gridLayoutManager1.SetAlignment(this.labelF3, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelF3, "columnDefinition1");
            this.labelF3.Name = "labelF3";
            this.gridLayoutManager1.SetRowKey(this.labelF3, "rowDefinition6");
            // 
            // labelF2
            // 
            resources.ApplyResources(this.labelF2, "labelF2");
            this.gridLayoutManager1.SetAlignment(this.labelF2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelF2, "columnDefinition1");
            this.labelF2.Name = "labelF2";
            this.gridLayoutManager1.SetRowKey(this.labelF2, "rowDefinition2");
            // 
            // numericRealBudget
            // 
            resources.ApplyResources(this.numericRealBudget, "numericRealBudget");
            this.gridLayoutManager1.SetAlignment(this.numericRealBudget, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericRealBudget.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericRealBudget, "columnDefinition2");
            this.numericRealBudget.IsNull = true;
            this.numericRealBudget.Name = "numericRealBudget";
            this.numericRealBudget.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericRealBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericRealBudget, "rowDefinition6");
            // 
            // numericRealManHour
            // 
            resources.ApplyResources(this.numericRealManHour, "numericRealManHour");
            this.gridLayoutManager1.SetAlignment(this.numericRealManHour, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericRealManHour.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericRealManHour, "columnDefinition2");
            this.numericRealManHour.IsNull = true;
            this.numericRealManHour.Name = "numericRealManHour";
            this.numericRealManHour.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericRealManHour.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericRealManHour, "rowDefinition2");
            // 
            // numericBudget
            // 
            resources.ApplyResources(this.numericBudget, "numericBudget");
            this.gridLayoutManager1.SetAlignment(this.numericBudget, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericBudget.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericBudget, "columnDefinition2");
            this.numericBudget.IsNull = true;
            this.numericBudget.Name = "numericBudget";
            this.numericBudget.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericBudget, "rowDefinition4");
            // 
            // numericManHour
            // 
            resources.ApplyResources(this.numericManHour, "numericManHour");
            this.gridLayoutManager1.SetAlignment(this.numericManHour, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericManHour.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericManHour, "columnDefinition2");
            this.numericManHour.IsNull = true;
            this.numericManHour.Name = "numericManHour";
            this.numericManHour.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericManHour.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericManHour, "rowDefinition10");
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition1");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition10");
            // 
            // labelBudget
            // 
            resources.ApplyResources(this.labelBudget, "labelBudget");
            this.gridLayoutManager1.SetAlignment(this.labelBudget, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelBudget, "columnDefinition1");
            this.labelBudget.Name = "labelBudget";
            this.gridLayoutManager1.SetRowKey(this.labelBudget, "rowDefinition4");
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 4);
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // ProjectTaskBudget
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.checkCheckTaskWorkOverdraft);
            this.Controls.Add(this.numericBudgetCompleted);
            this.Controls.Add(this.labelCurrency3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelCurrency1);
            this.Controls.Add(this.numericBudgetApproved);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericBudgetIndicator);
            this.Controls.Add(this.labelO2);
            this.Controls.Add(this.numericManHourIndicator);
            this.Controls.Add(this.labelO1);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.labelCurrency2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericBudgetPercent);
            this.Controls.Add(this.numericManHourPercent);
            this.Controls.Add(this.labelF3);
            this.Controls.Add(this.labelF2);
            this.Controls.Add(this.numericRealBudget);
            this.Controls.Add(this.numericRealManHour);
            this.Controls.Add(this.numericBudget);
            this.Controls.Add(this.numericManHour);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelBudget);
            this.Controls.Add(this.separator1);
            this.Name = "ProjectTaskBudget";
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion

    }
}
