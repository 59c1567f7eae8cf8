using System.Drawing;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The icons of the products' screens; <see cref="IconsExtensions"/> gives the image of each in the sizes the screens use.
    /// </summary>
    public enum Icons
    {
        /// <summary>The icon ActionAutoWidth.</summary>
        ActionAutoWidth,
        /// <summary>The icon ActionCollapseAll.</summary>
        ActionCollapseAll,
        /// <summary>The icon ActionDiffDiff.</summary>
        ActionDiffDiff,
        /// <summary>The icon ActionExpandAll.</summary>
        ActionExpandAll,
        /// <summary>The icon ActionFitAll.</summary>
        ActionFitAll,
        /// <summary>The icon ActionProcessFlow.</summary>
        ActionProcessFlow,
        /// <summary>The icon Activate_State.</summary>
        Activate_State,
        /// <summary>The icon AddIcon.</summary>
        AddIcon,
        /// <summary>The icon AddSquare.</summary>
        AddSquare,
        /// <summary>The icon Align_center.</summary>
        Align_center,
        /// <summary>The icon Align_left.</summary>
        Align_left,
        /// <summary>The icon AppOptions.</summary>
        AppOptions,
        /// <summary>The icon AppServerData.</summary>
        AppServerData,
        /// <summary>The icon ArrowLeft.</summary>
        ArrowLeft,
        /// <summary>The icon ArrowReverse.</summary>
        ArrowReverse,
        /// <summary>The icon ArrowRight.</summary>
        ArrowRight,
        /// <summary>The icon Autosize.</summary>
        Autosize,
        /// <summary>The icon Bak32.</summary>
        Bak32,
        /// <summary>The icon Book.</summary>
        Book,
        /// <summary>The icon Brush.</summary>
        Brush,
        /// <summary>The icon CaptionPositionCenter.</summary>
        CaptionPositionCenter,
        /// <summary>The icon CaptionPositionLeft.</summary>
        CaptionPositionLeft,
        /// <summary>The icon CheckBox.</summary>
        CheckBox,
        /// <summary>The icon CheckBoxUnchecked.</summary>
        CheckBoxUnchecked,
        /// <summary>The icon CheckBox_2.</summary>
        CheckBox_2,
        /// <summary>The icon CheckBox_3.</summary>
        CheckBox_3,
        /// <summary>The icon CheckMoreSmall.</summary>
        CheckMoreSmall,
        /// <summary>The icon CheckNoneSmall.</summary>
        CheckNoneSmall,
        /// <summary>The icon CheckboxChecked.</summary>
        CheckboxChecked,
        /// <summary>The icon CheckboxIndeterminate.</summary>
        CheckboxIndeterminate,
        /// <summary>The icon CheckboxUnchecked.</summary>
        CheckboxUnchecked,
        /// <summary>The icon CleanShjemaDiffOptionsDialog.</summary>
        CleanShjemaDiffOptionsDialog,
        /// <summary>The icon Clear.</summary>
        Clear,
        /// <summary>The icon Collapse.</summary>
        Collapse,
        /// <summary>The icon CopyLeft.</summary>
        CopyLeft,
        /// <summary>The icon CopyRight.</summary>
        CopyRight,
        /// <summary>The icon DB_SM.</summary>
        DB_SM,
        /// <summary>The icon DataSortingNet.</summary>
        DataSortingNet,
        /// <summary>The icon Data_Grouping.</summary>
        Data_Grouping,
        /// <summary>The icon Database.</summary>
        Database,
        /// <summary>The icon DatabaseDifferences.</summary>
        DatabaseDifferences,
        /// <summary>The icon DatabaseModern.</summary>
        DatabaseModern,
        /// <summary>The icon DatabaseObjects.</summary>
        DatabaseObjects,
        /// <summary>The icon Database_Compare.</summary>
        Database_Compare,
        /// <summary>The icon DatabasesRoot.</summary>
        DatabasesRoot,
        /// <summary>The icon Db_otkljucano.</summary>
        Db_otkljucano,
        /// <summary>The icon Delete.</summary>
        Delete,
        /// <summary>The icon DeleteSmallGreen.</summary>
        DeleteSmallGreen,
        /// <summary>The icon Destination.</summary>
        Destination,
        /// <summary>The icon DiffCheckboxSyncDone.</summary>
        DiffCheckboxSyncDone,
        /// <summary>The icon DifferenceType.</summary>
        DifferenceType,
        /// <summary>The icon DockFill.</summary>
        DockFill,
        /// <summary>The icon Document.</summary>
        Document,
        /// <summary>The icon DocumentAlignFirstBaselines.</summary>
        DocumentAlignFirstBaselines,
        /// <summary>The icon Dynamic_List.</summary>
        Dynamic_List,
        /// <summary>The icon Email.</summary>
        Email,
        /// <summary>The icon Expand.</summary>
        Expand,
        /// <summary>The icon Export.</summary>
        Export,
        /// <summary>The icon ExportDataSourceXml.</summary>
        ExportDataSourceXml,
        /// <summary>The icon ExportLog.</summary>
        ExportLog,
        /// <summary>The icon ExportReport.</summary>
        ExportReport,
        /// <summary>The icon FileFilter.</summary>
        FileFilter,
        /// <summary>The icon Filter.</summary>
        Filter,
        /// <summary>The icon FilterEraser.</summary>
        FilterEraser,
        /// <summary>The icon FilterOption.</summary>
        FilterOption,
        /// <summary>The icon FilterSmall.</summary>
        FilterSmall,
        /// <summary>The icon Filter_funnel.</summary>
        Filter_funnel,
        /// <summary>The icon FindObject.</summary>
        FindObject,
        /// <summary>The icon FindSearch.</summary>
        FindSearch,
        /// <summary>The icon FitColumns.</summary>
        FitColumns,
        /// <summary>The icon FitToWindow.</summary>
        FitToWindow,
        /// <summary>The icon Fit_to_screen.</summary>
        Fit_to_screen,
        /// <summary>The icon Folder.</summary>
        Folder,
        /// <summary>The icon FolderBrowse.</summary>
        FolderBrowse,
        /// <summary>The icon FolderIncomingSmallBlack.</summary>
        FolderIncomingSmallBlack,
        /// <summary>The icon FolderOpenFile.</summary>
        FolderOpenFile,
        /// <summary>The icon Forward.</summary>
        Forward,
        /// <summary>The icon GetUpdates.</summary>
        GetUpdates,
        /// <summary>The icon GlyphDependenciesRS.</summary>
        GlyphDependenciesRS,
        /// <summary>The icon Grid_View.</summary>
        Grid_View,
        /// <summary>The icon Group.</summary>
        Group,
        /// <summary>The icon GroupByMatch.</summary>
        GroupByMatch,
        /// <summary>The icon GroupByNameNet.</summary>
        GroupByNameNet,
        /// <summary>The icon Import.</summary>
        Import,
        /// <summary>The icon Info.</summary>
        Info,
        /// <summary>The icon Information.</summary>
        Information,
        /// <summary>The icon IoExchange.</summary>
        IoExchange,
        /// <summary>The icon LeftToRightBlue.</summary>
        LeftToRightBlue,
        /// <summary>The icon LocalHost.</summary>
        LocalHost,
        /// <summary>The icon Mapping.</summary>
        Mapping,
        /// <summary>The icon Master_to_Slave.</summary>
        Master_to_Slave,
        /// <summary>The icon NoGroupping.</summary>
        NoGroupping,
        /// <summary>The icon ObjectExplorerFilter.</summary>
        ObjectExplorerFilter,
        /// <summary>The icon ObjectType.</summary>
        ObjectType,
        /// <summary>The icon Open.</summary>
        Open,
        /// <summary>The icon OpenFolder.</summary>
        OpenFolder,
        /// <summary>The icon OptionsGroupName.</summary>
        OptionsGroupName,
        /// <summary>The icon PackageSelectionProject.</summary>
        PackageSelectionProject,
        /// <summary>The icon Plus.</summary>
        Plus,
        /// <summary>The icon RefreshThin.</summary>
        RefreshThin,
        /// <summary>The icon RemoveSquare.</summary>
        RemoveSquare,
        /// <summary>The icon RightToLeftBlue.</summary>
        RightToLeftBlue,
        /// <summary>The icon SQLServerInstance.</summary>
        SQLServerInstance,
        /// <summary>The icon SQLTypeDatabaseBackup.</summary>
        SQLTypeDatabaseBackup,
        /// <summary>The icon SSIS.</summary>
        SSIS,
        /// <summary>The icon SaveSmall.</summary>
        SaveSmall,
        /// <summary>The icon SchemaCompare.</summary>
        SchemaCompare,
        /// <summary>The icon ScriptFolderCatalog.</summary>
        ScriptFolderCatalog,
        /// <summary>The icon ScriptSituation.</summary>
        ScriptSituation,
        /// <summary>The icon Search.</summary>
        Search,
        /// <summary>The icon SearchFilterRemove.</summary>
        SearchFilterRemove,
        /// <summary>The icon SearchSearchIn.</summary>
        SearchSearchIn,
        /// <summary>The icon Server.</summary>
        Server,
        /// <summary>The icon Settings.</summary>
        Settings,
        /// <summary>The icon Side_Difference.</summary>
        Side_Difference,
        /// <summary>The icon Slave_to_Master.</summary>
        Slave_to_Master,
        /// <summary>The icon Sort_order.</summary>
        Sort_order,
        /// <summary>The icon Source.</summary>
        Source,
        /// <summary>The icon SsisElement.</summary>
        SsisElement,
        /// <summary>The icon SsisPackage.</summary>
        SsisPackage,
        /// <summary>The icon SsisProperty.</summary>
        SsisProperty,
        /// <summary>The icon Statistics.</summary>
        Statistics,
        /// <summary>The icon StatusCheckboxShow.</summary>
        StatusCheckboxShow,
        /// <summary>The icon StatusDatabase.</summary>
        StatusDatabase,
        /// <summary>The icon StatusDirection.</summary>
        StatusDirection,
        /// <summary>The icon StatusServer.</summary>
        StatusServer,
        /// <summary>The icon StatusSnapshot.</summary>
        StatusSnapshot,
        /// <summary>The icon SupportCenter.</summary>
        SupportCenter,
        /// <summary>The icon Synchronisation.</summary>
        Synchronisation,
        /// <summary>The icon Text_differences.</summary>
        Text_differences,
        /// <summary>The icon Transfer.</summary>
        Transfer,
        /// <summary>The icon Trash.</summary>
        Trash,
        /// <summary>The icon UserGroupColumn.</summary>
        UserGroupColumn,
        /// <summary>The icon Website.</summary>
        Website,
        /// <summary>The icon activate.</summary>
        activate,
        /// <summary>The icon align_center.</summary>
        align_center,
        /// <summary>The icon align_left.</summary>
        align_left,
        /// <summary>The icon arrow_down.</summary>
        arrow_down,
        /// <summary>The icon arrow_large_left.</summary>
        arrow_large_left,
        /// <summary>The icon arrow_large_right.</summary>
        arrow_large_right,
        /// <summary>The icon arrow_left.</summary>
        arrow_left,
        /// <summary>The icon arrow_right.</summary>
        arrow_right,
        /// <summary>The icon batch.</summary>
        batch,
        /// <summary>The icon camera.</summary>
        camera,
        /// <summary>The icon category.</summary>
        category,
        /// <summary>The icon category_sort_by_category.</summary>
        category_sort_by_category,
        /// <summary>The icon certificate.</summary>
        certificate,
        /// <summary>The icon check.</summary>
        check,
        /// <summary>The icon check_all.</summary>
        check_all,
        /// <summary>The icon clock_green_clock.</summary>
        clock_green_clock,
        /// <summary>The icon close_folder.</summary>
        close_folder,
        /// <summary>The icon collapse_all.</summary>
        collapse_all,
        /// <summary>The icon column.</summary>
        column,
        /// <summary>The icon contact_page.</summary>
        contact_page,
        /// <summary>The icon contract.</summary>
        contract,
        /// <summary>The icon copy.</summary>
        copy,
        /// <summary>The icon csharp.</summary>
        csharp,
        /// <summary>The icon csv.</summary>
        csv,
        /// <summary>The icon csv_file.</summary>
        csv_file,
        /// <summary>The icon data_compare.</summary>
        data_compare,
        /// <summary>The icon data_compare_db.</summary>
        data_compare_db,
        /// <summary>The icon data_modeler.</summary>
        data_modeler,
        /// <summary>The icon data_modeler_change_set.</summary>
        data_modeler_change_set,
        /// <summary>The icon data_source.</summary>
        data_source,
        /// <summary>The icon data_type.</summary>
        data_type,
        /// <summary>The icon database.</summary>
        database,
        /// <summary>The icon database_source_control.</summary>
        database_source_control,
        /// <summary>The icon ddl_trigger.</summary>
        ddl_trigger,
        /// <summary>The icon default__.</summary>
        default__,
        /// <summary>The icon delete.</summary>
        delete,
        /// <summary>The icon dependency.</summary>
        dependency,
        /// <summary>The icon disc_drive.</summary>
        disc_drive,
        /// <summary>The icon dll_file.</summary>
        dll_file,
        /// <summary>The icon document_text.</summary>
        document_text,
        /// <summary>The icon equal.</summary>
        equal,
        /// <summary>The icon event_notification.</summary>
        event_notification,
        /// <summary>The icon excel.</summary>
        excel,
        /// <summary>The icon exchange_large.</summary>
        exchange_large,
        /// <summary>The icon expand_all.</summary>
        expand_all,
        /// <summary>The icon export.</summary>
        export,
        /// <summary>The icon extended_property.</summary>
        extended_property,
        /// <summary>The icon factory.</summary>
        factory,
        /// <summary>The icon file_extension_png_file.</summary>
        file_extension_png_file,
        /// <summary>The icon file_format.</summary>
        file_format,
        /// <summary>The icon filter_clear.</summary>
        filter_clear,
        /// <summary>The icon filter_edit.</summary>
        filter_edit,
        /// <summary>The icon filter_export.</summary>
        filter_export,
        /// <summary>The icon filter_import.</summary>
        filter_import,
        /// <summary>The icon fit_to_screen.</summary>
        fit_to_screen,
        /// <summary>The icon foreign_key.</summary>
        foreign_key,
        /// <summary>The icon form.</summary>
        form,
        /// <summary>The icon forms.</summary>
        forms,
        /// <summary>The icon full_text_catalog.</summary>
        full_text_catalog,
        /// <summary>The icon full_text_stoplist.</summary>
        full_text_stoplist,
        /// <summary>The icon function.</summary>
        function,
        /// <summary>The icon funnel.</summary>
        funnel,
        /// <summary>The icon green_check_.</summary>
        green_check_,
        /// <summary>The icon grid_auto_fit_columns.</summary>
        grid_auto_fit_columns,
        /// <summary>The icon html.</summary>
        html,
        /// <summary>The icon html_document.</summary>
        html_document,
        /// <summary>The icon import.</summary>
        import,
        /// <summary>The icon index.</summary>
        index,
        /// <summary>The icon info.</summary>
        info,
        /// <summary>The icon last_cost_compare.</summary>
        last_cost_compare,
        /// <summary>The icon merge_left.</summary>
        merge_left,
        /// <summary>The icon merge_right.</summary>
        merge_right,
        /// <summary>The icon message_type.</summary>
        message_type,
        /// <summary>The icon new__options_.</summary>
        new__options_,
        /// <summary>The icon next.</summary>
        next,
        /// <summary>The icon not_equal.</summary>
        not_equal,
        /// <summary>The icon open.</summary>
        open,
        /// <summary>The icon open_folder.</summary>
        open_folder,
        /// <summary>The icon options.</summary>
        options,
        /// <summary>The icon package.</summary>
        package,
        /// <summary>The icon package_element.</summary>
        package_element,
        /// <summary>The icon partition_function.</summary>
        partition_function,
        /// <summary>The icon partition_scheme.</summary>
        partition_scheme,
        /// <summary>The icon permission.</summary>
        permission,
        /// <summary>The icon plus_green.</summary>
        plus_green,
        /// <summary>The icon plus_grey.</summary>
        plus_grey,
        /// <summary>The icon previous.</summary>
        previous,
        /// <summary>The icon primary_key.</summary>
        primary_key,
        /// <summary>The icon queue.</summary>
        queue,
        /// <summary>The icon refresh_2.</summary>
        refresh_2,
        /// <summary>The icon remote_service_binding.</summary>
        remote_service_binding,
        /// <summary>The icon role.</summary>
        role,
        /// <summary>The icon route.</summary>
        route,
        /// <summary>The icon rule.</summary>
        rule,
        /// <summary>The icon run.</summary>
        run,
        /// <summary>The icon save_all.</summary>
        save_all,
        /// <summary>The icon save_as_floppy.</summary>
        save_as_floppy,
        /// <summary>The icon schema.</summary>
        schema,
        /// <summary>The icon script.</summary>
        script,
        /// <summary>The icon script_alter.</summary>
        script_alter,
        /// <summary>The icon script_ddl.</summary>
        script_ddl,
        /// <summary>The icon script_delete.</summary>
        script_delete,
        /// <summary>The icon script_file.</summary>
        script_file,
        /// <summary>The icon script_insert.</summary>
        script_insert,
        /// <summary>The icon search_property_list.</summary>
        search_property_list,
        /// <summary>The icon select_all.</summary>
        select_all,
        /// <summary>The icon selsaren.</summary>
        selsaren,
        /// <summary>The icon sequence.</summary>
        sequence,
        /// <summary>The icon server.</summary>
        server,
        /// <summary>The icon server_version.</summary>
        server_version,
        /// <summary>The icon settings.</summary>
        settings,
        /// <summary>The icon settings_1.</summary>
        settings_1,
        /// <summary>The icon settings_3.</summary>
        settings_3,
        /// <summary>The icon sort.</summary>
        sort,
        /// <summary>The icon sort_by_category.</summary>
        sort_by_category,
        /// <summary>The icon star.</summary>
        star,
        /// <summary>The icon synonym.</summary>
        synonym,
        /// <summary>The icon system_monitor.</summary>
        system_monitor,
        /// <summary>The icon table.</summary>
        table,
        /// <summary>The icon tip_of_the_day.</summary>
        tip_of_the_day,
        /// <summary>The icon trigger.</summary>
        trigger,
        /// <summary>The icon uncheck.</summary>
        uncheck,
        /// <summary>The icon uncheck_all.</summary>
        uncheck_all,
        /// <summary>The icon ungroup.</summary>
        ungroup,
        /// <summary>The icon unique_constraint.</summary>
        unique_constraint,
        /// <summary>The icon up.</summary>
        up,
        /// <summary>The icon user.</summary>
        user,
        /// <summary>The icon user_mapping.</summary>
        user_mapping,
        /// <summary>The icon user_settings.</summary>
        user_settings,
        /// <summary>The icon variable.</summary>
        variable,
        /// <summary>The icon view.</summary>
        view,
        /// <summary>The icon view_filter.</summary>
        view_filter,
        /// <summary>The icon warning.</summary>
        warning,
        /// <summary>The icon warning2.</summary>
        warning2,
        /// <summary>The icon wrench.</summary>
        wrench,
        /// <summary>The icon xml.</summary>
        xml,
        /// <summary>The icon xml_schema.</summary>
        xml_schema,
        /// <summary>The icon zero.</summary>
        zero
    }

    /// <summary>
    /// The small marks drawn over an icon.
    /// </summary>
    public enum Overlays
    {
        /// <summary>The mark Accept.</summary>
        Accept,
        /// <summary>The mark Add.</summary>
        Add,
        /// <summary>The mark Check.</summary>
        Check,
        /// <summary>The mark CheckMark.</summary>
        CheckMark,
        /// <summary>The mark Delete.</summary>
        Delete,
        /// <summary>The mark Destination.</summary>
        Destination,
        /// <summary>The mark Differences.</summary>
        Differences,
        /// <summary>The mark Green.</summary>
        Green,
        /// <summary>The mark Join.</summary>
        Join,
        /// <summary>The mark Letter_A.</summary>
        Letter_A,
        /// <summary>The mark Letter_B.</summary>
        Letter_B,
        /// <summary>The mark Minus.</summary>
        Minus,
        /// <summary>The mark Only_dest.</summary>
        Only_dest,
        /// <summary>The mark Only_src.</summary>
        Only_src,
        /// <summary>The mark Report.</summary>
        Report,
        /// <summary>The mark Settings.</summary>
        Settings,
        /// <summary>The mark Source.</summary>
        Source,
        /// <summary>The mark Summary.</summary>
        Summary,
        /// <summary>The mark Toggle.</summary>
        Toggle,
        /// <summary>The mark Warning.</summary>
        Warning,
        /// <summary>The mark find.</summary>
        find,
        /// <summary>The mark more.</summary>
        more,
        /// <summary>The mark ok.</summary>
        ok,
        /// <summary>The mark znak_upitnika.</summary>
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
