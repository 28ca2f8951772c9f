using System;

namespace Garrotro.ProjectMate.Folder
{
    /// <summary>
    /// One folder row as the folder procedures return it; FolderID is the parent (null for a root
    /// folder) and Parameters the folder's settings XML.
    /// </summary>
    public class FolderEntity
    {
        public int ID;
        public int? FolderID;
        public int? CompanyID;
        public string FileAs;
        public string FileTemplate;
        public int CaseCount;
        public int SubfolderCount;
        public DateTime Created;
        public int CreatedBy;
        public DateTime Modified;
        public int ModifiedBy;
        public bool VersionControl;
        public bool PublicationControl;
        public long Timestamp;
        public string Parameters;
    }
}
