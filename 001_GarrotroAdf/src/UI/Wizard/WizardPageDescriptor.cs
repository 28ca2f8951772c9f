using System;
using System.Xml;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// One "sequence/page" entry of a wizard's XML: the page type (attribute "type"), the header
	/// texts shown above interior pages ("title", "description", localizable) and the page
	/// margin ("margin", Inner or Outer). The page itself is made on first use and kept.
	/// </summary>
	public class WizardPageDescriptor {
		private Wizard wizard;
		private Type pageType;
		private string title;
		private string description;
		private PageMargin margin;
		private WizardPage page;

		public WizardPageDescriptor(Wizard wizard, XmlNode node) {
			this.wizard = wizard;
			pageType = Common.ResolveType(node.Attributes["type"].Value);
			title = Common.GetNodeUIValue(node, "title") ?? string.Empty;
			description = Common.GetNodeUIValue(node, "description") ?? string.Empty;
			XmlAttribute attribute = node.Attributes["margin"];
			margin = attribute != null ? (PageMargin)Enum.Parse(typeof(PageMargin), attribute.Value, true) : wizard.DefaultPageMargin;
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
