/*
 * Extends the framework grid with commands that read the primary selection as an IValueMap by
 * field name. On UI update it enables the payment-period commands and enables the three
 * open-document commands only when the selection has a DocumentID. Running one of those commands
 * looks the document up by DocumentClass and DocumentID, opens it in a window, and marks the
 * command handled before the base class sees it.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using System.ComponentModel;

namespace Garrotro.ProjectMate.UI
{
	public class AssistantGrid : Grid
	{
		private System.ComponentModel.IContainer components = null;

		public AssistantGrid()
		{
			InitializeComponent();		
		}
        
        protected override void OnUpdateUI(CommandManager cm)
        {
 	        base.OnUpdateUI (cm);
            
            bool isDocumentID = false;
            bool isSelection = (this.PrimarySelection != null);
            if (isSelection)
                isDocumentID = !(((IValueMap)PrimarySelection)["DocumentID"] == DBNull.Value);

            cm.EnableCommand("Pjm6.NextPaymentPeriod", isSelection);
            // The all-projects variant needs no selection, so it stays enabled.
            cm.EnableCommand("Pjm6.NextPaymentPeriodAllProjects", true);
            
            cm.EnableCommand("Pjm5.OpenCalculation", isDocumentID);
            cm.EnableCommand("Pjm5.OpenInvoice", isDocumentID);
            cm.EnableCommand("Pjm5.OpenStatement", isDocumentID);
                        
        }

        public override void OnCommandExecuted(CommandEventArgs e)
        {            
            if (e.Command.Name == "Pjm5.OpenCalculation" ||
                e.Command.Name == "Pjm5.OpenInvoice" ||
                e.Command.Name == "Pjm5.OpenStatement" )
            {
                if (PrimarySelection != null && ((IValueMap)PrimarySelection)["DocumentClass"]!= DBNull.Value 
                                && ((IValueMap)PrimarySelection)["DocumentID"]!= DBNull.Value)
                {
                    try
                    {
                        // DocumentClass is unboxed as short to index the document collection, so a
                        // stored value of another type throws and is shown as an error.
                        IDataItem d=Adf.App.DocumentManager.Documents[(short)((IValueMap)PrimarySelection)["DocumentClass"]].GetByID(((IValueMap)PrimarySelection)["DocumentID"]);
                        Adf.App.WindowManager.Open(d, null);
                    }
                    catch (Exception error)
                    {
                        Adf.App.ShowError(error);
                    }
                }
                
                // Handled is set for all three open commands even when the class or ID is missing.
                e.Handled = true;
            }
            base.OnCommandExecuted (e);
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion	
	}
}
