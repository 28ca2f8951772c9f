/*
 * Holds one stored search folder: its identifier, display name and search criteria. The criteria
 * travel to and from the database as XML written and read by XmlSerializer for the SearchInFolders
 * type. The constructor turns a database row back into criteria, and GetXmlCriteria turns the
 * current criteria back into text for saving.
 */
namespace Garrotro.ProjectMate.Folder
{
    using System.Data;

    using System;
    using System.Text;
    using System.Xml.Serialization;

    public class SearchFolder
    {
        private SearchInFolders _search_criteria;
        /// <summary>
        /// Stays DBNull.Value when the folder is built without a row, and
        /// Session.UpdateSearchFolder passes it on as the identifier.
        /// </summary>
        private object          _id          = DBNull.Value;
        private string          _fileAs = string.Empty;

        public SearchFolder(DataRow row)
        {
            if (row != null)
            {
                _id        = row["ID"];
                _fileAs = row["FileAs"].ToString();
                string xmlcriteria = row["Criteria"].ToString();
                // An empty or DBNull Criteria column gives an empty string here, which leaves
                // _search_criteria null, so Criteria can return null for a stored row.
                if (!string.IsNullOrEmpty(xmlcriteria))
                {
                    XmlSerializer xmlserializer = new XmlSerializer(typeof (SearchInFolders));
                    System.IO.TextReader reader = new System.IO.StringReader(xmlcriteria);
                    _search_criteria = xmlserializer.Deserialize(reader) as SearchInFolders;
                    reader.Close();
                }
            }
            else
            {
                _search_criteria = new SearchInFolders();
            }
        }

        public object ID
        {
            get { return _id; }
        }

        public string FileAs
        {
            get { return _fileAs; }
            set { _fileAs = value; }
        }

        public SearchInFolders Criteria
        {
            get { return _search_criteria; }
        }

        public string GetXmlCriteria()
        {
            StringBuilder sb           = new StringBuilder();
            XmlSerializer xmlserializer = new XmlSerializer(typeof (SearchInFolders));
            System.IO.TextWriter writer = new System.IO.StringWriter(sb);
            xmlserializer.Serialize(writer, _search_criteria);
            writer.Close();
            return sb.ToString();
        }
    }
}
