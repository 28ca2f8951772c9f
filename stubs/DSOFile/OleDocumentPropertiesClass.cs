// Stand-in for DSOFile (Microsoft's Dsofile.dll COM interop): the properties of an Office file. It keeps them in
// the file's own parts where the format allows it, the Office Open XML package (docProps/custom.xml for the
// custom properties, docProps/core.xml for subject, comments and category); other files have no properties here.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace DSOFile
{
	public enum dsoFileOpenOptions
	{
		dsoOptionDefault = 0
	}

	public class OleDocumentPropertiesClass
	{
		internal static readonly XNamespace Custom = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
		internal static readonly XNamespace Vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
		static readonly XNamespace Cp = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
		static readonly XNamespace Dc = "http://purl.org/dc/elements/1.1/";
		string path;
		bool readOnly;
		XDocument custom, core;

		public CustomProperties CustomProperties { get; private set; }
		public SummaryProperties SummaryProperties { get; private set; }

		public void Open(string sFileName, bool ReadOnly, dsoFileOpenOptions Options)
		{
			path = sFileName;
			readOnly = ReadOnly;
			if (IsPackage(path))
				using (ZipArchive zip = ZipFile.OpenRead(path))
				{
					custom = Read(zip, "docProps/custom.xml");
					core = Read(zip, "docProps/core.xml");
				}
			custom = custom ?? new XDocument(new XElement(Custom + "Properties"));
			core = core ?? new XDocument(new XElement(Cp + "coreProperties"));
			CustomProperties = new CustomProperties(custom.Root);
			SummaryProperties = new SummaryProperties(core.Root, Cp + "category", Dc + "description", Dc + "subject");
		}

		public void Close(bool SaveBeforeClose)
		{
			if (SaveBeforeClose && !readOnly && IsPackage(path))
				using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
				{
					Write(zip, "docProps/custom.xml", custom);
					Write(zip, "docProps/core.xml", core);
				}
			path = null;
		}

		static bool IsPackage(string path)
		{
			using (FileStream stream = File.OpenRead(path))
				return stream.ReadByte() == 'P' && stream.ReadByte() == 'K';
		}

		static XDocument Read(ZipArchive zip, string name)
		{
			ZipArchiveEntry entry = zip.GetEntry(name);
			if (entry == null)
				return null;
			using (Stream stream = entry.Open())
				return XDocument.Load(stream);
		}

		static void Write(ZipArchive zip, string name, XDocument document)
		{
			ZipArchiveEntry entry = zip.GetEntry(name);
			if (entry == null && !document.Root.HasElements)
				return;
			if (entry != null)
				entry.Delete();
			using (Stream stream = zip.CreateEntry(name).Open())
				document.Save(stream);
		}
	}
}
