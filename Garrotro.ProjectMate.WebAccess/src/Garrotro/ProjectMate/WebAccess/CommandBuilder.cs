/*
 * Converts a SqlCommand and its parameters to and from XML: SerializeCommand writes a Command
 * element, and DeserializeCommand reads the same child element names back into a new SqlCommand.
 * Each parameter goes through SerializeParameter on the way out and CreateParameter on the way in.
 * Both sides agree on the Value layout: a DbNull attribute marks a database null. Otherwise a Type
 * attribute holds the assembly-qualified type name and the element text holds the value, as Base64
 * for arrays, as-is for strings, or through the type's converter in invariant culture.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.ComponentModel;

namespace Garrotro.ProjectMate.WebAccess
{
    public class CommandBuilder
    {
        /// <summary>
        /// Expects root to have CommandText, CommandType and CommandTimeout children, each holding
        /// text. A missing element, or one with no text child, makes the FirstChild access throw.
        /// </summary>
        public static SqlCommand DeserializeCommand(XmlNode root)
        {
            SqlCommand cmd = new SqlCommand();

            try
            {
                cmd.CommandText = root.SelectSingleNode("CommandText").FirstChild.Value;
                // Parsing ignores case, so "storedprocedure" and "StoredProcedure" both map to the
                // same CommandType.
                cmd.CommandType = (CommandType)Enum.Parse(typeof(CommandType), root.SelectSingleNode("CommandType").FirstChild.Value, true);
                // Reads the number back with XmlConvert, matching how SerializeCommand wrote it.
                // For example, "30" becomes a 30-second timeout.
                cmd.CommandTimeout = XmlConvert.ToInt32( root.SelectSingleNode("CommandTimeout").FirstChild.Value );

                // With no Parameters element the list is empty and no parameters are added, which
                // matches the writer omitting that element for commands with no parameters.
                XmlNodeList parametersListNode = root.SelectNodes("Parameters/Parameter");
                foreach (XmlNode parameterNode in parametersListNode)
                {
                    cmd.Parameters.Add(CreateParameter(parameterNode));
                }
            }
            catch (Exception)
            {
                throw;
            }

            return cmd;
        }

        /// <summary>
        /// Every one of Name, SqlDbType, Direction, Size, Precision and Scale must be present with
        /// text, while Value is optional.
        /// </summary>
        private static SqlParameter CreateParameter(XmlNode root)
        {
            SqlParameter param = new SqlParameter();

            try
            {
                param.ParameterName = root.SelectSingleNode("Name").FirstChild.Value;
                param.SqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), root.SelectSingleNode("SqlDbType").FirstChild.Value, true);
                param.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), root.SelectSingleNode("Direction").FirstChild.Value, true);
                param.Size = XmlConvert.ToInt32( root.SelectSingleNode("Size").FirstChild.Value );
                // Precision and Scale are bytes, so text above 255 makes XmlConvert.ToByte throw.
                param.Precision = XmlConvert.ToByte( root.SelectSingleNode("Precision").FirstChild.Value );
                param.Scale = XmlConvert.ToByte( root.SelectSingleNode("Scale").FirstChild.Value );

                // An absent Value element leaves param.Value unset, mirroring the writer skipping
                // Value when it was null.
                XmlNode valueNode = root.SelectSingleNode("Value");
                if (valueNode != null)
                {
                    XmlAttribute dbNullAttr = valueNode.Attributes["DbNull"];
                    // The comparison is exact and case-sensitive against "True", the text the
                    // writer emits.
                    if (dbNullAttr != null && dbNullAttr.Value == "True")
                    {
                        param.Value = DBNull.Value;
                    }
                    else
                    {
                        Type valueType = Type.GetType(valueNode.Attributes["Type"].Value);
                        XmlNode valueStringNode = valueNode.FirstChild;
                        if (valueStringNode == null)
                        {
                            // An empty element becomes an empty string for string and SqlString
                            // types, and DBNull for every other type. This lets empty strings,
                            // written with no text, round-trip.
                            param.Value = (valueType == typeof(string) || valueType == typeof(System.Data.SqlTypes.SqlString)) ? (object)string.Empty : DBNull.Value;
                        }
                        else if (valueType.IsArray)
                        {
                            // Any array type is read as Base64 into a byte array, matching the
                            // writer, which casts arrays to byte[].
                            param.Value = Convert.FromBase64String(valueStringNode.Value);
                        }
                        else if (valueType == typeof(string) || valueType == typeof(System.Data.SqlTypes.SqlString))
                        {
                            param.Value = valueStringNode.Value;
                        }
                        else
                        {
                            // For example, Int32 with text "42" yields 42. Invariant culture keeps
                            // parsing independent of the machine's culture settings.
                            TypeConverter converter = TypeDescriptor.GetConverter(valueType);
                            param.Value = converter.ConvertFromInvariantString(valueStringNode.Value);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return param;
        }

        public static void SerializeCommand(XmlWriter writer, SqlCommand command)
        {
            if (command == null) { throw new ArgumentNullException("command"); }

            writer.WriteStartElement("Command");

            writer.WriteElementString("CommandType", command.CommandType.ToString());
            writer.WriteElementString("CommandText", command.CommandText);
            writer.WriteElementString("CommandTimeout", XmlConvert.ToString(command.CommandTimeout));

            // The Parameters wrapper is written only when at least one parameter exists.
            if (command.Parameters.Count > 0)
            {
                writer.WriteStartElement("Parameters");

                foreach (SqlParameter param in command.Parameters)
                {
                    SerializeParameter(writer, param);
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
            writer.WriteElementString("Size", System.Xml.XmlConvert.ToString(parameter.Size));
            writer.WriteElementString("Precision", System.Xml.XmlConvert.ToString(parameter.Precision));
            writer.WriteElementString("Scale", System.Xml.XmlConvert.ToString(parameter.Scale));

            // A null Value writes no Value element at all, so CreateParameter leaves Value null.
            if (parameter.Value != null)
            {
                writer.WriteStartElement("Value");

                if (parameter.Value == DBNull.Value)
                {
                    writer.WriteAttributeString("DbNull", "True");
                }
                else
                {
                    string serializedValue;

                    if (parameter.Value.GetType().IsArray)
                    {
                        // Arrays are assumed to be byte arrays; the cast throws for any other
                        // element type.
                        Byte[] byteData = (Byte[])parameter.Value;
                        serializedValue = Convert.ToBase64String(byteData);
                    }
                    else if (parameter.Value.GetType() == typeof(string))
                    {
                        serializedValue = (string)parameter.Value;
                    }
                    else
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(parameter.Value);
                        serializedValue = converter.ConvertToInvariantString(parameter.Value);
                    }

                    // A converter that yields null is written as DbNull, so the reader produces
                    // DBNull.Value instead.
                    if (serializedValue != null)
                    {
                        // The Type attribute must be written before WriteString, because XmlWriter
                        // accepts attributes only before element content.
                        writer.WriteAttributeString("Type", parameter.Value.GetType().AssemblyQualifiedName);
                        writer.WriteString(serializedValue);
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
