/*
 * Serves images from the project resources by key, turning each hyphen into an underscore before
 * the lookup.
 */
namespace Garrotro.Adf.Admin {
	using System;
	using System.Drawing;

	using Garrotro.Adf;
	using Garrotro.Adf.UI;

	public class ApplicationImageList : ImageListService {
		public ApplicationImageList() {
		}

		public override Image GetImage(string key) {
			key = key.Replace('-', '_');
			return (Image)Properties.Resources.ResourceManager.GetObject(key);
		}
	}
}
