using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// Defining what data to be passed to grid control from the grid row
    /// </summary>
    public abstract class GridRowObjectBase
    {
        #region Public properties

        /// <summary>
        /// Status showing that object is checked for selection
        /// </summary>
        public abstract bool Checked { get; set; }

        /// <summary>
        /// Destination object name
        /// </summary>
        public abstract string DestinationObject { get; }

        /// <summary>
        /// Status showing that object is compared
        /// </summary>
        public abstract bool Compared { get; }

        /// <summary>
        /// Status showing that is object is different in source and destination
        /// </summary>
        public abstract bool Different { get; }

        /// <summary>
        /// Status showing that object existing in source and destination database is equal
        /// </summary>
        public abstract bool Equal { get; }

        /// <summary>
        /// Status showing the object is filtered
        /// </summary>
        public abstract bool FilterMatched { get; }

        /// <summary>
        /// Status showing that the check box should be hidden
        /// </summary>
        public abstract bool HideCheck { get; }

        /// <summary>
        /// Status showing if object is in destination only
        /// </summary>
        public abstract bool InDestinationOnly { get; }

        /// <summary>
        /// Status showing that selected object is in source only
        /// </summary>
        public abstract bool InMasterOnly { get; }

        /// <summary>
        /// Status showing that selected object is in source
        /// </summary>
        public abstract bool InMaster { get; }

        /// <summary>
        /// Status showing that selected object is in target
        /// </summary>
        public abstract bool InTarget { get; }

        /// <summary>
        /// Whether the selected object is in source only
        /// </summary>
        public abstract bool InSourceOnly { get; }

        /// <summary>
        /// Gets object type
        /// </summary>
        public abstract string ObjectType { get; }

        /// <summary>
        /// Gets source schema
        /// </summary>
        public abstract string SourceSchema { get; }

        /// <summary>
        /// Gets destination schema
        /// </summary>
        public abstract string DestinationSchema { get; }

        /// <summary>
        /// Gets a string representation of the object type name
        /// </summary>
        public abstract string ObjectTypeString { get; }
        #endregion

        /// <summary>
        /// Getting the object name
        /// </summary>
        public abstract string SourceObject { get; }

        #region Public methods
        /// <summary>
        /// Getting object type icon
        /// </summary>
        /// <returns>The type of the object in integer</returns>
        public abstract int GetTypeIcon();
        #endregion

        #region Public properties
        /// <summary>
        /// Getting type action image
        /// </summary>
        public Image ActionTypeImage => Checked ?
            (InMasterOnly ?
            ImageHelper.Instance[ImageHelper.Png16.RUN] :
            (InDestinationOnly ? ImageHelper.Instance[ImageHelper.Png16.DELETE] :
            (Different ? ImageHelper.Instance[ImageHelper.Png16.CHECK] :
            (Equal ? ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL] : ImageHelper.Instance[ImageHelper.Png32.EMPTY])))) :
            (Equal ? ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL] : ImageHelper.Instance[ImageHelper.Png32.EMPTY]);

        /// <summary>
        /// Shared across all rows and never cleared, so each grayed icon is drawn once per index
        /// and then reused.
        /// </summary>
        private static readonly Dictionary<ImageHelper.Png16, Image> s_grayedImages = new Dictionary<ImageHelper.Png16, Image>();

        /// <summary>
        /// Equal objects show their type icon grayed, so rows with nothing to do look muted.
        /// </summary>
        public Image ObjectTypeImage
        {
            get
            {
                // GetTypeIcon returns an int that is cast to a Png16 value, so it must match a
                // member of that enum.
                return Equal ? GetGrayedImage((ImageHelper.Png16)GetTypeIcon()) :
                    ImageHelper.Instance[(ImageHelper.Png16)GetTypeIcon()];
            }
        }
        /// <summary>
        /// Getting object status
        /// </summary>
        public string Status
        {
            // Order matters: destination-only is checked first, then Different, then source-only.
            // A row with none of these flags reads as Equal.
            get
            {
                if (InDestinationOnly) return STATUS_ADDED;
                if (Different) return STATUS_DIFFERENT;
                if (InSourceOnly) return STATUS_MISSING;
                return STATUS_EQUAL;
            }
        }

        /// <summary>
        /// Getting status image
        /// </summary>
        public Image StatusImage => Equal ?
            GetGrayedImage(DiffStatusToImageIndex()) :
            ImageHelper.Instance[DiffStatusToImageIndex()];
        #endregion

        #region Private methods
        /// <summary>
        /// Getting difference image index
        /// </summary>
        /// <returns>The index of the diff status image</returns>
        private ImageHelper.Png16 DiffStatusToImageIndex()
        {
            // Unlike Status, Equal is tested first here. A row with no flag set falls through to
            // the CHECK image.
            if (Equal) return ImageHelper.Png16.DIFF_EQUAL;
            if (Different) return ImageHelper.Png16.DIFF_NO_EQUAL;
            if (InSourceOnly) return ImageHelper.Png16.QUESTION;
            if (InDestinationOnly) return ImageHelper.Png16.PLUS_GREY;
            return ImageHelper.Png16.CHECK;
        }
        #endregion

        /// <summary>
        /// Returns null when ImageHelper has no image for the index. That null is not cached, so
        /// the lookup is repeated on each call.
        /// </summary>
        private Image GetGrayedImage(ImageHelper.Png16 index)
        {
            if (!s_grayedImages.TryGetValue(index, out var img))
            {
                Image bmp = ImageHelper.Instance[index];
                if (bmp != null)
                {
                    // A new bitmap of the same size receives a disabled-style copy drawn at the
                    // origin on a transparent background.
                    img = new Bitmap(bmp.Width, bmp.Height);
                    using (var g = Graphics.FromImage(img))
                    {
                        ControlPaint.DrawImageDisabled(g, bmp, 0, 0, Color.Transparent);
                    }
                    // Dictionary.Add throws on a duplicate key. The shared dictionary has no lock,
                    // so it relies on all calls coming from one thread.
                    s_grayedImages.Add(index, img);

                }

            }
            return img;
        }

        #region Constants
        /// <summary>
        /// Status added
        /// </summary>
        public const string STATUS_ADDED = "Added";

        /// <summary>
        /// Status different
        /// </summary>
        public const string STATUS_DIFFERENT = "Different";

        /// <summary>
        /// Status equal
        /// </summary>
        public const string STATUS_EQUAL = "Equal";

        /// <summary>
        /// Status missing
        /// </summary>
        public const string STATUS_MISSING = "Missing";
        #endregion
    }

    /// <summary>
    /// Defining the data to be pulled from grid row object
    /// </summary>
    public class GridRowObject : GridRowObjectBase
    {
        #region Constructor
        /// <summary>
        /// Generating grid row object
        /// </summary>
        /// <param name="obj">The selected object catalog</param>
        public GridRowObject(CatalogObject obj)
        {
            // Every row property reads through Object, so it must not be null while the grid is
            // bound.
            Object = obj;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Getting catalog object name
        /// </summary>
        public CatalogObject Object { get; set; }

        /// <summary>
        /// Getting status of the checker box
        /// </summary>
        public override bool Checked { get => Object.CheckedForSynchronize; set => Object.CheckedForSynchronize = value; }

        /// <summary>
        /// Getting object type
        /// </summary>
        public override string ObjectType => SqlHelper.SqlObjClassFullName(Object.ObjectClass);

        /// <summary>
        /// Gives the same text as ObjectType.
        /// </summary>
        public override string ObjectTypeString => SqlHelper.SqlObjClassFullName(Object.ObjectClass);

        #endregion

        #region Public methods
        /// <summary>
        /// Getting object type icon
        /// </summary>
        /// <returns>The type icon of the object in integer</returns>
        public override int GetTypeIcon()
        {
            // Maps the object class to an icon index that ObjectTypeImage casts to Png16.
            return GridSource.GetTypeIcon(Object.ObjectClass);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Getting the object name
        /// </summary>
        public override string DestinationObject => Object.Name2;

        /// <summary>
        /// Getting the object name
        /// </summary>
        public override string SourceObject => Object.Name1;

        /// <summary>
        /// Getting destination schema
        /// </summary>
        public override string DestinationSchema => Object.Owner2;

        /// <summary>
        /// Getting source schema
        /// </summary>
        public override string SourceSchema => Object.Owner1;
        #endregion

        #region Public properties
        /// <summary>
        /// Getting object schema name
        /// </summary>
        public string Schema => Object.Schema;

        /// <summary>
        /// Getting hide check box status
        /// </summary>
        public override bool HideCheck => Object.Equal || (Object.IsSystemObject &&
            (Object.ObjectClass != SelsaRen.Common.Scripting.SqlObjClass.Login && (long)Object.ObjectClass != (long)SelsaRen.Common.Scripting.SqlObjClass.Role && (long)Object.ObjectClass != (long)SelsaRen.Common.Scripting.SqlObjClass.User));

        /// <summary>
        /// Getting filter check box status
        /// </summary>
        public override bool FilterMatched => Object.FilterMatched;

        /// <summary>
        /// Getting compared object status
        /// </summary>
        public override bool Compared => Object.Compared;

        /// <summary>
        /// Getting object status "Different"
        /// </summary>
        public override bool Different => Object.Different;

        /// <summary>
        /// Getting object status "Equal"
        /// </summary>
        public override bool Equal => Object.Equal;

        /// <summary>
        /// Getting the status showing if the object is in destination only
        /// </summary>
        public override bool InDestinationOnly => Object.InDestinationOnly;

        /// <summary>
        /// Getting the status showing if the object is in source only
        /// </summary>
        public override bool InMasterOnly => Object.InMasterOnly;

        /// <summary>
        /// Getting the status showing if the object is in source
        /// </summary>
        public override bool InMaster => Object.InMaster;

        /// <summary>
        /// Getting the status showing if the object is in destination
        /// </summary>
        public override bool InTarget => Object.InTarget;

        /// <summary>
        /// Getting the status showing if the object is in source only
        /// </summary>
        public override bool InSourceOnly => Object.InSourceOnly;

        #endregion
    }
}
