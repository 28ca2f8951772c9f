/*
 * Builds a vertical filter panel from an XML description and lays out each visible child of its
 * controls node top to bottom at the panel's width. Plain controls come from the XML object
 * factory and get an optional caption label and a name, while group and checkbox elements become
 * option controls. After layout, the panel's height is fitted to the last control, bindings to a
 * DataSet are applied when one is given, and the conditions node is loaded. Changes in any option
 * group are re-raised through OnChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.Xml;
using System.Xml;
using Garrotro.Adf;

namespace Garrotro.Adf.UI
{
	public class FilterControl : FilterBase
	{
		private System.ComponentModel.Container components = null;
		private FilterConditionCollection conditions=null;

		public FilterControl()
		{
			InitializeComponent();
		}

		public FilterControl(XmlNode root) : this()
		{
			Initialize(root);
		}

		private void Initialize(XmlNode root)
		{
			Initialize(root, null);
		}

		/// <summary>
		/// Returns false for the text and name properties, which Initialize handles itself: text
		/// becomes a separate label and name comes from the name attribute.
		/// </summary>
		private bool OnValidateProperty(object instance, string name, ref object value)
		{
			return ((name != "text") && (name != "name"));
		}

		private void Initialize(XmlNode root, DataSet ds)
		{
			// Counts controls without a name attribute, giving default names FilterControl1,
			// FilterControl2 and so on.
			int unnamedIndex=0;

			// Get the <controls> node
			XmlNode controlsNode=Common.FindUINode(root, "controls");

			// For each child node
			XmlNodeList nodes=controlsNode.ChildNodes;
			// top is the y position for the next control; bottom keeps the Bottom of the last
			// control added and becomes the panel height.
			int top=0, bottom=0;
			foreach(XmlNode node in nodes)
			{
				Control newCtrl=null;
				if (node.NodeType == XmlNodeType.Element)
				{
					if (node.Name=="control")
					{
						bool visible=true;
						XmlNode visibleWhenNode=node.SelectSingleNode("visible-when");
						if (visibleWhenNode!=null)
						{
							// Visibility is checked once while building, so a hidden control is
							// never created, named or bound.
							visible=App.Session.CheckCondition(visibleWhenNode);
						}
						if(!visible)
						{
							continue;
						}

						newCtrl=(Control)XmlObjectFactory.CreateInstance(node, null, new ValidatePropertyCallback(OnValidateProperty));

						// Readjust positions
						string s=Common.GetNodeUIValue(node, "text");
						// A caption takes a 16-pixel label row, and the control is pushed down
						// below it.
						if (s!=null)
						{
							System.Windows.Forms.Label lbl=new System.Windows.Forms.Label();
							lbl.Text=s;
							lbl.Location=new Point(0, top);
							lbl.Size=new Size(this.Width, 16);
							lbl.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
							this.Controls.Add(lbl);

							top+=16;
						}
						newCtrl.Location=new Point(0, top);
						newCtrl.Width=this.Width;
						newCtrl.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
						// Advances past the control to the next multiple-of-4 step beyond its
						// height: height 21 gives 21 + 3 = 24, and height 20 gives 20 + 4 = 24.
						top+=newCtrl.Height+(4-newCtrl.Height%4);

						// Set the Name property
						XmlAttribute attName=node.Attributes["name"];
						if (attName!=null)
						{
							newCtrl.Name=attName.Value;
						}
						else
						{
							unnamedIndex++;
							newCtrl.Name="FilterControl"+unnamedIndex.ToString();
						}
					}
					else if (node.Name=="group")
					{
						bool visible=true;
						XmlNode visibleWhenNode=node.SelectSingleNode("visible-when");
						if (visibleWhenNode!=null)
						{
							visible=App.Session.CheckCondition(visibleWhenNode);
						}
						if(!visible)
						{
							continue;
						}

						// OptionGroup
						OptionGroup grp=new OptionGroup(node);
						newCtrl=grp;
						newCtrl.Location=new Point(0, top);
						newCtrl.Size=new Size(this.Width, newCtrl.Height);
						newCtrl.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
						top+=newCtrl.Size.Height+4;
						// Both group events are forwarded so FilterBase listeners see any option
						// change.
						grp.SelectedIndexChanged+=new EventHandler(group_SelectedIndexChanged);
						grp.ValueChanged+=new EventHandler(group_ValueChanged);
					}
					else if (node.Name=="checkbox")
					{
						// Checkbox
						OptionCheckbox chk=new OptionCheckbox(node);
						newCtrl=chk;
						newCtrl.Location=new Point(0, top);
						newCtrl.Size=new Size(this.Width, newCtrl.Height);
						newCtrl.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
						top+=newCtrl.Size.Height+4;
					}

					this.Controls.Add(newCtrl);
					bottom=newCtrl.Bottom;
				}
			}

			// Uses the last control's bottom, so the trailing gap is not included.
			this.Height=bottom;
			this.AutoScroll=false;

			controlsNode=root.SelectSingleNode("bindings");
			// Initialize(root) passes a null DataSet, so bindings apply only through this overload
			// with a DataSet.
			if (controlsNode!=null && ds!=null)
			{
				BindToData(this.Controls, controlsNode, ds);
			}

			controlsNode=root.SelectSingleNode("conditions");
			if (controlsNode!=null)
			{
				conditions=new FilterConditionCollection(controlsNode);
			}
		}

		/// <summary>
		/// Walks the control tree recursively and adds a DataBinding for each binding element whose
		/// control attribute equals a control's Name. Controls with an empty name, such as the
		/// caption labels, are skipped, but their children are still searched.
		/// </summary>
		private void BindToData(Control.ControlCollection controls, XmlNode bindingsNode, DataSet ds)
		{
			// For each control
			foreach(Control ctrl in controls)
			{
				// Find if there are any property bindings to it
				string name=ctrl.Name;
				if (name.Length!=0)
				{
					XmlNodeList nodes=bindingsNode.SelectNodes("binding");
					foreach(XmlNode bindingNode in nodes)
					{
						XmlAttribute attControl=bindingNode.Attributes["control"];
						if (attControl==null || attControl.Value!=name)
						{
							continue;
						}

						// Create a DataBinding for it
						string property=bindingNode.Attributes["property"].Value;
						string dataMember=bindingNode.Attributes["data-member"].Value;
						ctrl.DataBindings.Add(property, ds, dataMember);
					}
				}

				// Next level if it has children
				BindToData(ctrl.Controls, bindingsNode, ds);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// FilterControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "FilterControl";
			this.Size = new System.Drawing.Size(200, 408);

		}
		#endregion

		/// <summary>
		/// Searches this panel's controls by name through Common.FindControl.
		/// </summary>
		private Control FindControl(string controlName)
		{
			return Common.FindControl(this, controlName);
		}

		private void group_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnChanged (e);
		}

		private void group_ValueChanged(object sender, EventArgs e)
		{
			OnChanged (e);
		}
	}
}
