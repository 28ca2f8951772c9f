using System.Drawing;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The application's images by key (registered as a service from the configuration); lists
	/// take the images of image columns and column headers from it.
	/// </summary>
	public class ImageListService
	{
		/// <summary>
		/// The image with the key, or null.
		/// </summary>
		public virtual Image GetImage(string key)
		{
			return null;
		}
	}
}
