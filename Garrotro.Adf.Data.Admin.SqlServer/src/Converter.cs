/*
 * Normalizes a string for a SQL parameter by trimming it and mapping null or whitespace-only input
 * to SqlString.Null.
 */
using System;
using System.Data.SqlTypes;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	internal sealed class Converter
	{
		private Converter() { }

		public static SqlString Convert(string value)
		{
			if (value == null)
			{
				return SqlString.Null;
			}
			value = value.Trim();
			if (value.Length == 0) 
			{
				return SqlString.Null;
			}
			return new SqlString(value);
		}
	}
}
