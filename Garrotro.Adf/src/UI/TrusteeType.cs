using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Kinds of security trustees a trustee picker lists; the values are the Type codes of
	/// adfTrusteeBrowse.
	/// </summary>
	[Flags]
	public enum TrusteeType
	{
		None = 0,
		Role = 1,
		User = 2,
		Group = 4
	}
}
