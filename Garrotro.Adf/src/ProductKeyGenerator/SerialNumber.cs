namespace Garrotro.Adf.ProductKeyGenerator
{
	/// <summary>
	/// A product key and the kind of licence it grants.
	/// </summary>
	public class SerialNumber
	{
		private readonly string key;
		private readonly SerialNumberType serialNumberType;

		public SerialNumber(string key, SerialNumberType serialNumberType)
		{
			this.key = key;
			this.serialNumberType = serialNumberType;
		}

		public SerialNumberType SerialNumberType
		{
			get { return serialNumberType; }
		}

		public override string ToString()
		{
			return key;
		}
	}
}
