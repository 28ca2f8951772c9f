using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Helpers shared by the framework: type lookup, localized configuration values, control
	/// updates, exception triage and calendar arithmetic.
	/// </summary>
	public static class Common
	{
		private static DateTime lastInput = DateTime.Now;
		private static bool inputFilterAdded;

		public static string SupportEmail { get; set; }

		/// <summary>
		/// The exception being shown to the user; error reports read it.
		/// </summary>
		public static Exception LastError { get; set; }

		public static Type ResolveType(string typeName)
		{
			Type type = Type.GetType(typeName, false, true);
			if (type == null)
				type = TypeResolutionService.Instance.GetType(typeName, true, true);
			return type;
		}

		public static CultureInfo GetUICulture()
		{
			return App.CurrentUICulture;
		}

		/// <summary>
		/// Finds the child element of that name written for the culture (xml:lang or lang), else the
		/// one written for its parent language, else the one without a language.
		/// </summary>
		public static XmlNode FindUINode(XmlNode node, string name, CultureInfo culture)
		{
			if (node == null)
				return null;
			XmlNode neutral = null, parent = null;
			foreach (XmlNode child in node.SelectNodes(name))
			{
				XmlAttribute lang = child.Attributes["xml:lang"] ?? child.Attributes["lang"];
				if (lang == null)
				{
					if (neutral == null)
						neutral = child;
				}
				else if (string.Equals(lang.Value, culture.Name, StringComparison.OrdinalIgnoreCase))
					return child;
				else if (parent == null && string.Equals(lang.Value, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase))
					parent = child;
			}
			return parent ?? neutral;
		}

		public static XmlNode FindUINode(XmlNode node, string name)
		{
			return FindUINode(node, name, GetUICulture());
		}

		/// <summary>
		/// An attribute of that name wins; otherwise the text of the localized child element. Null
		/// when neither exists.
		/// </summary>
		public static string GetNodeUIValue(XmlNode node, string name, CultureInfo culture)
		{
			if (node == null)
				return null;
			XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
			if (attr != null)
				return attr.Value;
			XmlNode child = FindUINode(node, name, culture);
			return child == null ? null : child.InnerText;
		}

		public static string GetNodeUIValue(XmlNode node, string name)
		{
			return GetNodeUIValue(node, name, GetUICulture());
		}

		public static Control FindControl(Control parent, string name)
		{
			if (parent == null || string.IsNullOrEmpty(name))
				return null;
			Control[] found = parent.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static void BeginUpdate(Control control)
		{
			control.SuspendLayout();
		}

		public static void EndUpdate(Control control)
		{
			control.ResumeLayout(true);
			control.Invalidate(true);
		}

		/// <summary>
		/// Exceptions after which the process cannot go on; callers rethrow them instead of showing
		/// them.
		/// </summary>
		public static bool IsCriticalException(this Exception ex)
		{
			return ex is NullReferenceException || ex is StackOverflowException || ex is OutOfMemoryException
				|| ex is ThreadAbortException || ex is ExecutionEngineException || ex is IndexOutOfRangeException
				|| ex is AccessViolationException;
		}

		public static DateTime GetStartOfWeek(DateTime date)
		{
			int diff = ((int)date.DayOfWeek - (int)App.Settings.FirstDayOfWeek + 7) % 7;
			return date.Date.AddDays(-diff);
		}

		public static string GetFirstLine(string text)
		{
			if (string.IsNullOrEmpty(text))
				return string.Empty;
			int i = text.IndexOfAny(new char[] { '\r', '\n' });
			return i < 0 ? text : text.Substring(0, i);
		}

		/// <summary>
		/// Returns the list itself at 96 dpi, otherwise a copy with images scaled to the screen.
		/// </summary>
		public static ImageList ScaleImageList(ImageList list)
		{
			if (list == null || SystemParameters.DpiX == 96)
				return list;
			ImageList result = new ImageList();
			result.ColorDepth = list.ColorDepth;
			result.TransparentColor = list.TransparentColor;
			result.ImageSize = new Size((int)(list.ImageSize.Width * SystemParameters.ScaleX), (int)(list.ImageSize.Height * SystemParameters.ScaleY));
			foreach (Image image in list.Images)
				result.Images.Add(image);
			return result;
		}

		public static string FormatTimeSpan(TimeSpan span)
		{
			return string.Format("{0}:{1:00}", (int)span.TotalHours, span.Minutes);
		}

		/// <summary>
		/// Time since the last keyboard or mouse input seen by this application's message loop.
		/// </summary>
		public static TimeSpan GetLastInputInfo()
		{
			if (!inputFilterAdded)
			{
				inputFilterAdded = true;
				Application.AddMessageFilter(new InputFilter());
			}
			return DateTime.Now - lastInput;
		}

		/// <summary>
		/// The technical details of LastError for an error report; the e-mail form also carries
		/// the problem description line.
		/// </summary>
		public static string ErrorDetailsFormation(bool forEmail)
		{
			StringBuilder sb = new StringBuilder();
			if (forEmail)
				sb.AppendLine(ErrorReportResources.ProblemDescriptionSuggestion).AppendLine();
			sb.AppendLine(string.Format(ErrorReportResources.ErrorTimeAndDateLine, DateTime.Now));
			sb.AppendLine(string.Format(ErrorReportResources.PjmVersionLine, App.Version));
			sb.AppendLine(string.Format(ErrorReportResources.OSLine, Environment.OSVersion));
			sb.AppendLine(string.Format(ErrorReportResources.TimezoneLine, TimeZone.CurrentTimeZone.StandardName));
			if (Security.User.Initialized)
			{
				Security.User user = Security.User.Current;
				sb.AppendLine(string.Format(ErrorReportResources.UsernameLine, user.Name));
				sb.AppendLine(string.Format(ErrorReportResources.EmployeeLine, user.Employee.Name));
				sb.AppendLine(string.Format(ErrorReportResources.CompanyLine, user.Employee.CompanyName));
				sb.AppendLine(string.Format(ErrorReportResources.RolesLine, user.Roles));
				sb.AppendLine(string.Format(ErrorReportResources.DatabaseVersionLine, user.DatabaseVersion, App.IsCreated ? App.Session.Server : string.Empty));
			}
			if (LastError != null)
				sb.AppendLine(string.Format(ErrorReportResources.TechDetailsLine, LastError));
			return sb.ToString();
		}

		private class InputFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				// WM_KEYFIRST..WM_KEYLAST and WM_MOUSEFIRST..WM_MOUSELAST
				if ((m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E))
					lastInput = DateTime.Now;
				return false;
			}
		}
	}
}
