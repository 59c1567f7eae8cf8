using System.Drawing;
using System.Drawing.Imaging;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The images of the <see cref="Icons"/> in the sizes the screens use. The icon artwork is not part
    /// of the sources: every image is a blank (transparent) placeholder of the right size.
    /// </summary>
    public static class IconsExtensions
    {
        /// <summary>
        /// The image of an icon in the small size (16 x 16), on the given background.
        /// </summary>
        public static Bitmap Small(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 16, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the small size (16 x 16), with an overlay when one is given.
        /// </summary>
        public static Bitmap Small(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 16, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the large size (32 x 32), on the given background.
        /// </summary>
        public static Bitmap Large(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 32, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the large size (32 x 32), with an overlay when one is given.
        /// </summary>
        public static Bitmap Large(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 32, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the extra large size (48 x 48), on the given background.
        /// </summary>
        public static Bitmap Large48(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 48, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the extra large size (48 x 48), with an overlay when one is given.
        /// </summary>
        public static Bitmap Large48(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 48, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a large ribbon button (32 x 32), on the given background.
        /// </summary>
        public static Bitmap Ribbon(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 32, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a large ribbon button (32 x 32), with an overlay when one is given.
        /// </summary>
        public static Bitmap Ribbon(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 32, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a small ribbon button (16 x 16), on the given background.
        /// </summary>
        public static Bitmap RibbonSmall(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 16, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a small ribbon button (16 x 16), with an overlay when one is given.
        /// </summary>
        public static Bitmap RibbonSmall(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 16, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of the status bar (16 x 16), on the given background.
        /// </summary>
        public static Bitmap Status(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 16, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of the status bar (16 x 16), with an overlay when one is given.
        /// </summary>
        public static Bitmap Status(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 16, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a button (16 x 16), on the given background.
        /// </summary>
        public static Bitmap Button(Icons.Entry icon, BackColorType backColor)
        {
            return Create(icon, 16, null, OverlayDock.BottomRight, OverlaySize.Default, backColor);
        }

        /// <summary>
        /// The image of an icon in the size of a button (16 x 16), with an overlay when one is given.
        /// </summary>
        public static Bitmap Button(Icons.Entry icon, Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
        {
            return Create(icon, 16, overlay, dock, overlaySize, backColor);
        }

        /// <summary>
        /// Makes the placeholder image of an icon: a transparent square of the given size.
        /// </summary>
        private static Bitmap Create(Icons.Entry icon, int size, Overlays? overlay, OverlayDock dock, OverlaySize overlaySize, BackColorType backColor)
        {
            Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
            bitmap.Tag = icon;
            return bitmap;
        }
    }
}
