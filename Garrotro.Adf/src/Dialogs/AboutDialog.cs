/*
 * Fills a modal about box with the product name and version, database version, installation type
 * and licence or evaluation state, all read once in the constructor from the App session and
 * licence. The constructor runs InitializeComponent first so the designer-built controls exist,
 * then overwrites their texts. The licence type decides whether the serial-number group is shown
 * and what it says. GetInstallationType checks where the running assembly sits and, for the PDC
 * case, asks GetInstallationURL for a host taken from a file above the executable's folder.
 * ShowAbout shows and disposes the dialog, and the system info button opens a separate dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Garrotro.Adf.ProductKeyGenerator;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// This dialog shows the product, database version, installation type and licence or evaluation
	/// status.
	/// </summary>
	public class AboutDialog : Garrotro.Adf.UI.ModalDialog
	{
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		private System.Windows.Forms.Label labelNotes;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textSerialNumber;
		private System.Windows.Forms.Label labelLicense;
		private System.Windows.Forms.Label labelDatabase;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonSystemInfo;
        private Label labelInstallationType;
        private IContainer components;

        public AboutDialog()
		{
			// Must run before any text assignment below, because the label and text box fields are
			// only created here and would otherwise be null.
			InitializeComponent();

			labelDatabase.Text = string.Format(
                Properties.Resources.DbVersion, App.Session.User.DatabaseVersion);

            labelInstallationType.Text = string.Format(
                Properties.Resources.InstallationType, this.GetInstallationType());

			// For example, a product name "Name" at version 2.1 is shown as "Name (2.1)".
			labelProductName.Text = App.ProductName + " (" + App.Version.ToString() + ")";
			labelNotes.Text = SR.GetString("CopyrightInfo");

			Image aboutImage = App.Context.AboutImage;
			// With no about image the picture box keeps whatever the designer resources gave it.
			if (aboutImage != null)
			{
				pictureBox1.Image = aboutImage;
			}

			label2.Text = SR.GetString("Copyright");

			// With an AdfRuntimeLicense, the serial number and licence group is hidden completely.
			if (App.License is AdfRuntimeLicense)
			{
				// Hide the license graphics.
				groupBox1.Visible = false;
			}
			else if (App.License is RuntimeLicense)
			{
				RuntimeLicense license = (RuntimeLicense)App.License;
				// Set explicitly in each licence branch, so the visible state does not depend on
				// the designer default.
				groupBox1.Visible = true;
				textSerialNumber.Text = license.SerialNumber.ToString();

				if (license.SerialNumber.SerialNumberType == SerialNumberType.Trial)
				{
					// The trial runs 30 days from the install date. For example, an install 10
					// days ago leaves 20 days; the cast to int drops any fraction. Zero or fewer
					// days shows the completed message.
					TimeSpan timeSpan =
						license.InstallDate.AddDays(30) - DateTime.Today;
					// DateTime.Today has no time of day, so if InstallDate carries one the span
					// has a fraction; 0.5 days left truncates to 0 and shows the completed
					// message.
					int daysInUse = (int)timeSpan.TotalDays;

					if (daysInUse <= 0)
					{
						labelLicense.Text =
							string.Format(Properties.Resources.EvaluationCompleted, App.ProductName);
					}
					else
					{
						labelLicense.Text =
							string.Format(Properties.Resources.EvaluationInProgress, App.ProductName, daysInUse);
					}
				}
				else if( license.SerialNumber.SerialNumberType == SerialNumberType.Permanent )
				{
					// A permanent serial clears the licence text; any other serial type keeps the
					// designer text.
					labelLicense.Text = string.Empty;
				}
			}
			else
			{
				groupBox1.Visible = true;
				// With no recognised licence, a placeholder serial is shown with the not-licensed
				// message.
				textSerialNumber.Text = "XXXXX-XXX-XXXXXXX-XXXXXXX";
				labelLicense.Text = string.Format(Properties.Resources.NotLicensed, App.ProductName);
			}
		}

        private string GetInstallationType()
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            // Holds the user profile folder path, which is what the StartsWith test compares
            // against.
            var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);


            // The path must start with the user profile folder and contain "Client" to count as
            // this install type; anything else is reported as MSI.
            if( asm.Location.StartsWith( localAppData ) && asm.Location.Contains( "Client" ) )
            {
                // installed using pdc (server);
                return "PDC" + GetInstallationURL();
            }

            return "MSI";
        }

	    string GetInstallationURL()
        {
            var url = string.Empty;
            // The file is looked for in the parent of the executable's folder, and only its first
            // line is read.
            var pdcLocation = System.IO.Path.Combine(
                System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath).Parent.FullName,
                "3209230940983290832490834209834209832");
            // Any exception from the existence check, open or read falls to the catch below.
            try
            {
                if (System.IO.File.Exists(pdcLocation))
                {
                    using (var fs = System.IO.File.OpenRead(pdcLocation))
                    {
                        using (var sr = new System.IO.StreamReader(fs))
                        {
                            url = sr.ReadLine();
                        }
                    }
                }
            }
            catch
            {
                // If reading fails, the result is empty, so no host suffix is added.
                url = "";
            }

            // A blank or whitespace-only first line leaves the result empty; otherwise only the
            // URI host is kept, so scheme, port and path are dropped and the suffix always reads
            // http.
            if (!string.IsNullOrWhiteSpace(url))
            {
                var uri = new Uri(url);
                url = string.Format(" (http://{0})", uri.Host);
            }

            return url;            
	    }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called through Dispose; the base class
			// cleanup runs in both cases.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.labelLicense = new System.Windows.Forms.Label();
            this.textSerialNumber = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNotes = new System.Windows.Forms.Label();
            this.labelProductName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.buttonSystemInfo = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.labelInstallationType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.labelLicense);
            this.groupBox1.Controls.Add(this.textSerialNumber);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            // 
            // labelLicense
            // 
            resources.ApplyResources(this.labelLicense, "labelLicense");
            this.labelLicense.Name = "labelLicense";
            // 
            // textSerialNumber
            // 
            this.textSerialNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            resources.ApplyResources(this.textSerialNumber, "textSerialNumber");
            this.textSerialNumber.MinimumSize = new System.Drawing.Size(0, 21);
            this.textSerialNumber.Name = "textSerialNumber";
            this.textSerialNumber.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelNotes
            // 
            resources.ApplyResources(this.labelNotes, "labelNotes");
            this.labelNotes.BackColor = System.Drawing.Color.Transparent;
            this.labelNotes.Name = "labelNotes";
            // 
            // labelProductName
            // 
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.BackColor = System.Drawing.Color.Transparent;
            this.labelProductName.Name = "labelProductName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // labelDatabase
            // 
            resources.ApplyResources(this.labelDatabase, "labelDatabase");
            this.labelDatabase.BackColor = System.Drawing.Color.Transparent;
            this.labelDatabase.Name = "labelDatabase";
            // 
            // buttonSystemInfo
            // 
            resources.ApplyResources(this.buttonSystemInfo, "buttonSystemInfo");
            this.buttonSystemInfo.Name = "buttonSystemInfo";
            this.buttonSystemInfo.Click += new System.EventHandler(this.buttonSystemInfo_Click);
            // 
            // labelInstallationType
            // 
            resources.ApplyResources(this.labelInstallationType, "labelInstallationType");
            this.labelInstallationType.BackColor = System.Drawing.Color.Transparent;
            this.labelInstallationType.Name = "labelInstallationType";
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonSystemInfo);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.labelInstallationType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOK);
            this.Name = "AboutDialog";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

	    /// <summary>
	    /// The owner window becomes the parent of the modal about box, and the call blocks until it
	    /// closes.
	    /// </summary>
	    public static void ShowAbout(IWin32Window owner)
		{
			// The using block disposes the dialog once the modal call returns.
			using (AboutDialog dialog = new AboutDialog())
			{
				dialog.ShowDialog(owner);
			}
		}

        private void buttonSystemInfo_Click(object sender, EventArgs e)
        {
            // Shown modally with no owner and disposed as soon as it closes.
            using (SystemInfoDialog dialog = new SystemInfoDialog())
            {
                dialog.ShowDialog();
            }
        }
    }
}
