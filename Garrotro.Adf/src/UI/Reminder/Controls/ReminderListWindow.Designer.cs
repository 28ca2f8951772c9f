using System;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI;

namespace Garrotro.Adf.UI.Reminder.Controls
{
    partial class ReminderListWindow
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Oczyszczanie wszelkich używanych zasobów.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana dla obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderListWindow));
            Janus.Windows.GridEX.GridEXLayout gridReminders_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonEdit = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.tableLayoutPanelReminderList = new System.Windows.Forms.TableLayoutPanel();
            this.gridReminders = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.tableLayoutPanelReminderList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridReminders)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.TabStop = false;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAddClick);
            // 
            // tableLayoutPanelReminderList
            // 
            resources.ApplyResources(this.tableLayoutPanelReminderList, "tableLayoutPanelReminderList");
            // Row 0 (the grid) and column 0 take the free space; the buttons keep their own size.
            this.tableLayoutPanelReminderList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelReminderList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelReminderList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelReminderList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelReminderList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelReminderList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelReminderList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelReminderList.Controls.Add(this.buttonAdd, 1, 1);
            this.tableLayoutPanelReminderList.Controls.Add(this.buttonEdit, 2, 1);
            this.tableLayoutPanelReminderList.Controls.Add(this.buttonOK, 0, 1);
            this.tableLayoutPanelReminderList.Controls.Add(this.buttonDelete, 3, 1);
            this.tableLayoutPanelReminderList.Controls.Add(this.gridReminders, 0, 0);
            this.tableLayoutPanelReminderList.Controls.Add(this.buttonCancel, 4, 1);
            this.tableLayoutPanelReminderList.Name = "tableLayoutPanelReminderList";
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.buttonCancel, 0);
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.gridReminders, 0);
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.buttonDelete, 0);
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.buttonOK, 0);
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.buttonEdit, 0);
            this.tableLayoutPanelReminderList.Controls.SetChildIndex(this.buttonAdd, 0);
            // 
            // gridReminders
            // 
            this.gridReminders.AcceptsEscape = false;
            this.gridReminders.ColumnAutoResize = true;
            this.tableLayoutPanelReminderList.SetColumnSpan(this.gridReminders, 5);
            resources.ApplyResources(gridReminders_DesignTimeLayout, "gridReminders_DesignTimeLayout");
            this.gridReminders.DesignTimeLayout = gridReminders_DesignTimeLayout;
            resources.ApplyResources(this.gridReminders, "gridReminders");
            this.gridReminders.GroupByBoxVisible = false;
            this.gridReminders.Name = "gridReminders";
            this.gridReminders.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Blue;
            this.gridReminders.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridReminders.DoubleClick += new System.EventHandler(this.GridRemindersDoubleClick);
            this.gridReminders.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridReminders_MouseDown);
            // 
            // ReminderListWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanelReminderList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ReminderListWindow";
            this.Load += new System.EventHandler(this.ReminderListLoad);
            this.tableLayoutPanelReminderList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridReminders)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BasicControl.ButtonEx buttonAdd;
        private BasicControl.ButtonEx buttonEdit;
        private BasicControl.ButtonEx buttonDelete;

        private TableLayoutPanel tableLayoutPanelReminderList;
        private BasicControl.GridEx gridReminders;
    }
}
