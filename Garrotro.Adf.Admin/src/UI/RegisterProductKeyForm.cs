using System;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf.Data;
using Garrotro.Adf.ProductKeyGenerator;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.Admin.UI
{
    /// <summary>
    /// Takes a product key for a user and registers it; newkey tells a key of this version from a
    /// key of an earlier one. A key the product key generator does not accept keeps the dialog open.
    /// </summary>
    public class RegisterProductKeyForm : DialogBase
    {
        private Label labelKey;
        private TextBoxEx textProductKey;
        private IDataItem user;
        public bool newkey;

        public RegisterProductKeyForm(IDataItem user)
        {
            this.user = user;
            labelKey = new Label();
            textProductKey = new TextBoxEx();
            SuspendLayout();
            labelKey.AutoSize = true;
            labelKey.Location = new Point(12, 15);
            labelKey.Text = "Product key:";
            textProductKey.Name = "textProductKey";
            textProductKey.Location = new Point(12, 35);
            textProductKey.Size = new Size(276, 20);
            textProductKey.TabIndex = 0;
            ClientSize = new Size(300, 100);
            Controls.Add(labelKey);
            Controls.Add(textProductKey);
            Text = "Register product key";
            ResumeLayout(false);
        }

        protected override void OnOK()
        {
            string key = textProductKey.Text.Trim();
            SerialNumber serial = SerialNumberGenerator.Generate(key);
            if (serial.SerialNumberType == SerialNumberType.None)
            {
                App.ShowError(Properties.Resources.InvalidProductKey);
                DialogResult = DialogResult.None;
                return;
            }
            newkey = serial.SerialNumberType != SerialNumberType.OldKey;
            SerialNumberGenerator.RegisterProduct((int)user["ID"], DateTime.Now, key);
        }
    }
}
