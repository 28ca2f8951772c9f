using System;
using System.Collections.Generic;
using System.Linq;

namespace Garrotro.ProjectMate.UI.PriceWizard {
    partial class StatusPage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public StatusPage() {
            InitializeComponent();
        }

        public Data Data {
            get {
                return (Data)Wizard.StateData;
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
        }

        protected override void OnActivate(Adf.UI.Wizard.ActionEventArgs e) {
            base.OnActivate(e);
            textStatus.Text = string.Empty;

            var items = Data.Selected.Select(
                project => new Entry(project.Code, project.ServiceCode, project.CurrentPrice, project.NewPrice, project.CurrencyCode, Data.ChangePrice)
            ).ToList();
            items.Sort(new EntryComparer());
            foreach (var item in items) {
                textStatus.Text += item.ToString();
            }
        }
        
        struct Entry {
            string project;
            string service;
            string currentPrice;
            string newPrice;

            public Entry(string projectCode, string serviceCode, double currentPrice, double newPrice, string currencyCode, bool changePrice) {
                project = string.Format("{0} {1}\r\n", Properties.Resources.Code, projectCode);
                service =
                    string.Format("{0} {1}", Properties.Resources.AssignmentName, serviceCode) + (changePrice ? "\r\n" : "");
                this.currentPrice = changePrice ?
                    string.Format("{0} {1:F2} {2}\r\n", Properties.Resources.ChangePricesWizardCurrentPrice, currentPrice, currencyCode) : "";
                this.newPrice = changePrice ?
                    string.Format("{0} {1:F2} {2}\r\n\r\n", Properties.Resources.ChangePricesWizardNewPrice, newPrice, currencyCode) : "";
            }

            public override string ToString() {
                return project + service + currentPrice + newPrice;
            }

            public string Project {
                get { return project; }
            }

            public string Service {
                get { return service; }
            }

            public string CurrentPrice {
                get { return currentPrice; }
            }

            public string NewPrice {
                get { return newPrice; }
            }
        }

        class EntryComparer : IComparer<Entry> {
            
            #region IComparer<Entry> Members

            public int Compare(Entry x, Entry y) {
                return String.Compare(x.Project, y.Project, true);
            }

            #endregion
        }

        private string xmldoc;
        private Adf.Data.IDataItem serviceAssignment;

        protected override void Apply() {
            base.Apply();

            int serviceClassID = Adf.App.DocumentManager.GetClass("Pjm5.Service");
            int serviceAssignmentClassID = Adf.App.DocumentManager.GetClass("Pjm5.ServiceAssignment");

            var serviceProp = Adf.App.DataManager.ExecuteDataTable("adfPropertyValueBrowse", serviceClassID, ((object[])Data.Service.ID)[0]).DefaultView;
            Guid serviceAssignmentClassGuid = Adf.App.DocumentManager.GetClassGuid("Pjm5.ServiceAssignment");

            try {
                using (var connection = Adf.App.Session.CreateConnection()) {
                    connection.Open();

                    using (var command = Adf.App.DataManager.GetCommand("pjm5ServiceAssignmentUpdate")) {

                        command.Connection = connection;

                        foreach (Project project in Data.Selected) {

                            serviceAssignment = Adf.App.DocumentManager.Documents[serviceAssignmentClassGuid]
                                                   .GetByID(project.AssignmentID);
                            
                            if (Data.ChangePrice) {
                                serviceAssignment.DataSet.Tables[0].Rows[0]["Price"] = project.NewPrice;
                            }
                            
                            if (Data.ChangeName) {
                                serviceAssignment.DataSet.Tables[0].Rows[0]["FileAs"] = Data.ServiceName;                            
                            }

                            xmldoc = serviceAssignment.DataSet.GetXml().ToString();
                            
                            var assignmentProp = Adf.App.DataManager.ExecuteDataTable("adfPropertyBrowse", serviceAssignmentClassID).DefaultView;

                            for (var l = 0; l < assignmentProp.Count && Data.ChangeAdditionalName; l++) {
                                var propName = assignmentProp[l][1].ToString().Trim();
                                for (var k = 0; k < serviceProp.Count; k++) {
                                    if (propName == serviceProp[k][1].ToString().Trim()) {
                                        Adf.App.DataManager.ExecuteScalar("adfPropertyValueUpdate",
                                                                          serviceAssignmentClassID,
                                                                          Convert.ToInt32(
                                                                              serviceAssignment.DataSet.Tables[0].Rows[0]["ID"]),
                                                                          assignmentProp[l][0].ToString(),
                                                                          serviceProp[k][2].ToString());
                                        break;
                                    }
                                }
                            }

                            command.Parameters["@Xml"].Value = xmldoc;                            
                            command.ExecuteNonQuery();
                        }
                    }

                    if (Data.ChangePrice) {
                        Adf.App.DataManager.ExecuteNonQuery("pjm5ServicePriceUpdate", ((object[])Data.Service.ID)[0], Data.CurrencyCode, Data.NewPrice);
                    }
                }
            }
            catch (Exception) {
                throw;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceWizard.StatusPage));
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            resources.ApplyResources(this.textStatus, "textStatus");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "StatusPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
