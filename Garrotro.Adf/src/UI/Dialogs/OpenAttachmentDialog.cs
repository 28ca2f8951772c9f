/*
 * Shows which attachment is meant and lets the user save it to a file. Callers construct the
 * dialog, which loads the label template from resources, and then set Attachment. The inherited OK
 * button opens a save-file prompt that offers the attachment's name, calls Retrieve on the chosen
 * path, and maps the outcome to DialogResult. button1 instead closes the dialog with
 * DialogResult.Yes and saves nothing.
 */
namespace Garrotro.Adf.UI.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Garrotro.Adf.Data;
    using System.IO;

    public class OpenAttachmentDialog : DialogBase
    {
        #region Private Fields
        /// <summary>
        /// Starts as null. If it is still null when OK is clicked, reading Attachment.Name throws
        /// NullReferenceException, which the outer catch in buttonOK_Click shows.
        /// </summary>
        private Attachment _attachment;
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.BasicControl.ButtonEx button1;
        private SystemIcon pictureBox1;
        private Label label1;
        private Label labelAttachment;
        private Label label3;
        private SaveFileDialog saveFileDialog1;
        #endregion Private Fields

        #region Public Constructors

        public OpenAttachmentDialog()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        #region Public Properties

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        [System.ComponentModel.Browsable(false)]
        public Attachment Attachment
        {
            get { return this._attachment; }
            set
            {
                // Assigning null stores it but leaves the label text as it was.
                this._attachment = value;
                if (this._attachment != null)
                {
                    // The designer text of the label acts as the format template and is replaced
                    // by the result, so only the first non-null assignment fills in the name.
                    labelAttachment.Text = String.Format(labelAttachment.Text, this._attachment.Name);
                }
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // Initial focus goes to the inherited OK button, not to button1.
            this.ActiveControl = this.buttonOK;

            base.OnLoad(e);
        }

        #endregion Protected Methods

        #region Private Methods

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The attachment's own name is offered as the default file name.
                saveFileDialog1.FileName = Attachment.Name;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    bool retrieved = false;
                    try
                    {
                        // An IOException from Retrieve is only logged, not shown. It leaves
                        // retrieved false, so the dialog ends with Cancel.
                        retrieved = this.Attachment.Retrieve(saveFileDialog1.FileName);
                    }
                    catch (IOException ex)
                    {
                        App.LogError(ex);
                    }
                    // The dialog returns OK only when Retrieve reports true, and Cancel when it
                    // reports false.
                    this.DialogResult = retrieved ? DialogResult.OK : DialogResult.Cancel;
                }
                else
                {
                    // Dismissing the save-file dialog cancels this dialog as well.
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                // Any other failure is shown, and DialogResult is left unchanged.
                App.ShowError(ex);
            }
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting button1.DialogResult to Yes makes WinForms close the modal dialog with Yes when
        /// it is clicked, without running the save flow.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenAttachmentDialog));
            this.button1 = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.pictureBox1 = new Garrotro.Adf.UI.SystemIcon();
            this.label1 = new System.Windows.Forms.Label();
            this.labelAttachment = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.button1.Name = "button1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.IconType = Garrotro.Adf.UI.IconType.Message;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // labelAttachment
            // 
            resources.ApplyResources(this.labelAttachment, "labelAttachment");
            this.labelAttachment.BackColor = System.Drawing.Color.Transparent;
            this.labelAttachment.Name = "labelAttachment";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // OpenAttachmentDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labelAttachment);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "OpenAttachmentDialog";
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelAttachment, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
