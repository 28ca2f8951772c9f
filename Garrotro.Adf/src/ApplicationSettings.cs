using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// Named settings of the user (window layouts, options, answers to "do not show again"
	/// questions), kept in settings.xml in the user's application data folder; the database may
	/// add settings in the same XML form. Values keep their type through their type converters.
	/// </summary>
	public class ApplicationSettings
	{
		private const string MessagePrefix = "Message:";
		private readonly Hashtable values = new Hashtable();

		public object this[string key]
		{
			get { return values[key]; }
			set
			{
				if (value == null)
					values.Remove(key);
				else
					values[key] = value;
			}
		}

		private static string FileName
		{
			get { return Path.Combine(App.UserAppDataPath, "settings.xml"); }
		}

		public void LoadApplicationSettings()
		{
			if (!File.Exists(FileName))
				return;
			XmlDocument document = new XmlDocument();
			document.Load(FileName);
			Read(document);
		}

		public void LoadXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			Read(document);
		}

		private void Read(XmlDocument document)
		{
			foreach (XmlElement node in document.SelectNodes("settings/setting"))
			{
				Type type = Type.GetType(node.GetAttribute("type"), false);
				if (type != null)
					values[node.GetAttribute("name")] = type == typeof(DBNull) ? DBNull.Value : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(node.InnerText);
			}
		}

		public void SaveApplicationSettings()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("settings");
			document.AppendChild(root);
			foreach (DictionaryEntry entry in values)
			{
				Type type = entry.Value.GetType();
				XmlElement node = document.CreateElement("setting");
				node.SetAttribute("name", (string)entry.Key);
				node.SetAttribute("type", type.Assembly == typeof(int).Assembly ? type.FullName : type.AssemblyQualifiedName);
				node.InnerText = TypeDescriptor.GetConverter(type).ConvertToInvariantString(entry.Value);
				root.AppendChild(node);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			document.Save(FileName);
		}

		/// <summary>
		/// The answer stored for a question whose "do not show again" box was ticked, or null.
		/// </summary>
		internal System.Windows.Forms.DialogResult? GetMessageAnswer(string key)
		{
			return values[MessagePrefix + key] as System.Windows.Forms.DialogResult?;
		}

		internal void SetMessageAnswer(string key, System.Windows.Forms.DialogResult result)
		{
			values[MessagePrefix + key] = result;
		}

		/// <summary>
		/// Brings back every question hidden with "do not show this message again".
		/// </summary>
		public void ResetMessages()
		{
			ArrayList keys = new ArrayList();
			foreach (string key in values.Keys)
				if (key.StartsWith(MessagePrefix, StringComparison.Ordinal))
					keys.Add(key);
			foreach (string key in keys)
				values.Remove(key);
		}

		private T Get<T>(string key, T defaultValue)
		{
			object value = values[key];
			return value is T ? (T)value : defaultValue;
		}

		#region Options

		public bool ActionPanelAutoHide { get { return Get("ActionPanelAutoHide", false); } set { this["ActionPanelAutoHide"] = value; } }
		public bool FilterPanelAutoHide { get { return Get("FilterPanelAutoHide", false); } set { this["FilterPanelAutoHide"] = value; } }
		public bool NavigatorPanelAutoHide { get { return Get("NavigatorPanelAutoHide", false); } set { this["NavigatorPanelAutoHide"] = value; } }
		public float BottomReadingPaneSize { get { return Get("BottomReadingPaneSize", 0.5f); } set { this["BottomReadingPaneSize"] = value; } }
		public float RightReadingPaneSize { get { return Get("RightReadingPaneSize", 0.4f); } set { this["RightReadingPaneSize"] = value; } }
		public string DefaultMonitor { get { return Get<string>("DefaultMonitor", null); } set { this["DefaultMonitor"] = value; } }
		public bool FormatWordOutput { get { return Get("FormatWordOutput", true); } set { this["FormatWordOutput"] = value; } }
		public bool HideWhenMinimized { get { return Get("HideWhenMinimized", false); } set { this["HideWhenMinimized"] = value; } }
		public bool SaveActivePresentationOnExit { get { return Get("SaveActivePresentationOnExit", true); } set { this["SaveActivePresentationOnExit"] = value; } }
		public bool SaveFilterValues { get { return Get("SaveFilterValues", true); } set { this["SaveFilterValues"] = value; } }
		public bool UseAutoCorrect { get { return Get("UseAutoCorrect", true); } set { this["UseAutoCorrect"] = value; } }
		public Rectangle StickerBounds { get { return Get("StickerBounds", Rectangle.Empty); } set { this["StickerBounds"] = value; } }
		public NoteColor StickerColor { get { return Get("StickerColor", default(NoteColor)); } set { this["StickerColor"] = value; } }

		/// <summary>
		/// Working days as bits, bit n for DayOfWeek n; Monday to Friday is 62.
		/// </summary>
		public int WorkWeek { get { return Get("WorkWeek", 62); } set { this["WorkWeek"] = value; } }
		public DayOfWeek FirstDayOfWeek { get { return Get("FirstDayOfWeek", CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek); } set { this["FirstDayOfWeek"] = value; } }
		public TimeSpan StartTime { get { return Get("StartTime", new TimeSpan(9, 0, 0)); } set { this["StartTime"] = value; } }
		public TimeSpan EndTime { get { return Get("EndTime", new TimeSpan(18, 0, 0)); } set { this["EndTime"] = value; } }

		public bool AlertSoundState { get { return Get("AlertSoundState", true); } set { this["AlertSoundState"] = value; } }
		public string AlertSoundFile { get { return Get<string>("AlertSoundFile", null); } set { this["AlertSoundFile"] = value; } }
		public int AlertWindowLocationX { get { return Get("AlertWindowLocationX", -1); } set { this["AlertWindowLocationX"] = value; } }
		public int AlertWindowLocationY { get { return Get("AlertWindowLocationY", -1); } set { this["AlertWindowLocationY"] = value; } }
		public int AlertWindowTransparency { get { return Get("AlertWindowTransparency", 0); } set { this["AlertWindowTransparency"] = value; } }
		public int AlertWindowAppearTime { get { return Get("AlertWindowAppearTime", 7); } set { this["AlertWindowAppearTime"] = value; } }
		public bool DismissDocNotification { get { return Get("DismissDocNotification", false); } set { this["DismissDocNotification"] = value; } }
		public bool ShowDesktopAlert { get { return Get("ShowDesktopAlert", true); } set { this["ShowDesktopAlert"] = value; } }
		public bool ShowNotificationIcon { get { return Get("ShowNotificationIcon", true); } set { this["ShowNotificationIcon"] = value; } }

		public int SuperTimerStartedOperation { get { return Get("SuperTimerStartedOperation", 0); } set { this["SuperTimerStartedOperation"] = value; } }
		public int SuperTimerPausedOperation { get { return Get("SuperTimerPausedOperation", 0); } set { this["SuperTimerPausedOperation"] = value; } }
		public int SuperTimerStoppedOperation { get { return Get("SuperTimerStoppedOperation", 0); } set { this["SuperTimerStoppedOperation"] = value; } }
		public int SuperTimerTimeEntryOperation { get { return Get("SuperTimerTimeEntryOperation", 0); } set { this["SuperTimerTimeEntryOperation"] = value; } }

		/// <summary>
		/// Minutes below which a timer's time entry is not made.
		/// </summary>
		public int SuperTimerThreshold { get { return Get("SuperTimerThreshold", 1); } set { this["SuperTimerThreshold"] = value; } }

		/// <summary>
		/// Source of the project selector list: 0 last used, 1 frequently used, 2 my projects.
		/// </summary>
		public int ProjectSourceDefault { get { return Get("ProjectSourceDefault", 0); } set { this["ProjectSourceDefault"] = value; } }
		public bool UseVariousCurrencyInCalculationOfExpense { get { return Get("UseVariousCurrencyInCalculationOfExpense", false); } set { this["UseVariousCurrencyInCalculationOfExpense"] = value; } }
		public bool IncludingRecordsOfSubprojectsInCalculation { get { return Get("IncludingRecordsOfSubprojectsInCalculation", false); } set { this["IncludingRecordsOfSubprojectsInCalculation"] = value; } }
		public bool AlwaysShowSuperVisor { get { return Get("AlwaysShowSuperVisor", false); } set { this["AlwaysShowSuperVisor"] = value; } }

		/// <summary>
		/// The company new contracts are made for, or DBNull when none is chosen.
		/// </summary>
		public object DefaultCompany { get { return values["DefaultCompany"] ?? DBNull.Value; } set { this["DefaultCompany"] = value == DBNull.Value ? null : value; } }

		#endregion
	}
}
