/*
 * Abstract base for exporters that send generated scripts to a source control system, building on
 * the file-writing steps of ScriptExporter. It widens the progress range for the extra
 * source-control work and uses a temp folder when no root folder is set. Each subclass must
 * implement Connect.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using System;
using System.IO;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Class used to apply scripts to source control system
    /// </summary>
    abstract class SourceControlExporterBase : ScriptExporter, IDisposable
    {
        #region Fields
        /// <summary>
        /// Extra progress increments reserved for the source-control step.
        /// </summary>
        protected const int COUNT_SC_INCREMENTS = 100;
        #endregion

        public SourceControlExporterBase(CoreProject project, SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo dbInfo,
            string rootScriptsFolder, DbTypeToFileNameMap scriptsMap, IProgressInfo pi)
            : base(project, dbInfo, rootScriptsFolder, scriptsMap, pi)
        {
        }

        /// <summary>
        /// Runs only if Dispose was never called, so overrides get disposing = false.
        /// </summary>
        ~SourceControlExporterBase()
        {
            Dispose(false);
        }

        public abstract void Connect(ISCConnectionInfo connectionInfo);

        /// <summary>
        /// Returns limited number of progress bar increments
        /// </summary>
        protected override int InitialProgressLimit
        {
            // For example, a base limit of 50 becomes 150.
            get { return base.InitialProgressLimit + COUNT_SC_INCREMENTS; }
        }

        protected override void OnBeforeWritingToFiles()
        {
            base.OnBeforeWritingToFiles();
            // Runs after the base step, so it sees whatever RootFolder that step left.
            if (string.IsNullOrEmpty(RootFolder))
            {
                RootFolder = Path.GetTempPath() + "\\SelsaRenScripts";
            }
        }


        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            // Cleanup is finished, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Does nothing here; overrides free resources and should touch managed objects only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion


    }
}
