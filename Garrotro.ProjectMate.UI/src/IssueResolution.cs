/*
 * Edits an issue's resolution with a resolution drop-down, two optional user-defined-field combos
 * and a comments box, all placed on a seven-column, three-row grid. PreInitialize reads the bound
 * DataSource row before base initialization runs. It shows each UDF combo and its label only when
 * that field's list column is set. It moves or stretches the comments box to suit, and it limits
 * which resolutions can be chosen.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	public sealed class IssueResolution : Garrotro.Adf.UI.EditorControl
	{
		private Garrotro.Adf.UI.DropDownList comboResolution;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.CommentsTextBox textResolution;
		private UDFComboBox comboUDF3;
		private System.Windows.Forms.Label labelUDF3;
		private UDFComboBox comboUDF4;
		private System.Windows.Forms.Label labelUDF4;
		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
		private Garrotro.Adf.UI.RowDefinition rowDefinition1;
		private Garrotro.Adf.UI.RowDefinition rowDefinition2;
		private Garrotro.Adf.UI.RowDefinition rowDefinition3;
		private System.ComponentModel.IContainer components;

		public IssueResolution()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IssueResolution));
			this.textResolution = new Garrotro.Adf.UI.CommentsTextBox();
			this.comboResolution = new Garrotro.Adf.UI.DropDownList();
			this.label1 = new System.Windows.Forms.Label();
			this.comboUDF3 = new Garrotro.ProjectMate.UI.UDFComboBox();
			this.labelUDF3 = new System.Windows.Forms.Label();
			this.comboUDF4 = new Garrotro.ProjectMate.UI.UDFComboBox();
			this.labelUDF4 = new System.Windows.Forms.Label();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// textResolution
			// 
			this.gridLayoutManager1.SetAlignment(this.textResolution, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.textResolution, "textResolution");
			this.gridLayoutManager1.SetColumnKey(this.textResolution, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textResolution, 7);
			this.gridLayoutManager1.SetMargin(this.textResolution, new Garrotro.Adf.UI.Thickness(((Garrotro.Adf.UI.Length)(0)), ((Garrotro.Adf.UI.Length)(2)), ((Garrotro.Adf.UI.Length)(0)), ((Garrotro.Adf.UI.Length)(2))));
			this.textResolution.Name = "textResolution";
			this.gridLayoutManager1.SetRowKey(this.textResolution, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.textResolution, Garrotro.Adf.UI.Stretch.Both);
			// 
			// comboResolution
			// 
			this.gridLayoutManager1.SetColumnKey(this.comboResolution, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.comboResolution, 2);
			this.comboResolution.DisplayMember = "Name";
			resources.ApplyResources(this.comboResolution, "comboResolution");
			this.comboResolution.ItemSource = "Resolution";
			this.comboResolution.Name = "comboResolution";
			this.gridLayoutManager1.SetRowKey(this.comboResolution, "rowDefinition1");
			this.comboResolution.ShowOpenButton = false;
			this.comboResolution.Sort = "Name ASC";
			this.gridLayoutManager1.SetStretch(this.comboResolution, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboResolution.ValueMember = "ID";
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition1");
			// 
			// comboUDF3
			// 
			this.gridLayoutManager1.SetColumnKey(this.comboUDF3, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.comboUDF3, 2);
			this.comboUDF3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboUDF3, "comboUDF3");
			this.comboUDF3.Name = "comboUDF3";
			this.gridLayoutManager1.SetRowKey(this.comboUDF3, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.comboUDF3, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelUDF3
			// 
			this.gridLayoutManager1.SetAlignment(this.labelUDF3, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelUDF3, "labelUDF3");
			this.gridLayoutManager1.SetColumnKey(this.labelUDF3, "columnDefinition5");
			this.labelUDF3.Name = "labelUDF3";
			this.gridLayoutManager1.SetRowKey(this.labelUDF3, "rowDefinition1");
			// 
			// comboUDF4
			// 
			this.gridLayoutManager1.SetColumnKey(this.comboUDF4, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.comboUDF4, 2);
			this.comboUDF4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboUDF4, "comboUDF4");
			this.comboUDF4.Name = "comboUDF4";
			this.gridLayoutManager1.SetRowKey(this.comboUDF4, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.comboUDF4, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelUDF4
			// 
			this.gridLayoutManager1.SetAlignment(this.labelUDF4, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelUDF4, "labelUDF4");
			this.gridLayoutManager1.SetColumnKey(this.labelUDF4, "columnDefinition1");
			this.labelUDF4.Name = "labelUDF4";
			this.gridLayoutManager1.SetRowKey(this.labelUDF4, "rowDefinition2");
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition5
			// 
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Height = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// IssueResolution
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.comboUDF4);
			this.Controls.Add(this.labelUDF4);
			this.Controls.Add(this.comboUDF3);
			this.Controls.Add(this.labelUDF3);
			this.Controls.Add(this.comboResolution);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textResolution);
			this.Name = "IssueResolution";
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void PreInitialize()
		{
			try
			{
				//
				// UDF3: List or Text
				//
				if (DataSource["UDF3List"] != DBNull.Value)
				{
					// When a list is set, UDF3SortOrder must also be non-null or the cast throws.
					// The combo draws its items from the data set's second table.
					comboUDF3.Initialize((int)DataSource["UDF3List"], (bool)DataSource["UDF3SortOrder"], DataSource.DataSet.Tables[1]);
					comboUDF3.Visible = true;
					labelUDF3.Visible = true;
				}
				else
				{
					comboUDF3.Visible = false;
					labelUDF3.Visible = false;
				}

				//
				// UDF4: List or Text
				//
				if (DataSource["UDF4List"] != DBNull.Value)
				{
					comboUDF4.Initialize((int)DataSource["UDF4List"], (bool)DataSource["UDF4SortOrder"], DataSource.DataSet.Tables[1]);
					comboUDF4.Visible = true;
					labelUDF4.Visible = true;
					// The gap scales with the display, so a ScaleY of 1.5 leaves 12 pixels below
					// the combo.
					textResolution.Top = comboUDF4.Bottom + (int)(8 * SystemParameters.ScaleY);
				}
				else
				{
					comboUDF4.Visible = false;
					labelUDF4.Visible = false;
					// Without UDF4, the box moves up to the combo's top and grows by the same
					// amount, so its bottom edge stays put. For example, Top 60 and combo Top 32
					// give a delta of 28, a new Top of 32 and 28 more pixels of height.
					int delta = textResolution.Top - comboUDF4.Top;
					textResolution.Top = comboUDF4.Top;
					textResolution.Height += delta;
				}

				// An existing issue keeps its current resolution in the list even if that
				// resolution's State is not 1. For example, ResolutionID 7 gives "[State]=1 OR
				// [ID]=7".
				if (DataSource["ResolutionID"] == DBNull.Value)
					comboResolution.RowFilter = "[State] = 1";
				else
					comboResolution.RowFilter = string.Format(@"[State]=1 OR [ID]={0}", DataSource["ResolutionID"]);
			}
			catch (Exception e)
			{
				// Critical exceptions propagate and skip base.PreInitialize. Any other exception
				// is shown, and initialization goes on with whatever was set before it.
				if (Common.IsCriticalException(e))
					throw;

				App.ShowError(e);
			}

			base.PreInitialize ();
		}
	}
}
