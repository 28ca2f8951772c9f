/*
 * Keeps the state of import wizard pages between visits and sessions. For each page type,
 * SettingsContainer records the value of each ComboBox, CheckBoxEx and RadioButtonEx placed
 * directly on the page, keyed by control name, and reads and writes that map as XML. A WizardBase
 * page loads the container from the WizardState setting when it is constructed and pushes the
 * stored values into its controls on activation. When the page is left by Next or Back, it
 * captures its controls and writes the whole container back to the setting. Failures are logged
 * rather than raised.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections.Generic;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
    [Serializable]
    public class SettingsContainer : IXmlSerializable
    {
        /// <summary>
        /// Pairs a control type with the property that holds its state. SaveValue and SetValue
        /// match on the exact runtime type, so subclasses are not covered.
        /// </summary>
        class ControlStateDescriptor
        {
            private Type _controlType;
            private string _propertyName;

            public ControlStateDescriptor(Type controlType, string propertyName)
            {
                ControlType = controlType;
                PropertyName = propertyName;
            }
            public Type ControlType
            {
                get { return this._controlType; }
                set { this._controlType = value; }
            }
            public string PropertyName
            {
                get { return this._propertyName; }
                set { this._propertyName = value; }
            }
        }

        /// <summary>
        /// Maps each page type to the saved values of its controls, keyed by control name.
        /// </summary>
        Dictionary<Type, Dictionary<string, object>> _settings = new Dictionary<Type, Dictionary<string, object>>();
        ControlStateDescriptor[] _controls = new ControlStateDescriptor[] 
            { 
                new ControlStateDescriptor(typeof(ComboBox), "SelectedItem"),
                new ControlStateDescriptor(typeof(CheckBoxEx), "Checked"),
                new ControlStateDescriptor(typeof(RadioButtonEx), "Checked")
            };

        public SettingsContainer()
        {
        }

        /// <summary>
        /// Replaces any earlier values for this page type with the current ones. Only direct
        /// children are visited, which lets SaveValue find the dictionary through each control's
        /// parent.
        /// </summary>
        internal void Save(UserControl container)
        {
            Type containerType = container.GetType();
            if (!_settings.ContainsKey(containerType))
                _settings.Add(containerType, new Dictionary<string, object>());
            else
                _settings[containerType].Clear();

            foreach (Control control in container.Controls)
                SaveValue(control);
        }

        private void SaveValue(Control control)
        {
            Dictionary<string, object> dictionary = _settings[control.Parent.GetType()];
            foreach(ControlStateDescriptor descriptor in _controls)
                if (descriptor.ControlType == control.GetType())
                    dictionary[control.Name] = TypeDescriptor.GetProperties(control)[descriptor.PropertyName].GetValue(control);
        }

        /// <summary>
        /// Restores values only for a page type that was saved. Each stored name is looked up among
        /// the page's direct controls.
        /// </summary>
        internal void Set(UserControl container)
        {
            Type containerType = container.GetType();
            if (_settings.ContainsKey(containerType))
            {
                foreach (KeyValuePair<string, object> keyValuePair in _settings[containerType])
                    SetValue(container.Controls[keyValuePair.Key], keyValuePair.Value);
            }
        }

        /// <summary>
        /// Assigns a stored value through the property that the descriptors list for the control's
        /// exact type. Controls of unlisted types are left as they are.
        /// </summary>
        private void SetValue(Control control, object value)
        {
            foreach(ControlStateDescriptor descriptor in _controls)
            {
                if (descriptor.ControlType == control.GetType())
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(control)[descriptor.PropertyName];
                    if (value.GetType() != pd.PropertyType && value is string && pd.PropertyType == null)
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(pd.PropertyType);
                        value = converter.ConvertFromInvariantString((string)value);
                    }
                    pd.SetValue(control, value);
                }
            }
        }

        #region IXmlSerializable Members

        private static readonly string XML_TAG_CONTAINER = "Container";
        private static readonly string XML_TAG_CONTROL = "Control";
        private static readonly string XML_ATR_TYPE = "Type";
        private static readonly string XML_ATR_NAME = "Name";

        public XmlSchema GetSchema()
        {
           return null;
        }

        /// <summary>
        /// Expects the reader on the element named after this class. It then reads Container
        /// elements, each with a Type attribute and holding Control elements that have a Name
        /// attribute, an optional Type element and a Value element, as WriteXml writes them.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != this.GetType().Name)
                throw new System.InvalidOperationException("unknown tag");
            reader.ReadStartElement();
            reader.MoveToContent();
            Type type = null;
            while (reader.NodeType == XmlNodeType.Element && reader.LocalName == XML_TAG_CONTAINER)
            {
                // A page that saved no control is written as an empty element, which has no end tag.
                bool empty = reader.IsEmptyElement;
                reader.MoveToAttribute(XML_ATR_TYPE);
                type = System.Type.GetType(reader.ReadContentAsString());
                reader.ReadStartElement();
                reader.MoveToContent();
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                while (reader.NodeType == XmlNodeType.Element && reader.LocalName == XML_TAG_CONTROL)
                {
                    reader.MoveToAttribute(XML_ATR_NAME);
                    string name = reader.ReadContentAsString();
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    Type valueType = null;
                    // Without a Type element, the value is kept as a string. Otherwise the
                    // converter for the named type parses the invariant text, so the text True
                    // comes back as a Boolean.
                    if (reader.LocalName == "Type")
                        valueType = System.Type.GetType(reader.ReadElementString());
                    else
                        valueType = typeof(string);
                    TypeConverter converter = TypeDescriptor.GetConverter(valueType);
                    reader.MoveToContent();
                    string strValue = reader.ReadElementString();
                    reader.MoveToContent();
                    dictionary.Add(name, converter.ConvertFromInvariantString(strValue));
                    reader.ReadEndElement();
                    reader.MoveToContent();
                }
                if (!empty)
                    reader.ReadEndElement();
                // Add throws if the XML repeats a page type.
                _settings.Add(type, dictionary);
                reader.MoveToContent();
            }
        }

        /// <summary>
        /// Each Control stores its value's assembly-qualified type and the value's
        /// invariant-culture text from that type's converter, so ReadXml can rebuild the same type.
        /// The Container Type attribute holds only the full name.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<Type, Dictionary<string, object>> keyValuePair in _settings)
            {
                writer.WriteStartElement(XML_TAG_CONTAINER);
                writer.WriteAttributeString(XML_ATR_TYPE, keyValuePair.Key.FullName);
                foreach (KeyValuePair<string, object> _keyValuePair in keyValuePair.Value)
                {
                    writer.WriteStartElement(XML_TAG_CONTROL);
                    writer.WriteAttributeString(XML_ATR_NAME, _keyValuePair.Key);
                    writer.WriteElementString("Type", _keyValuePair.Value.GetType().AssemblyQualifiedName);
                    TypeConverter converter = TypeDescriptor.GetConverter(_keyValuePair.Value.GetType());
                    writer.WriteElementString("Value", converter.ConvertToInvariantString(_keyValuePair.Value));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        #endregion
    }

    public class WizardBase: InteriorWizardPage
    {
        /// <summary>
        /// Starts empty and is replaced by the stored state when the constructor can read it.
        /// </summary>
        protected SettingsContainer _settingsContainer = new SettingsContainer();

        /// <summary>
        /// Reads the serialized container from the WizardState setting. When the setting is absent
        /// or cannot be deserialized, the empty container is kept and the error is only logged.
        /// </summary>
        public WizardBase()
        {
            try
            {
                string sXmlString = (string)App.Settings["WizardState"];
                if (sXmlString != null)
                {
                    using (TextReader textReader = new StringReader(sXmlString))
                    {
                        using (XmlReader reader = XmlReader.Create(textReader))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SettingsContainer));
                            _settingsContainer = (SettingsContainer)serializer.Deserialize(reader);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }
        }

        /// <summary>
        /// Stored values are applied after the base activation has run.
        /// </summary>
        protected override void OnActivate(ActionEventArgs e)
        {
            base.OnActivate(e);

            // load settings values to controls
            try
            {
                _settingsContainer.Set(this);
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }
        }

        protected override void OnDeactivate(ActionEventArgs e)
        {
            // save settings values from controls
            try
            {
                // State is captured only when moving to another page by Next or Back. Any other
                // action leaves the stored state unchanged.
                if (e.Action == WizardAction.Next || e.Action == WizardAction.Back)
                {
                    _settingsContainer.Save(this);
                    // save to App.Settings
                    StringBuilder builder = new StringBuilder();
                    using (XmlWriter writer = XmlWriter.Create(builder))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SettingsContainer));
                        serializer.Serialize(writer, _settingsContainer);
                    }
                    // The whole container, including values kept for other page types, is written
                    // back as one XML string.
                    App.Settings["WizardState"] = builder.ToString();
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }
            // The base deactivation runs after the save, even if saving failed.
            base.OnDeactivate(e);
        }
    }
}
