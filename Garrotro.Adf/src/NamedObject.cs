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

		/// <summary>Named objects are equal when their values are (numbers of any integral type by value), so a combo box
		/// finds its item from a new NamedObject(value, "").</summary>
		public override bool Equals(object obj)
		{
			NamedObject other = obj as NamedObject;
			if (other == null)
				return false;
			if (object.Equals(value, other.value))
				return true;
			return IsIntegral(value) && IsIntegral(other.value) && System.Convert.ToInt64(value) == System.Convert.ToInt64(other.value);
		}

		public override int GetHashCode()
		{
			return value == null ? 0 : IsIntegral(value) ? System.Convert.ToInt64(value).GetHashCode() : value.GetHashCode();
		}

		private static bool IsIntegral(object o)
		{
			return o is byte || o is sbyte || o is short || o is ushort || o is int || o is uint || o is long;
		}
	}
}
