namespace Garrotro.Adf
{
	/// <summary>
	/// A value shown under a display text, as in combo boxes.
	/// </summary>
	public class NamedObject
	{
		private readonly object value;
		private readonly string text;

		public NamedObject(object value, string text)
		{
			this.value = value;
			this.text = text;
		}

		public object Value
		{
			get { return value; }
		}

		public string Text
		{
			get { return text; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
