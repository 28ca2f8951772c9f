namespace Garrotro.Adf.Admin.Generator {
	/// <summary>
	/// Writes the document's window, whose one link is the editor. WindowClass is the key the
	/// window takes in the window manager of config.xml.
	/// </summary>
	public class WindowGenerator : GeneratorBase {
		public WindowGenerator(Generator generator) : base(generator, "framewindow") {
		}

		public override string FileName {
			get { return Generator.TableName + "Window.xml"; }
		}
		public string WindowClass {
			get { return Generator.TableName; }
		}

		protected override void OnCreate() {
			WriteAttributeString("title", ClassName);
			WriteStartElement("link-manager");
			WriteStartElement("link");
			WriteAttributeString("text", ClassName);
			WriteAttributeString("uri", Generator.TableName + "Editor.xml");
			WriteEndElement();
			WriteEndElement();
		}
	}
}
