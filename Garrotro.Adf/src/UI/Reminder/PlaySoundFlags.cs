using System;

namespace Garrotro.Adf.UI.Reminder
{
	/// <summary>
	/// Flags of the winmm PlaySound call.
	/// </summary>
	[Flags]
	internal enum PlaySoundFlags
	{
		SndSync = 0x0000,
		SndAsync = 0x0001
	}
}
