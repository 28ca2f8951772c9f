using System;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Rounding of money (two places) and of rates and percentages (four places), half away from zero.
	/// </summary>
	public static class MathUtility
	{
		public static decimal Round2(decimal value)
		{
			return Math.Round(value, 2, MidpointRounding.AwayFromZero);
		}

		public static decimal Round4(decimal value)
		{
			return Math.Round(value, 4, MidpointRounding.AwayFromZero);
		}
	}
}
