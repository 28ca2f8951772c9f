/*
 * Builds the last page of the change-prices wizard and saves its result. When the page is
 * activated, it lists each selected service assignment with its project code, service code,
 * current price and new price, sorted by project code. Apply writes each new price back to the
 * database. Both steps read the Data object that the wizard keeps as shared state, so earlier
 * pages must fill SelectedServiceAssignments, SelectedProjects and CurrencyCode first. The nested
 * Entry struct preformats one text block per assignment, and EntryComparer sets their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    public class StatusPage : StatusWizardPage
    {
        /// <summary>
        /// These are set again on each pass of Apply's loop, so they hold the last assignment
        /// handled.
        /// </summary>
        string       xmldoc;
        IDataItem    serviceAssignment;

//                                                             Instantiate()
//  ********************************************************************
        public StatusPage()
        {
            InitializeComponent();
        }

//                                                       Data - Function(get)
//  ********************************************************************
        public Data Data
        {
            // Casts the wizard's shared state, so every page sees the same selections; if
            // StateData is not a Data, the cast throws.
            get { return (Data)Wizard.StateData; }
        }
//                                                       OnLoad() - Function
//  ********************************************************************
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
//                                                   OnActivate() - Function
//  ********************************************************************
        protected override void OnActivate(ActionEventArgs e)
        {
            base.OnActivate(e);

            // Clear the display
            textStatus.Text = String.Empty;

            // build the display from the saved data
            List<Entry> entries = new List<Entry>();
            foreach (ServiceAssignment sa in Data.SelectedServiceAssignments)
            {
                // Finds the selected project whose ID matches the assignment's ProjectID; if none
                // matches, project is null.
                var project = Data.SelectedProjects
                    .Where(selectedProject => selectedProject.ID == sa.ProjectID)
                    .Select(selectedProject => new { selectedProject.Name, selectedProject.Code })
                    .FirstOrDefault();

                // A missing project gives an empty code, so that entry's project line holds only
                // its label.
                entries.Add(new Entry(project == null ? "" : project.Code,
                    sa.ServiceCode, sa.CurrentPrice, sa.NewPrice, Data.CurrencyCode));
            }

            // List.Sort is not stable, so entries with the same project code can come out in any
            // order among themselves.
            entries.Sort(new EntryComparer());
            // Each Entry already ends in line breaks, so joining them needs no separator.
            foreach (Entry e1 in entries)
                textStatus.Text += e1.ToString();
        }

//                                                          Apply() - Function
//  ********************************************************************
        protected override void Apply()
        {
            base.Apply();

            // The document class is looked up once, before the loop, and reused for every
            // assignment.
            Guid  guid = Adf.App.DocumentManager.GetClassGuid("Pjm5.ServiceAssignment");
            try
            {
                using (var c = Adf.App.Session.CreateConnection())
                {
                    c.Open();
                    // One command and one open connection serve every update; the command must
                    // already define an @Xml parameter, whose value is replaced on each pass.
                    using (var cmd = Adf.App.DataManager.GetCommand("pjm5ServiceAssignmentUpdate"))
                    {
                        cmd.Connection = c;

                        foreach (ServiceAssignment sa in Data.SelectedServiceAssignments)
                        {
                            serviceAssignment = Adf.App.DocumentManager.Documents[guid].GetByID(sa.ID);
                            // Only the Price column of the first row of the first table is
                            // changed; the rest of the loaded dataset is sent back as it was.
                            serviceAssignment.DataSet.Tables[0].Rows[0]["Price"] = sa.NewPrice;
                            // The whole dataset is serialized to XML and passed to the update
                            // command as one parameter.
                            xmldoc = serviceAssignment.DataSet.GetXml();
                            cmd.Parameters["@Xml"].Value = xmldoc;
                            // No transaction is opened here, so each ExecuteNonQuery stands on its
                            // own.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so the caller of Apply gets the original exception and stack
                // trace.
                throw;
            }
        }
        //***************************************************************

        #region Nested type: Entry

        struct Entry
        {
            string project;
            string service;
            string currentPrice;
            string newPrice;

//                                          Entry(project, service, currentPrice, newPrice) - Instantiate
//  ********************************************************************
            public Entry(string project, string service, double currentPrice, double newPrice, string currencyCode)
            {
                // Each field stores its resource label, its value and a line break, so ToString
                // only has to join them.
                this.project = String.Format("{0} {1}\r\n", Resources.ChangePricesWizardProject, project);
                this.service = String.Format("{0} {1}\r\n", Resources.ChangePricesWizardService, service);
                // F2 gives two decimals in the current culture, e.g. 12.5 with "EUR" becomes the
                // label followed by "12.50 EUR".
                this.currentPrice = String.Format("{0} {1:F2} {2}\r\n", Resources.ChangePricesWizardCurrentPrice, currentPrice, currencyCode);
                // The extra line break leaves a blank line between entries.
                this.newPrice = String.Format("{0} {1:F2} {2}\r\n\r\n", Resources.ChangePricesWizardNewPrice, newPrice, currencyCode);
            }

//                                               ToString() - override Function
//  ********************************************************************
            public override string ToString()
            {
                return project + service + currentPrice + newPrice;
            }

//                                                        Project - Property(sget)
//  ********************************************************************
            public string Project { get { return project; } }

//                                                        Service - Property(sget)
//  ********************************************************************
            public string Service { get { return service; } }

//                                                    CurrentPrice - Property(sget)
//  ********************************************************************
            public string CurrentPrice { get { return currentPrice; } }

//                                                         NewPrice - Property(sget)
//  ********************************************************************
            public string NewPrice { get { return newPrice; } }
        }

        #endregion
        //***************************************************************

        #region Nested type: EntryComparer

        class EntryComparer : IComparer<Entry>
        {
//                                                             Compare() - Function
//  ********************************************************************
            public int Compare(Entry x, Entry y)
            {
                // Both Project strings start with the same label, so the order rests on the
                // project code, ignoring case.
                return String.Compare(x.Project, y.Project, true);
            }
        }

        #endregion
        //***************************************************************

        #region Dispose stuff

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the resource layout to label1, textStatus and the page itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPage));
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // textStatus
            // 
            resources.ApplyResources(this.textStatus, "textStatus");
            // 
            // StatusPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "StatusPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
