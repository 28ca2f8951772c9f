/*
 * Extends XmlDataDocument with three public, mutable fields: a FileContent from
 * FileGroupDescriptorHelper defaulting to null, a file name defaulting to empty and a Boolean
 * defaulting to false. All three constructors pass their arguments straight to the base class.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;


namespace Garrotro.ProjectMate.Folder.Data {
	public class XmlDocumentCardDataDocument : XmlDataDocument {
		public FileGroupDescriptorHelper.FileContent EmailContent = null;
        public String FileName = string.Empty;
        public Boolean Shortcut = false;
        
		public XmlDocumentCardDataDocument(IContext context, Object[] id, Guid guid) : base(context, id, guid) {}
		public XmlDocumentCardDataDocument(IContext context, Guid guid) : base(context, guid) {}
		public XmlDocumentCardDataDocument(IContext context, IDataItem dataItem, Guid guid) : base(context, dataItem, guid) {}
	}
}
