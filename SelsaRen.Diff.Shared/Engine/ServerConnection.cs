namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Starts at 1 so that a default value of 0 never names a valid side; Target becomes 2.
    /// </summary>
    public enum ConnectionIndex
    {
        Master = 1,
        Target
    }
    /// <summary>
    /// Tells whether a side reads from a live server or from a saved snapshot.
    /// </summary>
    public enum ConnectionMode
    {
        SQLConnection,
        Snapshot
    }
    /// <summary>
    /// Defines type of comparison and/or synchrnoization
    /// </summary>
    public enum ComparisonDirection
    {
        /// <summary>
        /// Compare data from master to target
        /// </summary>
        FromMasterToTarget,
        /// <summary>
        /// Compare data from target to master
        /// </summary>
        FromTargetToMaster
    }

    /// <summary>
    /// TSQL scripts can be either NoBatches at all or Batches.
    /// </summary>
    public enum BatchingType
    {
        /// <summary>
        /// All script happens in one batch and there can be no GO command.
        /// </summary>
        NoBatches = 0,

        /// <summary>
        /// Script happens as a batch. There is a GO command after each bacth.
        /// This is an old fashioned type of script where there is no CREATE SCHEMA, CREATE VIEW and similar statements.
        /// </summary>
        OneBatch,

        /// <summary>
        /// Script happens as a group of batches, but there is a GO command after group of statements (for example after 100 statements).
        /// </summary>
        BatchAfterNRows
    }

    /// <summary>
    /// Result of comparing an object between master and target.
    /// </summary>
    public enum DiffCodes
    {
        /// <summary>
        /// Values start at 1, so zero means no result has been assigned; stored or serialized
        /// values depend on these exact numbers.
        /// </summary>
        InMasterOnly = 1,
        InTargetOnly = 2,
        Equal = 3,
        NotEqual = 4,
        NotCompared = 5
    }

    /// <summary>
    /// Editor used to open scripts.
    /// </summary>
    public enum ScriptEditor
    {
        /// <summary>
        /// Explicit values keep saved settings stable if members are reordered.
        /// </summary>
        QueryAnalyzer = 0,
        SelsaRen = 1,
        VbScriptEditor = 2,
        Other = 3
    }

    /// <summary>
    /// Defines filtering owners behavior.
    /// </summary>
    public enum FilteringOwners
    {
        /// <summary>
        /// Compare users but show only objects for current owner.
        /// </summary>
        CurrentOwner,

        /// <summary>
        /// Select owners from the list to show only their objects.
        /// </summary>
        SelectedOwners,

        /// <summary>
        /// Compare objects of all owners.
        /// </summary>
        AllOwners
    }

    /// <summary>
    /// Defines matching owners behavior.
    /// </summary>
    public enum MatchingOwners
    {
        /// <summary>
        /// Match objects of users that has the same name.
        /// </summary>
        EqualOwners,

        /// <summary>
        /// Match objects of users regardless of their names.
        /// </summary>
        IgnoreOwners,

        /// <summary>
        /// Use mapping grid to specify owners' behavior.
        /// </summary>
        MapOwners
    }

    /// <summary>
    /// Defines inclusion owners behavior.
    /// </summary>
    public enum IncludingOwners
    {
        /// <summary>
        /// Exclusion rules compare an object's owner against either the connected user or dbo;
        /// Include applies no owner filter.
        /// </summary>
        Include,
        ExcludeAlways,
        ExcludeIfDifferentFromConnected,
        ExcludeIfDifferentFromDbo,
        /// <summary>
        /// Names the script writers (BodiesHelper) and the option defaults use for the same values.
        /// </summary>
        AddOwners = Include,
        AllOwners = Include,
        RemoveOwners = ExcludeAlways,
        AddOwnersExceptOwner = ExcludeIfDifferentFromConnected,
        AddOwnersExceptDbo = ExcludeIfDifferentFromDbo,
        /// <summary>
        /// No owner handling; no option value is stored as None.
        /// </summary>
        None = -1
    }

    /// <summary>
    /// Synchronization level
    /// </summary>
    enum ProgressStage
    {
        /// <summary>
        /// Undefined stage
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Reloading objects.
        /// </summary>
        Reloading,

        /// <summary>
        /// Reloading users
        /// </summary>
        ReloadingUsers = 2,

        /// <summary>
        /// Connecting
        /// </summary>
        Connecting = 3,

        /// <summary>
        /// Loading script folder
        /// </summary>
        LoadingScriptFolder = 4,

        /// <summary>
        /// Compare state
        /// </summary>
        Comparing,

        /// <summary>
        /// Matching users
        /// </summary>
        Matching,

        /// <summary>
        /// Syncronize state
        /// </summary>
        Synchronising = 7,

        /// <summary>
        /// Synchronising to Schema file
        /// </summary>
        SynchronisingToSF = 8,

        /// <summary>
        /// Generate sync script
        /// </summary>
        GenerationSyncScript = 9,

        /// <summary>
        /// Checking files
        /// </summary>
        CheckingFiles = 10,

        /// <summary>
        /// Parsing file
        /// </summary>
        Parsing = 11,

        /// <summary>
        /// Checking out file
        /// </summary>
        CheckingOut = 12,

        /// <summary>
        /// Updating files in source control.
        /// </summary>
        UpdatingInSC = 13,

        /// <summary>
        /// Generating snapshot
        /// </summary>
        GenerationSnapshot = 14,

        /// <summary>
        /// Generating XML report
        /// </summary>
        GenerationXmlReport = 15,

        /// <summary>
        /// Generating HTML report
        /// </summary>
        GenerationHtmlReport = 16,

        /// <summary>
        /// Exporting to Schema file
        /// </summary>
        ExportingToSF = 17,

        /// <summary>
        /// Exporting to Source control
        /// </summary>
        ExportingToSC = 18,

        /// <summary>
        /// Script execution
        /// </summary>
        ScriptExecution = 19,

        /// <summary>
        /// Creating snapshot file
        /// </summary>
        CreatingSnapshot = 20,

        /// <summary>
        /// Creating rollback script
        /// </summary>
        CreatingRollbackScript = 21,

        /// <summary>
        /// Creating differential snapshot file
        /// </summary>
        CreatingDiffSnapshot = 22,

        /// <summary>
        /// Exporting comparison results to SQL file.
        /// </summary>
        ExportingComparisonResultsToSQL = 23,

        /// <summary>
        /// Exporting comparison results to database.
        /// </summary>
        ExportingComparisonResultsToDatabase = 24
    }
}
