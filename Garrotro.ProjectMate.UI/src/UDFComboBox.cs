/*
 * Fills a combo box with one named list's Code values from a given table, sorted by code, behind a
 * blank first entry.
 */
using System.Data;

namespace Garrotro.ProjectMate.UI
{
    public class UDFComboBox : Garrotro.Adf.UI.BasicControl.ComboBoxEx
    {
        public void Initialize(int listId, bool sortAsc, DataTable table)
        {      

            string sortColumn = sortAsc ? "Code ASC" : "Code DESC";
             
            // The filter keeps only current rows of list listId, e.g. NamedListID=7.
            DataView dv = new DataView(table,
                string.Format("NamedListID={0}", listId), 
                sortColumn, DataViewRowState.CurrentRows);

            this.Items.Clear();
            // The blank entry sits at index 0, so each code lands one index later.
            this.Items.Add(string.Empty);
            for (int i = 0; i < dv.Count; i++)
                this.Items.Add(dv[i]["Code"]);

        }
    }
}
