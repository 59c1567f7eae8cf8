using System.Drawing;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The icons of the products' screens; <see cref="IconsExtensions"/> gives the image of each in the sizes the screens use.
    /// </summary>
    public enum Icons
    {
        ActionAutoWidth, ActionCollapseAll, ActionDiffDiff, ActionExpandAll, ActionFitAll,
        ActionProcessFlow, Activate_State, AddIcon, AddSquare, Align_center, Align_left, AppOptions,
        AppServerData, ArrowLeft, ArrowReverse, ArrowRight, Autosize, Bak32, Book, Brush,
        CaptionPositionCenter, CaptionPositionLeft, CheckBox, CheckBoxUnchecked, CheckBox_2, CheckBox_3,
        CheckMoreSmall, CheckNoneSmall, CheckboxChecked, CheckboxIndeterminate, CheckboxUnchecked,
        CleanShjemaDiffOptionsDialog, Clear, Collapse, CopyLeft, CopyRight, DB_SM, DataSortingNet,
        Data_Grouping, Database, DatabaseDifferences, DatabaseModern, DatabaseObjects, Database_Compare,
        DatabasesRoot, Db_otkljucano, Delete, DeleteSmallGreen, Destination, DiffCheckboxSyncDone,
        DifferenceType, DockFill, Document, DocumentAlignFirstBaselines, Dynamic_List, Email, Expand,
        Export, ExportDataSourceXml, ExportLog, ExportReport, FileFilter, Filter, FilterEraser,
        FilterOption, FilterSmall, Filter_funnel, FindObject, FindSearch, FitColumns, FitToWindow,
        Fit_to_screen, Folder, FolderBrowse, FolderIncomingSmallBlack, FolderOpenFile, Forward, GetUpdates,
        GlyphDependenciesRS, Grid_View, Group, GroupByMatch, GroupByNameNet, Import, Info, Information,
        IoExchange, LeftToRightBlue, LocalHost, Mapping, Master_to_Slave, NoGroupping, ObjectExplorerFilter,
        ObjectType, Open, OpenFolder, OptionsGroupName, PackageSelectionProject, Plus, RefreshThin,
        RemoveSquare, RightToLeftBlue, SQLServerInstance, SQLTypeDatabaseBackup, SSIS, SaveSmall,
        SchemaCompare, ScriptFolderCatalog, ScriptSituation, Search, SearchFilterRemove, SearchSearchIn,
        Server, Settings, Side_Difference, Slave_to_Master, Sort_order, Source, SsisElement, SsisPackage,
        SsisProperty, Statistics, StatusCheckboxShow, StatusDatabase, StatusDirection, StatusServer,
        StatusSnapshot, SupportCenter, Synchronisation, Text_differences, Transfer, Trash, UserGroupColumn,
        Website, activate, align_center, align_left, arrow_down, arrow_large_left, arrow_large_right,
        arrow_left, arrow_right, batch, camera, category, category_sort_by_category, certificate, check,
        check_all, clock_green_clock, close_folder, collapse_all, column, contact_page, contract, copy,
        csharp, csv, csv_file, data_compare, data_compare_db, data_modeler, data_modeler_change_set,
        data_source, data_type, database, database_source_control, ddl_trigger, default__, delete,
        dependency, disc_drive, dll_file, document_text, equal, event_notification, excel, exchange_large,
        expand_all, export, extended_property, factory, file_extension_png_file, file_format, filter_clear,
        filter_edit, filter_export, filter_import, fit_to_screen, foreign_key, form, forms,
        full_text_catalog, full_text_stoplist, function, funnel, green_check_, grid_auto_fit_columns, html,
        html_document, import, index, info, last_cost_compare, merge_left, merge_right, message_type,
        new__options_, next, not_equal, open, open_folder, options, package, package_element,
        partition_function, partition_scheme, permission, plus_green, plus_grey, previous, primary_key,
        queue, refresh_2, remote_service_binding, role, route, rule, run, save_all, save_as_floppy, schema,
        script, script_alter, script_ddl, script_delete, script_file, script_insert, search_property_list,
        select_all, selsaren, sequence, server, server_version, settings, settings_1, settings_3, sort,
        sort_by_category, star, synonym, system_monitor, table, tip_of_the_day, trigger, uncheck,
        uncheck_all, ungroup, unique_constraint, up, user, user_mapping, user_settings, variable, view,
        view_filter, warning, warning2, wrench, xml, xml_schema, zero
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
