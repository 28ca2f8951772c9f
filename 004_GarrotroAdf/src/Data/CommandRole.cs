using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// With Flags, Delete (3) is the bitwise union of Insert (1) and Update (2), and equals All. A
	/// test such as (role &amp; CommandRole.Delete) != 0 is true for Insert or Update alone.
	/// </summary>
	[Flags]
	public enum CommandRole
	{
		None = 0,
		Insert = 1,
		Update = 2,
		Delete = 3,
		All = 3
	}
}
