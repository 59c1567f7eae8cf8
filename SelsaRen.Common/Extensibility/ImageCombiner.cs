using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Where the second image goes beside the first in <see cref="ImageCombiner.Combine"/>.
    /// </summary>
    public enum ImageDock
    {
        /// <summary>To the left of the first image.</summary>
        DockLeft,
        /// <summary>To the right of the first image.</summary>
        DockRight
    }

    /// <summary>
    /// Joins two images (e.g. two 16x16 icons) into one.
    /// </summary>
    public static class ImageCombiner
    {
        /// <summary>
        /// A new image that shows <paramref name="second"/> beside <paramref name="first"/> on the
        /// given side, both centred in height; a missing image leaves its place empty.
        /// </summary>
        public static Image Combine(Image first, Image second, ImageDock dock)
        {
            Size a = first == null ? Size.Empty : first.Size;
            Size b = second == null ? Size.Empty : second.Size;
            int height = Math.Max(Math.Max(a.Height, b.Height), 1);
            Bitmap result = new Bitmap(Math.Max(a.Width + b.Width, 1), height, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.Clear(Color.Transparent);
                Image left = dock == ImageDock.DockRight ? first : second;
                Image right = dock == ImageDock.DockRight ? second : first;
                int x = 0;
                if (left != null)
                {
                    graphics.DrawImage(left, x, (height - left.Height) / 2, left.Width, left.Height);
                    x = left.Width;
                }
                if (right != null)
                {
                    graphics.DrawImage(right, x, (height - right.Height) / 2, right.Width, right.Height);
                }
            }
            return result;
        }
    }
}
