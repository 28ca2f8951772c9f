/*
 * Base for importable records built from an XML node: ID starts at -1 until set, and subclasses
 * supply Save and WriteToXml.
 */
using System.Xml;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
	public abstract class ImportEntity : XmlObject
	{
		private int id = -1;

		public ImportEntity(XmlNode node) : base(node)
		{
		}


		#region Public properties

		internal int ID
		{
			get { return this.id; }
			set { this.id = value; }
		}
		#endregion

		#region Public functions

		public abstract void WriteToXml(XmlTextWriter writer);
		public abstract ImportResult Save(bool bUpdate, int flag);
		#endregion
	}
}
