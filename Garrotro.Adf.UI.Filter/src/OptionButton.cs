using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	public partial class OptionButton : RadioButtonEx, IOptionControl, IDataControl, ICustomTypeDescriptor
	{
		/// <summary>
		/// One entry per value child of the XML node, in document order.
		/// </summary>
		OptionValue[] optionValues;
		Type valueType;
		DynamicTypeDescriptor dynamicTypeDescriptor;
		/// <summary>
		/// Reported only while the button is selected; an operator attribute replaces this default.
		/// </summary>
		ConditionOperator conditionOperator = ConditionOperator.Equal;
		/// <summary>
		/// Set on mouse down and consumed by the next click, so a click that started on this button
		/// selects it.
		/// </summary>
		bool needSelect;
		
		public OptionButton()
		{
			// With AutoCheck off the base radio button does not change its own checked state.
			// Selecting is done by OnClick, OnKeyDown and PerformAutoUpdate.
			AutoCheck = false;
			TabStop = true;
			dynamicTypeDescriptor = new DynamicTypeDescriptor(this);
		}
		
		public OptionButton(XmlNode root, Type valueType) : this()
		{
			this.valueType = valueType;
			Text = Common.GetNodeUIValue(root, "text");
			// Value and Value1 both map to index 0. Three value nodes give Value, Value1, Value2
			// and Value3, with ValueN reading index N-1.
			AddProperty("Value", 0);
			XmlAttribute attribute = root.Attributes["operator"];
			if (attribute != null)
				conditionOperator = (ConditionOperator)Enum.Parse(typeof(ConditionOperator), attribute.Value, true);
			XmlNodeList valueNodes = root.SelectNodes("value");
			int count = valueNodes.Count;
			optionValues = new OptionValue[count];
			// Every value node is converted with the converter for valueType.
			TypeConverter converter = TypeDescriptor.GetConverter(valueType);
			for (int i = 0; i < count; i++) {
				optionValues[i] = new OptionValue(valueNodes[i], converter);
				AddProperty("Value" + (i + 1).ToString(), i);
			}
		}
		
		#region Accessors
		
		static readonly object SelectedChangedEventKey = new object();
		[Browsable(false)]
		public bool Selected
		{
			get { return Checked; }
			// Assigning the current value does nothing, so no CheckedChanged is raised.
			set {
				if (Checked != value)
					Checked = value;
			}
		}
		
		bool ShouldSerializeSelected()
		{
			return false;
		}
		
		protected virtual void OnSelectedChanged(EventArgs e)
		{
			// Handlers are kept in the control's Events list under a static key.
			EventHandler handler = (EventHandler)this.Events[SelectedChangedEventKey];
			if (handler != null)
				handler(this, e);
		}
		
		public event EventHandler SelectedChanged
		{
			add { Events.AddHandler(SelectedChangedEventKey, value); }
			remove { Events.RemoveHandler(SelectedChangedEventKey, value); }
		}
		
		public virtual object Value
		{
			get { return GetValue(0); }
			set { SetValue(0, value); }
		}
		
		public event EventHandler ValueChanged
		{
			add { }
			remove { }
		}

		/// <summary>
		/// Returning false keeps the designer from writing Value, like Selected, into generated
		/// code.
		/// </summary>
		bool ShouldSerializeValue()
		{
			return false;
		}
		
		public override Size GetPreferredSize(Size proposedSize)
		{
			// The result is always 200 by 20, whatever the proposed size or text.
			return new Size(200, 20);
		}
		
		#endregion
		
		#region Funtions
		
		protected override void OnCheckedChanged(EventArgs e)
		{
			// Other options are cleared before the SelectedChanged and CheckedChanged handlers
			// run, so those handlers already see only one selected option.
			PerformAutoUpdate();
			OnSelectedChanged(e);
			base.OnCheckedChanged(e);
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// An already selected button moved into a container clears any option selected there.
			PerformAutoUpdate();
		}
		
		protected override void OnClick(EventArgs e)
		{
			if (needSelect) {
				Selected = true;
				needSelect = false;
			}
			base.OnClick(e);
		}
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Space only selects; it never clears a selected button.
			if (e.KeyData == Keys.Space)
				Selected = true;
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			needSelect = true;
		}
		
		/// <summary>
		/// Keeps at most one selected IOptionControl among this button's siblings, whatever their
		/// concrete type. A sibling cleared here raises its own CheckedChanged, but its
		/// PerformAutoUpdate does nothing because that sibling is no longer selected.
		/// </summary>
		void PerformAutoUpdate()
		{
			if (Selected) {
				Control parent = Parent;
				if (parent != null) {
					IOptionControl oc;
					foreach (Control control in parent.Controls) {
						if (control != this) {
							oc = control as IOptionControl;
							if (oc != null) {
								if (oc.Selected)
									oc.Selected = false;
							}
						}
					}
				}
			}
		}
		
		public object GetValue(int index)
		{
			// Out-of-range indexes give DBNull.Value; for example, index 2 with two values returns
			// DBNull, which ConditionBuilder renders as a null check.
			if (index >= 0 && index < optionValues.Length)
				return optionValues[index].Value;
			return DBNull.Value;
		}
		
		public bool ReadOnly
		{
			get { return true; }
		}
		
		public void AddProperty(string propertyName, int index)
		{
			dynamicTypeDescriptor.AddProperty(propertyName, index);
		}
		
		public ConditionOperator ConditionOperator
		{
			get {
				// ConditionOperator.None for an unselected button makes ConditionBuilder add no
				// clause for it.
				if (Selected)
					return conditionOperator;
				return ConditionOperator.None;
			}
		}
		
		public object[] Values
		{
			get {
				// With no value nodes the array is empty, which also yields no clause.
				int count = optionValues.Length;
				object[] values = new object[count];
				for (int i = 0; i < count; i++)
					values[i] = GetValue(i);
				return values;
			}
		}
		
		#endregion
				
		#region ICutomPropertyTypeDescriptor interface
		
		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			// Every ICustomTypeDescriptor member forwards to dynamicTypeDescriptor, which adds the
			// Value and ValueN properties to the ones designers and data binding see.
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
		
		Size IOptionControl.PreferredSize
		{
			get { return base.PreferredSize; }
		}
		
		#endregion
	}
}
