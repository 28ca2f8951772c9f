/*
 * Pairs one user field with its value for one document and writes each edit to the database at
 * once. Text converts typed input to the field's native type in the current culture, and
 * UpdatePropertyValue stores it as an invariant-culture string. ValueInternal sets the value
 * without a write and is used while loading.
 */
using System;
using System.ComponentModel;

using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.DocumentProperty
{
	internal class FieldValue
	{
		private UserField field;
		/// <summary>
		/// Set by FieldValueCollection.Add; before that, a write would use class and document id 0.
		/// </summary>
		internal int documentId;
		internal short documentClass;
		private object _value;

		public FieldValue(UserField field)
		{
			this.field = field;
		}

		public UserField Field
		{
			get { return field; }
		}

		internal object ValueInternal
		{
			get { return _value; }
			set { _value = value; }
		}

		public object Text
		{
			get 
			{ 
				// A missing value is returned as DBNull rather than null.
				if(_value != null)
					return _value;
				else
					return DBNull.Value;
			}
			set 
			{ 
				if(value == DBNull.Value || value == null)
				{
					_value = null;
				}
				else
				{
					// Input must be a string; an empty string clears the value just as null does.
					string text = (string)value;

					if(text.Length == 0)
					{
						_value = null;
					}
					else if(field.Type.NativeType != typeof(string))
					{
						// Uses the current culture, so a German user typing 1,5 into a Number
						// field gets 1.5, saved as "1.5". A conversion error throws here, before
						// _value or the database changes.
						TypeConverter converter = TypeDescriptor.GetConverter(field.Type.NativeType);
						_value = converter.ConvertFromString(text);
					} 
					else 
					{
						_value = text;
					}
				}

				UpdatePropertyValue();
			}
		}

		private void UpdatePropertyValue()
		{
			using(AdfCommand cmd = App.DataManager.GetCommand("adfPropertyValueUpdate"))
			{
				cmd.Parameters["@DocumentClass"].Value = documentClass;
				cmd.Parameters["@DocumentID"].Value = documentId;
				cmd.Parameters["@PropertyID"].Value = Field.ID;

				if(_value == null)
				{
					cmd.Parameters["@Value"].Value = DBNull.Value;
				}
				else
				{
					TypeConverter converter = TypeDescriptor.GetConverter(Field.Type.NativeType);
					cmd.Parameters["@Value"].Value = converter.ConvertToInvariantString(_value);
				}

				try 
				{
					using(AdfConnection cn = App.Session.CreateConnection())
					{
						cmd.Connection = cn;
						cn.Open();
						cmd.ExecuteNonQuery();
					}
				} 
				catch(Exception x) 
				{
					// Failures are shown and swallowed, so _value keeps the new value even when
					// the save failed.
					Garrotro.Adf.App.ShowError(x);
				}
			}
		}

		public string Name
		{
			get { return field.Name; }
		}
	}
}
