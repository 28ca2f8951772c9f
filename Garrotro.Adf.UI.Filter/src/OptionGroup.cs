using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents a group of option controls.
	/// </summary>
	public class OptionGroup : GroupBoxEx, IDataControl
	{
		private object defaultValue = System.DBNull.Value;
		private System.Type valueType = typeof(int);

		/// <summary>
		/// Initializes the option group.
		/// </summary>
		/// <param name="root">The XML element that represents the option group.</param>
		public OptionGroup(XmlNode root) : base()
		{
			this.InitializeComponent();

			options = new OptionControlCollection(this);
			this.Text = Common.GetNodeUIValue(root, "text");

			// The "value-type" attribute specifies the value type for all controls that
			// supports it, include:
			//   - OptionButton
			//   - OptionList
			//   - OptionCombo
			// Note: OptionText and OptionDate use their fixed value type, and don't
			// support this attribute.
			// If the "value-type" is missed, the "OptionButton" defaults it to boolean,
			// the other two options defaults it to int32.

			XmlAttribute attribute = root.Attributes["value-type"];
			if(attribute != null)
				valueType = Common.ResolveType(attribute.Value);

			XmlNode node = root.SelectSingleNode("controls");

			XmlNodeList nodes;
			// Options may be wrapped in a "controls" element or placed directly under the group
			// element.
			if(node != null) 
				nodes = node.ChildNodes;
			else
				nodes = root.ChildNodes;

			foreach(XmlNode n in nodes)
			{
				// Text, comments and the visibility-condition elements are skipped. Every other
				// element must be a known tag, or construction throws.
				if(n.NodeType == XmlNodeType.Element && n.Name != "visible-when" && n.Name != "hidden-when")
				{
					IOptionControl control = CreateControl(n);
					
					// insert post initialize logic
					OptionControlBase original = control as OptionControlBase;
					// PostInitialize runs before the group's handlers are attached. Value changes
					// made during it therefore do not reach the group's ValueChanged.
					if (original != null)
						original.PostInitialize(n);
					
					control.SelectedChanged += new EventHandler(control_SelectedChanged);
					control.ValueChanged += new EventHandler(control_ValueChanged);

					Options.Add(control);
				}
			}

			attribute = root.Attributes["name"];
			if(attribute != null)
				this.Name = attribute.Value;
			else
				this.Name = string.Empty;

			// Selection is applied only after all options exist. Without the attribute, the first
			// option is selected. A negative index deselects the current option.
			attribute = root.Attributes["selected-index"];
			if(attribute != null) 
			{
				SelectedIndex = int.Parse(attribute.Value);
			} 
			else
			{
				SelectedIndex = 0;
			}
		}

		private IOptionControl CreateControl(XmlNode node)
		{
			switch(node.Name)
			{
				case "radio":	return new OptionButton(node, valueType);
				case "text":	return new OptionText(node);
				case "combo":	return new OptionCombo(node, valueType);
				case "date":	return new OptionDate(node);
				case "period":	return new OptionDatePeriod(node);
				case "list" :	return new OptionList(node, valueType);
				case "tree":	return new OptionTree(node, valueType);
				case "numeric":	return new OptionNumeric(node, valueType);
				case "checkbox": return new OptionCheckbox(node);
				case "option":
					// An "option" element must carry a "type" attribute. Without it, reading Value
					// throws.
					System.Type type = Common.ResolveType(node.Attributes["type"].Value);
					return CreateCustomControl(type, node, valueType);
				default:
					throw new Exception("unsupported tag");
			}
		}
		
		private static IOptionControl CreateCustomControl(System.Type type, XmlNode node, System.Type valueType)
		{			
			// The (XmlNode, Type) constructor is preferred so the group's value type is passed on.
			// The code falls back to (XmlNode), and any other type is rejected.
			ConstructorInfo ctor = type.GetConstructor(new Type[]{typeof(XmlNode), typeof(Type)});
			if(ctor != null)
			{
				return (IOptionControl)ctor.Invoke(new object[]{node, valueType});
			}
			
			ctor = type.GetConstructor(new Type[]{typeof(XmlNode)});
			if(ctor != null)
			{
				return (IOptionControl)ctor.Invoke(new object[]{node});
			}

			throw new System.ArgumentException("unsupported option control");
		}

		private void InitializeComponent()
		{
			this.Size = new System.Drawing.Size(300, 100);

		}

		private OptionControlCollection options;
		
		/// <summary>
		/// Gets the collection of options controls.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionControlCollection Options
		{
			get
			{
				return options;
			}
		}

		/// <summary>
		/// Gets or sets the selected option's value.
		/// </summary>
		[Browsable(false)]
		public object Value
		{
			get
			{
				return this.GetValue(0);
			}
			set
			{
			}
		}

		/// <summary>
		/// Raises the ValueChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = Events[ValueChangedEventKey] as EventHandler;
			if(handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Occurs when the value of this option control changed.
		/// </summary>
		public event EventHandler ValueChanged
		{
			add
			{
				this.Events.AddHandler(ValueChangedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(ValueChangedEventKey, value);
			}
		}

		/// <summary>
		/// Gets the index of the selected control. Return -1 if nothing is selected.
		/// </summary>
		[Browsable(false)]
		public virtual int SelectedIndex
		{
			get
			{
				// The first selected option wins. The result is -1 when no option is selected.
				for(int n = 0; n < options.Count; ++n)
					if(options[n].Selected)
						return n;
				return -1;
			}
			set
			{
				if(value >= 0)
				{
					this.Options[value].Selected = true;
				}
				else
				{
					int i = this.SelectedIndex;
					if(i >= 0)
						this.options[i].Selected = false;
				}
			}
		}

		/// <summary>
		/// Keeps the designer from writing SelectedIndex into generated code.
		/// </summary>
		private bool ShouldSerializeSelectedIndex()
		{
			return false;
		}

		/// <summary>
		/// Raises the SelectedIndexChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			EventHandler handler = Events[SelectedIndexChangedEventKey] as EventHandler;
			if(handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Occurs when the selected index of option controls changed.
		/// </summary>
		public event EventHandler SelectedIndexChanged
		{
			add
			{
				this.Events.AddHandler(SelectedIndexChangedEventKey, value);
			}
			remove
			{
				this.Events.RemoveHandler(SelectedIndexChangedEventKey, value);
			}
		}

		/// <summary>
		/// Gets value from the selected control.
		/// </summary>
		/// <param name="index">Index of the value to specifiy get which value when selected control is multi-valuable.</param>
		/// <returns>The value of the selected control. If not selected, returns a dbnull value.</returns>
		public object GetValue(int index)
		{
			int i = this.SelectedIndex;
			if(i == -1)
			{
				return System.DBNull.Value;
			}
			else
			{
				return options[i].GetValue(index);
			}
		}
		
		/// <summary>
		/// Sets value to the selected control.
		/// </summary>
		/// <param name="index">Index of the value to specifiy set which value when selected control is multi-valuable.</param>
		/// <param name="value">The value to apply to the seleced control.</param>
		public void SetValue(int index, object value)
		{
			int i = this.SelectedIndex;
			if(i != -1)
			{
				options[i].SetValue(index, value);
			}
		}

		/// <summary>
		/// Gets multi-value from the selected option control.
		/// </summary>
		public object[] Values{
			get{
				int index = this.SelectedIndex;
				if(index == -1)
				{
					// An empty array, never null, is returned when nothing is selected.
					return new object[]{};					
				}
				else
				{
					return options[index].Values;
				}
			}
		}

		/// <summary>
		/// Gets condition operator of selected option control.
		/// </summary>
		public ConditionOperator ConditionOperator
		{
			get
			{
				int i = this.SelectedIndex;
				if(i == -1)
				{
					return ConditionOperator.None;
				}
				else
				{
					return options[i].ConditionOperator;
				}
			}
		}

		private void control_SelectedChanged(object sender, EventArgs e)
		{
			// Only the option that becomes selected raises the event, so switching options raises
			// it once rather than also for the deselected one.
			if(((IOptionControl)sender).Selected)
				this.OnSelectedIndexChanged(e);
		}

		private void control_ValueChanged(object sender, EventArgs e)
		{
			this.OnValueChanged(e);
		}

		private static readonly object ValueChangedEventKey = new object();
		private static readonly object SelectedIndexChangedEventKey = new object();
	}
}
