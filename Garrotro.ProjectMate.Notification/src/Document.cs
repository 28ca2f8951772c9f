/*
 * Holds one document's key, display name, code and a settable state flag. The image index is not
 * stored; it is looked up from the shared helper service by key on every read.
 */
namespace Garrotro.ProjectMate.Notification
{
    public class Document
    {
        protected DocumentKey key;
        protected bool state;
        protected string name;
        protected string code;

        /// <summary>
        /// Leaves code null, while name becomes an empty string.
        /// </summary>
        public Document(DocumentKey key)
        {
            this.key = key;
            this.state = false;
            this.name = string.Empty;
        }

        public Document(DocumentKey key, string name, string code)
        {
            this.key = key;
            this.state = false;
            this.name = name;
            this.code = code;
        }

        public DocumentKey Key
        {
            get { return this.key; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Code
        {
            get { return this.code; }
        }

        public int ImageIndex
        {
            // Recomputed on each read, so a grid that binds to it asks the helper service once per
            // access.
            get { return Singleton<HelperService>.Instance.GetDocumentImageIndex(this.Key); }
        }

        public bool State
        {
            get { return this.state; }
            set { this.state = value; }
        }
    }    
}
