/*
 * Fills an XmlObject from an XML node by reflection. For each class level it reads fields marked
 * with XmlObjectFieldAttribute, builds list fields and fills list properties marked with
 * XmlCollectionItemAttribute. Each XPath is evaluated relative to the given node. Node text is
 * turned into values with TypeConverter and the invariant culture, and nested XmlObject types are
 * built through their constructor that takes an XmlNode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Garrotro.ProjectMate.Data.Import
{
    sealed class XmlObjectReader
    {     
        // This class cannot be instantiated.
        private XmlObjectReader()
        { 
        }

        public static void ReadObject(XmlObject obj, XmlNode node)
        {
            // Walks from the runtime type up through its base classes and stops before XmlObject,
            // so members declared on XmlObject itself are never read.
            for (Type type = obj.GetType();
                    type != typeof(XmlObject);
                    type = type.BaseType)
            {
                // Initialize all fields.
                FieldInfo[] fields = type.GetFields(
                    BindingFlags.NonPublic | BindingFlags.Instance);

                // Each field is checked for both attribute kinds; a field with neither attribute
                // is left unchanged.
                foreach (FieldInfo field in fields)
                {
                    InitField(obj, field, node);
                    InitCollectionField(obj, field, node);
                }

                // Initialize all collection properties.
                PropertyInfo[] props = type.GetProperties(
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                // DeclaredOnly keeps each public property to the level that declares it, so it is
                // filled once.
                foreach (PropertyInfo prop in props)
                {
                    InitCollectionProp(obj, prop, node);
                }
            }
        }

        /// <summary>
        /// Only the first XmlObjectFieldAttribute counts. A matching node is converted into the
        /// field. A missing node throws ApplicationException when the flag is Required; otherwise
        /// the field is set to DefaultValue.
        /// </summary>
        private static void InitField(
            XmlObject obj, FieldInfo field, XmlNode node)
        {
            object[] attrs = field.GetCustomAttributes(
                typeof(XmlObjectFieldAttribute), false);

            if (attrs.Length > 0)
            {
                XmlObjectFieldAttribute attr = (XmlObjectFieldAttribute)attrs[0];
                XmlNode n = node.SelectSingleNode(attr.XPath);
                if (attr.Flags == XmlFieldNodeFlags.Required &&
                    n == null)
                {
                    throw new ApplicationException(
                        string.Format("field {0} is required", attr.XPath));
                }

                if (n != null)
                {
                    SetFieldValue(obj, field, n);
                }
                else
                {
                    field.SetValue(obj, attr.DefaultValue);
                }
            }
        }

        /// <summary>
        /// The property must already return a list. Items are appended to whatever the getter
        /// returns, and nothing is assigned back to the property.
        /// </summary>
        private static void InitCollectionProp(
            XmlObject obj, PropertyInfo prop, XmlNode node)
        {
            object[] attrs = prop.GetCustomAttributes(
                typeof(XmlCollectionItemAttribute), false);

            if (attrs.Length > 0)
            {
                if (!IsCollection(prop.PropertyType))
                {
                    throw new ApplicationException(
                        string.Format("Collection member {0} error. Collection must implements IList interface",
                        prop.Name));
                }

                IList list = (IList)prop.GetValue(obj, new object[] { });

                foreach (object attr in attrs)
                {
                    XmlCollectionItemAttribute itemAttr = (XmlCollectionItemAttribute)attr;

                    XmlNodeList itemNodes = node.SelectNodes(itemAttr.XPath);

                    foreach (XmlNode itemNode in itemNodes)
                    {
                        object item = CreateObjectFromNode(itemAttr.Type, itemNode);

                        // Nodes that yield null, such as an element with no child node, are
                        // skipped rather than added.
                        if (item != null)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the property case, a new list is built with the field type's parameterless
        /// constructor and assigned. Even when no nodes match, the field ends up holding an empty
        /// list.
        /// </summary>
        private static void InitCollectionField(
            XmlObject obj, FieldInfo field, XmlNode node)
        {
            object[] attrs = field.GetCustomAttributes(
                typeof(XmlCollectionItemAttribute), false);

            if (attrs.Length > 0)
            {
                if (!IsCollection(field.FieldType))
                {
                    throw new ApplicationException(
                        string.Format("Collection member {0} error. Collection must implements IList interface",
                        field.Name));
                }

                IList list = (IList)CreateObject(field.FieldType);

                foreach (object attr in attrs)
                {
                    XmlCollectionItemAttribute itemAttr = (XmlCollectionItemAttribute)attr;

                    XmlNodeList itemNodes = node.SelectNodes(itemAttr.XPath);

                    foreach (XmlNode itemNode in itemNodes)
                    {
                        object item = CreateObjectFromNode(itemAttr.Type, itemNode);

                        if (item != null)
                        {
                            list.Add(item);
                        }
                    }
                }

                field.SetValue(obj, list);
            }
        }

        /// <summary>
        /// Requires a public parameterless constructor. Without one, GetConstructor returns null
        /// and the Invoke call throws.
        /// </summary>
        private static object CreateObject(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(new Type[] { });
            return ctor.Invoke(new object[] { });
        }

        private static bool IsCollection(Type type)
        {
            return typeof(IList).IsAssignableFrom(type);
        }

        /// <summary>
        /// An attribute gives its value and an element gives its first child's value. Any other
        /// node type, or an element with no children, yields null.
        /// </summary>
        private static object CreateObjectFromNode(Type type, XmlNode node)
        {
            if (typeof(XmlObject).IsAssignableFrom(type))
            {
                ConstructorInfo ctor = type.GetConstructor(new Type[] { typeof(XmlNode) });
                return ctor.Invoke(new object[] { node });
            }
            else if (node is XmlAttribute)
            {
                return ConvertObject(type, node.Value);
            }
            else if (node is XmlElement)
            {
                XmlNode child = node.FirstChild;
                if (child != null)
                {
                    return ConvertObject(type, child.Value);
                }
            }

            return null;
        }

        /// <summary>
        /// For example, "12.5" becomes 12.5 for a double whatever the machine's decimal separator,
        /// because the invariant culture is used.
        /// </summary>
        private static object ConvertObject(Type type, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);

            return converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }

        /// <summary>
        /// For &lt;Amount&gt;12.5&lt;/Amount&gt;, the element's first child is the text node
        /// "12.5", which is passed to the string overload. An empty element leaves the field as it
        /// was, not at its default.
        /// </summary>
        private static void SetFieldValue(XmlObject obj, FieldInfo field, XmlNode node)
        {
            if (typeof(XmlObject).IsAssignableFrom(field.FieldType))
            {
                ConstructorInfo ctor = field.FieldType.GetConstructor(new Type[] { typeof(XmlNode) });
                object value = ctor.Invoke(new object[] { node });
                field.SetValue(obj, value);
            }
            else if (node is XmlAttribute)
            {
                SetFieldValue(obj, field, node.Value);
            }
            else if (node is XmlElement)
            {
                XmlNode child = node.FirstChild;
                if (child != null)
                {
                    SetFieldValue(obj, field, child.Value);
                }
            }
        }

        private static void SetFieldValue(XmlObject obj, FieldInfo field, string text)
        {
            // String fields take the text unchanged, without going through a converter.
            if (field.FieldType == typeof(string))
            {
                field.SetValue(obj, text);
                return;
            }

            TypeConverter converter = TypeDescriptor.GetConverter(field.FieldType);

            object value = converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);

            field.SetValue(obj, value);
        }
    }
}
