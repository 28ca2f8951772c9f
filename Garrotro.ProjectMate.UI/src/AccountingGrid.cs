/*
 * Hosts a hierarchical grid of accounting lines and turns grid gestures into AppendRow, EditRow
 * and DeleteRow events, which are kept in the control's Events list under static keys. A
 * double-click on the total row raises AppendRow, and a double-click with a record row current
 * raises EditRow. Delete on a record row raises DeleteRow, and group rows are ignored by all three
 * gestures. SetScale and SetGridCurrency reformat and rebind the three money columns, so the
 * layout must contain PriceWithVAT, VAT and SumWithVAT.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	public class AccountingGrid : UserControl
	{
		private Garrotro.Adf.UI.BasicControl.GridEx gridLines;
		private System.ComponentModel.Container components = null;

		public AccountingGrid()
		{
			InitializeComponent();			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
		private void InitializeComponent() {
            GridEXLayout gridEXLayout = new GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountingGrid));
            gridLines = new Garrotro.Adf.UI.BasicControl.GridEx();
            ((System.ComponentModel.ISupportInitialize)(gridLines)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLines
            // 
            gridLines.AcceptsEscape = false;
            gridLines.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            gridLines.ColumnAutoResize = true;
            resources.ApplyResources(gridEXLayout, "gridLines_DesignTimeLayout");
            gridLines.DesignTimeLayout = gridEXLayout;
            resources.ApplyResources(gridLines, "gridLines");
            gridLines.GroupByBoxVisible = false;
            gridLines.GroupTotals = Janus.Windows.GridEX.GroupTotals.BelowGroup;
            gridLines.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            gridLines.Hierarchical = true;
            gridLines.Name = "gridLines";
            gridLines.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            gridLines.DoubleClick += new EventHandler(gridLines_DoubleClick);
            gridLines.KeyDown += new KeyEventHandler(gridLines_KeyDown);
            // 
            // AccountingGrid
            // 
            this.Controls.Add(gridLines);
            resources.ApplyResources(this, "$this");
            this.Name = "AccountingGrid";
            ((System.ComponentModel.ISupportInitialize)(gridLines)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public int RowCount
		{
			get 
			{
				return gridLines.RowCount;
			}
		}
		public int Row
		{
			get 
			{
				return gridLines.Row;
			}
		}
		/// <summary>
		/// Finds the record row nearest to position by scanning forward to the end first, then
		/// backward from position-1, so group rows are skipped and a null row stops that direction.
		/// It returns null for a negative position or when no record row is found. Example: rows 0
		/// record, 1 group, 2 group and position 1 give nothing forward, then row 0 backward.
		/// </summary>
		private Janus.Windows.GridEX.GridEXRow NextRow(int position)
		{
			if (position >= 0)
			{
				for(int i=position; i<gridLines.RowCount; i++)
				{
					Janus.Windows.GridEX.GridEXRow row=gridLines.GetRow(i);
					if (row == null)
						break;
					if (row.RowType == Janus.Windows.GridEX.RowType.Record)
					{
						return row;
					}
				}
				for(int i=position-1; i >= 0; i--)
				{
					Janus.Windows.GridEX.GridEXRow row=gridLines.GetRow(i);
					if (row == null)
						break;
					if (row.RowType == Janus.Windows.GridEX.RowType.Record)
					{
						return row;
					}
				}
			}
			return null;
		}
		public void SetNextRow(int position)
		{
			// An empty grid is left untouched.
			if (gridLines.RowCount > 0)
			{
				Janus.Windows.GridEX.GridEXRow row=NextRow(position);

				// When no record row exists, the raw position is used as given.
				gridLines.Row = (row != null)? row.Position: position;
				gridLines.EnsureVisible();
			}
		}
		public void SetScale(object scale)
		{
			// A DBNull scale keeps two decimals, and any non-null value must be a boxed int or the
			// cast throws.
			int scaleValue = 2;
			if (scale != System.DBNull.Value)
				scaleValue=(int)scale;
			
			// Only a scale of exactly 4 gives four decimals, so 3 or 6 still format as 0.00.
			string format = (scaleValue == 4) ? "#,##0.0000" : "#,##0.00";
			
			gridLines.RootTable.Columns["PriceWithVAT"].FormatString = format;
			gridLines.RootTable.Columns["VAT"].FormatString = format;
			gridLines.RootTable.Columns["SumWithVAT"].FormatString = format;

			gridLines.RootTable.Columns["PriceWithVAT"].TotalFormatString = format;
			gridLines.RootTable.Columns["VAT"].TotalFormatString = format;
			// The sum total keeps two decimals whatever the scale, while the other two totals
			// follow it.
			gridLines.RootTable.Columns["SumWithVAT"].TotalFormatString = "#,##0.00";

		}

        
        /// <summary>
        /// Either branch inserts the chosen currency into the resource caption formats and binds
        /// the three columns to the PC-suffixed fields or the plain ones. Refetch then reads the
        /// rows again so the new data members show.
        /// </summary>
        public void SetGridCurrency(bool isProjectCurrency, object projectCurrency, object documentCurrency)
        {            
            if (isProjectCurrency)
            {
                Columns["PriceWithVAT"].Caption = string.Format(Properties.Resources.PriceGridCaption,
                                                                       projectCurrency);
                Columns["VAT"].Caption = string.Format(Properties.Resources.VATGridCaption,
                                                                       projectCurrency);
                Columns["SumWithVAT"].Caption = string.Format(Properties.Resources.TotalGridCaption,
                                                                       projectCurrency);
                Columns["PriceWithVAT"].DataMember = "PriceWithVATPC";
                Columns["VAT"].DataMember = "VATPC";
                Columns["SumWithVAT"].DataMember = "SumPC";
            }
            else
            {
                Columns["PriceWithVAT"].Caption = string.Format(Properties.Resources.PriceGridCaption,
                                                                       documentCurrency);
                Columns["VAT"].Caption = string.Format(Properties.Resources.VATGridCaption,
                                                                       documentCurrency);
                Columns["SumWithVAT"].Caption = string.Format(Properties.Resources.TotalGridCaption,
                                                                       documentCurrency);
                Columns["PriceWithVAT"].DataMember = "PriceWithVAT";
                Columns["VAT"].DataMember = "VAT";
                Columns["SumWithVAT"].DataMember = "SumWithVAT";
                
            }
            gridLines.Refetch();
        }
        

		public DataRowView SelectedDataRow
		{
			get
			{
				// Reads the grid's current row, which may be a group row.
				Janus.Windows.GridEX.GridEXRow row=gridLines.GetRow();;

				// Ignore group rows
				if (row != null && row.RowType==RowType.Record)
					return (DataRowView)row.DataRow;
				else
					return null;
			}
		}
		public Janus.Windows.GridEX.GridEXColumnCollection Columns
		{
			get
			{
				return gridLines.RootTable.Columns;
			}
		}
		#region Event AppendRow
		/// <summary>
		/// Static, so one key identifies the AppendRow handlers in every instance's Events list.
		/// </summary>
		private static readonly object AppendRowEventKey = new object();

		private void gridLines_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// If user has clicked empty grid area - add a new line
				if (gridLines.HitTest() == GridArea.TotalRow)
				{
					// The total row is where a new line is requested.
					OnAppendRow(EventArgs.Empty);
				}
				else if (SelectedDataRow != null)
				{
					// EditRow fires only when a record row is current, because SelectedDataRow is
					// null otherwise.
					OnEditRow(EventArgs.Empty);				
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate, and any other failure from a handler is shown to
				// the user rather than leaving the UI event.
				if (Garrotro.Adf.Common.IsCriticalException(ex))
					throw;
				Adf.App.ShowError(ex);
			}
		}
	
		protected virtual void OnAppendRow(EventArgs e)
		{
			// Handlers are looked up when the event is raised, so a null means nobody subscribed.
			EventHandler handler=(EventHandler)Events[AppendRowEventKey];
			if (handler != null)
			{		
				handler(this, e);
			}
		}
		public event EventHandler AppendRow
		{
			add
			{
				Events.AddHandler(AppendRowEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(AppendRowEventKey, value);
			}
		}
		#endregion

		#region Event EditRow
		private static readonly object EditRowEventKey = new object();
		protected virtual void OnEditRow(EventArgs e)
		{
			EventHandler handler=(EventHandler)Events[EditRowEventKey];
			if (handler != null)
			{		
				handler(this, e);
			}
		}
		public event EventHandler EditRow
		{
			add
			{
				Events.AddHandler(EditRowEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(EditRowEventKey, value);
			}
		}
		#endregion
		#region Event DeleteRow
		private static readonly object DeleteRowEventKey = new object();
		protected virtual void OnDeleteRow(EventArgs e)
		{
			EventHandler handler=(EventHandler)Events[DeleteRowEventKey];
			if (handler != null)
			{		
				handler(this, e);
			}
		}
		public event EventHandler DeleteRow
		{
			add
			{
				Events.AddHandler(DeleteRowEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(DeleteRowEventKey, value);
			}
		}
		#endregion

		private void gridLines_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Delete is acted on only when the current row is a record row.
				Janus.Windows.GridEX.GridEXRow row=gridLines.GetRow();;

				// Ignore group rows
				if (row != null && row.RowType==RowType.Record)
					OnDeleteRow(EventArgs.Empty);
			}
			
		}
		public object DataSource
		{
			get
			{
				return gridLines.DataSource;
			}
			set
			{
				gridLines.DataSource=value;
			}
		}
	}
}
