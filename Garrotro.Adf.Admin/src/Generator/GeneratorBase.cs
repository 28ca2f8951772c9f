/*
 * Base for generators that each build one XML descriptor in memory and save it as a UTF-8 file
 * under the generator's config path. Create opens an indented XmlTextWriter over a fresh string
 * buffer, writes the XML declaration and a root element named by the subclass's tag, lets OnCreate
 * fill it and marks Created. It closes the writers in finally, even when generation fails. The
 * protected write helpers work only during Create, because only then does a writer exist. Body and
 * Save read the buffer, so they need Create to have run first.
 */
namespace Garrotro.Adf.Admin.Generator {
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Globalization;

	using Garrotro.Adf.Data;

	public abstract class GeneratorBase {
		#region Constructors

		protected GeneratorBase(Generator generator, string tag) {
			this.generator = generator;
			this.tag = tag;
		}

		#endregion
		#region Member Variables

		Generator generator;
		StringBuilder buffer;
		XmlTextWriter xmlWriter;
		StringWriterInternal writer;

		public abstract string FileName { get; }
		/// <summary>
		/// Reports UTF-8, so the XML declaration names utf-8, matching the encoding Save writes
		/// with; a plain StringWriter reports UTF-16.
		/// </summary>
		private class StringWriterInternal : StringWriter {
			public StringWriterInternal(StringBuilder buffer, IFormatProvider formatProvider) : base(buffer, formatProvider) {}
			public override Encoding Encoding {
				get { return Encoding.UTF8; }
			}
		}
		#endregion
		#region Members
		protected abstract void OnCreate();
		#endregion
		#region Properties
		protected Generator Generator {
			get {
				return generator;
			}
		}
		public IDataItem DocumentClass {
			get {
				return generator.DocumentClass;
			}
		}
		public string ClassName {
			get {
				return DocumentClass["Name"].ToString();
			}
		}
		public string Body {
			get {
				return buffer.ToString();
			}
		}
		#endregion
		#region Writer Members
		protected virtual void CreateXmlWriter() {
			buffer = new StringBuilder();
			writer = new StringWriterInternal(buffer, CultureInfo.InvariantCulture);
			xmlWriter = new XmlTextWriter(writer);
			xmlWriter.Formatting = Formatting.Indented;
		}
		/// <summary>
		/// The writers are nulled after closing, so a second Close does nothing and XmlWriter is
		/// null outside Create; the buffer stays for Body.
		/// </summary>
		protected virtual void Close() {
			if (xmlWriter != null) {
				xmlWriter.Close();
				writer.Close();

				xmlWriter = null;
				writer = null;
			}
		}
		/// <summary>
		/// Lets helper generators write into the same open document.
		/// </summary>
		internal XmlWriter XmlWriter {
			get {
				return xmlWriter;
			}
		}
		protected void WriteStartElement(string name) {
			XmlWriter.WriteStartElement(name);
		}
		protected void WriteEndElement() {
			XmlWriter.WriteEndElement();
		}
		protected void WriteAttributeString(string name, string value) {
			XmlWriter.WriteAttributeString(name, value);
		}
		void WriteStartDocument() {
			XmlWriter.WriteStartDocument();
		}
		void WriteEndDocument() {
			XmlWriter.WriteEndDocument();
		}
		protected void WriteComment(string value) {
			XmlWriter.WriteComment(value);
		}
		#endregion
		#region Utility Members
		/// <summary>
		/// Path.Combine returns relativePath unchanged when it is absolute.
		/// </summary>
		internal string FullPath(string relativePath) {
			return Path.Combine(this.Generator.ConfigPath, relativePath);
		}
		#endregion

		#region Members
		string tag;
		public string Tag {
			get { return tag; }
		}
		bool created;
		public bool Created {
			get { return created; }
		}
		/// <summary>
		/// Each call starts a new buffer, so a repeat call replaces the previous Body. If OnCreate
		/// throws, Body keeps the partial XML and Created keeps its earlier value.
		/// </summary>
		public void Create() {
			CreateXmlWriter();
			try {
				WriteStartDocument();
				WriteStartElement(Tag);

				OnCreate();

				WriteEndElement();
				WriteEndDocument();
				created = true;
			} finally {
				Close();
			}
		}
		/// <summary>
		/// Overwrites any existing file, and Encoding.UTF8 makes the StreamWriter emit a byte order
		/// mark first.
		/// </summary>
		public virtual void Save() {
			StreamWriter writer = new StreamWriter(FullPath(this.FileName), false, Encoding.UTF8);
			writer.Write(this.Body);
			writer.Close();
		}
		#endregion
	}
}
