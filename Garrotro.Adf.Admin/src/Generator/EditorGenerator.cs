/*
 * Produces the editor descriptor XML, whose root element is presentation, naming the editor
 * control class for a table. The class is chosen from the first table of the retrieve schema. A
 * Code column picks the dictionary-item control; otherwise a FileAs column picks the named-item
 * control; otherwise the plain editor control is used. Only the first two get a bindings element.
 * In it, every column outside skipList binds to a control named by a type prefix plus the column
 * name, except Flag, FileAs, Code and Comments, which use fixed control names.
 */
namespace Garrotro.Adf.Admin.Generator {
	using System;
	using System.Data;
	using System.Globalization;

	public class EditorGenerator : GeneratorBase {
		#region Constructors

		public EditorGenerator(Generator generator) : base(generator, "presentation") {
		}

		#endregion

		#region Member Variables
		/// <summary>
		/// Assembly-qualified type names written into the class attribute; OnCreate compares the
		/// chosen one with EditorControlClass to decide whether any bindings are written.
		/// </summary>
		const string EditorControlClass = "Garrotro.Adf.UI.EditorControl, Garrotro.Adf";
		const string NamedItemControlClass = "Garrotro.Adf.UI.NamedItemControl, Garrotro.Adf.Business.UI";
		const string DictionaryItemControlClass = "Garrotro.Adf.UI.DictionaryItemControl, Garrotro.Adf.Business.UI";
		#endregion
		#region Properties
		public override string FileName {
			get { return Generator.TableName + "Editor.xml"; }
		}
		#endregion
		#region Generator Members

		protected override void OnCreate() {
			string controlClass = GetControlClass();
			WriteAttributeString("class", controlClass);
			if (controlClass != EditorControlClass) {
				WriteStartElement("bindings");
				RenderBindings();
				WriteEndElement();
			}
		}

		/// <summary>
		/// Code is tested after FileAs, so it wins when both columns exist: a table with FileAs and
		/// Code gets DictionaryItemControlClass.
		/// </summary>
		private string GetControlClass() {
			DataTable table = this.Generator.RetrieveSchema.Tables[0];
			string controlClass = EditorControlClass;
			if (table.Columns.Contains("FileAs")) {
				controlClass = NamedItemControlClass;
			}
			if (table.Columns.Contains("Code")) {
				controlClass = DictionaryItemControlClass;
			}
			return controlClass;
		}

		void RenderBindings() {
			DataTable table = this.Generator.RetrieveSchema.Tables[0];
			foreach (DataColumn column in table.Columns) {
				// Array.IndexOf compares names exactly and case-sensitively, so "id" would not be
				// skipped.
				if (Array.IndexOf(skipList, column.ColumnName) < 0) {
					switch (column.ColumnName) {
						case "Flag":
							RenderBinding("comboFlag", "SelectedIndex", "Flag", false);
							break;

						case "FileAs":
							RenderBinding("textFileAs", "Text", "FileAs", false);
							RenderBinding("textFileAs", "MaxLength", column.MaxLength);
							break;

						case "Code":
							RenderBinding("textCode", "Text", "Code", false);
							RenderBinding("textCode", "MaxLength", column.MaxLength);
							break;

						case "Comments":
							RenderBinding("textComments", "Text", "Comments", false);
							RenderBinding("textComments", "MaxLength", column.MaxLength);
							break;

						default:
							RenderBindingForColumn(column);
							break;
					}
				}
			}
		}

		/// <summary>
		/// The column type picks the control prefix and property. For example, an int column
		/// CustomerID ends in ID and binds comboCustomerID.Value, while an int column Quantity
		/// binds numericQuantity.Value. String columns also get their MaxLength, and DateTime
		/// columns a fixed MinDate.
		/// </summary>
		void RenderBindingForColumn(DataColumn column) {
			if (column.DataType == typeof(string)) {
				RenderBinding("text" + column.ColumnName, "Text", column.ColumnName, column.ReadOnly);
				RenderBinding("text" + column.ColumnName, "MaxLength", column.MaxLength);
			} else if (column.DataType == typeof(DateTime)) {
				RenderBinding("calendar" + column.ColumnName, "BindableValue", column.ColumnName, column.ReadOnly);
				RenderBinding("calendar" + column.ColumnName, "MinDate", new DateTime(1753, 1, 1));
			} else if (column.DataType == typeof(int)) {
				if (column.ColumnName.EndsWith("ID")) {
					RenderBinding("combo" + column.ColumnName, "Value", column.ColumnName, column.ReadOnly);
				} else {
					RenderBinding("numeric" + column.ColumnName, "Value", column.ColumnName, column.ReadOnly);
				}
			} else if (column.DataType == typeof(decimal)) {
				RenderBinding("numeric" + column.ColumnName, "Value", column.ColumnName, column.ReadOnly);
			} else if (column.DataType == typeof(bool)) {
				RenderBinding("check" + column.ColumnName, "Checked", column.ColumnName, column.ReadOnly);
			} else if (column.DataType == typeof(short)) {
				// short columns are passed over without any binding.
				return;
			} else {
				// Any other column type aborts generation; Create's finally still closes the
				// writer, and Created is not set.
				throw new NotImplementedException(string.Format("not implement for {0} of {1}", column.ColumnName, column.DataType));
			}
		}

		/// <summary>
		/// Writes a constant value instead of a data-member, always marked readOnly. The invariant
		/// culture keeps the text independent of the machine's locale: a MaxLength of 50 becomes
		/// "50", and the MinDate becomes "01/01/1753 00:00:00".
		/// </summary>
		void RenderBinding(string control, string property, object value) {
			WriteStartElement("binding");
			WriteAttributeString("control", control);
			WriteAttributeString("property", property);
			WriteAttributeString("value", Convert.ToString(value, CultureInfo.InvariantCulture));
			WriteAttributeString("readOnly", "true");
			WriteEndElement();
		}

		/// <summary>
		/// A read-only column gets the readOnly attribute plus a second binding that sets the same
		/// control's Enabled property through the expression false.
		/// </summary>
		void RenderBinding(string control, string property, string dataMember, bool readOnly) {
			WriteStartElement("binding");
			WriteAttributeString("control", control);
			WriteAttributeString("property", property);
			WriteAttributeString("data-member", dataMember);
			if (readOnly) {
				WriteAttributeString("readOnly", "true");
			}
			WriteEndElement();
			if (readOnly) {
				WriteStartElement("binding");
				WriteAttributeString("control", control);
				WriteAttributeString("property", "Enabled");
				WriteAttributeString("expression", "false");
				WriteEndElement();
			}
		}
		#endregion
		#region Member Variables
		/// <summary>
		/// Columns with these exact names never get a binding, not even the constant ones.
		/// </summary>
		static readonly string[] skipList = new string[] { "ID", "Class", "State", "Guid", "Created", "CreatedBy", "Modified", "ModifiedBy", "Timestamp" };
		#endregion
	}
}
