namespace Garrotro.ProjectMate.Notification
{
    using System;
    using System.ComponentModel;
    using Garrotro.Adf;
    using Garrotro.Adf.Data;
    using System.Data;

    /// <summary>
    /// This derivative assumes all instances are tied to documents, so DocumentKey always valid
    /// </summary>
    public abstract class NotificationEvent: INotifyPropertyChanged
    {
        #region Private Fields
        private readonly NotificationEventType type;
        protected readonly int id;
        protected DateTime alertTime;
        private string documentFileAs;
        private string documentNumber;
        protected string _description;
        private DocumentKey doc;
        private bool docDeleted;
        private bool docChanged;
        private PropertyChangedEventHandler propertyChanged;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor to be given a DataRow.
		/// </summary>
		/// <param name="row"></param>
		public NotificationEvent(DataRow row)
		{
			// A null or non-integer value throws here.
			type = (NotificationEventType)(int)row["EventType"];
			id = (int)row["ID"];
            doc = new DocumentKey(row["DocumentClass"], row["DocumentID"]);
			alertTime = (DateTime)row["AlertTime"];
            documentFileAs = row["DocumentFileAs"].ToString();
			documentNumber = row["DocumentNumber"].ToString();
			_description = row["Description"].ToString();
			
            docDeleted = false;
            docChanged = false;
		}
		#endregion

		#region Public Properties
        public bool DocumentDeleted { get { return docDeleted; } set { docDeleted = value; } }
        public bool DocumentChanged { get { return docChanged; } set { docChanged = value; } }

        public NotificationEventType Type
		{
			get { return type; }
		}
        public DocumentKey Document { get { return doc; } }
		
		public string DocumentFileAs
		{
			get { return documentFileAs; }
            set
            {
                documentFileAs = value;
                // Changing the file-as text flags the document as changed but raises no
                // PropertyChanged.
                docChanged = true;
            }
		}
		
		public string DocumentNumber
		{
			get { return documentNumber; }
		}

		public int ID
		{
			get { return id; }
		}

		public DateTime AlertTime
		{
			get { return alertTime; }
			set { alertTime = value; }
		}
			
		public virtual string AlertTimeString
		{
			get 
			{
				// Only the time is shown when the alert falls on today's date, for example
				// "14:05". On any other day the date comes first, as "dd/MM/yyyy 14:05".
				string formatString = string.Empty;

				//If the dat is the same as current day, just return the HH:mm format
				if (alertTime.Year == System.DateTime.Now.Year &&
					alertTime.Month == System.DateTime.Now.Month &&
					alertTime.Day == System.DateTime.Now.Day)
				{
					formatString = "HH:mm";
				}
				else
				{
					formatString = "dd/MM/yyyy HH:mm";
				}

				return alertTime.ToString(formatString);
			}
		}
		
		public string Text
		{
			get { return GetTextCore(); }
		}

        public string Description
        {
            get { return GetDescription(); }
        }

		public int Image
		{
			get { return GetImageIndexCore(); }
		}
		#endregion

        protected abstract string GetTextCore();
        protected abstract string GetDescription();
        protected abstract int GetImageIndexCore();
        public abstract void OpenEvent();
        public abstract void DismissEvent();
        protected abstract string GetTokenValue(string code);

        protected void OpenDocument()
        {
            try
            {
                // Any failure while looking up or opening the document is shown to the user
                // instead of being thrown to the caller.
                IDataItem document = Garrotro.Adf.App.DocumentManager.Documents[Document.DocumentClass].GetByID(Document.ID);
                Garrotro.Adf.App.WindowManager.Open(document, null);
            }
            catch (Exception ex)
            {
                Adf.App.ShowError(ex);
            }
        }

        /// <summary>
        /// Given the notification message text that the user has entered, the real alert text needs to be created.
        /// This involves processing tokens and replacing them in the user text.  For example, 'Shift {token0} is about to start'.
        /// These tokens can use standard fields as well as custom snippets.  They are offered for selected based in the type of
        /// notifcation that is being configured.
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public string PrepareTemplateText(string template)
        {
            string output = template;
            // Tokens are applied in view order to the running output. A replacement value that
            // contains a later token's text is replaced as well.
            DataView tokens = App.ComboDataSources["NotificationMessageToken"].GetDataView(string.Empty, string.Empty);
            foreach (DataRowView row in tokens)
            {
                string tokenText = (string)row["TokenText"];
                // Empty token text is skipped because string.Replace throws on an empty search
                // string. The IndexOf check means GetTokenValue is called only for tokens that
                // appear in the text.
                if (tokenText != string.Empty && output.IndexOf(tokenText) != -1)
                {
                    // Every occurrence of the token is replaced.
                    output = output.Replace(tokenText, GetTokenValue((string)row["Code"]));
                }
            }
            return output;
        }

		public override string ToString()
		{
			return Text;
		}

        #region INotifyPropertyChanged Members

        internal void InvokePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (propertyChanged != null)
                propertyChanged(this, e);
        }

        /// <summary>
        /// Handlers are stored in an explicit field so OnPropertyChanged can invoke them.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }
        #endregion
    }
}
