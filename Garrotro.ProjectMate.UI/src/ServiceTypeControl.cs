/*
 * Keeps the code field tied to the file-as field: while the check box is set, file-as text is
 * copied into the code, cut to 32 characters, and each text change or load sets the box by whether
 * both texts match exactly.
 */
using System;

namespace Garrotro.ProjectMate.UI
{
   public sealed partial class ServiceTypeControl : Garrotro.Adf.UI.DictionaryItemControlBase
   {
      public ServiceTypeControl()
      {
         InitializeComponent();
      }

      private void SetCode()
      {
         if (checkBoxEqualFileAs.Checked)
         {
            // A 40-character file-as gives its first 32 characters here; the texts then differ, so
            // textCode's TextChanged handler clears the box.
            textCode.Text = textFileAs.Text.Length > 32 ? textFileAs.Text.Substring(0, 32) : textFileAs.Text;
         }
      }


      private void SetCheckBoxEqualFileAsState()
      {
         if (textCode.Text == textFileAs.Text)
         {
            checkBoxEqualFileAs.Checked = true;
         }
         else
         {
            checkBoxEqualFileAs.Checked = false;
         }
      }

      #region Events

      private void checkBoxEqualFileAs_CheckedChanged(object sender, System.EventArgs e)
      {
         SetCode();
      }

      private void textFileAs_TextChanged(object sender, System.EventArgs e)
      {
         // Clearing the box first stops SetCode from overwriting the code with a truncated copy.
         if (textFileAs.Text.Length > 32)
         {
            checkBoxEqualFileAs.Checked = false;
         }
         SetCode();
         SetCheckBoxEqualFileAsState();
      }

      #endregion Events

      private void ServiceTypeControl_Load(object sender, System.EventArgs e)
      {
         SetCheckBoxEqualFileAsState();
      }

      private void textCode_TextChanged(object sender, System.EventArgs e)
      {
         SetCheckBoxEqualFileAsState();
      }



   }
}
