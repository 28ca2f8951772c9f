/*
 * Lets the user pick one currency code from a drop-down on a wizard page. OnLoad fills the combo
 * with the Code column returned by "adfCurrencyBrowse". It preselects Data.BaseCurrency when that
 * code is in the list, and otherwise the first code. ValidatePage rejects the page when nothing is
 * selected, and Apply writes the chosen code to Data.CurrencyCode in the wizard's shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    public class Currencies : InteriorWizardPage
    {
        /// <summary>
        /// Only Apply sets this. It keeps the last applied code.
        /// </summary>
        private string selectedCurrencyCode;
        /// <summary>
        /// Filled once in OnLoad. The combo box gets the same codes as strings.
        /// </summary>
        private List<string> currencyCodes = new List<string>();

        #region Component Designer generated code

        protected System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support, do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Currencies));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownWidth = 121;
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.MaxLength = 32767;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // Currencies
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "Currencies";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

        public Currencies()
            : base()
        {
            InitializeComponent();
        }

        public Data Data
        {
            get { return (Data)(Wizard.StateData); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Выбрать список валют из справочника
            DataView dv = App.DataManager.ExecuteDataTable("adfCurrencyBrowse", 1).DefaultView;
            for (int i = 0; i < dv.Count; i++)
            {
                // Each Code value must be a non-null string for this cast to work.
                currencyCodes.Add((string)dv[i]["Code"]);
            }
            comboBox1.Items.AddRange(currencyCodes.ToArray());
            // If the browse returns no rows, nothing is preselected, and ValidatePage will refuse
            // the page.
            if (comboBox1.Items.Count > 0)
            {
                // Contains compares items with Equals, so the base currency must match a code
                // exactly, including case.
                if (comboBox1.Items.Contains(Data.BaseCurrency))
                {
                    comboBox1.SelectedItem = Data.BaseCurrency;
                }
                else
                {
                    comboBox1.SelectedIndex = 0;
                } // if
            } // if
        }

        protected override void Apply()
        {
            base.Apply();
            // SelectedItem is one of the code strings added in OnLoad.
            selectedCurrencyCode = (string)comboBox1.SelectedItem;
            this.Data.CurrencyCode = selectedCurrencyCode;
        }

        protected override bool ValidatePage()
        {
            if (comboBox1.SelectedItem != null)
            {
                return true;
            }
            else
            {
                App.ShowMessage(Resources.WizardSelectItem);
                return false;
            }
        }

        /// <summary>
        /// Every KeyDown on the combo is marked handled, whatever the key.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
    }

}
