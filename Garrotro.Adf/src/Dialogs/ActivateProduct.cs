/*
 * Shows a modal dialog that either sends the user's contact details, with operating-system data
 * read through WMI, to a remote key-request service, or checks a typed product key and registers
 * it for the current user. OnLoad hooks Application_Idle and Dispose unhooks it. On each idle pass
 * it re-evaluates which buttons are enabled, so they follow the text boxes without per-field
 * change handlers. AdministrativeMode and DisableTrial must be set before the dialog is shown or
 * used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;

using Garrotro.Adf.UI;
using Garrotro.Adf.ProductKeyGenerator;
using Garrotro.Adf.Properties;
using Garrotro.Adf.ru.seltatia.www;

namespace Garrotro.Adf.Dialogs
{
  public class ActivateProduct : ModalDialog
  {
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
    private SystemIcon systemIcon1;
    private Label label7;
    private Label label8;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textOrganization;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textFirstName;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textLastName;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textAddress;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textPhone;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textEmail;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonQueryKey;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonActivate;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
    private Garrotro.Adf.UI.BasicControl.TextBoxEx textProductKey;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Read only by SetModeLayout during OnLoad, so a change after the dialog has loaded does not
    /// alter the layout.
    /// </summary>
    public bool AdministrativeMode;
    private bool disableTrial = false;
    
    protected string _productName = "ProjectMate 7";
    
    public ActivateProduct()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Application.Idle is a static event, so without this the application would keep
        // referencing the disposed dialog and keep calling Application_Idle against its disposed
        // controls.
        Application.Idle -= new EventHandler(Application_Idle);
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateProduct));
      this.label1 = new System.Windows.Forms.Label();
      this.textOrganization = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.textFirstName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.label2 = new System.Windows.Forms.Label();
      this.textLastName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.label3 = new System.Windows.Forms.Label();
      this.textAddress = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.label4 = new System.Windows.Forms.Label();
      this.textPhone = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.label5 = new System.Windows.Forms.Label();
      this.textEmail = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.label6 = new System.Windows.Forms.Label();
      this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
      this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
      this.label7 = new System.Windows.Forms.Label();
      this.buttonQueryKey = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.label8 = new System.Windows.Forms.Label();
      this.textProductKey = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
      this.buttonActivate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // textOrganization
      // 
      resources.ApplyResources(this.textOrganization, "textOrganization");
      this.textOrganization.Name = "textOrganization";
      // 
      // textFirstName
      // 
      resources.ApplyResources(this.textFirstName, "textFirstName");
      this.textFirstName.Name = "textFirstName";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // textLastName
      // 
      resources.ApplyResources(this.textLastName, "textLastName");
      this.textLastName.Name = "textLastName";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // textAddress
      // 
      resources.ApplyResources(this.textAddress, "textAddress");
      this.textAddress.Name = "textAddress";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // textPhone
      // 
      resources.ApplyResources(this.textPhone, "textPhone");
      this.textPhone.Name = "textPhone";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // textEmail
      // 
      resources.ApplyResources(this.textEmail, "textEmail");
      this.textEmail.Name = "textEmail";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // groupBox1
      // 
      this.groupBox1.BackColor = System.Drawing.Color.Transparent;
      this.groupBox1.Controls.Add(this.textAddress);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.textPhone);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.textLastName);
      this.groupBox1.Controls.Add(this.textFirstName);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.textOrganization);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.textEmail);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.systemIcon1);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.buttonQueryKey);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // systemIcon1
      // 
      resources.ApplyResources(this.systemIcon1, "systemIcon1");
      this.systemIcon1.Name = "systemIcon1";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // buttonQueryKey
      // 
      resources.ApplyResources(this.buttonQueryKey, "buttonQueryKey");
      this.buttonQueryKey.Name = "buttonQueryKey";
      this.buttonQueryKey.Click += new System.EventHandler(this.buttonQueryKey_Click);
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.BackColor = System.Drawing.Color.Transparent;
      this.label8.Name = "label8";
      // 
      // textProductKey
      // 
      resources.ApplyResources(this.textProductKey, "textProductKey");
      this.textProductKey.Name = "textProductKey";
      // 
      // buttonActivate
      // 
      this.buttonActivate.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonActivate, "buttonActivate");
      this.buttonActivate.Name = "buttonActivate";
      this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      // 
      // ActivateProduct
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonActivate);
      this.Controls.Add(this.textProductKey);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.groupBox1);
      this.Name = "ActivateProduct";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// In administrative mode only the key-request path remains: the key box is disabled and the
    /// activate button is hidden.
    /// </summary>
    private void SetModeLayout()
    {
      textProductKey.Enabled = !AdministrativeMode;
      buttonActivate.Visible = !AdministrativeMode;
    }

    protected override void OnLoad(EventArgs e)
    {
      Application.Idle += new EventHandler(Application_Idle);
      base.OnLoad(e);

      SetModeLayout();
    }

    /// <summary>
    /// Overridable. The base version sends the form fields, with first and last name joined by one
    /// space, plus the session Guid and machineData to the service at
    /// App.Context.RegistratorServiceUrl.
    /// </summary>
    protected virtual void QueryProductKeyInternal(
      string productName,
      string productVersion,
      string machineData)
    {
      Registrator r = new Registrator();
      r.Url = App.Context.RegistratorServiceUrl;

      r.QueryProductKey(
        productName,
        productVersion,
        textOrganization.Text,
        textFirstName.Text + " " + textLastName.Text,
        textAddress.Text,
        textPhone.Text,
        textEmail.Text,
        App.Session.Guid.ToString(),
        machineData); 
    }

    private void buttonQueryKey_Click(object sender, EventArgs e)
    {
      try
      {
        SelectQuery query = new SelectQuery("Win32_OperatingSystem");
        ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
        System.Collections.IEnumerator en = searcher.Get().GetEnumerator();
        StringBuilder macInfo = new StringBuilder();
        // Only the first operating-system instance is used. If the query returns none, machineData
        // is empty and the request is still sent. A null property appends nothing, giving for
        // example "x||z".
        if (en.MoveNext())
        {
          ManagementBaseObject mObject = (ManagementBaseObject)en.Current;
          macInfo.Append(mObject.Properties["InstallDate"].Value);
          macInfo.Append('|');
          macInfo.Append(mObject.Properties["Organization"].Value);
          macInfo.Append('|');
          macInfo.Append(mObject.Properties["SerialNumber"].Value);
        }

        QueryProductKeyInternal(
          _productName,
          Application.ProductVersion,
          macInfo.ToString());

        // Reached only if the request did not throw. Any failure, including WMI errors, shows the
        // error instead.
        App.ShowMessage(Resources.AP_RegInfoSent);
      }
      catch (Exception ex)
      {
        App.ShowError(ex);
      }
    }

    private void buttonActivate_Click(object sender, EventArgs e)
    {
      try
      {
        // buttonActivate carries DialogResult.OK, so the dialog closes after this handler unless a
        // branch resets DialogResult to None. Each rejection does this so the user can correct the
        // key.
        SerialNumber serial = SerialNumberGenerator.Generate(textProductKey.Text);
        if (serial.SerialNumberType == SerialNumberType.None)
        {
          App.ShowError(Resources.AP_InvalidProductKey);
          DialogResult = DialogResult.None;
          return;
        }
        if (disableTrial && serial.SerialNumberType == SerialNumberType.Trial)
        {
          App.ShowError("Вы не можете использовать пробную лицензию. Ранее продукт уже был активирован с использованием пробной лицензии.");
          DialogResult = DialogResult.None;
          return;                  
        }
        if (serial.SerialNumberType == SerialNumberType.OldKey)
        {
          App.ShowError(Resources.Activation_ByOldKey);
          DialogResult = DialogResult.None;
          return;
        }

        // Only keys that are not None or OldKey, and not Trial when trials are disabled, reach
        // registration, stamped with the user's ID and local time.
        SerialNumberGenerator.RegisterProduct(App.Session.User.ID, DateTime.Now, textProductKey.Text);
      }
      catch (System.Security.SecurityException ex)
      {
        this.DialogResult = DialogResult.None;
        App.ShowError("{0}\r\n\r\n{1}", Resources.accessdenied, ex);
      }
      catch (Exception ex)
      {
        this.DialogResult = DialogResult.None;
        // A duplicate registration is recognised only by this exact exception message.
        if (ex.Message == "#DublicatedLicenseData")
          App.ShowError(Resources.DublicatedLicenseData);
        else
          App.ShowError(ex);
      }
    }

    private void Application_Idle(object sender, EventArgs e)
    {
      string key = textProductKey.Text.Trim();
      // Only the trimmed length is checked here; the key's content is validated on click.
      buttonActivate.Enabled =  key.Length == 29; 
      // Organization, address and phone are optional for requesting a key.
      buttonQueryKey.Enabled = 
        !IsEmpty(textFirstName) && 
        !IsEmpty(textLastName) &&
        !IsEmpty(textEmail);
    }

    private bool IsEmpty(Garrotro.Adf.UI.BasicControl.TextBoxEx textBox)
    {
      return textBox.Text.Trim().Length == 0;
    }

    /// <summary>
    /// Write-only; when true, activation rejects trial keys.
    /// </summary>
    internal bool DisableTrial
    {
        set { disableTrial = value; }
    }
  }
}
