/*
 * Wraps one compared catalog object as a grid row, turning its comparison flags into bindable
 * text, icons, names, schemas and checkbox state. Checked reads and writes the wrapped object's
 * CheckedForSynchronize directly, so ticking a row changes the shared catalog object itself. For
 * objects flagged Equal, the type and status icons are shown grayed. Each grayed icon is built
 * once and then kept in a static cache shared by all rows.
 */
using System.Drawing;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.UI.Controls.MainGrid
{
    public class GridRowObject
    {
        #region Constants

        public const string STATUS_ADDED = "Added";
        public const string STATUS_DIFFERENT = "Different";
        public const string STATUS_MISSING = "Missing";
        public const string STATUS_EQUAL = "Equal";

        #endregion

        #region Construction

        public GridRowObject(CatalogObject obj)
        {
            Object = obj;
        }

        #endregion

        #region Properties

        public CatalogObject Object { get; set; }

        public bool Checked
        {
            get { return Object.CheckedForSynchronize; }

            set
            {
                Object.CheckedForSynchronize = value;
            }
        }

        public SqlObjClass ObjectType
        {
            get { return Object.ObjectClass; }
        }

        public string ObjectTypeString
        {
            get
            {
                return SqlHelper.SqlObjClassFullName(
                    Object.ObjectClass);
            }
        }
        #endregion

        /// <summary>
        /// Maps each icon to its grayed bitmap, shared by every row for the process lifetime;
        /// entries are added on first request and never removed.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<ImageHelper.Png16, Image> s_grayedImages =
            new System.Collections.Generic.Dictionary<ImageHelper.Png16, Image>();

        #region Additional decorated properties

        public Image ObjectTypeImage
        {
            get
            {
                // Equal objects show the grayed form of their type icon so that matching rows fade
                // back.
                if (!Object.Equal)
                    return ImageHelper.Instance
                        [(ImageHelper.Png16)GridSource.GetTypeIcon(Object.ObjectClass)];
                else
                    return GetGrayedImage((ImageHelper.Png16)GridSource.GetTypeIcon(Object.ObjectClass));
            }
        }

        public Image ActionTypeImage
        {
            get
            {
                // The flags are tested in order, so a checked object that is both InMasterOnly and
                // Different shows RUN. When no checked case matches, it falls through to the
                // unchecked rules.
                if (Checked)
                {
                    if (Object.InMasterOnly)
                    {
                        return ImageHelper.Instance[ImageHelper.Png16.RUN];
                    }

                    if (Object.InDestinationOnly)
                    {
                        return ImageHelper.Instance[ImageHelper.Png16.DELETE];
                    }

                    if (Object.Different)
                    {
                        return ImageHelper.Instance[ImageHelper.Png16.CHECK];
                    }

                    if (Object.Equal)
                    {
                        return ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL];
                    }
                }

                if (Object.Equal)
                {
                    return ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL];
                }

                // Uses the Png32 EMPTY image, not a 16-pixel one, for any object that is not Equal
                // and matched no checked case.
                return ImageHelper.Instance[ImageHelper.Png32.EMPTY];
            }
        }

        public string Status
        {
            get
            {
                // InDestinationOnly is tested before Different, so an object with both flags reads
                // Added. Any object with none of the three flags reads Equal.
                if (Object.InDestinationOnly)
                {
                    return STATUS_ADDED;
                }

                if (Object.Different)
                {
                    return STATUS_DIFFERENT;
                }

                return Object.InSourceOnly ? STATUS_MISSING : STATUS_EQUAL;
            }
        }

        public Image StatusImage
        {
            get
            {
                // Uses the same grayed-when-Equal rule as ObjectTypeImage, with the icon chosen by
                // DiffStatusToImageIndex.
                if (!Object.Equal)
                    return ImageHelper.Instance[DiffStatusToImageIndex(Object)];
                else
                    return GetGrayedImage(DiffStatusToImageIndex(Object));
            }
        }

        public string DestinationObject
        {
            get { return Object.Name2; }
        }

        public string SourceObject
        {
            get { return Object.Name1; }
        }

        public string DestinationSchema
        {
            get { return Object.Owner2; }
        }

        public string SourceSchema
        {
            get { return Object.Owner1; }
        }

        public string Schema
        {
            get { return Object.Schema; }
        }

        public bool HideCheck
        {
            get
            {
                // Hides the checkbox for Equal objects and for system objects. System roles, users
                // and assemblies are the exception, so a non-equal system role stays selectable
                // while a system table does not.
                return Object.Equal ||
                    (Object.IsSystemObject && !(Object.ObjectClass == SqlObjClass.Roles ||
                        Object.ObjectClass == SqlObjClass.User || Object.ObjectClass == SqlObjClass.Assembly));
            }
        }

        public bool FilterMatched
        {
            get { return Object.FilterMatched; }
        }

        private Image GetGrayedImage(ImageHelper.Png16 index)
        {
            Image grayedImage;
            // On a cache hit, every caller gets the same Image instance.
            if (s_grayedImages.TryGetValue(index, out grayedImage))
                return grayedImage;

            var originalImage = ImageHelper.Instance[index];
            // When the source image is null, nothing is cached and null is returned, so the next
            // call tries again.
            if (originalImage != null)
            {
                grayedImage = new Bitmap(originalImage.Width, originalImage.Height);
                using (var graphics = Graphics.FromImage(grayedImage))
                {
                    // Paints the disabled-style copy at the origin of a blank bitmap that is the
                    // same size as the original.
                    System.Windows.Forms.ControlPaint.DrawImageDisabled(graphics, originalImage, 0, 0, Color.Transparent);
                }
                s_grayedImages.Add(index, grayedImage);
            }
            return grayedImage;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Determines icon used to represent compare status
        /// </summary>
        private static ImageHelper.Png16 DiffStatusToImageIndex(ComparedObject co)
        {
            // Equal is checked first here, while Status checks InDestinationOnly first, so the
            // icon and the text can follow different precedence for the same object. CHECK is
            // returned when no flag is set.
            if (co.Equal)
            {
                return ImageHelper.Png16.DIFF_EQUAL;
            }

            if (co.Different)
            {
                return ImageHelper.Png16.DIFF_NO_EQUAL;
            }

            if (co.InSourceOnly)
            {
                return ImageHelper.Png16.QUESTION;
            }

            if (co.InDestinationOnly)
            {
                return ImageHelper.Png16.PLUS_GREY;
            }

            return ImageHelper.Png16.CHECK;
        }

        #endregion
    }
}
