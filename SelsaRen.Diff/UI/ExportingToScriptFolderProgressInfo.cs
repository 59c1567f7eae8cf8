using System.Windows.Forms;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.Engine;
using System.Collections.Generic;


namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// shows the progress for exporting to script folder
    /// </summary>
    internal class ExportingToScriptFolderProgressInfo : DiffProgressInfo
    {
        #region Fields

        /// <summary>
        /// Progress for exporting to a script folder: reload metadata, then export, both as
        /// indeterminate steps.
        /// </summary>
        public Engine.ProgressStage m_stage;

        #endregion

        #region Delegates

        internal delegate void DelegateOnStartWork();

        #endregion

        #region Public events

        internal event DelegateOnStartWork OnStartWork;

        #endregion

        internal ExportingToScriptFolderProgressInfo()
        {
            this.m_stage = Engine.ProgressStage.Undefined;
        }

        /// <summary>
        /// A repeated stage is ignored; reloading runs under the first step, which the base class
        /// has already started, and the export starts the next step with count 0.
        /// </summary>
        protected override void OnStageStart(Engine.ProgressStage stage, long countItems)
        {
            if (stage == m_stage)
                return;

            switch (stage)
            {
                case Engine.ProgressStage.Reloading:
                    m_stage = Engine.ProgressStage.Reloading;
                    break;
                
                case Engine.ProgressStage.ExportingToSF:
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.ExportingToSF;
                    Application.DoEvents();
                    break;
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Item updates are ignored for this job; only stage changes move the display.
        /// </summary>
        protected override void OnUpdateProgress(string text)
        {
        }

        /// <summary>
        /// Runs on the worker thread; with no handler attached the job ends at once.
        /// </summary>
        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork();
        }

        public override List<string> InitializeSteps()
        {
            return new List<string>
            {
                strings.ReloadingMetadata,
                strings.ExportingToScriptFolder,
            };
        }
    }
}
