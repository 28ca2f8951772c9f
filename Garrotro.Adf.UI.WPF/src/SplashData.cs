/*
 * Supplies the data bound by the splash window. The text comes from resources, the version comes
 * from the caller, and the window size comes from the splash image. The two-argument constructor
 * loads the bitmap once and copies its size into WindowHeight and WindowWidth.
 */
using System;
using System.Windows.Media.Imaging;

namespace Garrotro.Adf.UI.WPF
{
    public class SplashData
    {
        #region Properties

        public string LoadingCaption
        {
            get { return Properties.Resources.LoadingCaption; }
        }

        public string Footer
        {
            // Fills the footer's format placeholder with the current year, which is read on each
            // get.
            get { return string.Format(Properties.Resources.SplashFooter, DateTime.Now.Year); }
        }

        public string Info
        {
            get { return Properties.Resources.SplashInfo; }
        }

        private string version = null;
        public string WindowCaption
        {
            // Fills the product-name resource with the fixed argument 6.
            get { return string.Format(Properties.Resources.ProductName, 6); }
        }

        public string Version
        {
            // Prefixes the stored value with "v. ". A null or unset version yields just "v. ".
            get { return string.Format("v. {0}", version); }
            set { version = value; }
        }

        public Uri ImageUri { get; set; }

        public double WindowHeight
        {
            get; set;
        }

        public double WindowWidth
        {
            get; set;
        }

        #endregion
        #region Constructor

        public SplashData(Uri imageUri, string version)
        {
            ImageUri = imageUri;
            // Constructing the bitmap from the URI supplies its dimensions. The window takes the
            // image's height and width, in device-independent units.
            BitmapImage bmp = new BitmapImage(imageUri);
            if (bmp != null)
            {
                WindowHeight = bmp.Height;
                WindowWidth = bmp.Width;
            }
            Version = version;
        }

        /// <summary>
        /// Leaves ImageUri and version unset and both sizes at zero.
        /// </summary>
        public SplashData()
        {

        }

        #endregion
    }
}
