/*
 * Provides a filter option shown as a plain checkbox instead of a radio-style option button, and
 * exposes its checked state through IOptionControl as both Selected and Value. A change in the
 * checked state goes from the base CheckedChanged into OnCheckedChanged, which raises
 * SelectedChanged to the handlers stored in the component's Events list. Type description is
 * handed to a DynamicTypeDescriptor built in the constructor, so properties registered through
 * AddProperty decide what designers and property grids see. The condition operator stays Equal and
 * is reported only while the box is checked.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.ComponentModel;

	/// <summary>
	/// Summary description for OptionCheckbox.
	/// </summary>
	public class OptionCheckbox : BasicControl.CheckBoxEx, IOptionControl, ICustomTypeDescriptor
	{
		/// <summary>
		/// Key for the SelectedChanged handlers in the inherited Events list; one shared instance
		/// keeps add, remove and raise pointing at the same entry.
		/// </summary>
		private static readonly object SelectedChangedEventKey = new object();

		/// <summary>
		/// Created in the parameterless constructor and given this control; every
		/// ICustomTypeDescriptor member and AddProperty forward to it.
		/// </summary>
		private DynamicTypeDescriptor dynamicTypeDescriptor;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Nothing here reassigns it, so ConditionOperator can only report Equal or None.
		/// </summary>
		private ConditionOperator conditionOperator = ConditionOperator.Equal;

		public OptionCheckbox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.dynamicTypeDescriptor = new DynamicTypeDescriptor(this);
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the descriptor exists before Text and
		/// Name are read from the node's "text" and "name" UI values.
		/// </summary>
		public OptionCheckbox(XmlNode root) : this()
		{
			this.Text = Common.GetNodeUIValue(root, "text");
			this.Name = Common.GetNodeUIValue(root, "name");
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
			this.SuspendLayout();
			//
			// OptionCheckbox
			// 
			this.Size = new System.Drawing.Size(190, 33);
			this.ResumeLayout(false);
		}
		#endregion

		[Browsable(false)]
		public bool Selected
		{
			// Selected is only a view of Checked; no separate flag is kept.
			get{ return this.Checked; }
			set
			{
				// Writes only when the state differs; the change notification itself comes from
				// the base checkbox.
				if (this.Checked != value)
				{
					this.Checked = value;
				}
					
			}
		}

		/// <summary>
		/// Returning false keeps the designer from writing Selected into generated code, so the
		/// state exists only at run time.
		/// </summary>
		private bool ShouldSerializeSelected()
		{
			return false;
		}

		#region OnSelectedChanged Method
		protected virtual void OnSelectedChanged(EventArgs e)
		{
			// Null when nobody has subscribed, so raising with no handlers does nothing.
			EventHandler handler = Events[SelectedChangedEventKey] as EventHandler;
			if ( handler != null )
				handler( this, e );
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			// The base runs first, so CheckedChanged subscribers see the change before
			// SelectedChanged subscribers.
			base.OnCheckedChanged(e);
			OnSelectedChanged(e);
		}
		#endregion

		#region SelectedChanged Event
		public event EventHandler SelectedChanged
		{
			add { Events.AddHandler( SelectedChangedEventKey, value ); }
			remove { Events.RemoveHandler( SelectedChangedEventKey, value ); }
		}
		#endregion

		#region Value Property
		public virtual object Value
		{
			get	{ return Checked; }
			set
			{ 
				try
				{
					// A boxed bool sets the state directly; null or any other type makes the cast
					// throw and the catch clears the box, so Value = "yes" leaves it unchecked.
					Checked = (bool) value;
				} 
				catch
				{
					Checked = false;
				}
			}
		}
		#endregion

		#region IOptionControl ValueChanged Event
		public event EventHandler ValueChanged
		{
			add{}
			remove{}
		}
		#endregion

		/// <summary>
		/// Keeps Value out of designer-generated code.
		/// </summary>
		private bool ShouldSerializeValue()
		{
			return false;
		}

		#region GetPreferredSize Method
		public override Size GetPreferredSize(Size proposedSize)
		{
			// Ignores proposedSize; the fixed height of 20 is what the stacking layout in
			// OptionControlCollection reads through PreferredSize.
			return new Size(200, 20);
		}
		#endregion

		#region IOptionControl SetValue Method
		/// <summary>
		/// The index is ignored because the checkbox holds one value; every slot writes Checked
		/// under the same bool-or-false rule as Value.
		/// </summary>
		public void SetValue(int index, object value)
		{
			try
			{
				Checked = (bool) value;
			} 
			catch
			{
				Checked = false;
			}
		}
		#endregion
		#region IDataControl GetValue Method
		/// <summary>
		/// Every index returns the checked state.
		/// </summary>
		public object GetValue(int index)
		{
			return Checked;
		}
		#endregion

		#region ReadOnly
		public bool ReadOnly
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region IOptionControl DynamicTypeDescriptor Methods
		public void AddProperty(string propertyName, int index)
		{
			this.dynamicTypeDescriptor.AddProperty(propertyName, index);
		}

		#endregion

		#region ConditionOperator
		public ConditionOperator ConditionOperator
		{
			get
			{
				// An unchecked box reports None, whatever the stored operator is.
				if (this.Selected)
				{
					return conditionOperator;
				}
				return ConditionOperator.None;
			}
		}

		#endregion

		#region Button Values
		public object[] Values
		{
			// Always empty, unlike OptionControlBase, which builds one entry per configured value.
			get{ return new object[] { }; }
		}
		#endregion

		#region ICustomTypeDescriptor Members

		/// <summary>
		/// Each explicit ICustomTypeDescriptor member below passes the call to the descriptor
		/// unchanged.
		/// </summary>
		System.ComponentModel.TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
		{
			return this.dynamicTypeDescriptor.GetConverter();
		}

		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return this.dynamicTypeDescriptor.GetEvents(attributes);
		}

		EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
		{
			return this.dynamicTypeDescriptor.GetEvents();
		}

		string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
		{
			return this.dynamicTypeDescriptor.GetComponentName();
		}

		object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this.dynamicTypeDescriptor.GetPropertyOwner(pd);
		}

		AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
		{
			return this.dynamicTypeDescriptor.GetAttributes();
		}

		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			return this.dynamicTypeDescriptor.GetProperties(attributes);
		}

		PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
		{
			return this.dynamicTypeDescriptor.GetProperties();
		}

		object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return this.dynamicTypeDescriptor.GetEditor(editorBaseType);
		}

		PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
		{
			return this.dynamicTypeDescriptor.GetDefaultProperty();
		}

		EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
		{
			return this.dynamicTypeDescriptor.GetDefaultEvent();
		}

		/// <summary>
		/// Public rather than explicit, so it can also be called on the control directly.
		/// </summary>
		public string GetClassName()
		{
			return this.dynamicTypeDescriptor.GetClassName();
		}
		#endregion

		/// <summary>
		/// Maps the interface property onto Control.PreferredSize, which goes through the
		/// GetPreferredSize override above.
		/// </summary>
		Size IOptionControl.PreferredSize
		{
			get
			{
				return PreferredSize;
			}
		}
	}
}
