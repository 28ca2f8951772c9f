/*
 * Builds a login from one row shaped like the syslogins query and changes its password through a
 * prepared sp_password command. The constructor reads columns by name, parses the logintype text
 * into LoginType ignoring case, and maps a NULL default database or language to null.
 * ChangePassword fills all three parameters on each call and runs the command through the server,
 * which attaches its connection only for that call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Garrotro.Adf.Data.Admin;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a SQL Server Login.
	/// </summary>
	public class Login : DbObject
	{
		int hasaccess;
		LoginType loginType;
		string defaultDatabase;
		string defaultLanguage;
		AdfCommand sp_password;
		byte[] sid;

		internal Login(SqlServer parent, IDataRecord record) : base(parent, record)
		{
			InitializeComponent();
			int sid_pos = record.GetOrdinal("sid");
			int dbname_pos = record.GetOrdinal("dbname");
			int language_pos = record.GetOrdinal("language");
			int hasaccess_pos = record.GetOrdinal("hasaccess");
			int logintype_pos = record.GetOrdinal("logintype");
			hasaccess = record.GetInt32(hasaccess_pos);
			// The query yields Standard, NtGroup, NtUser or Unknown, and Enum.Parse throws if the
			// text names no LoginType member.
			loginType = (LoginType) Enum.Parse(typeof(LoginType), record.GetString(logintype_pos), true);
			
			if (record.IsDBNull(dbname_pos))
			{
				defaultDatabase = null;
			}
			else
			{
				defaultDatabase = record.GetString(dbname_pos);
			}

			if (record.IsDBNull(language_pos))
			{
				defaultLanguage = null;
			}
			else
			{
				defaultLanguage = record.GetString(language_pos);
			}
			// The sid value is stored as the returned array, and SID hands out this same array
			// reference.
			sid = (byte[])record.GetValue(sid_pos);
		}
		
		void InitializeComponent()
		{
			sp_password = new AdfCommand(@"dbo.[sp_password]", Server.Connection);
			sp_password.CommandType = CommandType.StoredProcedure;
			sp_password.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_password.Parameters.Add(new SqlParameter("@old", SqlDbType.NVarChar, 128));
			sp_password.Parameters.Add(new SqlParameter("@new", SqlDbType.NVarChar, 128));
			sp_password.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_password.UpdatedRowSource = UpdateRowSource.None;
		}

		/// <summary>
		/// Gets login security id.
		/// </summary>
		public byte[] SID
		{
			get { return sid; }
		}

		/// <summary>
		/// Gets login type.
		/// </summary>
		public LoginType LoginType
		{
			get { return loginType; }			
		}
		
		/// <summary>
		/// Gets default database for login.
		/// </summary>
		public string DefaultDatabase
		{
			get{ return defaultDatabase; }
		}

		/// <summary>
		/// Gets default language for login.
		/// </summary>
		public string DefaultLanguage
		{
			get { return defaultLanguage; }
		}

		/// <summary>
		/// Changes login password to new one.
		/// </summary>
		/// <param name="oldPassword">Current password.</param>
		/// <param name="newPassword">New password.</param>
		public void ChangePassword(string oldPassword, string newPassword)
		{
			sp_password.Parameters["@old"].Value = oldPassword;
			sp_password.Parameters["@new"].Value = newPassword;
			sp_password.Parameters["@loginame"].Value = Name;
			Server.ExecuteNonQuery(this.sp_password);
		}

		/// <summary>
		/// Sets new login password.
		/// </summary>
		/// <param name="newPassword">New password.</param>
		public void ChangePassword(string newPassword)
		{
			// Passes null as the old password and sets the other parameters as the full overload
			// does.
			ChangePassword(null, newPassword);
		}
	}
}
