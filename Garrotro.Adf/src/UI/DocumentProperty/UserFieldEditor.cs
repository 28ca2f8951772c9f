/*
 * Shows the user-defined field values of the document behind the parent frame window in a grid,
 * and lets users with the ManageUDF right create, edit and delete those fields. OnLoad reads that
 * right and calls DoRefresh, which builds the metadata from the document's class and binds the
 * item's field values to the grid. The button handlers, command handling and row formatting all
 * use that shared metadata and those values. OnUpdateUI enables the buttons and frame commands
 * from the right and the current row. Button clicks report exceptions through App.ShowError, while
 * frame commands call DoDelete and DoPropertyDetails directly.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.BasicControl;

using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI.DocumentProperty
{
	/// <summary>Modify user property values for an instance's document class.</summary>
	public class UserFieldEditor : System.Windows.Forms.UserControl, IBrowserControl, Garrotro.Adf.IPresentationControl, Garrotro.Adf.ICommandHandler
	{
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDeleteProperty;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonPropertyDetails;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCreateProperty;
		private Garrotro.Adf.UI.BasicControl.GridEx gridValues;
		private Presentation presentation;
		private GridLayoutManager gridLayoutManager1;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by DoRefresh; the handlers and grid formatting assume it has already run.
		/// </summary>
		private DocumentMetadata metadata;
		private FieldValueCollection values;
		/// <summary>
		/// Read once in OnLoad and not re-read; it gates creating and deleting fields.
		/// </summary>
		private bool _manageUDF;

		public UserFieldEditor()
		{
			InitializeComponent();
		}

		#region IBrowserControl Members

		public int RecordCount
		{
			get { return gridValues.RowCount; }
		}

		public bool HasSelection
		{
			get { return false; }
		}

		public int SelectionCount
		{
			get { return 0; }
		}

		public int Row
		{
			get { return 0; }
			set{}
		}

		public ICollection GetSelectedItems()
		{
			return null;
		}

		public void Requery()
		{
			DoRefresh();
		}

		public void Reset()
		{
		}

		public event EventHandler SelectionChanged
		{
			add {}
			remove {}
		}

		public Presentation Presentation
		{
			get{return presentation;}

			set{presentation = value;}
		}

		#endregion

		#region IPresentationControl Members

		public IDataItem PrimarySelection
		{
			get{return null;}
		}

		public System.Collections.IDictionary PresentationDefaults
		{
			get{return null;}
		}

		#endregion

		#region ICommandHandler Members

		/// <summary>Retrieve an array of custom commands to display.</summary>
		public Command[] Actions
		{
			get
			{
				return null;
			}
		}

		void Garrotro.Adf.ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		public void OnCommandExecuted(CommandEventArgs e)
		{
			// Only Delete and Properties are handled; any other command returns before Handled is
			// set, so other handlers can still take it.
			if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.DeleteID) DoDelete();
			else if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.PropertiesID) DoPropertyDetails();
			else return;
			e.Handled = true;
		}

		public void OnUpdateUI()
		{
			//safe assumption
			GridEXRow row = this.gridValues.GetRow();
			// Starts true so that with no row, or a row with no bound data, delete stays disabled.
			bool builtIn = true;
			if (row != null && row.DataRow != null) builtIn = ((FieldValue)row.DataRow).Field.BuiltIn;

			bool hasRow = row != null;
			buttonCreateProperty.Enabled = _manageUDF;
			buttonDeleteProperty.Enabled = (_manageUDF && hasRow && !builtIn);
			buttonPropertyDetails.Enabled = hasRow;

			FrameWindowBase f = this.ParentForm as FrameWindowBase;
			if (f != null && f.CommandManager != null)
			{
				CommandManager m = f.CommandManager;
				// Attach is always disabled while this control drives UI updates.
				m.EnableCommand(Garrotro.Adf.CommandBars.Commands.AttachID, false);
				m.EnableCommand(Garrotro.Adf.CommandBars.Commands.DeleteID, _manageUDF && hasRow && !builtIn);
				m.EnableCommand(Garrotro.Adf.CommandBars.Commands.PropertiesID, hasRow);
			}
		}

		#endregion

		#region Windows Form Designer generated code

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFieldEditor));
			Janus.Windows.GridEX.GridEXLayout gridValues_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.buttonDeleteProperty = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonPropertyDetails = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCreateProperty = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.gridValues = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.gridLayoutManager1 = new GridLayoutManager(this.components);
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			((System.ComponentModel.ISupportInitialize)(this.gridValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonDeleteProperty
			// 
			resources.ApplyResources(this.buttonDeleteProperty, "buttonDeleteProperty");
			this.buttonDeleteProperty.Name = "buttonDeleteProperty";
			this.gridLayoutManager1.SetRowKey(this.buttonDeleteProperty, "rowDefinition2");
			this.buttonDeleteProperty.Click += new System.EventHandler(this.buttonDeleteProperty_Click);
			// 
			// buttonPropertyDetails
			// 
			resources.ApplyResources(this.buttonPropertyDetails, "buttonPropertyDetails");
			this.buttonPropertyDetails.Name = "buttonPropertyDetails";
			this.gridLayoutManager1.SetRowKey(this.buttonPropertyDetails, "rowDefinition2");
			this.buttonPropertyDetails.Click += new System.EventHandler(this.buttonPropertyDetails_Click);
			// 
			// buttonCreateProperty
			// 
			resources.ApplyResources(this.buttonCreateProperty, "buttonCreateProperty");
			this.buttonCreateProperty.Name = "buttonCreateProperty";
			this.gridLayoutManager1.SetRowKey(this.buttonCreateProperty, "rowDefinition2");
			this.buttonCreateProperty.Click += new System.EventHandler(this.buttonCreateProperty_Click);
			// 
			// gridValues
			// 
			this.gridValues.AllowColumnDrag = false;
			resources.ApplyResources(this.gridValues, "gridValues");
			this.gridValues.ColumnAutoResize = true;
			resources.ApplyResources(gridValues_DesignTimeLayout, "gridValues_DesignTimeLayout");
			this.gridValues.DesignTimeLayout = gridValues_DesignTimeLayout;
			this.gridValues.EmptyRows = true;
			this.gridValues.FocusStyle = Janus.Windows.GridEX.FocusStyle.ItemText;
			this.gridValues.GroupByBoxVisible = false;
			this.gridValues.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridValues.Name = "gridValues";
			this.gridValues.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
			this.gridLayoutManager1.SetRowKey(this.gridValues, "rowDefinition1");
			this.gridValues.ShowEmptyFields = false;
			this.gridLayoutManager1.SetStretch(this.gridValues, Garrotro.Adf.UI.Stretch.Both);
			this.gridValues.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gridValues.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridValues.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridValues_FormattingRow);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2});
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// UserFieldEditor
			// 
			this.Controls.Add(this.buttonDeleteProperty);
			this.Controls.Add(this.buttonPropertyDetails);
			this.Controls.Add(this.buttonCreateProperty);
			this.Controls.Add(this.gridValues);
			resources.ApplyResources(this, "$this");
			this.Name = "UserFieldEditor";
			((System.ComponentModel.ISupportInitialize)(this.gridValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this._manageUDF = App.Session.User.HasAccess("ManageUDF");
			DoRefresh();
		}

		private void DoRefresh()
		{
			//get document metadata and field values
			IDataItem item = ((FrameWindowBase)this.ParentForm).DataItem;
			//get metadata for the document class of the current object
			Guid guid = item.Guid;
			// ParentForm must be a FrameWindowBase whose DataItem also implements IValueMap,
			// because values are looked up by its "ID" entry cast to int while the class comes
			// from the document found by Guid.
			metadata = DocumentMetadata.Create(App.DocumentManager.Documents[guid].Class);
			//get the field values for the current object
			values = metadata.GetValues((int)((IValueMap)item)["ID"]);
			gridValues.DataSource = values;
		}

		//buttons for property managemenet
		private void buttonCreateProperty_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (PropertyCreateForm form = new PropertyCreateForm())
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						// The field is added to both the metadata and the bound collection, so the
						// grid shows it without a full refresh.
						metadata.UserFields.Add(form.Field);
						values.Add(new FieldValue(form.Field));
					}
				}
			} catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonPropertyDetails_Click(object sender, System.EventArgs e)
		{
			try
			{
				DoPropertyDetails();
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void DoPropertyDetails()
		{
			using (PropertyCreateForm form = new PropertyCreateForm())
			{
				// Cell 0 holds the field name, which is the key into UserFields; a current row is
				// required.
				string name = (string)this.gridValues.GetRow().Cells[0].Value;
				form.Field = metadata.UserFields[name];
				if (form.ShowDialog() == DialogResult.OK)
				{
					// Only on OK is the field saved through Update and the grid re-fetched;
					// cancelling changes nothing.
					form.Field.Update();
					gridValues.Refetch();
				}
			}
		}

		private void buttonDeleteProperty_Click(object sender, System.EventArgs e)
		{
			try
			{
				DoDelete();
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void DoDelete()
		{
			//show warning
			if (App.Question(Properties.Resources.UF_Delete) == DialogResult.Yes)
			{
				try
				{
					string name = (string)this.gridValues.GetRow().Cells[0].Value;
					UserField field = metadata.UserFields[name];
					// The value row is removed before the field is dropped from the metadata; the
					// finally rebuilds metadata and values even if either removal throws.
					values.Remove(field);
					metadata.UserFields.Remove(name);
				}
				finally
				{
					//refresh form
					DoRefresh();
				}
			}
		}

		private void gridValues_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
		{
			// The format string is built around the field's FormatString, so "N2" gives "{0:N2}"
			// and a value of 3.5 shows as 3.50 in an English culture; DBNull shows the UF_None
			// text instead.
			UserField field = metadata.UserFields[e.Row.Cells[0].Text];
			object value = e.Row.Cells[1].Value;
			if (value != DBNull.Value)
				e.Row.Cells[1].Text = string.Format("{0:"+field.Format.FormatString+"}", value);
			else
				e.Row.Cells[1].Text = Properties.Resources.UF_None;
		}
	}

}
