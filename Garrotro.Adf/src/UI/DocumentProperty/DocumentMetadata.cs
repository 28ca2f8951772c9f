/*
 * Holds the user-defined fields of one document class and the shared catalog of field types and
 * display formats they use. The static constructor fills the catalog once, keyed first by type
 * name and then by format key. Create reads a class's field rows from the database and resolves
 * each row's Type and Format text against that catalog. GetValues then passes the loaded fields to
 * a FieldValueCollection, which reads one document's values.
 */
using System;
using System.Data;

using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.DocumentProperty
{
	internal class DocumentMetadata
	{
		private short classId;
		private UserFieldCollection userFields;
		private static readonly UserFieldTypeCollection types;

		/// <summary>
		/// Runs once per process, so every format example is rendered in the culture current at
		/// that moment, and the Date/Time examples show the time the type was first used, not the
		/// time a list is opened.
		/// </summary>
		static DocumentMetadata()
		{
			// This local shadows the static field and is assigned to it only after all six types
			// are added.
			UserFieldTypeCollection types = new UserFieldTypeCollection();
      
			UserFieldType fieldType;
			string formatExample;

			// Text
			fieldType = new UserFieldType("Text", Properties.Resources.DM_Text, typeof(string));
			fieldType.Formats.Add(new TypeFormat("Text", Properties.Resources.DM_Text, String.Empty));
			types.Add(fieldType);

			// Number
			fieldType = new UserFieldType("Number", Properties.Resources.DM_Number, typeof(decimal));
			formatExample = String.Format(Properties.Resources.DM_AllDigits, 1234.567M, -1234.567M);
			// The custom pattern groups thousands and keeps up to eight decimals without trailing
			// zeros: under an English culture, 1234.567 shows as 1,234.567, where N2 would give
			// 1,234.57.
			fieldType.Formats.Add(new TypeFormat("N", formatExample, "#,##0.########"));
			formatExample = String.Format(Properties.Resources.DM_Truncated, 1234.567M, -1234.567M);
			fieldType.Formats.Add(new TypeFormat("N0", formatExample, "N0"));
			formatExample = String.Format(Properties.Resources.DM_1Decimal, 1234.567M, -1234.567M);
			fieldType.Formats.Add(new TypeFormat("N1", formatExample, "N1"));
			formatExample = String.Format(Properties.Resources.DM_2Decimal, 1234.567M, -1234.567M);
			fieldType.Formats.Add(new TypeFormat("N2", formatExample, "N2"));
			formatExample = String.Format(Properties.Resources.DM_Raw, 1234.567M, -1234.567M);
			// The key NONE appears again under Yes/No, which works because keys need to be unique
			// only within one type's format collection, where a repeat would throw.
			fieldType.Formats.Add(new TypeFormat("NONE", formatExample, String.Empty));
			types.Add(fieldType);

			// Percent
			fieldType = new UserFieldType("Percent", Properties.Resources.DM_Percent, typeof(decimal));
			formatExample = String.Format(Properties.Resources.DM_PercentAllDigits, 0.654321M);
			// The % in a custom pattern multiplies by 100, so 0.654321 shows as 65.4321%.
			fieldType.Formats.Add(new TypeFormat("P", formatExample, "#,##0.########%"));		
			formatExample = String.Format(Properties.Resources.DM_PercentTruncated, 0.654321M);
			fieldType.Formats.Add(new TypeFormat("P0", formatExample, "P0"));
			formatExample = String.Format(Properties.Resources.DM_Percent1Decimal, 0.654321M);
			fieldType.Formats.Add(new TypeFormat("P1", formatExample, "P1"));
			formatExample = String.Format(Properties.Resources.DM_Percent2Decimal, 0.654321M);
			fieldType.Formats.Add(new TypeFormat("P2", formatExample, "P2"));
			types.Add(fieldType);
			
			// Money
			fieldType = new UserFieldType("Money", Properties.Resources.DM_Money, typeof(decimal));
			// The currency symbol and its placement come from the current culture, the same as
			// with the C and C0 specifiers this type stores.
			formatExample = String.Format("{0:C}    {1:C}", 1234.567M, -1234.567M);
			fieldType.Formats.Add(new TypeFormat("C", formatExample, "C"));
			formatExample = String.Format("{0:C0}    {1:C0}", 1234.567M, -1234.567M);
			fieldType.Formats.Add(new TypeFormat("C0", formatExample, "C0"));
			types.Add(fieldType);

			// Yes/No
			fieldType = new UserFieldType("Yes/No", Properties.Resources.DM_YesNo, typeof(bool));
			formatExample = String.Format("{0}/{1}", true, false);
			fieldType.Formats.Add(new TypeFormat("NONE", formatExample, String.Empty));
			types.Add(fieldType);

			// Date/Time
			fieldType = new UserFieldType("Date/Time", Properties.Resources.DM_DateTime, typeof(DateTime));
			formatExample = String.Format("{0:d}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LD", formatExample, "d"));
			formatExample = String.Format("{0:g}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LG", formatExample, "g"));
			formatExample = String.Format("{0:G}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("UG", formatExample, "G"));
			formatExample = String.Format("{0:D}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("UD", formatExample, "D"));
			formatExample = String.Format("{0:t}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LT", formatExample, "t"));
			formatExample = String.Format("{0:T}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("UT", formatExample, "T"));
			formatExample = String.Format("{0:f}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LF", formatExample, "f"));
			formatExample = String.Format("{0:F}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("UF", formatExample, "F"));
			formatExample = String.Format("{0:m}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LM", formatExample, "m"));
			formatExample = String.Format("{0:y}", DateTime.Now);
			fieldType.Formats.Add(new TypeFormat("LY", formatExample, "y"));
			types.Add(fieldType);

			DocumentMetadata.types = types;
		}

		/// <summary>
		/// Private, so instances only come from Create.
		/// </summary>
		private DocumentMetadata(short classId)
		{
			this.classId = classId;
		}

		public short Class
		{
			get { return classId; }
		}

		public UserFieldCollection UserFields
		{
			get 
			{
				// Created on first access; Create adds its fields through this property.
				if(userFields == null) 
				{
					userFields = new UserFieldCollection(this);
				}

				return userFields;
			}
		}

		/// <summary>
		/// Each call builds a new collection and queries the database for that document's values;
		/// nothing is cached between calls.
		/// </summary>
		public FieldValueCollection GetValues(int documentId)
		{
			return new FieldValueCollection(this, documentId);
		}

		/// <summary>
		/// Loads a class's fields from the database; a Type or Format text that is not in the table
		/// gives a null lookup result, and an unknown type fails at once where its format is looked up.
		/// </summary>
		public static DocumentMetadata Create(short classId)
		{
			DocumentMetadata metadata = new DocumentMetadata(classId);

			// Each returned row must carry ID, BuiltIn, Type, Format and Name; a DBNull in any of
			// them fails its cast below.
			DataTable properties = App.DataManager.ExecuteDataTable("adfPropertyBrowse", classId);

			UserField userField;

			foreach(DataRow row in properties.Rows)
			{
				userField = new UserField();

				userField.ID = (int)row["ID"];
				userField.BuiltIn = (bool)row["BuiltIn"];
				userField.Type = types[(string)row["Type"]];
        userField.Format = userField.Type.Formats[(string)row["Format"]];
				userField.Name = (string)row["Name"];
				
				metadata.UserFields.Add(userField);
			}

			return metadata;
		}
		
		/// <summary>
		/// Every caller gets the same catalog instance, built by the static constructor.
		/// </summary>
		internal static UserFieldTypeCollection Types
		{
			get 
			{
				return DocumentMetadata.types;
			}
		}
	}
}
