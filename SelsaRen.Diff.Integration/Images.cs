/*
 * Supplies the small bitmaps for the integration's commands, such as About, Activate, Help and
 * Send Logs. Each property maps one command to a shared Icons entry and calls Small() on each
 * read, so nothing is cached in this class.
 */
using SelsaRen.Common.UI;
using System.Drawing;

namespace SelsaRen.Diff.Integration
{
    public static class Images
    {
        public static Bitmap About => Icons.Info.Small();

        public static Bitmap Activate => Icons.Activate_State.Small();

        public static Bitmap ContactUs => Icons.Email.Small();

        public static Bitmap GetUpdates => Icons.GetUpdates.Small();

        public static Bitmap Help => Icons.Book.Small();

        public static Bitmap ProductPage => Icons.Website.Small();

        public static Bitmap SchemaCompare => Icons.SchemaCompare.Small();

        public static Bitmap SendLogs => Icons.ExportLog.Small();

        public static Bitmap SetAsDestination => Icons.Destination.Small();

        public static Bitmap SetAsSource => Icons.Source.Small();

        public static Bitmap SupportCenter => Icons.SupportCenter.Small();
    }
}
