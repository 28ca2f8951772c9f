/*
 * Describes a project by numeric ID, code and name, with a selection flag that is the only value
 * changeable after construction.
 */
namespace Garrotro.ProjectMate.UI.RateWizard
{
    public class Project
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private bool selected;
        #endregion

        #region Constructors
        public Project(int id, string code, string name, bool selected)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
        }
        #endregion

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public string Code
        {
            get { return code; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns only the name, so two projects sharing a name print identically.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        #endregion
    }
}
