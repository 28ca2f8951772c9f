/*
 * Image service that looks up images by key in the project resources.
 */
using System.Drawing;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public class ApplicationImageList: ImageListService
    {
        public ApplicationImageList()
        {
        }

        public override Image GetImage(string key)
        {
            // An unknown key yields null, and a non-image resource makes the cast throw.
            return (Image) Properties.Resources.ResourceManager.GetObject(key);
        }

    }
}
