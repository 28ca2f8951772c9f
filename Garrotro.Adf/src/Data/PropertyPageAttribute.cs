using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Names the control the properties dialog shows as an extra page for a data item type; the
	/// control takes the data item in its constructor and its Text is the page caption.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class PropertyPageAttribute : Attribute
	{
		private readonly Type propertyPageType;

		public PropertyPageAttribute(Type propertyPageType)
		{
			this.propertyPageType = propertyPageType;
		}

		public Type PropertyPageType
		{
			get { return propertyPageType; }
		}
	}
}
