using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.ComponentModel;

namespace Garrotro.Adf.Data
{
	public class CommandBuilder
	{
		public static SqlCommand DeserializeCommand(XmlNode root)
		{
			System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();

			try
			{
				command.CommandText = root.SelectSingleNode("CommandText").FirstChild.Value;
				command.CommandType = (System.Data.CommandType)Enum.Parse(typeof(CommandType), root.SelectSingleNode("CommandType").FirstChild.Value, true);
				command.CommandTimeout = XmlConvert.ToInt32(root.SelectSingleNode("CommandTimeout").FirstChild.Value);

				foreach (XmlNode parameterNode in root.SelectNodes("Parameters/Parameter"))
				{
					command.Parameters.Add(CreateParameter(parameterNode));
				}
			}
			catch (Exception)
			{
				throw;
			}

			return command;
		}

        private static System.Data.SqlClient.SqlParameter CreateParameter(XmlNode root)
		{
			System.Data.SqlClient.SqlParameter parameter = new System.Data.SqlClient.SqlParameter();

			try
			{
				parameter.ParameterName = root.SelectSingleNode("Name").FirstChild.Value;
				parameter.SqlDbType = (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), root.SelectSingleNode("SqlDbType").FirstChild.Value, true);
				parameter.Direction = (System.Data.ParameterDirection)Enum.Parse(typeof(System.Data.ParameterDirection), root.SelectSingleNode("Direction").FirstChild.Value, true);
				parameter.Size = XmlConvert.ToInt32(root.SelectSingleNode("Size").FirstChild.Value);
				parameter.Precision = XmlConvert.ToByte(root.SelectSingleNode("Precision").FirstChild.Value);
				parameter.Scale = XmlConvert.ToByte(root.SelectSingleNode("Scale").FirstChild.Value);
				XmlNode valueNode = root.SelectSingleNode("Value");

				if (valueNode != null)
				{
					XmlAttribute dbNull = valueNode.Attributes["DbNull"];

					if (dbNull != null && dbNull.Value == "True")
					{
						parameter.Value = DBNull.Value;
					}
					else
					{
						Type valueType = Type.GetType(valueNode.Attributes["Type"].Value);
						XmlNode value = valueNode.FirstChild;

						if (value == null)
						{
							parameter.Value = DBNull.Value;
						}
						else
						{
							if (valueType.IsArray)
							{
								parameter.Value = Convert.FromBase64String(value.Value);
							}
							else if (valueType == typeof(string) || valueType == typeof(System.Data.SqlTypes.SqlString))
							{
								parameter.Value = value.Value;
							}
							else
							{
								TypeConverter converter = TypeDescriptor.GetConverter(valueType);

								parameter.Value = converter.ConvertFromInvariantString(value.Value);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}

			return parameter;
		}

		public static void SerializeCommand(XmlWriter writer, SqlCommand command)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			writer.WriteStartElement("Command");

			writer.WriteElementString("CommandType", command.CommandType.ToString());
			writer.WriteElementString("CommandText", command.CommandText);
			writer.WriteElementString("CommandTimeout", XmlConvert.ToString(command.CommandTimeout));

			if (command.Parameters.Count > 0)
			{
				writer.WriteStartElement("Parameters");

				foreach(SqlParameter parameter in command.Parameters)
				{
					SerializeParameter(writer, parameter);
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		private static void SerializeParameter(XmlWriter writer, SqlParameter parameter)
		{
			writer.WriteStartElement("Parameter");
			writer.WriteElementString("Name", parameter.ParameterName);
			writer.WriteElementString("SqlDbType", parameter.SqlDbType.ToString());
			writer.WriteElementString("Direction", parameter.Direction.ToString());
			writer.WriteElementString("Size", XmlConvert.ToString(parameter.Size));
			writer.WriteElementString("Precision", XmlConvert.ToString(parameter.Precision));
			writer.WriteElementString("Scale", XmlConvert.ToString(parameter.Scale));

			if (parameter.Value != null)
			{
				writer.WriteStartElement("Value");

				if (parameter.Value == DBNull.Value)
				{
					writer.WriteAttributeString("DbNull", "True");
				}
				else
				{
					string stringValue;
					if (parameter.Value.GetType().IsArray)
					{
						stringValue = Convert.ToBase64String((byte[])parameter.Value);
					}
					else if (parameter.Value.GetType() == typeof(string))
					{
						stringValue = (string)parameter.Value;
					}
					else
					{
						stringValue = TypeDescriptor.GetConverter(parameter.Value).ConvertToInvariantString(parameter.Value);
					}

					if (stringValue != null)
					{
						writer.WriteAttributeString("Type", parameter.Value.GetType().AssemblyQualifiedName);
						writer.WriteString(stringValue);
					}
					else
					{
						writer.WriteAttributeString("DbNull", "True");
					}
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
