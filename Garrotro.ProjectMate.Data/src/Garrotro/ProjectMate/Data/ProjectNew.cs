/*
 * Creates new-project documents. When one is created from a company record, the new project's
 * customer company defaults to that company.
 */
using System;
using System.Data;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data
{
    public class ProjectNew: XmlDataDocument
    {
        public ProjectNew(IContext context, object[] id, Guid guid) : base(context, id, guid) { }
        public ProjectNew(IContext context, Guid guid) : base(context, guid) { }
        public ProjectNew(IContext context, IDataItem dataItem, Guid guid) : base(context, dataItem, guid) { }

        protected override void InitializeDefaultValues(System.Data.DataSet dataset)
        {
            base.InitializeDefaultValues (dataset);
            // The owner's item class is looked up by its Guid. Only the Adf.Company class sets the
            // default, which takes the first value of that item's key.
            if (Context != null && Context.Owner.DataItem != null && App.DocumentManager.GetClassName(Context.Owner.DataItem.Guid) == "Adf.Company")
            {
                DataTable table = dataset.Tables[0];
                table.Columns["CustomerCompanyID"].DefaultValue = Context.Owner.DataItem.ID[0];
            }
        }
    }
}
