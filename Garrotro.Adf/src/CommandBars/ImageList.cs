/*
 * Keeps a set of equally sized icons packed into one 32-bit bitmap, 16 cells per row, and hands
 * them out as copies. ImageCollection is the public face: Add and AddStripe forward to AddImage,
 * which draws each image into the next free cell and grows the bitmap by a row when it is full.
 * The indexer and Count read back through GetImage and imageCount. The shared Default instance is
 * filled once from an embedded sheet. Changing ImageSize or calling Clear rebuilds the bitmap
 * empty, so images must be added after the size is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Garrotro.Adf.CommandBars
{
    public class ImageListEx : IDisposable
    {
        internal Size imageSize = new System.Drawing.Size(16, 16);
        internal Bitmap imageList;
        internal ImageCollection images;

        /// <summary>
        /// Number of cells the current bitmap can hold; it starts at one row of 16 and grows by
        /// expansion, so it stays a multiple of the row width.
        /// </summary>
        internal int capacity;
        internal int imageCount;

        internal const int expansion = 16;
        internal const int stripeWidth = 16;

        public static readonly ImageListEx Default;

        static ImageListEx()
        {
            Default = new ImageListEx();
            // Loads images.png as a manifest resource scoped to this type's namespace and cuts it
            // into cells at the default 16x16 size.
            Default.Images.AddStripe(new Bitmap(typeof(ImageListEx), "images.png"));
        }

        private ImageListEx()
        {
            images = new ImageCollection(this);
            this.RecreateImageList();
        }

        public Size ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                if(imageSize != value)
                {
                    imageSize = value;
                    // Rebuilding discards every stored image and resets the count to zero, so all
                    // earlier indices become invalid.
                    RecreateImageList();
                }
            }
        }

        public Image Image
        {
            get
            {
                return imageList;
            }
        }

        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                // A new WinForms ImageList is built on every read, and the caller owns it. Each
                // cell is painted over a Control-coloured background, and that colour is the
                // list's TransparentColor.
                System.Windows.Forms.ImageList imgList = new System.Windows.Forms.ImageList();

                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.ImageSize = imageSize;
                imgList.TransparentColor = System.Drawing.SystemColors.Control;

                for(int i = 0; i < imageCount; i++)
                {
                    Bitmap bitmap = new Bitmap(imageSize.Width, imageSize.Height, PixelFormat.Format32bppArgb);

                    using( Graphics g = Graphics.FromImage(bitmap) )
                    {
                        g.FillRectangle(System.Drawing.SystemBrushes.Control, 0, 0, imageSize.Width, imageSize.Height);
                        g.DrawImageUnscaled(images[i], 0, 0);
                    }

                    imgList.Images.Add(bitmap);
                }

                return imgList;
            }
        }

        public ImageCollection Images
        {
            get
            {
                return images;
            }
        }

        internal void RecreateImageList()
        {
            if( imageList != null )
            {
                imageList.Dispose();
            }
            // One row of 16 cells; for example, 16x16 cells give a 256x16 bitmap.
            imageList = new Bitmap(imageSize.Width * stripeWidth, imageSize.Height, PixelFormat.Format32bppArgb);
            capacity = stripeWidth;
            imageCount = 0;
        }

        internal int AddImage(Image image)
        {
            if(imageCount >= capacity)
            {
                ExpandImageList();
            }

            using( Graphics g = Graphics.FromImage(imageList) )
            {
                // Cells are laid out row by row: index 17 with 16x16 cells is column 1, row 1,
                // drawn at pixel (16,16).
                int posX = imageCount % 16;
                int posY = imageCount / 16;

                // The whole source image is scaled into the cell, so an image of any size is
                // stored at imageSize.
                g.DrawImage(image, new Rectangle(new Point(posX * imageSize.Width, posY * imageSize.Height), imageSize),
                    new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }

            // Returns the index just filled, which callers later pass to the indexer.
            return imageCount++;
        }

        private void ExpandImageList()
        {
            int count = capacity + expansion;
            // Adds one row of 16 cells: going from capacity 16 to 32 turns a 16-pixel-high bitmap
            // into a 32-pixel one. The old contents are copied at the origin, so existing indices
            // keep their cells.
            Bitmap newImageList = new Bitmap(imageSize.Width * stripeWidth, imageSize.Height * count / 16, PixelFormat.Format32bppArgb);

            using( Graphics g = Graphics.FromImage(newImageList) )
            {
                g.DrawImageUnscaled(imageList, 0, 0);
                imageList.Dispose();
                imageList = newImageList;
            }

            capacity = count;
        }

        internal Image GetImage(int index)
        {
            int posX = index % 16;
            int posY = index / 16;

            // Returns a new bitmap cut from the cell, which the caller owns.
            return imageList.Clone(new Rectangle(new Point(posX * imageSize.Width, posY * imageSize.Height), imageSize), imageList.PixelFormat);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                images = null;
                imageList.Dispose();
                imageList = null;
            }
        }
    }

    public class ImageCollection
    {
        private ImageListEx owner;

        internal ImageCollection(ImageListEx owner)
        {
            this.owner = owner;
        }

        public int Add(Image image)
        {
            return owner.AddImage(image);
        }

        public void AddStripe(Bitmap image)
        {
            int posY = 0;

            // Walks the sheet row by row, left to right, taking only whole cells. For example, a
            // 40x20 sheet with 16x16 cells yields two images from x=0 and x=16. The leftover
            // 8-pixel column and 4-pixel strip are ignored.
            while(posY + owner.imageSize.Height <= image.Height)
            {
                int posX = 0;

                while(posX + owner.imageSize.Width <= image.Width)
                {
                    Bitmap subImage = image.Clone(new Rectangle(new Point(posX, posY), owner.imageSize), image.PixelFormat);
                    owner.AddImage(subImage);

                    posX += owner.ImageSize.Width;
                }
                posY += owner.ImageSize.Height;
            }

        }

        public void Remove(int index)
        {
            // do nothing
        }

        public void Remove(object key)
        {
            // do nothing
        }
        public void Clear()
        {
            // Rebuilding the bitmap drops every stored image, so earlier indices no longer refer
            // to anything.
            owner.RecreateImageList();
        }

        public Image this[int index]
        {
            get
            {
                // Each read produces a fresh copy, so repeated reads allocate new bitmaps.
                return owner.GetImage(index);
            }
        }

        public int Count
        {
            get
            {
                return owner.imageCount;
            }
        }
    }
}
