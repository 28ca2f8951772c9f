/*
 * Builds the registry of document types. The constructor first maps each XML node's guid to its
 * resolved description URI, then reads every row of adfuiClassBrowse into a Document indexed by
 * guid, class number and code. Schema loading is deferred: the three indexers and the enumerator's
 * Current load a document's description on first access. Count, CopyTo and GetDocumentCaption use
 * documents as they are, without loading.
 */
using System;
using System.Xml;
using System.Collections;
using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.Adf
{
	/// <summary>
	/// Коллекция описаний документов, зарегистированных в базе данных.
	/// </summary>
	public class DocumentCollection : ICollection
	{
		private Hashtable documents = new Hashtable();
		private Hashtable documentsByClass = new Hashtable();
		private Hashtable documentsByCode = new Hashtable();
		
		internal DocumentCollection(XmlNodeList nodes)
		{
			Hashtable mapGuidUri = new Hashtable();
			
			foreach(XmlNode node in nodes)
			{
				Guid guid = new Guid(node.Attributes["guid"].Value);
				Uri uri = Resolver.ResolveUri(new Uri(node.BaseURI), node.Attributes["uri"].Value);
				// A repeated guid among the nodes makes Hashtable.Add throw.
				mapGuidUri.Add(guid, uri);
			}
			
			using (AdfCommand cmd = App.DataManager.GetCommand("adfuiClassBrowse"))
				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					
					cn.Open();
					using (AdfDataReader rdr = cmd.ExecuteReader())
					{
						int iClass = rdr.GetOrdinal("Class");
						int iClassName = rdr.GetOrdinal("Code");
						int iCaption = rdr.GetOrdinal("Name");
						int iTableName = rdr.GetOrdinal("TableName");
						int iGuid = rdr.GetOrdinal("Guid");
						rdr.GetOrdinal("Comments");
						int iSmallImage = rdr.GetOrdinal("SmallImage");
						int iLargeImage = rdr.GetOrdinal("LargeImage");
						
						while (rdr.Read())
						{
							Guid key = rdr.GetGuid(iGuid);
							// A row whose guid has no XML node gets a null URI, so its later
							// schema load only marks it loaded.
							Uri uri = (Uri)mapGuidUri[key];
							byte[] smallImageData = null;
							byte[] largeImageData = null;
							
							if (!rdr.IsDBNull(iSmallImage))
								smallImageData = (byte[])rdr.GetValue(iSmallImage);
							
							if (!rdr.IsDBNull(iLargeImage))
								largeImageData = (byte[])rdr.GetValue(iLargeImage);
							
							Document document = new Document (
								key,
								rdr.GetInt16(iClass),
								rdr.GetString(iClassName),
								rdr.GetString(iCaption),
								rdr.IsDBNull (iTableName) ? string.Empty : rdr.GetString(iTableName),
								smallImageData, largeImageData, uri);
							
							// A repeated guid, class number or code makes Add throw and aborts
							// construction of the whole collection.
							documents.Add(key, document);
							documentsByClass.Add(document.Class, document);
							documentsByCode.Add(document.ClassName, document);
						}
					}
				}
		}
		
		/// <summary>
		/// Количество элементов в коллекции.
		/// </summary>
		public int Count
		{
			get { return documents.Count; }
		}
		
		private static Document EnsureLoaded(Document document)
		{
			// Unknown keys give null, which is passed through unchanged.
			if (document != null)
			{
				if (!document.Loaded)
					document.LoadDocumentSchema();
				
				return document;
			}
			else
				return null;
		}

		public bool GetDocumentCaption(Guid key, out string caption)
		{
			// Reads only the caption set at construction, so the description is not loaded.
			Document document = (Document)documents[key];
			if (document == null)
			{
				caption = null;
				return false;
			}
			caption = document.Caption;
			return true;
		}

		/// <summary>
		/// Доступ к документу по индексу.
		/// </summary>
		public Document this[short @class]
		{
			get { return EnsureLoaded ((Document)documentsByClass[@class]); }
		}

		/// <summary>
		/// Доступ к документу по идентификатору типов.
		/// </summary>
		public Document this[string className]
		{
			get { return EnsureLoaded ((Document)documentsByCode[className]); }
		}
		
		/// <summary>
		/// Доступ к документу по идентификатору.
		/// </summary>
		public Document this[Guid key]
		{
			get { return EnsureLoaded((Document)documents[key]); }
		}
		
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		
		public void CopyTo(Array array, int index)
		{
			// Copies the Document objects without loading their descriptions.
			documents.Values.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			return new DocumentEnumerator(documents.Values);
		}
		
		/// <summary>
		/// Enumerates a snapshot of the values taken when enumeration starts, in Hashtable order.
		/// Each document's description is loaded the first time it is returned as Current.
		/// </summary>
		private class DocumentEnumerator : IEnumerator
		{
			private Document[] documents;
			private Document current;
			private int index = -1;
			
			public DocumentEnumerator(ICollection documents)
			{
				this.documents = new Document[documents.Count];
				documents.CopyTo(this.documents, 0);
			}
			
			public void Reset()
			{
				index = -1;
				current = null;
			}
			
			public object Current
			{
				get
				{
					if (!current.Loaded)
						current.LoadDocumentSchema();
					
					return current;
				}
			}
			
			public bool MoveNext()
			{
				if (index < documents.Length - 1)
				{
					index += 1;
					current = (Document)documents[index];
					
					return true;
				}
				
				return false;
			}
		}
	}
}
