/*
 * Modal dialog that shows one LogError: its project name, message text and full exception text in
 * read-only boxes. Layout and captions come from the form's resources; the single close button is
 * both the accept and the cancel button, so Enter and Esc each close the dialog with
 * DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  public class MsSyncErrorInfo : ModalDialog
  {
    private IContainer components;
    private TextBoxEx textDetails;
    private TextBoxEx textError;
    private System.Windows.Forms.Label label2;
    private TextBoxEx textPayment;
    private System.Windows.Forms.Label label1;
    private ButtonEx buttonClose;

    public MsSyncErrorInfo(LogError record)
    {
      InitializeComponent();
      textPayment.Text = record.ProjectName;
      textError.Text = record.Text;
      textDetails.Text = record.Exception.ToString();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(MsSyncErrorInfo));
      this.textDetails = new TextBoxEx();
      this.textError = new TextBoxEx();
      this.label2 = new System.Windows.Forms.Label();
      this.textPayment = new TextBoxEx();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonClose = new ButtonEx();
      this.SuspendLayout();
      // 
      // textDetails
      // 
      this.textDetails.AccessibleDescription = null;
      this.textDetails.AccessibleName = null;
      resources.ApplyResources(this.textDetails, "textDetails");
      this.textDetails.BackgroundImage = null;
      this.textDetails.Font = null;
      this.textDetails.Name = "textDetails";
      this.textDetails.ReadOnly = true;
      // 
      // textError
      // 
      this.textError.AccessibleDescription = null;
      this.textError.AccessibleName = null;
      resources.ApplyResources(this.textError, "textError");
      this.textError.BackgroundImage = null;
      this.textError.Font = null;
      this.textError.Name = "textError";
      this.textError.ReadOnly = true;
      // 
      // label2
      // 
      this.label2.AccessibleDescription = null;
      this.label2.AccessibleName = null;
      resources.ApplyResources(this.label2, "label2");
      this.label2.BackColor = Color.Transparent;
      this.label2.Font = null;
      this.label2.Name = "label2";
      // 
      // textPayment
      // 
      this.textPayment.AccessibleDescription = null;
      this.textPayment.AccessibleName = null;
      resources.ApplyResources(this.textPayment, "textPayment");
      this.textPayment.BackgroundImage = null;
      this.textPayment.Font = null;
      this.textPayment.Name = "textPayment";
      this.textPayment.ReadOnly = true;
      // 
      // label1
      // 
      this.label1.AccessibleDescription = null;
      this.label1.AccessibleName = null;
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = Color.Transparent;
      this.label1.Font = null;
      this.label1.Name = "label1";
      // 
      // buttonClose
      // 
      this.buttonClose.AccessibleDescription = null;
      this.buttonClose.AccessibleName = null;
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.BackgroundImage = null;
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonClose.Font = null;
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.UseVisualStyleBackColor = true;
      // 
      // MsSyncErrorInfo
      // 
      this.AcceptButton = this.buttonClose;
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.BackgroundImage = null;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.textError);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.textPayment);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textDetails);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "MsSyncErrorInfo";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
