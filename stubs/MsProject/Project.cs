// Stand-in for a Microsoft Project project. Its file is this stand-in's own XML: <project> with attributes for the
// project's fields, <property> (custom document properties), <resource>, <task> (with <assignment> and their daily
// <value>s) and <subproject> elements; work is in minutes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	[XmlRoot("project")]
	public class Project
	{
		static readonly XmlSerializer serializer = new XmlSerializer(typeof(Project));

		[XmlAttribute("guid")] public Guid Guid { get; set; }
		[XmlAttribute("name")] public string Name { get; set; }
		// "11.0" (Project 2003 format) or "12.0" (Project 2007).
		[XmlAttribute("version")] public string Version { get; set; } = "12.0";
		[XmlAttribute("start")] public DateTime ProjectStart { get; set; }
		[XmlAttribute("finish")] public DateTime ProjectFinish { get; set; }
		[XmlAttribute("priority")] public int Priority { get; set; } = 500;
		[XmlAttribute("currencyCode")] public string CurrencyCode { get; set; }
		[XmlAttribute("currencySymbol")] public string CurrencySymbol { get; set; }
		[XmlAttribute("currencySymbolPosition")] public int CurrencySymbolPosition { get; set; }
		[XmlAttribute("currencyDigits")] public int CurrencyDigits { get; set; } = 2;
		[XmlAttribute("hoursPerDay")] public double HoursPerDay { get; set; } = 8;
		[XmlAttribute("hoursPerWeek")] public double HoursPerWeek { get; set; } = 40;
		[XmlElement("property")] public List<DocumentProperty> CustomDocumentProperties { get; set; } = new List<DocumentProperty>();
		[XmlElement("resource")] public List<Resource> Resources { get; set; } = new List<Resource>();
		[XmlElement("task")] public List<Task> Tasks { get; set; } = new List<Task>();
		[XmlElement("subproject")] public List<Subproject> Subprojects { get; set; } = new List<Subproject>();

		[XmlIgnore] public string FullName { get; private set; }

		internal static Project Load(string path)
		{
			using (Stream stream = File.OpenRead(path))
			{
				Project project = (Project)serializer.Deserialize(stream);
				project.FullName = Path.GetFullPath(path);
				return project;
			}
		}

		internal void Save()
		{
			foreach (Task task in Tasks)
				foreach (Assignment assignment in task.Assignments)
					assignment.Values.RemoveAll(v => string.IsNullOrEmpty(v.Value));
			using (Stream stream = File.Create(FullName))
				serializer.Serialize(stream, this);
		}
	}
}
