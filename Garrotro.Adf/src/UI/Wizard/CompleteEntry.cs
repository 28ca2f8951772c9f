/*
 * Turns one completion XML element into a status, an optional caption and a description. Wizard
 * stores these entries keyed by status and fetches the one matching its current status. The
 * description is either the element's inner text or, when the description node says bound="true",
 * the current value of the owning Wizard property named by "member", read on each access.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace Garrotro.Adf.UI.Wizard
{
    internal class CompleteEntry
    {
        WizardStatus status;
        string caption;
        bool bound;
        string member = string.Empty;
        string description;
        Wizard owner;

        public CompleteEntry(Wizard owner, XmlNode root)
        {
            this.owner = owner;
            // The status attribute is required and its name is matched without regard to case.
            status = (WizardStatus)Enum.Parse(typeof(WizardStatus), root.Attributes["status"].Value, true);
            string s = Common.GetNodeUIValue(root, "caption");

            if (s != null)
            {
                caption = s;
            }

            XmlNode node = Common.FindUINode(root, "description");
            XmlAttribute attribute = node.Attributes["bound"];

            if (attribute != null)
            {
                // Without a bound attribute the entry stays unbound and uses the node's inner
                // text.
                bound = bool.Parse(attribute.Value);
            }

            if (bound)
            {
                // Member stays empty unless bound, and is then a property name looked up on the
                // Wizard.
                member = node.Attributes["member"].Value;
            }

            description = node.InnerText;
        }

        public WizardStatus Status
        {
            get { return status; }
        }

        public string Caption
        {
            get { return caption; }
        }

        public string Description
        {
            get
            {
                if (bound)
                {
                    // The lookup runs on each read, so the text follows the property's value at
                    // that moment, for example after Execute has run.
                    PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(owner)[member];
                    return propertyDescriptor.GetValue(owner).ToString();
                }
                else
                {
                    return description;
                }
            }
        }
    }
}
