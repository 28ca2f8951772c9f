/*
 * Supplies the shared behaviour for a filter option made of a radio-style button plus value
 * editors that subclasses add. Construction parses the "value" child nodes into OptionValue
 * defaults using a converter for the value type, and PostInitialize then applies the caption, name
 * and operator. Subclasses override GetValue and SetValue, which throw here. Selecting an option
 * clears Selected on every other IOptionControl under the same parent, so siblings act as one
 * exclusive group, and the Up and Down arrows cycle focus within an OptionGroup. SelectedChanged
 * and ValueChanged live in the Events list, and type description is handed to a
 * DynamicTypeDescriptor.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for OptionControlBase.
	/// </summary>
	public class OptionControlBase : System.Windows.Forms.UserControl, IOptionControl, ICustomTypeDescriptor
	{
		#region Private/internal members
		/// <summary>
		/// Protected so subclasses can lay it out and read its Checked state.
		/// </summary>
		protected OptionButton radioButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until AppendOptionValues runs; the OptionValues property replaces null with an
		/// empty array.
		/// </summary>
		private OptionValue[] optionValues;
		private System.Type valueType;
		private DynamicTypeDescriptor dynamicTypeDescriptor;
		#endregion

		#region Event handling members
		private static readonly object	ValueChangedEventKey = new object();
		private static readonly object	SelectedChangedEventKey = new object();
		#endregion
		/// <summary>
		/// Stays Equal unless PostInitialize parses an "operator" attribute or a subclass calls
		/// SetConditionOperator.
		/// </summary>
		private ConditionOperator conditionOperator = ConditionOperator.Equal;

		#region Constructor and methods
		/// <summary>
		/// Internal, so only this assembly can create an option without XML.
		/// </summary>
		internal OptionControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.dynamicTypeDescriptor = new DynamicTypeDescriptor(this);
		}

		/// <summary>
		/// The converter comes from TypeDescriptor.GetConverter for valueType, so each "value" node
		/// is converted to that type, for example DateTime for OptionDate.
		/// </summary>
		public OptionControlBase(XmlNode root, Type valueType)
			: this()
		{
			this.valueType = valueType;
			AppendOptionValues(root.SelectNodes("value"), 
				TypeDescriptor.GetConverter(valueType));
		}

		/// <summary>
		/// Grows the array instead of replacing it, so repeated calls accumulate. With 2 existing
		/// values and 3 new nodes, a 5-slot array is made, the old two are copied to slots 0 and 1,
		/// and the new ones are written to slots 2, 3 and 4.
		/// </summary>
		protected void AppendOptionValues(XmlNodeList nodes, TypeConverter converter)
		{
			int destIndex;
			if (this.optionValues == null)
			{
				destIndex = 0;
				this.optionValues = new OptionValue[nodes.Count];
			}
			else
			{
				OptionValue[] newOptionValues = new OptionValue[this.optionValues.Length + nodes.Count];
				destIndex = this.optionValues.Length;
				this.optionValues.CopyTo(newOptionValues, 0);
				this.optionValues = newOptionValues;
			}
			foreach (XmlNode node in nodes)
			{
				optionValues[destIndex] = new OptionValue(node, converter);
				++destIndex;
			}
		}

		protected OptionValue[] OptionValues
		{
			get
			{
				if (optionValues == null)
				{
					optionValues = new OptionValue[] { };
				}
				return optionValues;
			}
		}

		public virtual void PostInitialize(XmlNode root)
		{
			radioButton.Text = Common.GetNodeUIValue(root, "text");

			XmlAttribute attr = root.Attributes["name"];
			if (attr != null)
			{
				this.Name = attr.Value;
			}
			else
			{
				// A missing name leaves the name empty, and OptionControlCollection.Add later
				// replaces it with the type name plus the option's index.
				this.Name = string.Empty;
			}

			attr = root.Attributes["operator"];
			if (attr != null)
			{
				// Parsed without regard to case, so "equal" and "EQUAL" both match Equal; a name
				// that is not in the enum throws ArgumentException.
				conditionOperator = (ConditionOperator)
					Enum.Parse(typeof(ConditionOperator), attr.Value.ToString(),
					true);
			}

		}

		protected void SetConditionOperator(ConditionOperator conditionOperator)
		{
			this.conditionOperator = conditionOperator;
		}

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.radioButton = new OptionButton();
            this.SuspendLayout();
            // 
            // radioButton
            // 
            this.radioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton.Location = new System.Drawing.Point(0, 0);
            this.radioButton.Name = "radioButton";
            this.radioButton.Size = new System.Drawing.Size(152, 20);
            this.radioButton.TabIndex = 0;
            this.radioButton.Text = "radioButton";
            this.radioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // OptionControlBase
            // 
            this.Controls.Add(this.radioButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "OptionControlBase";
            this.Size = new System.Drawing.Size(152, 128);
            this.ResumeLayout(false);

        }
        #endregion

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

		/// <summary>
		/// Text is the radio button's caption, so setting Text on the option relabels the button.
		/// </summary>
		public override string Text
		{
			get{ return radioButton.Text; }
			set{ radioButton.Text = value; }
		}

		#region ProcessDialogKey
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Up moves focus to the previous option in the parent OptionGroup and wraps from the
			// first to the last; returning true stops the default key handling.
			if (keyData == Keys.Up)
			{
				OptionGroup group = this.Parent as OptionGroup;
				if (group != null)
				{
					int index = group.Options.IndexOf(this);
					if (index == 0)
					{
						index = group.Options.Count - 1;
					}
					else
					{
						--index;
					}
					((Control)group.Options[index]).Focus();
					return true;
				}
			}
			else if (keyData == Keys.Down)
			{
				OptionGroup group = this.Parent as OptionGroup;
				if (group != null)
				{
					int index = group.Options.IndexOf(this);
					// Down wraps from the last to the first, so in a group of 3 the option at
					// index 2 sends focus to index 0.
					if (index == group.Options.Count - 1)
					{
						index = 0;
					}
					else
					{
						++index;
					}
					((Control)group.Options[index]).Focus();
					return true;
				}
			}
			// Outside an OptionGroup, or for any other key, the normal dialog-key handling
			// applies.
			return base.ProcessDialogKey(keyData);
		}
		#endregion

		#region AutoUpdate
		private void PerformAutoUpdate()
		{
			// auto update other controls
			if (this.Selected)
			{
				Control parent = this.Parent;
				if (parent != null)
				{
					foreach (Control control in parent.Controls)
					{
						if (!object.ReferenceEquals(control, this))
						{
							IOptionControl optionControl = control as IOptionControl;
							if (optionControl != null && optionControl.Selected)
							{
								optionControl.Selected = false;
							}
						}
					}
				}
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Runs again on a parent change, so an option that arrives already selected clears the
			// options that were there.
			PerformAutoUpdate();
			base.OnParentChanged (e);
		}
		#endregion

		#region RadioButton CheckChanged
		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Radio button changes feed OnSelectedChanged, the one path by which selection changes
			// reach the auto-update and the subscribers.
			OnSelectedChanged(e);
		}
		#endregion

		#region DefaultValue
		protected object GetDefaultValue(int index)
		{
			// An index out of range, including a negative one, returns DBNull.Value instead of
			// throwing.
			if (index >= 0 && index < optionValues.Length)
			{
				return this.optionValues[index].Value;
			}
			return DBNull.Value;
		}
		#endregion

		#region ValueType
		public System.Type ValueType
		{
			get{ return valueType; }
		}
		#endregion

		#region Value
		[Browsable(false)]
		public virtual object Value
		{
			get	{ return GetValue(0); }
			set
			{ 
				// SetValue throws NotSupportedException here unless a subclass overrides it, so
				// ValueChanged is raised only after a successful write.
				SetValue(0, value);
				this.OnValueChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Keeps Value out of designer-generated code.
		/// </summary>
		private bool ShouldSerializeValue()
		{
			return false;
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = Events[ValueChangedEventKey] as EventHandler;
			if ( handler != null )
				handler( this, e );
		}

		public event EventHandler ValueChanged
		{
			add{ Events.AddHandler( ValueChangedEventKey, value ); }
			remove{ Events.RemoveHandler( ValueChangedEventKey, value ); }
		}
		#endregion

		#region Selected
		[Browsable(false)]
		public bool Selected
		{
			get{ return radioButton.Checked; }
			set 
			{ 
				if (radioButton.Checked != value)
				{
					radioButton.Checked = value; 
				}
			}
		}

		private bool ShouldSerializeSelected()
		{
			return false;
		}

		protected virtual void OnSelectedChanged(EventArgs e)
		{
			// Auto-update runs before the subscribers, so siblings are already cleared when
			// SelectedChanged handlers run.
			PerformAutoUpdate(); // auto-update
			EventHandler handler = Events[SelectedChangedEventKey] as EventHandler;
			if ( handler != null )
				handler( this, e );
		}

		public event EventHandler SelectedChanged
		{
			add{ Events.AddHandler( SelectedChangedEventKey, value ); }
			remove{ Events.RemoveHandler( SelectedChangedEventKey, value ); }
		}
		#endregion

		#region GetPreferredSize
		public override Size GetPreferredSize(Size proposedSize)
		{
			// Fixed at 200 by 41 whatever size is proposed; the height of 41 is what the
			// collection stacks by.
			return new Size(200, 41);
		}
		#endregion

		#region IOptionControl Methods
		/// <summary>
		/// Subclasses that hold values must override both this and GetValue, because the base has
		/// no editor.
		/// </summary>
		public virtual void SetValue(int index, object value)
		{
			throw new NotSupportedException();
		}

		public virtual object GetValue(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool ReadOnly
		{
			get
			{
				return false;
			}
		}

		public void AddProperty(string name, int index)
		{
			dynamicTypeDescriptor.AddProperty(name, index);
		}

		public virtual ConditionOperator ConditionOperator
		{
			get
			{
				// Only the selected option reports its operator; every other option reports None.
				if (this.Selected)
				{
					return conditionOperator;
				}
				return ConditionOperator.None;
			}
		}

		public virtual object[] Values
		{
			get
			{
				// Holds one entry per configured "value" node, each read through the overridable
				// GetValue. For example, OptionDate with two value nodes returns its date at 0 and
				// DBNull.Value at 1.
				object[] values = new object[this.optionValues.Length];
				for (int i = 0; i < this.optionValues.Length; ++i)
				{
					values[i] = this.GetValue(i);
				}
				return values;
			}
		}

		#endregion

		#region ICustomTypeDescriptor Members
		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return dynamicTypeDescriptor.GetConverter();
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return dynamicTypeDescriptor.GetEvents(attributes);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return dynamicTypeDescriptor.GetEvents();
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return dynamicTypeDescriptor.GetComponentName();
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return dynamicTypeDescriptor.GetPropertyOwner(pd);
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return dynamicTypeDescriptor.GetAttributes();
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			return dynamicTypeDescriptor.GetProperties(attributes);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return dynamicTypeDescriptor.GetProperties();
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return dynamicTypeDescriptor.GetEditor(editorBaseType);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return dynamicTypeDescriptor.GetDefaultProperty();
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return dynamicTypeDescriptor.GetDefaultEvent();
		}

		public string GetClassName()
		{
			return dynamicTypeDescriptor.GetClassName();
		}
		#endregion

		/// <summary>
		/// Maps the interface property onto Control.PreferredSize.
		/// </summary>
		Size IOptionControl.PreferredSize
		{
			get
			{
				return PreferredSize;
			}
		}
		#endregion
	}
}
