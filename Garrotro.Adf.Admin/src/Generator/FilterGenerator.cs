/*
 * Produces the filter descriptor XML, whose root element is filter, from the parameters of the
 * class's browse stored procedure, which the constructor fetches by its SPBrowse name. Every loop
 * reads parameters from index 1 on. An @StateSelector parameter, matched in any letter case,
 * yields three things: a State radio group with a fixed first choice followed by one choice per
 * class state, a binding of that group's SelectedIndex to StateSelector, and a default filter
 * value of 1 in a grid presentation.
 */
namespace Garrotro.Adf.Admin.Generator {
	using System;
	using System.Data.SqlClient;
	using System.Xml;

	using Garrotro.Adf;
	using Garrotro.Adf.Data;

	public class FilterGenerator : GeneratorBase {
		#region Constructors

		public FilterGenerator(Generator generator) : base(generator, "filter") {
			// SPBrowse must hold a procedure name; a DBNull value fails the string cast here.
			command = App.DataManager.GetCommand((string)generator.DocumentClass["SPBrowse"]);
		}

		#endregion

		#region Member Variables
		AdfCommand command;
		#endregion
		#region Properties
		/// <summary>
		/// False when the command has zero or one parameter, that is, when the render loops, which
		/// start at index 1, would find nothing to emit.
		/// </summary>
		public bool Required {
			get {
				return command.Parameters.Count > 1;
			}
		}
		public override string FileName {
			get { return Generator.TableName + "Filter.xml"; }
		}
		#endregion
		#region Generator Members
		protected override void OnCreate() {
			WriteAttributeString("class", "Garrotro.Adf.UI.FilterControl, Garrotro.Adf.UI.Filter");
			WriteStartElement("controls");
			RenderControls();
			WriteEndElement();
			WriteStartElement("bindings");
			RenderBindings();
			WriteEndElement();
		}

		void RenderControls() {
			for (int i = 1; i < this.command.Parameters.Count; i++) {
				SqlParameter parameter = this.command.Parameters[i];
				if (parameter.ParameterName.ToUpper() == "@STATESELECTOR") {
					RenderStateSelector();
				}
			}
		}

		void RenderStateSelector() {
			WriteStartElement("group");
			WriteAttributeString("name", "State");
			WriteAttributeString("text", "Состояние");
			RenderRadio("Не важно");
			// Radio order defines the index: choice 0 is the fixed first one and state k (counting
			// from 0) is choice k+1. The default filter value 1 therefore selects the first state.
			foreach (StateMetadata stateMetadata in this.Generator.ClassMetadata.States) {
				RenderRadio(stateMetadata.Name);
			}
			WriteEndElement();
		}

		void RenderRadio(string text) {
			WriteStartElement("radio");
			WriteAttributeString("text", text);
			WriteEndElement();
		}

		void RenderBindings() {
			for (int i = 1; i < this.command.Parameters.Count; i++) {
				SqlParameter parameter = this.command.Parameters[i];
				if (parameter.ParameterName.ToUpper() == "@STATESELECTOR") {
					RenderBinding("State", "SelectedIndex", "StateSelector");
				}
			}
		}

		void RenderBinding(string controlName, string propertyName, string dataMember) {
			WriteStartElement("binding");
			WriteAttributeString("control", controlName);
			WriteAttributeString("property", propertyName);
			WriteAttributeString("data-member", dataMember);
			WriteEndElement();
		}
		#endregion
		#region Presentation Members

		/// <summary>
		/// Writes into the presentation generator's writer, not this one's, so it must run while
		/// that writer is open during its Create. The filter is referenced by this generator's file
		/// name.
		/// </summary>
		public void RenderFilterForPresentation(GridPresentationGenerator presentationGenerator) {
			XmlWriter writer = presentationGenerator.XmlWriter;
			writer.WriteStartElement("filter");
			writer.WriteAttributeString("uri", this.FileName);
			writer.WriteEndElement();
			writer.WriteStartElement("filter-values");
			RenderFilterValues(writer);
			writer.WriteEndElement();
		}

		void RenderFilterValues(XmlWriter writer) {
			for (int i = 1; i < this.command.Parameters.Count; i++) {
				SqlParameter parameter = this.command.Parameters[i];
				if (parameter.ParameterName.ToUpper() == "@STATESELECTOR") {
					RenderFilterValue(writer, "StateSelector", typeof(int).FullName, "1");
				}
			}
		}

		void RenderFilterValue(XmlWriter writer, string name, string type, string value) {
			writer.WriteStartElement("filter-value");
			writer.WriteAttributeString("name", name);
			writer.WriteAttributeString("type", type);
			writer.WriteAttributeString("value", value);
			writer.WriteEndElement();
		}
		#endregion
	}
}
