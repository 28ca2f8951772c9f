using System;
using System.Data;
using System.ComponentModel;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// The root object of the DataProvider hierarchy.
	/// </summary>
	public class DbObject : Component
	{
		string name;
		DbObject parent;		
		object tag;

		internal DbObject() {}

		#region Construction
		/// <summary>
		/// Constructs DbObject from specified parent and data record.
		/// </summary>
		/// <param name="parent">Parent db object.</param>
		/// <param name="record">Records that contains DbObject attributes.</param>
		protected DbObject(DbObject parent, IDataRecord record)
		{
			this.parent = parent;
			int nameOrgPos = record.GetOrdinal("name");
			name = record.GetString(nameOrgPos);
		}

		/// <summary>
		/// Constructs DbObject with specified name.
		/// </summary>
		/// <param name="name">DbObject name</param>
		protected DbObject(string name)
		{
			this.parent = null;
			this.name = name;
		}
		#endregion Construction

		#region Auxilary Properties
		/// <summary>
		/// Gets or sets user object as an auxilary date.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set {  this.tag = value; }
		}

		/// <summary>
		/// Gets parent object for this instance.
		/// </summary>
		public DbObject Parent
		{
			get { return parent; }
		}
		#endregion Auxilary Properties

		#region Public Properties
		/// <summary>
		/// Gets <see cref="SqlServer"/> object that owns this instance.
		/// </summary>
		public virtual SqlServer Server
		{
			// Walks up the parent chain until SqlServer overrides this and returns itself; an
			// object with no parent throws here.
			get
			{
				return Parent.Server;
			}
		}

		/// <summary>
		/// Gets DbObject name.
		/// </summary>
		public virtual string Name
		{
			get
			{
				return name;
			}
		}
		#endregion Public Properties

		#region Protected Methods
		/// <summary>
		/// Validates this instance before adding to a collection.
		/// </summary>
		/// <returns><code>True</code> if instance is valid, and <code>false</code> otherwise.</returns>
		protected virtual bool Validate()
		{
			return true;
		}
		#endregion Protected Methods

		internal bool InvokeValidate()
		{
			return Validate();
		}

		#region Object overrides
		/// <summary>
		/// Gets display string for DbObject.
		/// </summary>
		/// <returns>Returns display string.</returns>
		public override string ToString()
		{
			return string.Format("{{{0}: Name: {1}}}", GetType().Name, Name);
		}


		/// <summary>
		/// Equality is by runtime type plus case-insensitive name, so a Role and a User called
		/// "dbo" are never equal, while "Admin" and "admin" of the same type are.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return (GetType() == obj.GetType()) && (string.Compare(Name, ((DbObject)obj).Name, true) == 0);
		}	

		/// <summary>
		/// Hashes the name case-insensitively, matching Equals, so "Admin" and "admin" hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			if (Name != null) 
			{
				return StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
			}
			return base.GetHashCode ();
		}	
		#endregion Object overrides
	}
}
