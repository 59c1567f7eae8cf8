/*
 * Reports progress for building a snapshot in two steps, a metadata reload and then snapshot
 * generation, on top of the DiffProgressInfo base. Stage events switch between the steps, progress
 * events change only the shown text, and the work itself is whatever the OnStartWork handlers do.
 */
using System.Windows.Forms;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using System.Collections.Generic;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// shows the progress for generation snapshot
    /// </summary>
    internal class ExportingToSnapshotProgressInfo : DiffProgressInfo
    {
        #region Fields

        private Engine.ProgressStage m_stage;

        #endregion

        #region Delegates

        internal delegate void DelegateOnStartWork();

        #endregion

        #region Public events

        internal event DelegateOnStartWork OnStartWork;

        #endregion

        #region Constructors

        internal ExportingToSnapshotProgressInfo()
        {
            this.m_stage = Engine.ProgressStage.Undefined;
        }

        #endregion

        #region Methods

        #region Protected methods

        /// <summary>
        /// Reloading runs under the first step, which the base class has already started; snapshot
        /// generation starts the next indeterminate step.
        /// </summary>
        protected override void OnStageStart(Engine.ProgressStage stage, long countItems)
        {
           
            // A stage that repeats the current one is ignored, so the generation step is opened
            // only once, however many times its stage is reported.
            if (stage == m_stage)
                return;

            switch (stage)
            {
                case Engine.ProgressStage.Reloading:
                    m_stage = Engine.ProgressStage.Reloading;
                    break;

                case Engine.ProgressStage.GenerationSnapshot:
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.GenerationSnapshot;
                    break;
            }
            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // ProgressUpdate must implement IDiffProgressUpdate here. It is passed -1 as the
            // position because no item count is kept for this stage, and every update goes through
            // with no throttling.
            IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;
            progressUpdate.SetProgress(text, -1);
            
        }

        /// <summary>
        /// Runs the handlers with no arguments; if there are no subscribers, the work step does
        /// nothing.
        /// </summary>
        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork();
        }

        #endregion

        public override List<string> InitializeSteps()
        {
            return new List<string>
            {
                strings.ReloadingMetadata,
                strings.GeneratingSnapshot,
            };
        }

        #endregion
    }
}
