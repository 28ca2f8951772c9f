using System;

namespace Garrotro.Adf
{
	/// <summary>
	/// Thrown when the record behind a data item no longer exists.
	/// </summary>
	[Serializable]
	public class AdfNoRecordException : AdfException
	{
		[NonSerialized]
		private readonly object item;

		public AdfNoRecordException(object item, string message) : base(message)
		{
			this.item = item;
		}

		public object Item
		{
			get { return item; }
		}
	}
}
