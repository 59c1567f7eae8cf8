using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Scales sizes given for 96 DPI to the screen's DPI.
    /// </summary>
    public static class HighDpi
    {
        private static float s_scale;

        /// <summary>
        /// The screen's DPI divided by 96.
        /// </summary>
        public static float ScaleFactor
        {
            get
            {
                if (s_scale <= 0)
                {
                    try
                    {
                        using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                        {
                            s_scale = g.DpiX / 96f;
                        }
                    }
                    catch (System.Exception)
                    {
                        s_scale = 1f;
                    }
                }
                return s_scale;
            }
        }

        /// <summary>
        /// A size in pixels at 96 DPI, scaled to the screen's DPI.
        /// </summary>
        public static int GetSizeDpiScaled(this int size)
        {
            return (int)System.Math.Round(size * ScaleFactor);
        }
    }
}
