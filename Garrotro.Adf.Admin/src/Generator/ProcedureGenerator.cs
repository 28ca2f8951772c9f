namespace Garrotro.Adf.Admin.Generator {
	using System.Data;
	using System.Xml;

	/// <summary>
	/// Writes the commands of a document's data provider: one command element per data role,
	/// naming its stored procedure (its parameters come from the server).
	/// </summary>
	public class ProcedureGenerator {
		public ProcedureGenerator(XmlWriter writer, DataSet schema) {
			this.writer = writer;
		}

		XmlWriter writer;

		public void RenderCommand(string role, string procedureName) {
			writer.WriteStartElement("command");
			writer.WriteAttributeString("role", role);
			writer.WriteAttributeString("name", procedureName);
			writer.WriteEndElement();
		}
	}
}
