namespace Garrotro.Adf.Admin.Generator {
	/// <summary>
	/// Writes the list presentation of the class's documents: its browse procedure and, when the
	/// procedure takes filter values, the filter.
	/// </summary>
	public class GridPresentationGenerator : GeneratorBase {
		public GridPresentationGenerator(Generator generator, FilterGenerator filterGenerator) : base(generator, "presentation") {
			this.filterGenerator = filterGenerator;
		}

		FilterGenerator filterGenerator;

		public override string FileName {
			get { return Generator.TableName + "Presentation.xml"; }
		}

		protected override void OnCreate() {
			WriteAttributeString("presentation-name", ClassName);
			WriteStartElement("documents");
			WriteStartElement("document");
			WriteAttributeString("guid", DocumentClass["Guid"].ToString());
			WriteEndElement();
			WriteEndElement();
			WriteStartElement("data-provider");
			WriteStartElement("command");
			WriteAttributeString("role", "browse");
			WriteAttributeString("name", DocumentClass["SPBrowse"].ToString());
			WriteEndElement();
			WriteEndElement();
			WriteStartElement("layout");
			WriteAttributeString("class", "Garrotro.Adf.UI.Layout.GridLayout, Garrotro.Adf");
			if (filterGenerator != null) {
				filterGenerator.RenderFilterForPresentation(this);
			}
			WriteEndElement();
		}
	}
}
