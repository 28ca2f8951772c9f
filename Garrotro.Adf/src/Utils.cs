using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Garrotro.Adf
{
	/// <summary>
	/// XML and file helpers: attribute values with defaults, version and data set definitions
	/// from configuration nodes, per-user layout files and object (de)serialization.
	/// </summary>
	public static class Utils
	{
		public static string XmlAttributeValue(XmlNode node, string name)
		{
			return XmlAttributeValue(node, name, null);
		}

		public static string XmlAttributeValue(XmlNode node, string name, string defaultValue)
		{
			if (node == null || node.Attributes == null)
				return defaultValue;
			XmlAttribute attr = node.Attributes[name];
			return attr == null ? defaultValue : attr.Value;
		}

		/// <summary>
		/// Reads a version written as the node's text ("7.0.3656.0") or, failing that, as its
		/// major, minor, build and revision attributes.
		/// </summary>
		public static Version XmlParseVersion(XmlNode node)
		{
			if (node == null)
				return null;
			string text = node.InnerText.Trim();
			if (text.Length > 0)
				return new Version(text);
			return new Version(int.Parse(XmlAttributeValue(node, "major", "0")), int.Parse(XmlAttributeValue(node, "minor", "0")),
				int.Parse(XmlAttributeValue(node, "build", "0")), int.Parse(XmlAttributeValue(node, "revision", "0")));
		}

		/// <summary>
		/// Builds an empty data set from the schema file named by the node's schema attribute, or from
		/// an xs:schema element inside the node.
		/// </summary>
		public static DataSet XmlParseDataSet(XmlNode node)
		{
			DataSet ds = new DataSet();
			string schema = XmlAttributeValue(node, "schema");
			if (schema != null)
			{
				using (Stream stream = Resolver.GetStream(Resolver.ResolveUri(node.BaseURI, schema)))
					ds.ReadXmlSchema(stream);
			}
			else
			{
				XmlNode schemaNode = node.SelectSingleNode("*[local-name()='schema']");
				if (schemaNode != null)
					ds.ReadXmlSchema(new XmlNodeReader(schemaNode));
			}
			return ds;
		}

		/// <summary>
		/// Null when the file does not exist.
		/// </summary>
		public static XmlReader OpenXmlReader(string path)
		{
			if (!File.Exists(path))
				return null;
			return XmlReader.Create(path);
		}

		public static XmlWriter CreateXmlWriter(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = Encoding.UTF8;
			return XmlWriter.Create(path, settings);
		}

		/// <summary>
		/// A relative path is kept in the user's application data folder.
		/// </summary>
		public static void SerializeObject(object value, string path)
		{
			path = Path.Combine(App.UserAppDataPath, path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			XmlSerializer serializer = new XmlSerializer(value.GetType());
			using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
				serializer.Serialize(writer, value);
		}

		/// <summary>
		/// Null when the file does not exist or does not hold an object of that type; a relative
		/// path is read from the user's application data folder.
		/// </summary>
		public static object DeserializeObject(Type type, string path)
		{
			path = Path.Combine(App.UserAppDataPath, path);
			if (!File.Exists(path))
				return null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(type);
				using (StreamReader reader = new StreamReader(path))
					return serializer.Deserialize(reader);
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		public static string GetValidFileName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}
	}
}
