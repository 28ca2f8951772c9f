/*
 * Lists, in a read-only monospaced box, each module of the current process whose name begins with
 * the product prefix, with its file version and its load address and memory size in hexadecimal.
 * The text is built in OnLoad. The inherited Cancel button is hidden, leaving OK as the only
 * visible button.
 */
using System;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using Garrotro.Adf.UI;

namespace Garrotro.Adf.Dialogs {
    public class SystemInfoDialog : DialogBase {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textBox1;

        public SystemInfoDialog() {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            StringBuilder sb = new StringBuilder();
            Process process = System.Diagnostics.Process.GetCurrentProcess();
            foreach (ProcessModule module in process.Modules) {
                // Only modules named "Garrotro." are listed. Unnamed modules are skipped.
                if (!String.IsNullOrEmpty(module.ModuleName) && module.ModuleName.StartsWith("Garrotro.")) {
                    // Names are padded toward column 54 before the tab: a 20-character name gets
                    // 34 spaces, while a name of 54 or more characters still gets one.
                    sb.AppendFormat("{0}\tVersion:{1}\tBase:{2:X}\tSize:{3:X}\r\n", 
                        module.ModuleName + new String(' ', Math.Max(1, 54 - module.ModuleName.Length)),
                        module.FileVersionInfo.FileVersion, module.BaseAddress.ToInt64(), module.ModuleMemorySize);
                }
            }
            textBox1.Text = sb.ToString();
            // Read-only is set after the text is filled, so the user can select and copy the list
            // but not edit it.
            textBox1.ReadOnly = true;
            base.OnLoad(e);
        }

        /// <summary>
        /// Освобождает неуправляемые и управляемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Восстанавливает состояние компонента.
        /// </summary>
        private void InitializeComponent() {
            this.textBox1 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(425, 288);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(425, 288);
            this.buttonCancel.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles) System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.textBox1.Font = new Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(488, 270);
            this.textBox1.TabIndex = 2;
            this.textBox1.WordWrap = false;
            // 
            // SystemInfoDialog
            // 
            this.ClientSize = new Size(512, 316);
            this.Controls.Add(textBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "SystemInfoDialog";
            this.Text = "Системная информация";
            this.Controls.SetChildIndex(buttonCancel, 0);
            this.Controls.SetChildIndex(buttonOK, 0);
            this.Controls.SetChildIndex(textBox1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
