/*
 * Modal dialog that either creates a new user field from a typed name, a chosen type and a format,
 * or, when Field is set before the dialog is shown, edits only the format of an existing field.
 * The type list is filled from DocumentMetadata.Types at construction, and each type change
 * refills the format list. On OK the outcome is stored in Field, and any empty name or exception
 * keeps the dialog open. Commas are kept out of the name on key press and again on every text
 * change, with a tooltip warning.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI.DocumentProperty
{
	internal class PropertyCreateForm: ModalDialog
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelFormat;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private Separator separator1;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textName;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboType;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFormat;
		private System.Windows.Forms.ToolTip toolTrip;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Null means create mode; a caller sets it through Field before showing to get edit mode,
		/// and after OK it holds the created or edited field.
		/// </summary>
		private UserField field=null;
		
		public PropertyCreateForm()
		{
			InitializeComponent();
			Initialize();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyCreateForm));
			this.labelName = new System.Windows.Forms.Label();
			this.textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.comboType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.comboFormat = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.labelFormat = new System.Windows.Forms.Label();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.separator1 = new Separator();
			this.toolTrip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.BackColor = System.Drawing.Color.Transparent;
			this.labelName.Name = "labelName";
			// 
			// textName
			// 
			resources.ApplyResources(this.textName, "textName");
			this.textName.Name = "textName";
			this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
			this.textName.Leave += new System.EventHandler(this.textName_Leave);
			this.textName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textName_KeyPress);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// comboType
			// 
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboType, "comboType");
			this.comboType.Name = "comboType";
			this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
			// 
			// comboFormat
			// 
			this.comboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboFormat, "comboFormat");
			this.comboFormat.Name = "comboFormat";
			// 
			// labelFormat
			// 
			resources.ApplyResources(this.labelFormat, "labelFormat");
			this.labelFormat.BackColor = System.Drawing.Color.Transparent;
			this.labelFormat.Name = "labelFormat";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// separator1
			// 
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			// 
			// PropertyCreateForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboFormat);
			this.Controls.Add(this.labelFormat);
			this.Controls.Add(this.comboType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelName);
			this.Name = "PropertyCreateForm";
			this.Move+=new EventHandler(PropertyCreateForm_Move);
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Initialize()
		{
			for(int i=0;i<DocumentMetadata.Types.Count;i++)
			{
				comboType.Items.Add(DocumentMetadata.Types[i]);
			}
			// Selecting index 0 fires comboType_SelectedIndexChanged, which fills comboFormat, so
			// Types must not be empty.
			comboType.SelectedIndex=0;
		}

		private string PropertyName
		{
			get { return textName.Text; }
		}
		private UserFieldType Type
		{
			get { return (UserFieldType)comboType.SelectedItem; }
		}
		private TypeFormat Format
		{
			get { return (TypeFormat)comboFormat.SelectedItem; }
		}
		internal UserField Field
		{
			get { return field; }
			set { field = value; }
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (field != null)
			{
				textName.Text = field.Name;
				// The type is set first because that repopulates comboFormat, and only then can
				// the field's format be selected from the list.
				comboType.SelectedItem = field.Type;
				textName.Enabled = false;
				comboType.Enabled = false;
				comboFormat.SelectedItem = field.Format;
				// Built-in fields are shown read-only, because both the format list and OK are
				// disabled.
				comboFormat.Enabled = !field.BuiltIn;
				buttonOK.Enabled = !field.BuiltIn;
				this.Text = Adf.Properties.Resources.FieldProperties;
				if (comboFormat.Enabled)
				{
					this.ActiveControl = comboFormat;
				}
			}
		}

		private void comboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboFormat.Items.Clear();
			UserFieldType type= (UserFieldType)comboType.SelectedItem;
			for(int i=0;i<type.Formats.Count;i++)
			{
				comboFormat.Items.Add(type.Formats[i]);
			}
			// The first format becomes the default, so each type needs at least one format.
			comboFormat.SelectedIndex=0;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(textName.Text))
				{
					// Resetting DialogResult cancels the close that buttonOK's OK result would
					// otherwise cause.
					this.DialogResult = DialogResult.None;
					Adf.App.ShowError(Adf.Properties.Resources.PropertyNameRequired);
					return;
				}
				if (field == null)
				{
					UserField t = new UserField();
					t.Name = textName.Text;
					t.Type = (UserFieldType)comboType.SelectedItem;
					t.Format = (TypeFormat)comboFormat.SelectedItem;
					// Validate runs before the field is assigned, so a failure leaves field null
					// and the catch keeps the dialog open.
					t.Validate();
					field = t;
				}
				else
				{
					// Edit mode changes only the format, since the name and type were locked in
					// OnLoad.
					field.Format = (TypeFormat)comboFormat.SelectedItem;
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.ToString());
				this.DialogResult = DialogResult.None;
			}
		}

		private void textName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==',')
			{
				// Marking the key handled drops the comma before it reaches the box, and the
				// tooltip is placed 10 pixels right of the character before the caret.
				e.Handled=true;
				toolTrip.Show(Adf.Properties.Resources.ErrorToolTrip,textName,textName.GetPositionFromCharIndex(textName.SelectionStart-1).X+10,20);
				return;
			}
			e.Handled=false;
			toolTrip.Hide(textName);
		}

		private void textName_TextChanged(object sender, System.EventArgs e)
		{
			StringBuilder b=new StringBuilder();
			int index=0;
			// The caret is saved before Text is rewritten; for example, with "a,b" and the caret
			// at 3, the text becomes "ab" and the caret is set back to 3.
			index=textName.SelectionStart;
			foreach(char c in textName.Text)
			{
				if(c!=',')
					b.Append(c);
				else
				{
					toolTrip.Show(Adf.Properties.Resources.ErrorToolTrip,textName,textName.GetPositionFromCharIndex(textName.SelectionStart-1).X+10,20);
				}
			}
			textName.Text=b.ToString();
			textName.SelectionStart=index;
			textName.SelectionLength=0;
		}

		private void textName_Leave(object sender, System.EventArgs e)
		{
			// Hiding on leave and on form move keeps the tooltip from lingering at a position that
			// no longer matches the box.
			toolTrip.Hide(textName);
		}

		private void PropertyCreateForm_Move(object sender, System.EventArgs e)
		{
			toolTrip.Hide(textName);
		}
	}
}
