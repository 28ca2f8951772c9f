/*
 * Loads the timer's four status images and four icons from resources embedded beside the Images
 * type. Each is created once, during type initialization, and shared by every caller.
 */
using System.Resources;
using System.Drawing;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Provides access to the images used by the timer.
	/// </summary>
	internal sealed class Images
	{
		#region Constructors

		/// <summary>
		/// The private constructor leaves only the static members usable.
		/// </summary>
		private Images()
		{
		}

		#endregion Constructors

        public static readonly Image SupertimerImage = new Bitmap(typeof(Images), "supertimer.png");
        public static readonly Image SupertimerStartedImage = new Bitmap(typeof(Images), "supertimer_started.png");
        public static readonly Image SupertimerPausedImage = new Bitmap(typeof(Images), "supertimer_paused.png");
        public static readonly Image SupertimerStoppedImage = new Bitmap(typeof(Images), "supertimer_stopped.png");

        public static readonly Icon[] SuperTimerIcons = new Icon[] {
            new Icon(typeof(Images), "icon1.ico"),
            new Icon(typeof(Images), "icon2.ico"),
            new Icon(typeof(Images), "icon3.ico"),
            new Icon(typeof(Images), "icon4.ico") };
    }
}
