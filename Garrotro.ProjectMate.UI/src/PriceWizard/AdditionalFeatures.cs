/*
 * Three check boxes set flags on the wizard's shared Data object, and the page will not advance
 * unless at least one is ticked. The third box drives both ShowChangePricePage and ChangePrice.
 * ValidatePage writes the same flags that Apply writes, so Data is already up to date when the
 * message check runs.
 */
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public partial class AdditionalFeatures : InteriorWizardPage
    {
        #region Constructor

        public AdditionalFeatures()
        {
            InitializeComponent();
            // Starts ticked, so unless the user clears it both price flags end up true and
            // validation passes.
            checkBox3.Checked = true;
        }
        #endregion

        #region Public Properties
        public Data Data
        {
            get
            {
                return (Data)Wizard.StateData;
            }
        }
        #endregion


        protected override bool ValidatePage()
        {
            Data.ChangeName = checkBox1.Checked;
            Data.ChangeAdditionalName = checkBox2.Checked;
            Data.ShowChangePricePage = checkBox3.Checked;
            Data.ChangePrice = checkBox3.Checked;
            // ChangePrice is not tested here because it always equals ShowChangePricePage.
            if (!Data.ChangeName && !Data.ChangeAdditionalName && !Data.ShowChangePricePage)
            {
                App.ShowMessage(Resources.PriceWizardChooseItemsToContinue);
                return false;
            }
            return true;
        }

        protected override void Apply()
        {
            base.Apply();
            Data.ChangeName = checkBox1.Checked;
            Data.ChangeAdditionalName = checkBox2.Checked;
            Data.ShowChangePricePage = checkBox3.Checked;
            Data.ChangePrice = checkBox3.Checked;
        }
    }
}
