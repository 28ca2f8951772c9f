using System;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data
{
	/// <summary>
	/// The user's ProjectMate settings kept in the application settings.
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// The project a new document of the screen type starts with (DBNull when none is set).
		/// </summary>
		public static object GetDefaultProject(Type type)
		{
			object value = App.Settings["DefaultProject:" + type.FullName];
			if (value == null || value == DBNull.Value || value.ToString().Length == 0)
				return DBNull.Value;
			return Convert.ToInt32(value);
		}

		public static void SetDefaultProject(Type type, object projectID)
		{
			App.Settings["DefaultProject:" + type.FullName] = projectID == null || projectID == DBNull.Value ? string.Empty : projectID.ToString();
		}
	}
}
