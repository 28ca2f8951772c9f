/*
 * Wizard page with three check boxes. Each box's CheckedChanged handler copies its state into one
 * flag on the shared Data object: ShowCostCenterPage, ShowProjectManagerPage or ShowCustomerPage.
 * A flag changes only when its box changes, so a box the user never touches leaves its flag at
 * whatever Data already held.
 */
using System;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public partial class Filters : InteriorWizardPage
    {
//                                                        Instantiate()
//  ********************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="Filters"/> class.
        /// </summary>
        public Filters()
        {
            InitializeComponent();
        }

//                                                           Data - Function(get)
//  ********************************************************************
        public Data Data
        {
            // Casts the wizard's shared state, so the flags set here are seen through the same
            // object by other pages.
            get { return (Data)Wizard.StateData; }
        }

//                                                    checkBox1_CheckedChanged()
//  ********************************************************************
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the box's current state, so unchecking it clears the flag again.
            Data.ShowCostCenterPage = checkBox1.Checked;
        }

//                                                    checkBox3_CheckedChanged()
//  ********************************************************************
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            Data.ShowProjectManagerPage = checkBox3.Checked;
        }

//                                                    checkBox4_CheckedChanged()
//  ********************************************************************
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            // The handlers are attached in InitializeComponent, so they fire only after the page
            // is built.
            Data.ShowCustomerPage = checkBox4.Checked;
        }
    }
}
