/*
 * Defines the vocabulary for warnings raised before an action. WarningPriority ranks warnings,
 * WarningType names each condition, and the two action enums name create, drop and alter for
 * objects and sub-objects. Both action enums use the same explicit values 0, 1 and 2, yet they are
 * distinct types, so converting one to the other needs a cast through the integer. WarningType
 * sets no values, so each member's number is its position.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    /// <summary>
    /// Priority of warning before specified action performed
    /// </summary>
    public enum WarningPriority
    {
        /// <summary>
        /// The spacing 0, 50 and 100 lets priorities compare numerically, so Medium &gt; Low. A
        /// cast integer such as 75 is a valid WarningPriority but matches no named member.
        /// </summary>
        Low = 0,//Hint
        Medium = 50,//Warning
        High = 100//Message
    }

    /// <summary>
    /// Type of warning before specified action performed
    /// </summary>
    public enum WarningType
    {
        /// <summary>
        /// Unknown takes value 0, so default(WarningType), including an unset field or a fresh
        /// array slot, equals Unknown. Later members number consecutively from 1, so inserting a
        /// member anywhere but the end changes the value of every member after it.
        /// </summary>
        Unknown, // This must be first

        /// <summary>
        /// Values run IncorrectCreateStatement = 1, TableDataLoss = 2, ColumnDataLoss = 3, and so
        /// on to NotFileTableCannotBeConvertedToFileTable = 54. This run covers data-loss and
        /// alteration risks and features whose names tie them to older server versions.
        /// </summary>
        IncorrectCreateStatement,
        TableDataLoss,
        ColumnDataLoss,
        AlteringIdentity,
        AlteringFilegroup,
        ColumnOrderChanged,
        ColumnTruncating,
        NotNullableWhithoutDefault,
        AlteringComputed,
        ChangingToNotNull,
        ChangingPrecision,
        AlteringBuiltInTypeToUser,
        AlteringUserTypeToBuiltIn,
        AppRoleWithDefaultPassword,
        UserWithDefaultPassword,
        CannotSyncClrTo2000,
        CannotAlterColumnWithXmlSchema,
        ChangingXmlCanCauseTableDataLoss,
        CreatingDuplicateClrType,
        DroppingSchema,
        CannotSyncEncrypted2005,
        CannotInvestigateDepsForEncrypted2005,
        FulltextIndexAdded,
        CreateUserWarning,
        TableHaveNoMatchedColumns,
        CannotScriptFunctionsOn70,
        ExcludeOwnersMayFail,
        NotAllObjectTypesLoaded,
        DataCopyWhilePreservingMayFail,
        CannotSyncTableTypeTo2005,
        SparsePropertyIsNotSupportedIn2005,
        ColumnSetPropertyIsNotSupportedIn2005,
        FileStreamPropertyIsNotSupportedIn2005,
        SpatialIndexIsNotSupportedIn2005,
        GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005,
        MicrosoftSqlServerTypesAssemblyCouldNotBeScripted,
        DateTime2TypeIsNotSupportedIn2005,
        DateTimeOffsetTypeIsNotSupportedIn2005,
        AlteringColumnMayFail,
        DateTypeIsNotSupportedIn2005,
        TimeTypeIsNotSupportedIn2005,
        CredentialProviderNameIsNotSupportedIn2005,
        XmlTypeIsNotSupportedIn2000,
        DataTypeWithMaxLengthIsNotSupportedIn2000,
        DataCompressionIsNotSupportedIn2005,
        ChangeTrackingIsNotSupportedIn2005,
        ExtendedPropertiesForStatisticsAreNotSupportedInNot2000,
        AddNotNullColumnWithoutDefault,
        ChangingReferencingColumnTypeWillLeadToReferenceKeyDrop,
        ChangeTrackingIsNotEnabled,
        FulltextStoplistIsNotSupported,
        SearchPropertyListIsNotSupported,
        FileTableIsNotSupportedIn2008,
        NotFileTableCannotBeConvertedToFileTable,
        
        /// <summary>
        /// The Azure-named warnings run from CannotSyncClrToAzure = 55 to
        /// NotForReplicationTriggerIsNotSupportedInAzure = 73. Blank lines between groups do not
        /// affect numbering.
        /// </summary>
        CannotSyncClrToAzure,
        CannotSyncFulltextIndexToAzure,
        CannotSyncObjectToAzure,
        CannotSyncOptionToAzure,
        EncryptedObjectIsNotSupportedInAzure,
        UserWithCertificateIsNotSupportedInAzure,
        CannotSyncFileGroupsToAzure,
        CannotSyncExtPropertiesToAzure,
        FileStreamPropertyIsNotSupportedInAzure,
        DataCompressionIsNotSupportedInAzure,
        ChangeTrackingIsNotSupportedInAzure,
        FileTableIsNotSupportedInAzure,
        ColumnstoreIndexIsNotSupportedInAzure,
        FillFactorForIndexIsNotSupportedInAzure,
        PadIndexForIndexIsNotSupportedInAzure,
        RowGuidColumnIsNotSupportedInAzure,
        WithEncryptionProcIsNotSupportedInAzure,
        FourPartNameForSynonymIsNotSupportedInAzure,
        NotForReplicationTriggerIsNotSupportedInAzure,

        /// <summary>
        /// Continues at 74, through LoginForUserCanBeCreatedOnlyInMasterOnlyInAzure = 77.
        /// </summary>
        RuleCannotBeBoundIsNotSupportedInAzure,
        DefaultCannotBeBoundIsNotSupportedInAzure,
        XmlSchemaCollectionIsNotSupportedInAzure,
        LoginForUserCanBeCreatedOnlyInMasterOnlyInAzure,

        /// <summary>
        /// NativelyCompiledProcedureIsNotSupported = 78 and
        /// NativelyCompiledProcedureCannotBeSynchronized = 79 are two separate codes.
        /// </summary>
        NativelyCompiledProcedureIsNotSupported,

        NativelyCompiledProcedureCannotBeSynchronized,
        
        /// <summary>
        /// MemoryOptimizedTableIsNotSupported = 80, and MemoryOptimizedTableIsTransaction = 81.
        /// </summary>
        MemoryOptimizedTableIsNotSupported,

        MemoryOptimizedTableIsTransaction,

        /// <summary>
        /// Last member, value 82, with no trailing comma. Appending a new warning after it, with a
        /// comma added here, leaves every existing value unchanged.
        /// </summary>
        MemoryOptimizedSyncWarning
    }

    /// <summary>
    /// Kind of action that could be performed on specified object
    /// </summary>
    public enum SummaryActionType
    {
        /// <summary>
        /// Create object
        /// </summary>
        Create = 0,
        /// <summary>
        /// Drop object
        /// </summary>
        Drop = 1,
        /// <summary>
        /// Alter object
        /// </summary>
        Alter = 2
    }

    /// <summary>
    /// Kind of action that could be performed on specified sub object
    /// </summary>
    public enum SummarySubActionType
    {
        /// <summary>
        /// Create object
        /// </summary>
        Create = 0,
        /// <summary>
        /// Drop object
        /// </summary>
        Drop = 1,
        /// <summary>
        /// Alter object
        /// </summary>
        Alter = 2
    }
}
