/*
 * Wizard page where the user picks where to import from: an application chosen from a list, or a
 * file path, plus a choice from a fixed flag list. Its values live in the wizard's shared state
 * object (Data). OnActivate copies that state into the controls, and OnDeactivate writes it back.
 * The radio handlers switch which inputs are enabled, and AllowedActions withholds Next while a
 * file source has no path.
 */
using System;
using System.Windows.Forms;

using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
	public class ChooseSource : WizardBase
	{
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioApp;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboApp;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioFile;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textPath;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonBrowse;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFlag;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components = null;

		public ChooseSource() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseSource));
			this.radioApp = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.comboApp = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.radioFile = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.textPath = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.buttonBrowse = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.label1 = new System.Windows.Forms.Label();
			this.comboFlag = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// radioApp
			// 
			resources.ApplyResources(this.radioApp, "radioApp");
			this.radioApp.Name = "radioApp";
			this.radioApp.CheckedChanged += new System.EventHandler(this.radioApp_CheckedChanged);
			// 
			// comboApp
			// 
			this.comboApp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboApp, "comboApp");
			this.comboApp.Name = "comboApp";
			// 
			// radioFile
			// 
			resources.ApplyResources(this.radioFile, "radioFile");
			this.radioFile.Name = "radioFile";
			this.radioFile.CheckedChanged += new System.EventHandler(this.radioFile_CheckedChanged);
			// 
			// textPath
			// 
			resources.ApplyResources(this.textPath, "textPath");
			this.textPath.Name = "textPath";
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboFlag
			// 
			this.comboFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFlag.Items.AddRange(new object[] {
															resources.GetString("comboFlag.Items"),
															resources.GetString("comboFlag.Items1"),
															resources.GetString("comboFlag.Items2"),
															resources.GetString("comboFlag.Items3"),
															resources.GetString("comboFlag.Items4"),
															resources.GetString("comboFlag.Items5"),
															resources.GetString("comboFlag.Items6")});
			resources.ApplyResources(this.comboFlag, "comboFlag");
			this.comboFlag.Name = "comboFlag";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ChooseSource
			// 
			this.Controls.Add(this.comboFlag);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textPath);
			this.Controls.Add(this.comboApp);
			this.Controls.Add(this.radioApp);
			this.Controls.Add(this.radioFile);
			resources.ApplyResources(this, "$this");
			this.Name = "ChooseSource";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected Data Data { get { return (Data) Wizard.StateData; } }

		protected override void OnActivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			// Fill the list only on the first activation, so that returning to the page does not
			// add the names again.
			if (comboApp.Items.Count == 0) 
			{
				// Initialise data
				foreach (string name in Data.AppNames) 
				{
					comboApp.Items.Add(name);				
				}
				comboApp.SelectedIndex = 0;
			}
			// Set from Data.FlagIndex on each activation, so a value chosen earlier is shown
			// again.
			comboFlag.SelectedIndex = Data.FlagIndex;
		
			// Only contacts can be imported from an application; other documents force a file
			// source before the checks below.
			if (Data.ImportType != Data.ImportDocument.Contact)
			{
				radioApp.Enabled = false;
				Data.SourceType = Data.ImportSource.File;
			} 
			else 
			{
				radioApp.Enabled = true;
			}
            // If the source type is neither Application nor File, no radio button is checked and
            // the enabled state stays as it was.
            if (Data.SourceType == Data.ImportSource.Application)
            {
                // Checking the radio raises CheckedChanged only if it was not already checked, so
                // EnableControls is also called directly below.
                radioApp.Checked = true;
                // The enum value is used as a list index, so ImportApp values must follow the
                // order of Data.AppNames; OnDeactivate casts the index back.
                comboApp.SelectedIndex = (int)Data.AppType;
                EnableControls(true);
            }
            if (Data.SourceType == Data.ImportSource.File)
            {
                radioFile.Checked = true;
                textPath.Text = Data.FilePath;
                EnableControls(false);
            }
			base.OnActivate (e);
		}

		/// <summary>
		/// True means application mode: the list is on and the path box and browse button are off.
		/// </summary>
		private void EnableControls(bool enable)
		{
			comboApp.Enabled = enable;
			textPath.Enabled = !enable;
			buttonBrowse.Enabled = !enable;						
		}

		protected override void OnDeactivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			Data.FlagIndex = comboFlag.SelectedIndex;
			if (radioApp.Checked)
			{
				Data.SourceType = Data.ImportSource.Application;
				Data.AppType = (Data.ImportApp) (comboApp.SelectedIndex);
			}
			if (radioFile.Checked)
			{
				Data.SourceType = Data.ImportSource.File;
				Data.FilePath = textPath.Text;
			}
			base.OnDeactivate (e);
		}

		private void radioApp_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls(true);
		}

		private void radioFile_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableControls(false);
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog fd = new OpenFileDialog())
			{
				fd.Filter = "Xml files (*.xml)|*.xml|All files (*.*)|*.*";
				// The current path is offered as the starting file name; if the dialog is
				// cancelled, the text stays unchanged.
				fd.FileName = textPath.Text;
				DialogResult dr = fd.ShowDialog();
				if (dr == DialogResult.OK)
				{
					textPath.Text = fd.FileName;
				}
			}
		}

		public override WizardAction AllowedActions
		{
			get
			{
				// Filename has not been specified
				if (radioFile.Checked && textPath.Text.Length == 0)
				{
					// Clears only the Next flag. For example, Back|Next|Cancel becomes
					// Back|Cancel.
					return base.AllowedActions & ~WizardAction.Next;
				} 
				else 
				{
					return base.AllowedActions;
				}
			}
		}
    
	}
}
