/*
 * Produces the document descriptor XML, whose root element is document, and writes the class's
 * small and large images as .png files named after its table. OnCreate runs inside the base
 * Create. It adds caption, image file names, window class and data source attributes, then a
 * data-provider element that names the schema file and lists the stored procedures. Save writes
 * each image in its own try block, so a failure is reported and the remaining files are still
 * written. It then writes the XML through the base, which requires that Create has run.
 */
namespace Garrotro.Adf.Admin.Generator {
	using System;
	using System.IO;
	using System.Xml;

	public class DocumentGenerator : GeneratorBase {
		#region Constructors

		public DocumentGenerator(Generator generator) : base(generator, "document") {
		}

		#endregion

		#region Properties
		public override string FileName {
			get { return Generator.TableName + "Document.xml"; }
		}
		public string LargeImageFileName {
			get {
				return DocumentClass["TableName"].ToString() + "_l.png";
			}
		}
		public string SmallImageFileName {
			get {
				return DocumentClass["TableName"].ToString() + "_s.png";
			}
		}
		#endregion
		#region Members
		/// <summary>
		/// Image errors, including a missing image whose DBNull value fails the byte[] cast, are
		/// shown to the user rather than thrown. Only base.Save can throw out of this method.
		/// </summary>
		public override void Save() {
			try {
				// Writes SmallImage to the _s file.
				FileStream smallImageFile = File.Create(FullPath(SmallImageFileName));
				byte[] smallImage = (byte[])DocumentClass["SmallImage"];
				smallImageFile.Write(smallImage, 0, smallImage.Length);
				smallImageFile.Close();
			} catch (Exception exception) {
				App.ShowError(exception);
			}

			try {
				FileStream largeImageFile = File.Create(FullPath(LargeImageFileName));
				byte[] largeImage = (byte[])DocumentClass["LargeImage"];
				largeImageFile.Write(largeImage, 0, largeImage.Length);
				largeImageFile.Close();
			} catch (Exception exception) {
				App.ShowError(exception);
			}
			base.Save();
		}
		#endregion
		#region Generator Members

		protected override void OnCreate() {
			WriteAttributeString("caption", ClassName);
			WriteAttributeString("image", LargeImageFileName);
			WriteAttributeString("small-image", SmallImageFileName);
			WriteAttributeString("window", Generator.WindowGenerator.WindowClass);
			WriteAttributeString("datasource", "Garrotro.Adf.Data.DataDocument, Garrotro.Adf.Business.Data");
			RenderDataProvider();
		}

		void RenderDataProvider() {
			WriteStartElement("data-provider");
			WriteStartElement("dataset");
			WriteAttributeString("schema", Generator.RetrieveSchema.DataSetName + ".xsd");
			WriteEndElement();
			RenderStoredProcedures();
			WriteEndElement();
		}

		/// <summary>
		/// Each procedure column that is not DBNull adds one command, always in the order retrieve,
		/// insert, update, delete, changestate. The ProcedureGenerator is handed this generator's
		/// open XmlWriter and the retrieve schema, so it must be created during Create.
		/// </summary>
		void RenderStoredProcedures() {
			ProcedureGenerator procedureGenerator = new ProcedureGenerator(base.XmlWriter, this.Generator.RetrieveSchema);
			if (DocumentClass["SPGet"] != DBNull.Value) {
				procedureGenerator.RenderCommand("retrieve", DocumentClass["SPGet"].ToString());
			}
			if (DocumentClass["SPCreate"] != DBNull.Value) {
				procedureGenerator.RenderCommand("insert", DocumentClass["SPCreate"].ToString());
			}
			if (DocumentClass["SPUpdate"] != DBNull.Value) {
				procedureGenerator.RenderCommand("update", DocumentClass["SPUpdate"].ToString());
			}
			if (DocumentClass["SPDelete"] != DBNull.Value) {
				procedureGenerator.RenderCommand("delete", DocumentClass["SPDelete"].ToString());
			}
			if (DocumentClass["SPChangeState"] != DBNull.Value) {
				procedureGenerator.RenderCommand("changestate", DocumentClass["SPChangeState"].ToString());
			}
		}
		#endregion
	}
}
