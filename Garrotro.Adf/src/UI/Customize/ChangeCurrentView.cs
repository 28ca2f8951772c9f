/*
 * A dialog whose buttons open the field, grouping, sorting, appearance and formatting sub-dialogs
 * of the customizable object. Each button is enabled only when the object's SupportedOptions
 * includes that option. A sub-dialog is created on its first click through
 * CustomizableObject.CreateDialog and kept only if it closes with OK; later clicks reshow the kept
 * instance. Apply forwards to each kept sub-dialog in a fixed order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI.Customize
{
	internal class ChangeCurrentView : CustomizeDialog
	{
		private GroupBoxEx groupBox1;
        private ButtonEx buttonFields;
        private ButtonEx buttonGrouping;
        private ButtonEx buttonSorting;
        private ButtonEx buttonFontSettings;
        private ButtonEx buttonOK;
        private ButtonEx buttonCancel;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private System.ComponentModel.Container components = null;

        private ICustomizeDialog gridAppearanceDialog;
        private ICustomizeDialog sortByDialog;
        private ICustomizeDialog groupByDialog;
        private ICustomizeDialog showFieldsDialog;
        private ICustomizeDialog gridFormatConditions;
        private ButtonEx buttonAutoFormat;
        private Label label5;
        
        public ChangeCurrentView( ICustomizable customizable ) : base( customizable )
		{
			InitializeComponent();

            // SupportedOptions is a flag set. For example, with only Sorting and Grouping set, the
            // Fields, AutoFormat and FontSettings buttons stay disabled.
            CustomizeOption supportedOptions = CustomizableObject.SupportedOptions;
            buttonFields.Enabled = (supportedOptions & CustomizeOption.ShowFields) != 0;
            buttonGrouping.Enabled = (supportedOptions & CustomizeOption.Grouping) != 0;
            buttonSorting.Enabled = (supportedOptions & CustomizeOption.Sorting) != 0;
            buttonAutoFormat.Enabled = (supportedOptions & CustomizeOption.Formatting) != 0;
            buttonFontSettings.Enabled = (supportedOptions & CustomizeOption.Appearance) != 0;
		}

		/// <summary>
		/// Disposes the kept sorting, grouping, field and formatting sub-dialogs and clears their
		/// fields.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (sortByDialog != null)
                {
                    sortByDialog.Dispose();
                    sortByDialog = null;
                }
                if (groupByDialog != null)
                {
                    groupByDialog.Dispose();
                    groupByDialog = null;
                }
                if (showFieldsDialog != null)
                {
                    showFieldsDialog.Dispose();
                    showFieldsDialog = null;
                }
                if (gridFormatConditions != null)
                {
                    gridFormatConditions.Dispose();
                    gridFormatConditions = null;
                }
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeCurrentView));
            this.groupBox1 = new GroupBoxEx();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonAutoFormat = new ButtonEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonFontSettings = new ButtonEx();
            this.buttonSorting = new ButtonEx();
            this.buttonGrouping = new ButtonEx();
            this.buttonFields = new ButtonEx();
            this.buttonOK = new ButtonEx();
            this.buttonCancel = new ButtonEx();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.buttonAutoFormat);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.buttonFontSettings);
            this.groupBox1.Controls.Add(this.buttonSorting);
            this.groupBox1.Controls.Add(this.buttonGrouping);
            this.groupBox1.Controls.Add(this.buttonFields);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // buttonAutoFormat
            // 
            resources.ApplyResources(this.buttonAutoFormat, "buttonAutoFormat");
            this.buttonAutoFormat.Name = "buttonAutoFormat";
            this.buttonAutoFormat.Click += new System.EventHandler(this.buttonAutoFormat_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonFontSettings
            // 
            resources.ApplyResources(this.buttonFontSettings, "buttonFontSettings");
            this.buttonFontSettings.Name = "buttonFontSettings";
            this.buttonFontSettings.Click += new System.EventHandler(this.buttonFontSettings_Click);
            // 
            // buttonSorting
            // 
            resources.ApplyResources(this.buttonSorting, "buttonSorting");
            this.buttonSorting.Name = "buttonSorting";
            this.buttonSorting.Click += new System.EventHandler(this.buttonSorting_Click);
            // 
            // buttonGrouping
            // 
            resources.ApplyResources(this.buttonGrouping, "buttonGrouping");
            this.buttonGrouping.Name = "buttonGrouping";
            this.buttonGrouping.Click += new System.EventHandler(this.buttonGrouping_Click);
            // 
            // buttonFields
            // 
            resources.ApplyResources(this.buttonFields, "buttonFields");
            this.buttonFields.Name = "buttonFields";
            this.buttonFields.Click += new System.EventHandler(this.buttonFields_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // ChangeCurrentView
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Name = "ChangeCurrentView";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sub-dialogs never opened, or cancelled on their first showing, are still null and are
		/// skipped. The rest apply in field, sort, group, appearance, formatting order.
		/// </summary>
		protected override void Apply()
		{
            if( showFieldsDialog != null )
                showFieldsDialog.Apply();
            if( sortByDialog != null )
                sortByDialog.Apply();
            if( groupByDialog != null )
                groupByDialog.Apply();
            if( gridAppearanceDialog != null )
			    gridAppearanceDialog.Apply();
            if( gridFormatConditions!= null )
                gridFormatConditions.Apply();
        }

        /// <summary>
        /// Stores the new dialog in the caller's field only when it closes with OK. A cancelled
        /// dialog is disposed and the field stays null, so the next click builds a fresh dialog.
        /// </summary>
        private void CreateDialog( ref ICustomizeDialog dialog, CustomizeOption option )
        {
            ICustomizeDialog newDialog = CustomizableObject.CreateDialog( option );
            if( newDialog.ShowDialog() == DialogResult.OK )
                dialog = newDialog;
            else
                newDialog.Dispose();
        }

        private void buttonFields_Click(object sender, EventArgs e)
        {
            // Once kept, a sub-dialog is reshown and its result is ignored, so cancelling a later
            // showing still leaves it to be applied by Apply. The other four buttons follow the
            // same pattern.
            if( showFieldsDialog != null )
                showFieldsDialog.ShowDialog();
            else
                CreateDialog( ref showFieldsDialog, CustomizeOption.ShowFields );
        }

        private void buttonGrouping_Click(object sender, EventArgs e)
        {
            if( groupByDialog != null )
                groupByDialog.ShowDialog();
            else
                CreateDialog( ref groupByDialog, CustomizeOption.Grouping );
        }

        private void buttonSorting_Click(object sender, EventArgs e)
        {
            if( sortByDialog != null )
                sortByDialog.ShowDialog();
            else
                CreateDialog( ref sortByDialog, CustomizeOption.Sorting );
        }

		private void buttonFontSettings_Click(object sender, EventArgs e)
		{
            if (gridAppearanceDialog != null)
                gridAppearanceDialog.ShowDialog();
            else
                CreateDialog(ref gridAppearanceDialog, CustomizeOption.Appearance);
		}

        private void buttonAutoFormat_Click(object sender, EventArgs e)
        {
            if (gridFormatConditions != null)
                gridFormatConditions.ShowDialog();
            else
                CreateDialog(ref gridFormatConditions, CustomizeOption.Formatting);
        }
    }
}
