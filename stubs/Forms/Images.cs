// Stand-in for the maker's shared library (Talrilia.CALLAREL_Forms.Bitmaps and .Icons): the
// library's art is not available, so every bitmap and icon is a blank placeholder.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrilia.CALLAREL_Forms.Bitmaps
{
    /// <summary>
    /// The library's bitmaps. The value of each is its index in BitmapSupport.ImageList.
    /// </summary>
    public enum BitmapImage
    {
        Softwin3TreeIcon,
        GreenSquare,
        RedSquare,
        Database,
        DatabaseCrossedOut,
        DatabaseSmall,
        AccessDatabase,
        Network,
        Script,
        RightArrow,
        PauseOrange,
        Arrows,
        CheckMark
    }

    public static class BitmapSupport
    {
        private static ImageList _imageList;

        /// <summary>
        /// One image per BitmapImage value, in the order of the values.
        /// </summary>
        public static ImageList ImageList
        {
            get
            {
                if(_imageList == null)
                {
                    _imageList = new ImageList();

                    foreach(BitmapImage image in Enum.GetValues(typeof(BitmapImage)))
                    {
                        // Blank placeholder
                        _imageList.Images.Add(new Bitmap(16,16));
                    }
                }

                return _imageList;
            }
        }

        public static Bitmap GetBitmap(BitmapImage image)
        {
            return (Bitmap)ImageList.Images[(int)image];
        }
    }
}

namespace Talrilia.CALLAREL_Forms.Icons
{
    /// <summary>
    /// The library's icons.
    /// </summary>
    public enum IconImage
    {
        Wrench
    }

    public static class IconSupport
    {
        public static Icon GetIcon(IconImage image)
        {
            // Blank placeholder
            using(Bitmap bitmap = new Bitmap(32,32))
            {
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
