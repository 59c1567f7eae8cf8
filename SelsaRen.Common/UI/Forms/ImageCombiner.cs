using System.Drawing;
using System.Drawing.Imaging;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Where the second image is put over the first.
    /// </summary>
    public enum ImageDock
    {
        /// <summary>On the right half.</summary>
        DockRight
    }

    /// <summary>
    /// Draws one image over another.
    /// </summary>
    public static class ImageCombiner
    {
        /// <summary>
        /// A copy of <paramref name="image"/> with <paramref name="overlay"/> drawn at <paramref name="offset"/>.
        /// </summary>
        public static Image Combine(Image image, Image overlay, Point offset)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                if (overlay != null)
                {
                    g.DrawImage(overlay, offset.X, offset.Y, overlay.Width, overlay.Height);
                }
            }
            return result;
        }

        /// <summary>
        /// A copy of <paramref name="image"/> with <paramref name="overlay"/> drawn over half of it, at half size.
        /// </summary>
        public static Image Combine(Image image, Image overlay, ImageDock dock)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                if (overlay != null)
                {
                    int w = image.Width / 2;
                    int h = image.Height / 2;
                    int x = image.Width - w;
                    g.DrawImage(overlay, x, image.Height - h, w, h);
                }
            }
            return result;
        }
    }
}
