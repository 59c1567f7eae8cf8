/*
 * Builds and holds the application's 16- and 32-pixel icon sets, each keyed by an enum. The first
 * read of Instance creates the single object. Its constructor fills two source dictionaries from
 * the Icons resources, then copies them into two DevExpress ImageCollections, one slot per enum
 * value, with a blank bitmap wherever a member has no source image. A caller can bind a control to
 * ImageList16 or ImageList32 and use an enum value as the image index, or read one Image through
 * the indexers, which check the source dictionary once per key and cache the answer, null
 * included. The enums' member order is part of the contract, because it decides each image's slot
 * in the collections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using SelsaRen.Common.UI;
using DevExpress.Utils;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Singleton: the only constructor is private, so every object comes from Instance, and the
    /// three pairs of dictionaries and collections below belong to that one object.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// Null until the first read of Instance; from then on it holds the object that every later
        /// read returns.
        /// </summary>
        private static ImageHelper instance = null;

        /// <summary>
        /// Members take the implicit values 0, 1, 2 and so on in declared order, and the
        /// constructor puts the image for value n at slot n of ImageList16. Inserting or reordering
        /// a member moves the slot of every member after it; for example, a new member placed
        /// before CHECK would shift CHECK from 7 to 8.
        /// </summary>
        public enum Png16
        {
            /// <summary>
            /// Value 0, so this key's image is the first entry in ImageList16.
            /// </summary>
            APPLICATION,
            ARROW_LEFT_TO_RIGHT,
            ARROW_RIGHT_TO_LEFT,
            AUDIT_RETRIEVE_FILE,
            AUDIT_SAVE_FILE,
            AUTOSIZE,
            CALENDAR,
            CHECK,
            CHECK_ALL,
            CHECK_SELECTED,
            CHECK_UNDEFINED,
            CLOCK,
            CHECK_BLUE,
            COLLAPSE_ALL,
            COLUMN,
            COPY,
            CSHARP,
            DATABASE,
            DATABASE_BACKUP,
            DATABASE_SC,
            DATABASE_SNAPSHOT,
            DEFAULTS,
            DELETE,
            DIFF_EQUAL,
            DIFF_MASTER,
            DIFF_MASTER_SQUARE,
            DIFF_NO_EQUAL,
            DIFF_TARGET,
            DIFF_TARGET_SQUARE,
            DOWN,
            EDIT_PROJECT,
            EXCEL_EXPORT,
            EXPAND_ALL,
            EXTENDED_PROPERTY,
            EXPORT,
            FILE_IMPORT,
            FILE_EXPORT,
            FILTER_EDIT,
            FILTER_NORMAL,
            FILTER_CLEAR,
            FILTER_OPEN,
            FILTER_EXPORT,
            FIT_TO_SCREEN,
            FOREIGN_KEY,
            FOLDER_CLOSED,
            FOLDER_OPEN,
            GRID_CENTERED,
            GRID_GROUP,
            GRID_LEFT_ALIGNED,
            GROUP_BY,
            HTML,
            HTML_EXPORT,
            INDEX,
            INFORMATION,
            NEW_PROJECT,
            NEXT,
            OBJECT_ASSEMBLY,
            OBJECT_CONTRACT,
            OBJECT_CREDENTIAL,
            OBJECT_DATATYPE,
            OBJECT_DDL_TRIGGER,
            OBJECT_DEFAULT,
            OBJECT_EVENT_NOTIFY,
            OBJECT_EXTERNAL_DATA_SOURCE,
            OBJECT_EXTERNAL_FILE_FORMAT,
            OBJECT_FILTER,
            OBJECT_FULLTEXT_CATALOG,
            OBJECT_FULLTEXT_STOPLIST,
            OBJECT_FUNCTION,
            OBJECT_MESSAGE_TYPE,
            OBJECT_PARTITION_FUNCTION,
            OBJECT_PARTITION_SCHEME,
            OBJECT_PROCEDURE,
            OBJECT_QUEUE,
            OBJECT_REMOTE_SERVICE_BINDING,
            OBJECT_ROLE,
            OBJECT_ROUTE,
            OBJECT_RULE,
            OBJECT_SCHEMA,
            OBJECT_SEARCH_PROPERTY_LIST,
            OBJECT_SEQUENCE,
            OBJECT_SERVICE,
            OBJECT_SYNONYM,
            OBJECT_TABLE,
            OBJECT_TRIGGER,
            OBJECT_VIEW,
            OBJECT_USER,
            OBJECT_XML_SCHEMA_COLLECTION,
            PACKAGE,
            PACKAGE_ELEMENT,
            PACKAGE_PROPERTY,
            PERMISSION,
            PREVIOUS,
            PRIMARY_KEY,
            PLUS_GREEN,
            PLUS_GREY,
            QUESTION,
            REFRESH,
            RUN,
            SAVE,
            SAVE_AS,
            SCRIPT,
            SCRIPT_ALTER,
            SCRIPT_DELETE,
            SCRIPT_DDL,
            SCRIPT_INSERT,
            SCRIPT_MASTER,
            SCRIPT_TARGET,
            SELECT_ALL,
            SERVER,
            SETTINGS,
            SETUP_DEFAULTS,
            SINGLE_PROJECT,
            SORT,
            SSIS_NEW,
            STAR,
            STATISTICS,
            TOOLTIP,
            UNCHECK_ALL,
            UNCHECK_SELECTED,
            UNGROUP,
            UNIQUE,
            UP,
            USER_SETTINGS,
            VERSION,
            WARNING_RED,
            WARNING_YELLOW,
            /// <summary>
            /// Last member with an entry in InitImagesHash; every member below it has none, so its
            /// ImageList16 slot holds a blank bitmap.
            /// </summary>
            XML_EXPORT,
            // Keys of the SSMS add-in's menus (007, 012); no image is registered for them, so the
            // indexer gives null and those menus show no icon.
            IMG16_HAMBURGER_COMPARE,
            IMG16_QUESTION,
            IMG16_SUPPORT,
            id16_table_join,
            id16_gear,
            BLUEBALL1616,
            CONTACT_US,
            DIFF_WEB_SITE,
            SEND_LOGS,
            Database_source,
            Database_destination,
            /// <summary>
            /// Has no source image either, but the indexer answers it with a blank 16-pixel bitmap
            /// instead of null.
            /// </summary>
            EMPTY
        }

        /// <summary>
        /// Same index rule as Png16, applied to ImageList32. CONTACT_US_PHONE and EMPTY are the
        /// only members without an entry in imgRes32. The indexer returns null for CONTACT_US_PHONE
        /// and a blank bitmap for EMPTY.
        /// </summary>
        public enum Png32
        {
            ACTIVATE,
            ARROW_LEFT_TO_RIGHT,
            ARROW_RIGHT_TO_LEFT,
            AUTOSIZE,
            BATCH,
            CONTACT_US_PHONE,
            DATA_COMPARE,
            DATABASE,
            DATABASE_BACKUP,
            DATABASE_COPY,
            DATABASE_SC,
            DATABASE_SNAPSHOT,
            DEPENDENCIES,
            DIFFERENT,
            EDIT_PROJECT,
            EMPTY,
            EXPORT,
            EXPORT_TO_DATABASE,
            EXPORT_DATASOURCE,
            EXPORT_TO_CSV,
            EXPORT_TO_EXCEL,
            EXPORT_TO_HTML,
            EXPORT_TO_SCRIPT,
            EXPORT_TO_XML,
            FILTER,
            FOLDER_CLOSE,
            FOLDER_OPEN,
            GRID_CENTERED,
            GRID_LEFT_ALIGNED,
            GROUP_BY,
            GROUP_BY_DIFF_TYPE,
            GROUP_BY_TYPE,
            HTML,
            MANAGE_DATA,
            NEW_PROJECT,
            NO_GROUPING,
            OPTIONS,
            OWNER_MAPPING,
            PACKAGE,
            REFRESH,
            REVERSE,
            ROW_FILTER,
            RUN,
            SAVE,
            SAVE_AS,
            SORT,
            SSIS_NEW,
            SUMMARIES_AND_WARNINGS,
            SWAP,
            TABLE,
            COMPARISON_SUMMARY
        }

        /// <summary>
        /// Source images from Icons, filled once by InitImagesHash. A key missing here is what
        /// makes the constructor insert a blank slot and makes the indexer return null.
        /// </summary>
        private readonly Dictionary<Png16, Bitmap> imgRes16 = new Dictionary<Png16, Bitmap>();
        private readonly Dictionary<Png32, Bitmap> imgRes32 = new Dictionary<Png32, Bitmap>();

        /// <summary>
        /// Caches for the indexers, filled lazily. A key is stored on its first lookup, with null
        /// stored for keys that have no source image, so later lookups skip the checks.
        /// </summary>
        private readonly Dictionary<Png16, Image> imgHash16 = new Dictionary<Png16, Image>();
        private readonly Dictionary<Png32, Image> imgHash32 = new Dictionary<Png32, Image>();

        /// <summary>
        /// Built once in the constructor with one slot per enum member; nothing else in this class
        /// changes their contents.
        /// </summary>
        private readonly ImageCollection iml16 = new ImageCollection();
        private readonly ImageCollection iml32 = new ImageCollection();

        /// <summary>
        /// Runs once, from Instance. A duplicate key in InitImagesHash makes Dictionary.Add throw
        /// here, so the first read of Instance fails and instance stays null.
        /// </summary>
        private ImageHelper()
        {
            // Must run before the loops below, which read images from the filled
            // dictionaries.
            this.InitImagesHash();

            iml16.ImageSize = new Size(16, 16);
            iml16.IsDpiAware = DefaultBoolean.False;
            // Slot ix in the collection holds the image for (Png16)ix, so screens can use an enum
            // value as the image index. The loop runs once per Png16 member.
            for (int ix = 0; ix < Enum.GetValues(typeof(Png16)).Length; ix++)
            {
                // The cast relies on Png16 having no explicit values, so ix from 0 to the member
                // count minus 1 covers exactly the defined values.
                Png16 index = (Png16)ix;
                Bitmap img = null;
                // ContainsKey is checked first because the dictionary indexer would throw
                // KeyNotFoundException for a member with no source image.
                if (this.imgRes16.ContainsKey(index))
                {
                    img = this.imgRes16[index];
                    iml16.Images.Add(img);
                }
                else
                {
                    // Without this placeholder the list would have one slot fewer, and every later
                    // member's image would sit one index too low. For example, IMG16_QUESTION's
                    // image would land in IMG16_HAMBURGER_COMPARE's slot.
                    iml16.Images.Add(ImageHelper.CreateEmptyImage(16));
                }
            }

            iml32.ImageSize = new Size(32, 32);
            iml32.IsDpiAware = DefaultBoolean.False;
            // Same placement rule as the 16-pixel list: slot ix holds the image for (Png32)ix, and
            // the loop runs once per Png32 member.
            for (int ix = 0; ix < Enum.GetValues(typeof(Png32)).Length; ix++)
            {
                // Same cast rule as the 16-pixel loop, relying on Png32 having no explicit values.
                Png32 index = (Png32)ix;
                Bitmap img = null;
                if (this.imgRes32.ContainsKey(index))
                {
                    img = this.imgRes32[index];
                    iml32.Images.Add(img);
                }
                else
                {
                    // Reached for CONTACT_US_PHONE (slot 5) and EMPTY (slot 15), so the collection
                    // still has one entry per Png32 member.
                    iml32.Images.Add(ImageHelper.CreateEmptyImage(32));
                }
            }
        }

        /// <summary>
        /// Sequential layout keeps the fields in declared order for marshaling. That gives the
        /// eleven fields of the Win32 BITMAPINFOHEADER, followed by one 4-byte colors entry the
        /// size of an RGBQUAD.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class BITMAPINFO
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
            public int colors;
        }

        /// <summary>
        /// Returns a new size-by-size 32-bit ARGB bitmap with nothing drawn on it. Each call
        /// allocates a separate Bitmap, so the placeholder slots and the cached EMPTY entries never
        /// share one object.
        /// </summary>
        private static Bitmap CreateEmptyImage(int size)
        {
            Bitmap img = new Bitmap(size, size, PixelFormat.Format32bppArgb);
            return img;
        }

        [DllImport("comctl32.dll")]
        private static extern bool
        ImageList_Add(IntPtr hImageList, IntPtr hBitmap, IntPtr hMask);

        [DllImport("kernel32.dll")]
        private static extern bool
        RtlMoveMemory(IntPtr dest, IntPtr source, int dwcount);
        [DllImport("gdi32.dll")]
        private static extern IntPtr
        CreateDIBSection(IntPtr hdc, [In, MarshalAs(UnmanagedType.LPStruct)] BITMAPINFO pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

        /// <summary>
        /// Returns the same collection on every call, filled in the constructor, where slot n holds
        /// the image for the Png16 member with value n.
        /// </summary>
        public ImageCollection ImageList16
        {
            get { return this.iml16; }
        }

        /// <summary>
        /// Returns the same collection on every call, where slot n holds the image for the Png32
        /// member with value n.
        /// </summary>
        public ImageCollection ImageList32
        {
            get { return this.iml32; }
        }

        /// <summary>
        /// Looks the key up once and then serves it from imgHash32. EMPTY gives a blank 32-pixel
        /// bitmap made on first use. A key with no entry in imgRes32 gives null, and that null is
        /// cached too. ImageList32 holds a blank for such keys, but callers of this indexer must
        /// handle null, for example for this[Png32.CONTACT_US_PHONE].
        /// </summary>
        public Image this[Png32 index]
        {
            get
            {
                Image img = null;
                // A key cached with a null value still counts as present, so a missing image is
                // looked up in imgRes32 only once.
                if (!imgHash32.ContainsKey(index))
                {
                    // EMPTY is tested before imgRes32 so that it yields a bitmap even though it
                    // has no source entry.
                    if (Png32.EMPTY == index)
                    {
                        img = ImageHelper.CreateEmptyImage(32);
                    }
                    else if (imgRes32.ContainsKey(index))
                    {
                        img = imgRes32[index];
                    }

                    // Stored even when img is null; assigning through the dictionary indexer adds
                    // the key without throwing.
                    imgHash32[index] = img;
                }
                else
                {
                    img = imgHash32[index];
                }

                return img;
            }
        }

        /// <summary>
        /// Same lookup and caching as the Png32 indexer, for 16-pixel images. Example:
        /// this[Png16.SEND_LOGS] finds no imgRes16 entry and returns null on every call, while
        /// ImageList16 holds a blank at that member's slot. this[Png16.EMPTY] returns the same
        /// blank 16-pixel bitmap on every call after the first.
        /// </summary>
        public Image this[Png16 index]
        {
            get
            {
                Image img = null;
                if (!imgHash16.ContainsKey(index))
                {
                    // Checked ahead of imgRes16, which has no EMPTY entry, so this key never
                    // yields null.
                    if (Png16.EMPTY == index)
                    {
                        img = ImageHelper.CreateEmptyImage(16);
                    }
                    else if (imgRes16.ContainsKey(index))
                    {
                        img = imgRes16[index];
                    }
                    imgHash16[index] = img;
                }
                else
                {
                    img = imgHash16[index];
                }

                return img;
            }
        }

        /// <summary>
        /// Creates the object on the first read and keeps it in instance. The constructor's whole
        /// cost, loading every icon and filling both collections, falls on that first read.
        /// </summary>
        public static ImageHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ImageHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// Called only from the constructor, before the collections are built. Each key may be
        /// added once, since Dictionary.Add throws on a duplicate, but several keys may map to the
        /// same Icons source: GROUP_BY and GRID_GROUP both use category, and SCRIPT_DDL and
        /// SCRIPT_TARGET both use script_ddl. The order of the Add calls does not affect the
        /// collection slots, which come from the enum values.
        /// </summary>
        private void InitImagesHash()
        {
            this.imgRes16.Add(Png16.APPLICATION, Icons.selsaren.Small());
            this.imgRes16.Add(Png16.ARROW_LEFT_TO_RIGHT, Icons.arrow_left.Small());
            this.imgRes16.Add(Png16.ARROW_RIGHT_TO_LEFT, Icons.arrow_right.Small());
            // Small is called here with an overlay and a dock position. FOLDER_CLOSED uses the
            // same base icon without these arguments, so the two keys differ only by them.
            this.imgRes16.Add(Png16.AUDIT_RETRIEVE_FILE, Icons.open_folder.Small(overlay: Overlays.find,
            dock: OverlayDock.BottomRight));
            this.imgRes16.Add(Png16.AUDIT_SAVE_FILE, Icons.save_as_floppy.Small(overlay: Overlays.find,
            dock: OverlayDock.BottomRight));
            this.imgRes16.Add(Png16.AUTOSIZE, Icons.grid_auto_fit_columns.Small());
            this.imgRes16.Add(Png16.CALENDAR, Icons.contact_page.Small());
            this.imgRes16.Add(Png16.CHECK, Icons.green_check_.Small());
            this.imgRes16.Add(Png16.CHECK_ALL, Icons.check_all.Small());
            this.imgRes16.Add(Png16.CHECK_SELECTED, Icons.check.Small());
            this.imgRes16.Add(Png16.CHECK_UNDEFINED, Icons.zero.Small());
            this.imgRes16.Add(Png16.CLOCK, Icons.clock_green_clock.Small());
            // Unlike most entries, the overlay is docked at the center rather than a corner.
            // UNCHECK_SELECTED uses the same base icon with no overlay.
            this.imgRes16.Add(Png16.CHECK_BLUE, Icons.uncheck.Small(overlay: Overlays.ok,
            dock: OverlayDock.Center));
            this.imgRes16.Add(Png16.COLLAPSE_ALL, Icons.collapse_all.Small());
            this.imgRes16.Add(Png16.COLUMN, Icons.column.Small());
            this.imgRes16.Add(Png16.COPY, Icons.copy.Small());
            this.imgRes16.Add(Png16.CSHARP, Icons.csharp.Small());
            this.imgRes16.Add(Png16.DATABASE, Icons.database.Small());
            this.imgRes16.Add(Png16.DATABASE_BACKUP, Icons.disc_drive.Small(overlay: Overlays.more,
            dock: OverlayDock.BottomLeft));
            this.imgRes16.Add(Png16.DATABASE_SC, Icons.database_source_control.Small());
            this.imgRes16.Add(Png16.DATABASE_SNAPSHOT, Icons.camera.Small());
            this.imgRes16.Add(Png16.DEFAULTS, Icons.factory.Small());
            this.imgRes16.Add(Png16.DELETE, Icons.delete.Small());
            this.imgRes16.Add(Png16.DIFF_EQUAL, Icons.equal.Small());
            // DIFF_MASTER and DIFF_TARGET reuse the arrow sources of ARROW_RIGHT_TO_LEFT and
            // ARROW_LEFT_TO_RIGHT, so a change to either Icons resource shows up under both keys.
            this.imgRes16.Add(Png16.DIFF_MASTER, Icons.arrow_right.Small());
            this.imgRes16.Add(Png16.DIFF_MASTER_SQUARE, Icons.merge_right.Small());
            this.imgRes16.Add(Png16.DIFF_NO_EQUAL, Icons.not_equal.Small());
            this.imgRes16.Add(Png16.DIFF_TARGET, Icons.arrow_left.Small());
            this.imgRes16.Add(Png16.DIFF_TARGET_SQUARE, Icons.merge_left.Small());
            this.imgRes16.Add(Png16.DOWN, Icons.arrow_down.Small());
            this.imgRes16.Add(Png16.EDIT_PROJECT, Icons.wrench.Small());
            this.imgRes16.Add(Png16.EXCEL_EXPORT, Icons.excel.Small());
            this.imgRes16.Add(Png16.EXPAND_ALL, Icons.expand_all.Small());
            this.imgRes16.Add(Png16.EXTENDED_PROPERTY, Icons.extended_property.Small());
            this.imgRes16.Add(Png16.EXPORT, Icons.export.Small());
            this.imgRes16.Add(Png16.FILE_IMPORT, Icons.import.Small());
            this.imgRes16.Add(Png16.FILE_EXPORT, Icons.csv.Small());
            this.imgRes16.Add(Png16.FILTER_CLEAR, Icons.filter_clear.Small());
            this.imgRes16.Add(Png16.FILTER_EDIT, Icons.filter_edit.Small());
            this.imgRes16.Add(Png16.FILTER_EXPORT, Icons.filter_export.Small());
            this.imgRes16.Add(Png16.FILTER_NORMAL, Icons.funnel.Small());
            this.imgRes16.Add(Png16.FILTER_OPEN, Icons.filter_import.Small());
            this.imgRes16.Add(Png16.FIT_TO_SCREEN, Icons.fit_to_screen.Small());
            this.imgRes16.Add(Png16.FOREIGN_KEY, Icons.foreign_key.Small());
            this.imgRes16.Add(Png16.FOLDER_CLOSED, Icons.open_folder.Small());
            this.imgRes16.Add(Png16.FOLDER_OPEN, Icons.close_folder.Small());
            this.imgRes16.Add(Png16.GRID_CENTERED, Icons.align_center.Small());
            this.imgRes16.Add(Png16.GRID_GROUP, Icons.category.Small());
            this.imgRes16.Add(Png16.GRID_LEFT_ALIGNED, Icons.align_left.Small());
            this.imgRes16.Add(Png16.GROUP_BY, Icons.category.Small());
            this.imgRes16.Add(Png16.HTML, Icons.html_document.Small());
            this.imgRes16.Add(Png16.HTML_EXPORT, Icons.html.Small());
            this.imgRes16.Add(Png16.INDEX, Icons.index.Small());
            this.imgRes16.Add(Png16.INFORMATION, Icons.info.Small());
            this.imgRes16.Add(Png16.NEW_PROJECT, Icons.new__options_.Small());
            this.imgRes16.Add(Png16.NEXT, Icons.next.Small());
            this.imgRes16.Add(Png16.OBJECT_ASSEMBLY, Icons.dll_file.Small());
            this.imgRes16.Add(Png16.OBJECT_CONTRACT, Icons.contract.Small());
            this.imgRes16.Add(Png16.OBJECT_CREDENTIAL, Icons.certificate.Small());
            this.imgRes16.Add(Png16.OBJECT_DATATYPE, Icons.data_type.Small());
            this.imgRes16.Add(Png16.OBJECT_DDL_TRIGGER, Icons.ddl_trigger.Small());
            this.imgRes16.Add(Png16.OBJECT_DEFAULT, Icons.default__.Small());
            this.imgRes16.Add(Png16.OBJECT_EVENT_NOTIFY, Icons.event_notification.Small());
            this.imgRes16.Add(Png16.OBJECT_EXTERNAL_DATA_SOURCE, Icons.data_source.Small());
            this.imgRes16.Add(Png16.OBJECT_EXTERNAL_FILE_FORMAT, Icons.file_format.Small());
            this.imgRes16.Add(Png16.OBJECT_FILTER, Icons.view_filter.Small());
            this.imgRes16.Add(Png16.OBJECT_FULLTEXT_CATALOG, Icons.full_text_catalog.Small());
            this.imgRes16.Add(Png16.OBJECT_FULLTEXT_STOPLIST, Icons.full_text_stoplist.Small());
            this.imgRes16.Add(Png16.OBJECT_FUNCTION, Icons.function.Small());
            this.imgRes16.Add(Png16.OBJECT_MESSAGE_TYPE, Icons.message_type.Small());
            this.imgRes16.Add(Png16.OBJECT_PARTITION_FUNCTION, Icons.partition_function.Small());
            this.imgRes16.Add(Png16.OBJECT_PARTITION_SCHEME, Icons.partition_scheme.Small());
            this.imgRes16.Add(Png16.OBJECT_PROCEDURE, Icons.form.Small());
            this.imgRes16.Add(Png16.OBJECT_QUEUE, Icons.queue.Small());
            this.imgRes16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING, Icons.remote_service_binding.Small());
            this.imgRes16.Add(Png16.OBJECT_ROLE, Icons.role.Small());
            this.imgRes16.Add(Png16.OBJECT_ROUTE, Icons.route.Small());
            this.imgRes16.Add(Png16.OBJECT_RULE, Icons.rule.Small());
            this.imgRes16.Add(Png16.OBJECT_SCHEMA, Icons.schema.Small());
            this.imgRes16.Add(Png16.OBJECT_SEARCH_PROPERTY_LIST, Icons.search_property_list.Small());
            this.imgRes16.Add(Png16.OBJECT_SEQUENCE, Icons.sequence.Small());
            this.imgRes16.Add(Png16.OBJECT_SERVICE, Icons.settings.Small());
            this.imgRes16.Add(Png16.OBJECT_SYNONYM, Icons.synonym.Small());
            this.imgRes16.Add(Png16.OBJECT_TABLE, Icons.table.Small());
            this.imgRes16.Add(Png16.OBJECT_TRIGGER, Icons.trigger.Small());
            this.imgRes16.Add(Png16.OBJECT_VIEW, Icons.view.Small());
            this.imgRes16.Add(Png16.OBJECT_USER, Icons.user.Small());
            this.imgRes16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION, Icons.xml_schema.Small());
            this.imgRes16.Add(Png16.PACKAGE, Icons.package.Small());
            this.imgRes16.Add(Png16.PACKAGE_ELEMENT, Icons.package_element.Small());
            this.imgRes16.Add(Png16.PACKAGE_PROPERTY, Icons.forms.Small());
            this.imgRes16.Add(Png16.PERMISSION, Icons.permission.Small());
            this.imgRes16.Add(Png16.PREVIOUS, Icons.previous.Small());
            this.imgRes16.Add(Png16.PRIMARY_KEY, Icons.primary_key.Small());
            this.imgRes16.Add(Png16.PLUS_GREEN, Icons.plus_green.Small());
            this.imgRes16.Add(Png16.PLUS_GREY, Icons.plus_grey.Small());
            // QUESTION shares the zero source with CHECK_UNDEFINED.
            this.imgRes16.Add(Png16.QUESTION, Icons.zero.Small());
            this.imgRes16.Add(Png16.REFRESH, Icons.refresh_2.Small());
            this.imgRes16.Add(Png16.RUN, Icons.run.Small());
            this.imgRes16.Add(Png16.SAVE, Icons.save_as_floppy.Small());
            this.imgRes16.Add(Png16.SAVE_AS, Icons.save_all.Small());
            this.imgRes16.Add(Png16.SCRIPT, Icons.script.Small());
            this.imgRes16.Add(Png16.SCRIPT_ALTER, Icons.script_alter.Small());
            this.imgRes16.Add(Png16.SCRIPT_DELETE, Icons.script_delete.Small());
            this.imgRes16.Add(Png16.SCRIPT_DDL, Icons.script_ddl.Small());
            this.imgRes16.Add(Png16.SCRIPT_INSERT, Icons.script_insert.Small());
            this.imgRes16.Add(Png16.SCRIPT_MASTER, Icons.variable.Small());
            this.imgRes16.Add(Png16.SCRIPT_TARGET, Icons.script_ddl.Small());
            this.imgRes16.Add(Png16.SELECT_ALL, Icons.select_all.Small());
            this.imgRes16.Add(Png16.SERVER, Icons.server.Small());
            this.imgRes16.Add(Png16.SETTINGS, Icons.settings.Small());
            this.imgRes16.Add(Png16.SETUP_DEFAULTS, Icons.settings_3.Small());
            this.imgRes16.Add(Png16.SINGLE_PROJECT, Icons.file_extension_png_file.Small());
            this.imgRes16.Add(Png16.SORT, Icons.sort.Small());
            this.imgRes16.Add(Png16.SSIS_NEW, Icons.document_text.Small());
            this.imgRes16.Add(Png16.STAR, Icons.star.Small());
            this.imgRes16.Add(Png16.STATISTICS, Icons.system_monitor.Small());
            this.imgRes16.Add(Png16.TOOLTIP, Icons.tip_of_the_day.Small());
            this.imgRes16.Add(Png16.UNCHECK_ALL, Icons.uncheck_all.Small());
            this.imgRes16.Add(Png16.UNCHECK_SELECTED, Icons.uncheck.Small());
            this.imgRes16.Add(Png16.UNGROUP, Icons.ungroup.Small());
            this.imgRes16.Add(Png16.UNIQUE, Icons.unique_constraint.Small());
            this.imgRes16.Add(Png16.UP, Icons.up.Small());
            this.imgRes16.Add(Png16.USER_SETTINGS, Icons.user_settings.Small());
            this.imgRes16.Add(Png16.VERSION, Icons.server_version.Small());
            this.imgRes16.Add(Png16.WARNING_RED, Icons.warning2.Small());
            this.imgRes16.Add(Png16.WARNING_YELLOW, Icons.warning.Small());
            this.imgRes16.Add(Png16.XML_EXPORT, Icons.xml.Small());

            // The 32-pixel table calls Large() on the Icons sources where the 16-pixel table
            // called Small(). Keys present in both enums, such as SAVE and RUN, name the same
            // source at both sizes.
            this.imgRes32.Add(Png32.ACTIVATE, Icons.activate.Large());
            this.imgRes32.Add(Png32.ARROW_LEFT_TO_RIGHT, Icons.arrow_left.Large());
            this.imgRes32.Add(Png32.ARROW_RIGHT_TO_LEFT, Icons.arrow_right.Large());
            this.imgRes32.Add(Png32.AUTOSIZE, Icons.grid_auto_fit_columns.Large());
            this.imgRes32.Add(Png32.BATCH, Icons.batch.Large());
            this.imgRes32.Add(Png32.DATA_COMPARE, Icons.data_compare.Large());
            // Added ahead of DATABASE, out of enum order. This makes no difference, because each
            // slot comes from the member's value, not from the order of the Add calls.
            this.imgRes32.Add(Png32.DATABASE_BACKUP, Icons.disc_drive.Large(overlay: Overlays.more,
            dock: OverlayDock.BottomLeft));
            this.imgRes32.Add(Png32.DATABASE_COPY, Icons.data_compare_db.Large());
            this.imgRes32.Add(Png32.DATABASE, Icons.database.Large());
            this.imgRes32.Add(Png32.DATABASE_SC, Icons.database_source_control.Large());
            this.imgRes32.Add(Png32.DATABASE_SNAPSHOT, Icons.camera.Large());
            this.imgRes32.Add(Png32.DEPENDENCIES, Icons.dependency.Large());
            this.imgRes32.Add(Png32.DIFFERENT, Icons.not_equal.Large());
            this.imgRes32.Add(Png32.EDIT_PROJECT, Icons.wrench.Large());
            this.imgRes32.Add(Png32.EXPORT, Icons.export.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_DATABASE, Icons.data_modeler.Large());
            this.imgRes32.Add(Png32.EXPORT_DATASOURCE, Icons.csv.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_CSV, Icons.csv_file.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_EXCEL, Icons.excel.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_HTML, Icons.html.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_SCRIPT, Icons.script_file.Large());
            this.imgRes32.Add(Png32.EXPORT_TO_XML, Icons.xml.Large());
            this.imgRes32.Add(Png32.FILTER, Icons.funnel.Large());
            this.imgRes32.Add(Png32.FOLDER_CLOSE, Icons.open_folder.Large());
            this.imgRes32.Add(Png32.FOLDER_OPEN, Icons.close_folder.Large());
            this.imgRes32.Add(Png32.GRID_CENTERED, Icons.align_center.Large());
            this.imgRes32.Add(Png32.GRID_LEFT_ALIGNED, Icons.align_left.Large());
            this.imgRes32.Add(Png32.GROUP_BY, Icons.category.Large());
            this.imgRes32.Add(Png32.GROUP_BY_DIFF_TYPE, Icons.category_sort_by_category.Large());
            this.imgRes32.Add(Png32.GROUP_BY_TYPE, Icons.sort_by_category.Large());
            this.imgRes32.Add(Png32.HTML, Icons.html_document.Large());
            this.imgRes32.Add(Png32.MANAGE_DATA, Icons.open_folder.Large(overlay: Overlays.find,
            dock: OverlayDock.BottomRight));
            this.imgRes32.Add(Png32.NEW_PROJECT, Icons.new__options_.Large());
            this.imgRes32.Add(Png32.NO_GROUPING, Icons.ungroup.Large());
            this.imgRes32.Add(Png32.OPTIONS, Icons.options.Large());
            this.imgRes32.Add(Png32.OWNER_MAPPING, Icons.user_mapping.Large());
            this.imgRes32.Add(Png32.PACKAGE, Icons.last_cost_compare.Large());
            this.imgRes32.Add(Png32.REFRESH, Icons.refresh_2.Large());
            // REVERSE shares the not_equal source with DIFFERENT.
            this.imgRes32.Add(Png32.REVERSE, Icons.not_equal.Large());
            this.imgRes32.Add(Png32.ROW_FILTER, Icons.view_filter.Large());
            this.imgRes32.Add(Png32.RUN, Icons.run.Large());
            this.imgRes32.Add(Png32.SAVE, Icons.save_as_floppy.Large());
            this.imgRes32.Add(Png32.SAVE_AS, Icons.save_all.Large());
            this.imgRes32.Add(Png32.SORT, Icons.sort.Large());
            this.imgRes32.Add(Png32.SSIS_NEW, Icons.document_text.Large());
            this.imgRes32.Add(Png32.SUMMARIES_AND_WARNINGS, Icons.settings_1.Large());
            this.imgRes32.Add(Png32.SWAP, Icons.data_modeler_change_set.Large());
            this.imgRes32.Add(Png32.TABLE, Icons.table.Large());
            // COMPARISON_SUMMARY is the last Png32 member, with value 50, so this image fills the
            // final ImageList32 slot.
            this.imgRes32.Add(Png32.COMPARISON_SUMMARY, Icons.table.Large(overlay: Overlays.znak_upitnika,
            dock: OverlayDock.TopLeft));
        }
    }
}
