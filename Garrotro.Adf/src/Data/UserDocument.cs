using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Represents a user object.
	/// </summary>
	public class UserDocument
	{
		private int _id;
		private short _class;
		private string _name;
		private string _displayName;
		private DateTime _created;
		private int _createdBy;
		private DateTime _modified;
		private int _modifiedBy;
		private string _comments;
		private string _sqlLogin;
		private string _ntLogin;
		private bool _locked;

		/// <summary>
		/// The private parameterless constructor blocks creation from outside the class; instances
		/// come only from the internal constructor below.
		/// </summary>
		private UserDocument()
		{
		}

		/// <summary>
		/// Id, class and the creation stamp are set once here and never change; every other field
		/// goes through Initialize so it can be refreshed later.
		/// </summary>
		internal UserDocument(int id, short @class, string name, string displayName,
            DateTime created, int createdBy, DateTime modified, int modifiedBy, string comments,
            string sqlLogin, string ntLogin, bool locked)
		{
			_id = id;
			_class = @class;
			_created = created;
			_createdBy = createdBy;
			
			Initialize(name, displayName, modified, modifiedBy, comments, 
				sqlLogin, ntLogin, locked);
		}

		/// <summary>
		/// Reassigns all the changeable fields together, so callers in this assembly can refresh an
		/// existing instance in place without changing its identity or creation details.
		/// </summary>
		internal void Initialize(string name, string displayName,
            DateTime modified, int modifiedBy, string comments,
			string sqlLogin, string ntLogin, bool locked )
		{
			_name = name;
			_displayName = displayName;
			_modified = modified;
			_modifiedBy = modifiedBy;
			_comments = comments;
			_sqlLogin = sqlLogin;
			_ntLogin = ntLogin;
			_locked = locked;
		}

		/// <summary>
		/// Creates a user object from a given user identifier.
		/// </summary>
		public static UserDocument FromId(int id)
		{
			// Each call goes through the session's user list; this class keeps no lookup of its
			// own.
			return App.Session.Users.GetUser(id);
		}

        /// <summary>
        /// Gets this user's identifier.
        /// </summary>
		public int Id
		{
			get { return _id; }
		}

        /// <summary>
        /// Gets the name of this user.
        /// </summary>
		public string Name
		{
			get { return _name; }
		}

        /// <summary>
        /// Gets the full name of this user.
        /// </summary>
		public string DisplayName
		{
			get { return _displayName; }
		}

        /// <summary>
        /// Gets the creation date of this user.
        /// </summary>
		public DateTime Created
		{
			get { return _created; }
		}

        /// <summary>
        /// Gets the user who created this user.
        /// </summary>
		public UserDocument CreatedBy
		{
			// Only the creator's id is stored, so every read of this property does a fresh lookup
			// through FromId instead of holding a reference.
			get { return UserDocument.FromId(_createdBy); }
		}

        /// <summary>
        /// Gets the modification date of this user.
        /// </summary>
		public DateTime Modified
		{
			get { return _modified; }
		}

        /// <summary>
        /// Gets the user who last modified this user.
        /// </summary>
		public UserDocument ModifiedBy
		{
			// Like CreatedBy, this does a new lookup on each read.
			get { return UserDocument.FromId(_modifiedBy); }
		}

        /// <summary>
        /// Gets the comments associated with this user.
        /// </summary>
		public string Comments
		{
			get { return _comments; }
		}

        /// <summary>
        /// Gets the SQL login of this user.
        /// </summary>
		public string SqlLogin
		{
			get { return _sqlLogin; }
		}

        /// <summary>
        /// Gets the Windows login of this user.
        /// </summary>
		public string WindowsLogin
		{
			get { return _ntLogin; }
		}

        /// <summary>
        /// Gets a value indicating whether this user has been locked.
        /// </summary>
		public bool IsLocked
		{
			get { return _locked; }
		}

        /// <summary>
        /// Returns the display name of this user.
        /// </summary>
        /// <returns>This user's display name.</returns>
		public override string ToString()
		{
			// Anything that displays the object through ToString shows the full name; if the
			// display name was null, this returns null.
			return DisplayName;
		}
	}
}
