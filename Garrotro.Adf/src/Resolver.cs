using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Resolves configuration-relative addresses (files or http) and loads XML documents, images,
	/// streams and data sets from them.
	/// </summary>
	public static class Resolver
	{
		private static readonly XmlUrlResolver resolver = new XmlUrlResolver();

		public static XmlResolver XmlResolver
		{
			get { return resolver; }
		}

		/// <summary>
		/// relativeUri may use backslashes (".\file.xml"); an absolute address is returned as it is.
		/// </summary>
		public static Uri ResolveUri(Uri baseUri, string relativeUri)
		{
			relativeUri = relativeUri.Replace('\\', '/');
			return baseUri == null ? ToUri(relativeUri) : new Uri(baseUri, relativeUri);
		}

		/// <summary>
		/// baseUri is an address or a file path, absolute or relative to the current folder.
		/// </summary>
		public static Uri ResolveUri(string baseUri, string relativeUri)
		{
			return ResolveUri(string.IsNullOrEmpty(baseUri) ? null : ToUri(baseUri), relativeUri);
		}

		private static Uri ToUri(string value)
		{
			Uri uri;
			if (Uri.TryCreate(value, UriKind.Absolute, out uri) && (uri.Scheme != Uri.UriSchemeFile || Path.IsPathRooted(uri.LocalPath)))
				return uri;
			return new Uri(Path.GetFullPath(value.Replace('\\', '/')));
		}

		public static Stream GetStream(Uri uri)
		{
			return (Stream)resolver.GetEntity(uri, null, typeof(Stream));
		}

		public static XmlDocument GetXmlDocument(Uri uri)
		{
			XmlDocument document = new XmlDocument();
			document.Load(uri.AbsoluteUri);
			return document;
		}

		public static Bitmap GetBitmap(Uri uri)
		{
			using (Stream stream = GetStream(uri))
			using (Bitmap image = new Bitmap(stream))
				return new Bitmap(image);
		}

		/// <summary>
		/// Null when no image is named.
		/// </summary>
		public static Bitmap GetBitmap(string baseUri, string relativeUri)
		{
			if (string.IsNullOrEmpty(relativeUri))
				return null;
			return GetBitmap(ResolveUri(baseUri, relativeUri));
		}

		public static Bitmap GetBitmap(Uri baseUri, string relativeUri)
		{
			if (string.IsNullOrEmpty(relativeUri))
				return null;
			return GetBitmap(ResolveUri(baseUri, relativeUri));
		}

		/// <summary>
		/// Reads a data set from a schema (XSD) or from data with an inline schema.
		/// </summary>
		public static DataSet GetDataSet(Uri uri)
		{
			DataSet ds = new DataSet();
			using (Stream stream = GetStream(uri))
				ds.ReadXml(stream);
			return ds;
		}

		/// <summary>
		/// Returns a local file path for the address; remote content is copied to a temporary file
		/// with the same extension.
		/// </summary>
		public static string UriToTempFile(Uri uri)
		{
			if (uri.IsFile)
				return uri.LocalPath;
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(uri.AbsolutePath));
			using (Stream source = GetStream(uri))
			using (FileStream target = File.Create(path))
				source.CopyTo(target);
			Shell.AppendTemporaryFile(path);
			return path;
		}

		public static string UriToTempFile(string uri)
		{
			return UriToTempFile(ToUri(uri));
		}
	}
}
