using System;
using System.Xml;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// One "sequence/page" entry of a wizard's XML: the page type (attribute "type"), the header
	/// texts shown above interior pages ("title", "description", localizable) and the page
	/// margin ("margin", Inner or Outer), and "condition", the bool member of the state data that
	/// must be true for the page to be shown. The page itself is made on first use and kept.
	/// </summary>
	public class WizardPageDescriptor {
		private Wizard wizard;
		private Type pageType;
		private string title;
		private string description;
		private PageMargin margin;
		private string condition;
		private WizardPage page;

		public WizardPageDescriptor(Wizard wizard, XmlNode node) {
			this.wizard = wizard;
			pageType = Common.ResolveType(node.Attributes["type"].Value);
			title = Common.GetNodeUIValue(node, "title") ?? string.Empty;
			description = Common.GetNodeUIValue(node, "description") ?? string.Empty;
			XmlAttribute attribute = node.Attributes["margin"];
			margin = attribute != null ? (PageMargin)Enum.Parse(typeof(PageMargin), attribute.Value, true) : wizard.DefaultPageMargin;
			condition = Utils.XmlAttributeValue(node, "condition", null);
		}

		public bool IsShown {
			get {
				if (condition == null)
					return true;
				object data = wizard.StateData;
				return (bool)data.GetType().GetProperty(condition).GetValue(data, null);
			}
		}

		public Type PageType {
			get { return pageType; }
		}

		public string Title {
			get { return title; }
		}

		public string Description {
			get { return description; }
		}

		public PageMargin Margin {
			get { return margin; }
		}

		public bool IsCreated {
			get { return page != null; }
		}

		public WizardPage Page {
			get {
				if (page == null) {
					page = (WizardPage)Activator.CreateInstance(pageType);
					page.InvokeOnInitialize(wizard);
				}
				return page;
			}
		}
	}
}
