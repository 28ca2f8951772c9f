using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.InfoPanel
{
	/// <summary>
	/// Builds the text of an info panel from its template. In the template "{Name}" is a field
	/// of the selected item (or, on the reminder panel, a property of the reminder; "{Count}" is
	/// the number of reminders), "{@Method}" the result of a static info-text handler method
	/// taking the item, and "[Text|Command]" a mark: Text, clickable, running Command. The commands
	/// of the marks are the panel's detective commands: after them the panel is refreshed.
	/// </summary>
	internal class InfoPanelTextManager
	{
		private static readonly Regex tokens = new Regex(@"\{(?<tag>@?[^{}]+)\}|\[(?<text>[^\[\]|]*)\|(?<command>[^\[\]]*)\]");

		private readonly string template;
		private readonly List<string> detectiveCommand = new List<string>();
		private readonly Dictionary<string, TemplateTag> methodTags = new Dictionary<string, TemplateTag>();

		internal InfoPanelTextManager(string template)
		{
			this.template = template ?? string.Empty;
			foreach (Match match in tokens.Matches(this.template))
			{
				if (match.Groups["command"].Success)
				{
					detectiveCommand.Add(match.Groups["command"].Value);
				}
			}
		}

		internal List<string> DetectiveCommand
		{
			get { return detectiveCommand; }
		}

		internal InfoData GetInformationText(IDataItem item, FrameWindowBase owner, bool isCommandExecute, bool? visible)
		{
			return Build(delegate(string tag)
			{
				if (tag.StartsWith("@"))
				{
					return GetMethodTag(tag.Substring(1)).GetTagText(item, owner, isCommandExecute, visible);
				}
				IValueMap map = item as IValueMap;
				return map != null && map.Contains(tag) ? Convert.ToString(map[tag]) : string.Empty;
			});
		}

		internal InfoData GetReminderText(IDataItem item, Reminder.Reminder reminder, bool isCommandExecute, int count)
		{
			return Build(delegate(string tag)
			{
				if (tag == "Count")
				{
					return count.ToString();
				}
				PropertyInfo property = typeof(Reminder.Reminder).GetProperty(tag);
				if (property != null)
				{
					return Convert.ToString(property.GetValue(reminder, null));
				}
				IValueMap map = item as IValueMap;
				return map != null && map.Contains(tag) ? Convert.ToString(map[tag]) : string.Empty;
			});
		}

		private TemplateTag GetMethodTag(string method)
		{
			TemplateTag tag;
			if (!methodTags.TryGetValue(method, out tag))
			{
				tag = new TemplateMethodTag(typeof(InfoPanelTextManager).AssemblyQualifiedName, method);
				methodTags.Add(method, tag);
			}
			return tag;
		}

		private InfoData Build(Func<string, string> resolve)
		{
			List<Mark> marks = new List<Mark>();
			StringBuilder text = new StringBuilder();
			int position = 0;
			foreach (Match match in tokens.Matches(template))
			{
				text.Append(template, position, match.Index - position);
				if (match.Groups["tag"].Success)
				{
					text.Append(resolve(match.Groups["tag"].Value));
				}
				else
				{
					string markText = match.Groups["text"].Value;
					marks.Add(new Mark(null, match.Groups["command"].Value, markText));
					text.Append(markText);
				}
				position = match.Index + match.Length;
			}
			text.Append(template, position, template.Length - position);
			return new InfoData(text.ToString(), marks);
		}
	}
}
