namespace Garrotro.Adf.Admin.Generator {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;

	using Garrotro.Adf.Data;
	using Garrotro.Adf.UI;

	/// <summary>
	/// Writes the XML definitions of one document class (a row of the class table) into
	/// ConfigPath: its window, its document with images and dataset schema, its editor and, when
	/// the class has a browse procedure, its filter and list presentation.
	/// </summary>
	public class Generator {
		#region Constructors

		public Generator(DataRow documentClass, string configPath) {
			this.documentClass = new SelectedItem(documentClass);
			this.classMetadata = new ClassMetadata(documentClass);
			this.configPath = configPath;
			this.windowGenerator = new WindowGenerator(this);
		}

		#endregion
		#region Member Variables

		IDataItem documentClass;
		ClassMetadata classMetadata;
		string configPath;
		WindowGenerator windowGenerator;
		DataSet retrieveSchema;

		#endregion
		#region Properties

		public IDataItem DocumentClass {
			get { return documentClass; }
		}
		public ClassMetadata ClassMetadata {
			get { return classMetadata; }
		}
		public string ConfigPath {
			get { return configPath; }
		}
		public string TableName {
			get { return DocumentClass["TableName"].ToString(); }
		}
		public WindowGenerator WindowGenerator {
			get { return windowGenerator; }
		}
		/// <summary>
		/// The columns the class's get procedure returns (run once with empty arguments), as
		/// dataset TableNameData with table TableName.
		/// </summary>
		public DataSet RetrieveSchema {
			get {
				if (retrieveSchema == null) {
					DataSet dataSet = new DataSet(TableName + "Data");
					using (AdfCommand command = App.DataManager.GetCommand((string)DocumentClass["SPGet"])) {
						foreach (SqlParameter parameter in command.Parameters) {
							if (parameter.Direction != ParameterDirection.ReturnValue) {
								parameter.Value = DBNull.Value;
							}
						}
						using (AdfDataAdapter adapter = new AdfDataAdapter(command)) {
							adapter.TableMappings.Add("Table", TableName);
							adapter.Fill(dataSet);
						}
					}
					retrieveSchema = dataSet;
				}
				return retrieveSchema;
			}
		}

		#endregion
		#region Members

		public void Generate() {
			Directory.CreateDirectory(ConfigPath);
			Write(WindowGenerator);
			Write(new DocumentGenerator(this));
			Write(new EditorGenerator(this));
			RetrieveSchema.WriteXmlSchema(Path.Combine(ConfigPath, RetrieveSchema.DataSetName + ".xsd"));
			if (DocumentClass["SPBrowse"] != DBNull.Value) {
				FilterGenerator filterGenerator = new FilterGenerator(this);
				if (filterGenerator.Required) {
					Write(filterGenerator);
				}
				Write(new GridPresentationGenerator(this, filterGenerator.Required ? filterGenerator : null));
			}
		}

		static void Write(GeneratorBase generator) {
			generator.Create();
			generator.Save();
		}

		#endregion
	}
}
