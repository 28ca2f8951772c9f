using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Booking.Data
{
	public abstract partial class DocumentObject : IXmlSerializable
	{
		/// <summary>
		/// Document Object creation flags
		/// </summary>
		[Flags]
			private enum DocumentObjectFlags
		{
			Modified = 0x0001,		// The document object needs to be saved
			PartiallyLoaded = 0x0002,		// The document object is partially loaded
			Loaded = 0x0004,		// The document object is loaded with all information
		}

		private int _id;
		private short _class;
		private int _state;
		private string _fileAs;
		private byte _flag;
		private DocumentObjectFlags _flags;

		/// <summary>
		/// New objects get a fresh negative ID from the shared counter.
		/// </summary>
		protected DocumentObject( short @class )
		{
			_id = GetNewDocumentID();
			_class = @class;
			_flag = 0;
			_fileAs = String.Empty;
			_flags = 0;
			_state = 0;
		}


		/// <summary>
		/// Instance
		/// </summary>
		/// <param name="class">Class</param>
		/// <param name="id">ID</param>
		protected DocumentObject( short @class, int id )
		{
			_id = id;
			_class = @class;
			_flags = 0;
		}

		// Negative index so that new documents get negative numbers
		private static int GlobalDocumentIndex = -1;

		/// <summary>
		/// Get new Document ID
		/// </summary>
		private static int GetNewDocumentID()
		{
			// The first call returns -2, not -1. The decrement is not atomic across threads.
			return --GlobalDocumentIndex;
		}

		/// <summary>
		/// Check for loaded flag
		/// </summary>
		/// <returns>True if flag is on</returns>
		private bool IsLoaded()
		{
			return ( _flags & DocumentObjectFlags.Loaded ) != 0;
		}

		/// <summary>
		/// Check for modified flag
		/// </summary>
		/// <returns>True if flag is on</returns>
		private bool IsModified()
		{
			return ( _flags & DocumentObjectFlags.Modified ) != 0;
		}

		/// <summary>
		/// The ID of the document
		/// </summary>
		public int ID
		{
			get
			{
				return _id;
			}
		}

		/// <summary>
		/// The class ID of the document
		/// </summary>
		/// <remarks>
		/// Every document being class of 'document object' has a different class
		/// </remarks>
		public short Class
		{
			get
			{
				return _class;
			}
		}

		/// <summary>
		/// The state of the document
		/// </summary>
		/// <remarks>
		/// The state indicates a specific state associated with each class of
		/// object.
		/// </remarks>
		public int State
		{
			get
			{
				return _state;
			}
		}

		/// <summary>
		/// 'File As' for this document
		/// </summary>
		public string FileAs
		{
			get
			{
				return _fileAs;
			}
			set
			{
				_fileAs = value;
			}
		}

		public byte Flag
		{
			get
			{
				return _flag;
			}
		}

		/// <summary>
		/// Saves document object
		/// </summary>
		public virtual void Save()
		{
			// GetMethodName is defined elsewhere in the partial class; the XML comes from the
			// overridable WriteXml.
			App.DataManager.Execute( GetMethodName(),GetXml() );
		}

		#region Xml Serialization
		/// <summary>
		/// Writes nothing by default; a derived type must override it for Save to send any content.
		/// </summary>
		public virtual void WriteXml( XmlWriter writer )
		{
		}

		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		public virtual void ReadXml( XmlReader reader )
		{

		}

		public string GetXml()
		{
			StringBuilder buffer = new StringBuilder();
			StringWriter sw = new StringWriter( buffer );
			// Closing the writers flushes them, so the buffer is complete before it is read.
			XmlTextWriter tw = new XmlTextWriter( sw );
			WriteXml( tw );
			tw.Close();
			sw.Close();
			return buffer.ToString();
		}
		#endregion
	}
}
