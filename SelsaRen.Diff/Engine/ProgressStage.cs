/*
 * Names the stages of long operations, running from reloading and comparing through synchronizing
 * and report or snapshot generation to exporting results. Values follow declaration order, so
 * Undefined is 0, Reloading is 1 and Comparing is 5.
 */
namespace SelsaRen.Diff.Engine
{
    internal enum ProgressStage
    {
        Undefined = 0,
        Reloading,
        ReloadingUsers,
        Connecting,
        LoadingScriptFolder,
        Comparing,
        Matching,
        Synchronising,
        SynchronisingToSF,
        GenerationSyncScript,
        CheckingFiles,
        Parsing,
        CheckingOut,
        UpdatingInSC,
        GenerationSnapshot,
        GenerationXmlReport,
        GenerationHtmlReport,
        ExportingToSF,
        ExportingToSC,
        ScriptExecution,
        CreatingSnapshot,
        CreatingRollbackScript,
        CreatingDiffSnapshot,
        ExportingComparisonResultsToSQL,
        ExportingComparisonResultsToDatabase
    }
}
