/*
 * Serves localized strings for the application from an XML document embedded as a manifest
 * resource and loaded once on first use. The interface methods wrap the lookup so that failures
 * come back as null. Two private helpers check facts about the session: whether the current user
 * maps to an employee, and whether a timer extension reports an Active value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf.StartupMaster.Properties;

namespace Garrotro.Adf.StartupMaster.Core
{
	/// <summary>
	/// Доступ к ресурсам
	/// </summary>
	public class ResourceService : IResourceService
	{
		/// <summary>
		/// Resource lookups use this base name in the same assembly as the class.
		/// </summary>
		static ResourceManager rm = new ResourceManager("Garrotro.Adf.StartupMaster.Resources", typeof(ResourceService).Assembly);
		internal static ResourceManager ResourceManager { get { return rm; } }

		#region Срочное получение сообщения о пользователе

		private delegate void SimpleCall();

		#endregion

		#region IResourceService

		/// <summary>
		/// Any exception, such as a missing embedded resource or malformed XML, is swallowed and
		/// returned as null.
		/// </summary>
		string IResourceService.GetString(string name)
		{
			try
			{
				return GetString(name);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Always returns null.
		/// </summary>
		public System.Drawing.Image GetImage(string name)
		{
			return null;
		}

		#endregion

		#region Получение сообщения по имени

		private static XmlDocument messages;
		/// <summary>
		/// Loaded on first access and cached in the static field for later calls.
		/// </summary>
		private static XmlDocument Messages
		{
			get
			{
				if (messages == null)
				{
					string resourceName = "Garrotro.Adf.StartupMaster.Resources.Messages.txt";
					using (Stream messagesStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
					{
						messages = new XmlDocument();
						messages.Load(messagesStream);
					}
				}
				return messages;
			}
		}

		/// <summary>
		/// Finds the first data element under the root whose name attribute matches, then returns
		/// the text of its value child. Returns null when there is no such element, no value child
		/// or empty content.
		/// </summary>
		public static string GetString(string name)
		{
			// Находим сообщение по имени
			string currentXPath = string.Format("data[@name='{0}']", name);
			XmlNode currenMessage = Messages.DocumentElement.SelectSingleNode(currentXPath);
			if (currenMessage != null)
			{
				// Получаем значение
				currenMessage = currenMessage.SelectSingleNode("value");
				if (currenMessage != null && currenMessage.FirstChild != null)
					return currenMessage.FirstChild.Value;
			}

			return null;
		}

		#endregion

		private static bool IsUserEmployee()
		{
			try
			{
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand cmd = conn.CreateCommand("SELECT dbo.adfGetCurrentEmployeeID();"))
					{
						object result = cmd.ExecuteScalar();
						// A DBNull result means the current login has no employee ID. Any
						// connection or query failure also yields false.
						return result != DBNull.Value;
					}
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Uses the first extension whose type full name contains the given text and reports
		/// whether its Active property is non-null. Returns false when no extension matches.
		/// </summary>
		private bool IsTimerActive()
		{
			for (int i = 0, cnt = App.ExtensionManager.Count; i < cnt; i++)
			{
				IApplicationExtension extension = App.ExtensionManager[i];
				if (extension.GetType().FullName.IndexOf("Garrotro.ProjectMate.Timers.TimerManager") >= 0)
				{
					PropertyDescriptor pd = TypeDescriptor.GetProperties(extension)["Active"];
					object value = pd.GetValue(extension);
					return value != null;
				}
			}
			return false;
		}
	}
}
