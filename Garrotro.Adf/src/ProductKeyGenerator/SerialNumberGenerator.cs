using System;
using System.Security;

namespace Garrotro.Adf.ProductKeyGenerator
{
	/// <summary>
	/// Reads and registers product keys. How a key is checked is not part of this code, so every
	/// key is refused: Generate answers SerialNumberType.None and RegisterProduct registers nothing.
	/// </summary>
	public static class SerialNumberGenerator
	{
		public static SerialNumber Generate(string key)
		{
			return new SerialNumber(key, SerialNumberType.None);
		}

		public static void RegisterProduct(int userId, DateTime date, string key)
		{
			throw new SecurityException("the product key is not valid");
		}
	}
}
