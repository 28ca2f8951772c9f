using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// With Flags, Insert (1), Update (2) and Delete (4) are distinct bits, and All (7) is their union. A
	/// test such as (role &amp; CommandRole.Delete) != 0 is true only when Delete is set.
	/// </summary>
	[Flags]
	public enum CommandRole
	{
		None = 0,
		Insert = 1,
		Update = 2,
		Delete = 4,
		All = 7
	}
}
