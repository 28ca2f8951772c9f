using System;
using Garrotro.Adf;
using System.Data;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    /// <summary>
    /// This class can be compared with the DataRow class and also contains a Subproject instance method.
    /// </summary>
    class MsSubprojectData
    {
        /// <summary>
        /// This field holds the subproject.
        /// </summary>
        MsSubproject _subproject = new MsSubproject();

        /// <summary>
        /// The constructor for the SubprojectData class.
        /// </summary>
        public MsSubprojectData()
        {
        }

        /// <summary>
        /// This is an accessor method that returns a subproject.
        /// </summary>
        public MsSubproject Subproject
        {
            get
            {
                return _subproject;
            }
        }

        /// <summary>
        /// Initializes the subproject and obtains it from the database.
        /// </summary>
        /// <param name="row">The row to obtain containing the subproject information.</param>
        public void Initialize(DataRow row)
        {
            // The row must hold a SubprojectID value; the nullable cast only admits an integer
            // here.
            _subproject.SubprojectId = (int?)row["SubprojectID"];

            _subproject.MsProjectId = (int)row["MsProjectID"];
            // Both GUID columns must hold a valid GUID text, or the constructor throws
            // FormatException.
            _subproject.DatabaseGuid = new Guid(row["DataBaseGuid"].ToString());
            _subproject.InsertedProjectSummaryGuid = new Guid(row["InsertedProjectSummaryGuid"].ToString());

            object documentId = row["DocumentItemID"];
            if (documentId != DBNull.Value)
            {
                // An existing document item is looked up by its stored ID.
                _subproject.DocumentItem = App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(documentId);
            }
            else
            {
                // creating a related document item.
                _subproject.DocumentItem =
                  MsProjectData.CreateDocumentItem(
                    _subproject.MsProjectId, (string)row["FullName"]);
            }
        }
    }
}
