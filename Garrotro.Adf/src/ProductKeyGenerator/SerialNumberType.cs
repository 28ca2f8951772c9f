namespace Garrotro.Adf.ProductKeyGenerator
{
	public enum SerialNumberType
	{
		None,
		Trial,
		Permanent,
		OldKey
	}
}
