using System.Drawing;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The icons of the products' screens, each with its image in the sizes the screens use.
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// An icon: <see cref="IconsExtensions"/> gives its image in each size.
        /// </summary>
        public sealed class Entry
        {
            /// <summary>Creates the icon of a name.</summary>
            public Entry(string name)
            {
                Name = name;
            }

            /// <summary>The name of the icon.</summary>
            public string Name { get; private set; }

            /// <summary>The name of the icon.</summary>
            public override string ToString()
            {
                return Name;
            }
            /// <summary>The image in the small size (16 x 16), on the given background.</summary>
            public Bitmap Small(BackColorType backColor)
            {
                return IconsExtensions.Small(this, backColor);
            }

            /// <summary>The image in the small size (16 x 16), with an overlay when one is given.</summary>
            public Bitmap Small(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Small(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the large size (32 x 32), on the given background.</summary>
            public Bitmap Large(BackColorType backColor)
            {
                return IconsExtensions.Large(this, backColor);
            }

            /// <summary>The image in the large size (32 x 32), with an overlay when one is given.</summary>
            public Bitmap Large(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Large(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the extra large size (48 x 48), on the given background.</summary>
            public Bitmap Large48(BackColorType backColor)
            {
                return IconsExtensions.Large48(this, backColor);
            }

            /// <summary>The image in the extra large size (48 x 48), with an overlay when one is given.</summary>
            public Bitmap Large48(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Large48(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the size of a large ribbon button (32 x 32), on the given background.</summary>
            public Bitmap Ribbon(BackColorType backColor)
            {
                return IconsExtensions.Ribbon(this, backColor);
            }

            /// <summary>The image in the size of a large ribbon button (32 x 32), with an overlay when one is given.</summary>
            public Bitmap Ribbon(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Ribbon(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the size of a small ribbon button (16 x 16), on the given background.</summary>
            public Bitmap RibbonSmall(BackColorType backColor)
            {
                return IconsExtensions.RibbonSmall(this, backColor);
            }

            /// <summary>The image in the size of a small ribbon button (16 x 16), with an overlay when one is given.</summary>
            public Bitmap RibbonSmall(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.RibbonSmall(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the size of the status bar (16 x 16), on the given background.</summary>
            public Bitmap Status(BackColorType backColor)
            {
                return IconsExtensions.Status(this, backColor);
            }

            /// <summary>The image in the size of the status bar (16 x 16), with an overlay when one is given.</summary>
            public Bitmap Status(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Status(this, overlay, dock, overlaySize, backColor);
            }

            /// <summary>The image in the size of a button (16 x 16), on the given background.</summary>
            public Bitmap Button(BackColorType backColor)
            {
                return IconsExtensions.Button(this, backColor);
            }

            /// <summary>The image in the size of a button (16 x 16), with an overlay when one is given.</summary>
            public Bitmap Button(Overlays? overlay = null, OverlayDock dock = OverlayDock.BottomRight, OverlaySize overlaySize = OverlaySize.Default, BackColorType backColor = BackColorType.Default)
            {
                return IconsExtensions.Button(this, overlay, dock, overlaySize, backColor);
            }
        }

        /// <summary>The icons.</summary>
        public static readonly Entry
            ActionAutoWidth = new Entry("ActionAutoWidth"), ActionCollapseAll = new Entry("ActionCollapseAll"),
            ActionDiffDiff = new Entry("ActionDiffDiff"), ActionExpandAll = new Entry("ActionExpandAll"), ActionFitAll =
            new Entry("ActionFitAll"), ActionProcessFlow = new Entry("ActionProcessFlow"), Activate_State = new
            Entry("Activate_State"), AddIcon = new Entry("AddIcon"), AddSquare = new Entry("AddSquare"), Align_center =
            new Entry("Align_center"), Align_left = new Entry("Align_left"), AppOptions = new Entry("AppOptions"),
            AppServerData = new Entry("AppServerData"), ArrowLeft = new Entry("ArrowLeft"), ArrowReverse = new
            Entry("ArrowReverse"), ArrowRight = new Entry("ArrowRight"), Autosize = new Entry("Autosize"), Bak32 = new
            Entry("Bak32"), Book = new Entry("Book"), Brush = new Entry("Brush"), CaptionPositionCenter = new
            Entry("CaptionPositionCenter"), CaptionPositionLeft = new Entry("CaptionPositionLeft"), CheckBox = new
            Entry("CheckBox"), CheckBoxUnchecked = new Entry("CheckBoxUnchecked"), CheckBox_2 = new Entry("CheckBox_2"),
            CheckBox_3 = new Entry("CheckBox_3"), CheckMoreSmall = new Entry("CheckMoreSmall"), CheckNoneSmall = new
            Entry("CheckNoneSmall"), CheckboxChecked = new Entry("CheckboxChecked"), CheckboxIndeterminate = new
            Entry("CheckboxIndeterminate"), CheckboxUnchecked = new Entry("CheckboxUnchecked"),
            CleanShjemaDiffOptionsDialog = new Entry("CleanShjemaDiffOptionsDialog"), Clear = new Entry("Clear"), Collapse
            = new Entry("Collapse"), CopyLeft = new Entry("CopyLeft"), CopyRight = new Entry("CopyRight"), DB_SM = new
            Entry("DB_SM"), DataSortingNet = new Entry("DataSortingNet"), Data_Grouping = new Entry("Data_Grouping"),
            Database = new Entry("Database"), DatabaseDifferences = new Entry("DatabaseDifferences"), DatabaseModern = new
            Entry("DatabaseModern"), DatabaseObjects = new Entry("DatabaseObjects"), Database_Compare = new
            Entry("Database_Compare"), DatabasesRoot = new Entry("DatabasesRoot"), Db_otkljucano = new
            Entry("Db_otkljucano"), Delete = new Entry("Delete"), DeleteSmallGreen = new Entry("DeleteSmallGreen"),
            Destination = new Entry("Destination"), DiffCheckboxSyncDone = new Entry("DiffCheckboxSyncDone"),
            DifferenceType = new Entry("DifferenceType"), DockFill = new Entry("DockFill"), Document = new
            Entry("Document"), DocumentAlignFirstBaselines = new Entry("DocumentAlignFirstBaselines"), Dynamic_List = new
            Entry("Dynamic_List"), Email = new Entry("Email"), Expand = new Entry("Expand"), Export = new Entry("Export"),
            ExportDataSourceXml = new Entry("ExportDataSourceXml"), ExportLog = new Entry("ExportLog"), ExportReport = new
            Entry("ExportReport"), FileFilter = new Entry("FileFilter"), Filter = new Entry("Filter"), FilterEraser = new
            Entry("FilterEraser"), FilterOption = new Entry("FilterOption"), FilterSmall = new Entry("FilterSmall"),
            Filter_funnel = new Entry("Filter_funnel"), FindObject = new Entry("FindObject"), FindSearch = new
            Entry("FindSearch"), FitColumns = new Entry("FitColumns"), FitToWindow = new Entry("FitToWindow"),
            Fit_to_screen = new Entry("Fit_to_screen"), Folder = new Entry("Folder"), FolderBrowse = new
            Entry("FolderBrowse"), FolderIncomingSmallBlack = new Entry("FolderIncomingSmallBlack"), FolderOpenFile = new
            Entry("FolderOpenFile"), Forward = new Entry("Forward"), GetUpdates = new Entry("GetUpdates"),
            GlyphDependenciesRS = new Entry("GlyphDependenciesRS"), Grid_View = new Entry("Grid_View"), Group = new
            Entry("Group"), GroupByMatch = new Entry("GroupByMatch"), GroupByNameNet = new Entry("GroupByNameNet"), Import
            = new Entry("Import"), Info = new Entry("Info"), Information = new Entry("Information"), IoExchange = new
            Entry("IoExchange"), LeftToRightBlue = new Entry("LeftToRightBlue"), LocalHost = new Entry("LocalHost"),
            Mapping = new Entry("Mapping"), Master_to_Slave = new Entry("Master_to_Slave"), NoGroupping = new
            Entry("NoGroupping"), ObjectExplorerFilter = new Entry("ObjectExplorerFilter"), ObjectType = new
            Entry("ObjectType"), Open = new Entry("Open"), OpenFolder = new Entry("OpenFolder"), OptionsGroupName = new
            Entry("OptionsGroupName"), PackageSelectionProject = new Entry("PackageSelectionProject"), Plus = new
            Entry("Plus"), RefreshThin = new Entry("RefreshThin"), RemoveSquare = new Entry("RemoveSquare"),
            RightToLeftBlue = new Entry("RightToLeftBlue"), SQLServerInstance = new Entry("SQLServerInstance"),
            SQLTypeDatabaseBackup = new Entry("SQLTypeDatabaseBackup"), SSIS = new Entry("SSIS"), SaveSmall = new
            Entry("SaveSmall"), SchemaCompare = new Entry("SchemaCompare"), ScriptFolderCatalog = new
            Entry("ScriptFolderCatalog"), ScriptSituation = new Entry("ScriptSituation"), Search = new Entry("Search"),
            SearchFilterRemove = new Entry("SearchFilterRemove"), SearchSearchIn = new Entry("SearchSearchIn"), Server =
            new Entry("Server"), Settings = new Entry("Settings"), Side_Difference = new Entry("Side_Difference"),
            Slave_to_Master = new Entry("Slave_to_Master"), Sort_order = new Entry("Sort_order"), Source = new
            Entry("Source"), SsisElement = new Entry("SsisElement"), SsisPackage = new Entry("SsisPackage"), SsisProperty
            = new Entry("SsisProperty"), Statistics = new Entry("Statistics"), StatusCheckboxShow = new
            Entry("StatusCheckboxShow"), StatusDatabase = new Entry("StatusDatabase"), StatusDirection = new
            Entry("StatusDirection"), StatusServer = new Entry("StatusServer"), StatusSnapshot = new
            Entry("StatusSnapshot"), SupportCenter = new Entry("SupportCenter"), Synchronisation = new
            Entry("Synchronisation"), Text_differences = new Entry("Text_differences"), Transfer = new Entry("Transfer"),
            Trash = new Entry("Trash"), UserGroupColumn = new Entry("UserGroupColumn"), Website = new Entry("Website"),
            activate = new Entry("activate"), align_center = new Entry("align_center"), align_left = new
            Entry("align_left"), arrow_down = new Entry("arrow_down"), arrow_large_left = new Entry("arrow_large_left"),
            arrow_large_right = new Entry("arrow_large_right"), arrow_left = new Entry("arrow_left"), arrow_right = new
            Entry("arrow_right"), batch = new Entry("batch"), camera = new Entry("camera"), category = new
            Entry("category"), category_sort_by_category = new Entry("category_sort_by_category"), certificate = new
            Entry("certificate"), check = new Entry("check"), check_all = new Entry("check_all"), clock_green_clock = new
            Entry("clock_green_clock"), close_folder = new Entry("close_folder"), collapse_all = new
            Entry("collapse_all"), column = new Entry("column"), contact_page = new Entry("contact_page"), contract = new
            Entry("contract"), copy = new Entry("copy"), csharp = new Entry("csharp"), csv = new Entry("csv"), csv_file =
            new Entry("csv_file"), data_compare = new Entry("data_compare"), data_compare_db = new
            Entry("data_compare_db"), data_modeler = new Entry("data_modeler"), data_modeler_change_set = new
            Entry("data_modeler_change_set"), data_source = new Entry("data_source"), data_type = new Entry("data_type"),
            database = new Entry("database"), database_source_control = new Entry("database_source_control"), ddl_trigger
            = new Entry("ddl_trigger"), default__ = new Entry("default__"), delete = new Entry("delete"), dependency = new
            Entry("dependency"), disc_drive = new Entry("disc_drive"), dll_file = new Entry("dll_file"), document_text =
            new Entry("document_text"), equal = new Entry("equal"), event_notification = new Entry("event_notification"),
            excel = new Entry("excel"), exchange_large = new Entry("exchange_large"), expand_all = new
            Entry("expand_all"), export = new Entry("export"), extended_property = new Entry("extended_property"), factory
            = new Entry("factory"), file_extension_png_file = new Entry("file_extension_png_file"), file_format = new
            Entry("file_format"), filter_clear = new Entry("filter_clear"), filter_edit = new Entry("filter_edit"),
            filter_export = new Entry("filter_export"), filter_import = new Entry("filter_import"), fit_to_screen = new
            Entry("fit_to_screen"), foreign_key = new Entry("foreign_key"), form = new Entry("form"), forms = new
            Entry("forms"), full_text_catalog = new Entry("full_text_catalog"), full_text_stoplist = new
            Entry("full_text_stoplist"), function = new Entry("function"), funnel = new Entry("funnel"), green_check_ =
            new Entry("green_check_"), grid_auto_fit_columns = new Entry("grid_auto_fit_columns"), html = new
            Entry("html"), html_document = new Entry("html_document"), import = new Entry("import"), index = new
            Entry("index"), info = new Entry("info"), last_cost_compare = new Entry("last_cost_compare"), merge_left = new
            Entry("merge_left"), merge_right = new Entry("merge_right"), message_type = new Entry("message_type"),
            new__options_ = new Entry("new__options_"), next = new Entry("next"), not_equal = new Entry("not_equal"), open
            = new Entry("open"), open_folder = new Entry("open_folder"), options = new Entry("options"), package = new
            Entry("package"), package_element = new Entry("package_element"), partition_function = new
            Entry("partition_function"), partition_scheme = new Entry("partition_scheme"), permission = new
            Entry("permission"), plus_green = new Entry("plus_green"), plus_grey = new Entry("plus_grey"), previous = new
            Entry("previous"), primary_key = new Entry("primary_key"), queue = new Entry("queue"), refresh_2 = new
            Entry("refresh_2"), remote_service_binding = new Entry("remote_service_binding"), role = new Entry("role"),
            route = new Entry("route"), rule = new Entry("rule"), run = new Entry("run"), save_all = new
            Entry("save_all"), save_as_floppy = new Entry("save_as_floppy"), schema = new Entry("schema"), script = new
            Entry("script"), script_alter = new Entry("script_alter"), script_ddl = new Entry("script_ddl"), script_delete
            = new Entry("script_delete"), script_file = new Entry("script_file"), script_insert = new
            Entry("script_insert"), search_property_list = new Entry("search_property_list"), select_all = new
            Entry("select_all"), selsaren = new Entry("selsaren"), sequence = new Entry("sequence"), server = new
            Entry("server"), server_version = new Entry("server_version"), settings = new Entry("settings"), settings_1 =
            new Entry("settings_1"), settings_3 = new Entry("settings_3"), sort = new Entry("sort"), sort_by_category =
            new Entry("sort_by_category"), star = new Entry("star"), synonym = new Entry("synonym"), system_monitor = new
            Entry("system_monitor"), table = new Entry("table"), tip_of_the_day = new Entry("tip_of_the_day"), trigger =
            new Entry("trigger"), uncheck = new Entry("uncheck"), uncheck_all = new Entry("uncheck_all"), ungroup = new
            Entry("ungroup"), unique_constraint = new Entry("unique_constraint"), up = new Entry("up"), user = new
            Entry("user"), user_mapping = new Entry("user_mapping"), user_settings = new Entry("user_settings"), variable
            = new Entry("variable"), view = new Entry("view"), view_filter = new Entry("view_filter"), warning = new
            Entry("warning"), warning2 = new Entry("warning2"), wrench = new Entry("wrench"), xml = new Entry("xml"),
            xml_schema = new Entry("xml_schema"), zero = new Entry("zero");
    }

    /// <summary>
    /// The small marks drawn over an icon.
    /// </summary>
    public enum Overlays
    {
        Accept, Add, Check, CheckMark, Delete, Destination, Differences, Green, Join, Letter_A, Letter_B,
        Minus, Only_dest, Only_src, Report, Settings, Source, Summary, Toggle, Warning, find, more, ok,
        znak_upitnika
    }

    /// <summary>
    /// Where an overlay is drawn on its icon.
    /// </summary>
    public enum OverlayDock
    {
        /// <summary>Over the bottom right corner.</summary>
        BottomRight,
        /// <summary>Over the bottom right corner (the older name).</summary>
        RightBottom = BottomRight,
        /// <summary>Over the bottom left corner.</summary>
        BottomLeft,
        /// <summary>Over the top left corner.</summary>
        TopLeft,
        /// <summary>In the centre.</summary>
        Center,
        /// <summary>Over the whole image.</summary>
        OverImage
    }

    /// <summary>
    /// The size of an overlay, relative to its icon.
    /// </summary>
    public enum OverlaySize
    {
        /// <summary>The size the icon's size gives.</summary>
        Default,
        /// <summary>Half the icon.</summary>
        Normal,
        /// <summary>Two thirds of the icon.</summary>
        Medium
    }

    /// <summary>
    /// The background an icon is drawn on.
    /// </summary>
    public enum BackColorType
    {
        /// <summary>The default background.</summary>
        Default,
        /// <summary>No background.</summary>
        None,
        /// <summary>The background of the parent.</summary>
        Inherit,
        /// <summary>The warning background.</summary>
        Warning
    }
}
