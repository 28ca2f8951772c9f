/*
 * Holds one subscription type: its key, display name, the document class it applies to and a
 * mutable on/off state. Every constructor starts state as false, and the shorter ones set
 * documentClass to -1 when no class is given. ImageIndex is not stored but asked of the shared
 * HelperService on each read.
 */
namespace Garrotro.ProjectMate.Notification
{
	public class Notification
	{
		protected NotificationKey key;
		protected string name;
		protected bool state;
        protected short documentClass;

        public Notification(NotificationKey key)
		{
			this.key   = key;
			this.state = false;
			this.name  = string.Empty;			
            this.documentClass = -1;
		}

        public Notification(NotificationKey key, string name)
        {
            this.key = key;
            this.state = false;
            this.name = name;
            this.documentClass = -1;
        }

        public Notification(NotificationKey key, string name, short docClass)
        {
            this.key = key;
            this.state = false;
            this.name = name;
            this.documentClass = docClass;
        }

		public NotificationKey Key
		{
			get { return key; }
		}

		public string Name
		{
			get { return name; }
		}

		public int ImageIndex
		{
			get 
			{ 
				return Singleton<HelperService>.Instance.GetNotificationImageIndex(this.Key);
			}
		}

		public bool State
		{
			get { return state; }
			set { state = value; }
		}

        public short DocumentClass
        {
            get { return documentClass; }
        }
	}	
}
