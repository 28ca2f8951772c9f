using System;

namespace Garrotro.Adf.UI.DocumentProperty
{
	/// <summary>
	/// A type of user-defined field: its stored key, the name shown to the user, the .NET type of
	/// its values and the display formats it offers.
	/// </summary>
	internal class UserFieldType
	{
		private readonly string key;
		private readonly string text;
		private readonly Type nativeType;
		private readonly TypeFormatCollection formats = new TypeFormatCollection();

		public UserFieldType(string key, string text, Type nativeType)
		{
			this.key = key;
			this.text = text;
			this.nativeType = nativeType;
		}

		public string Key
		{
			get { return key; }
		}

		public Type NativeType
		{
			get { return nativeType; }
		}

		public TypeFormatCollection Formats
		{
			get { return formats; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
