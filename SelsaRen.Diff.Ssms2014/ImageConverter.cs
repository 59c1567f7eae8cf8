using System.Windows.Forms;
using System.Drawing;
using ADI = SelsaRen.Diff.Integration;


namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// Helps to convert an Image to an IPictureDisp instance.
    /// </summary>
    class ImageConverter : AxHost
    {
        /// <summary>
        /// Creates a new instance of the ImageConverter class
        /// </summary>
        internal ImageConverter()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        { }
        /// <summary>
        /// Converts an Image to an IPictureDisp so that it can be assigned to a command button.
        /// </summary>
        /// <param name="image">Image to convert.</param>
        /// <returns>IPictureDisp instance of the given image.</returns>
        public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
        {
            // GetIPictureDispFromPicture is a protected static member of AxHost, which is why this
            // class derives from AxHost only to reach it; no control is ever created.
            return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
