/*
 * Reports progress over the two steps from InitializeSteps: reloading metadata, then generating a
 * snapshot. The base class starts the first step and hooks these handlers to the project. The
 * GenerationSnapshot stage starts the second step, and each update passes its text straight to the
 * display with no throttling. StartWorkInternal runs the OnStartWork handlers on the base class's
 * worker thread.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;
namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    internal class ExportingToSnapshotProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Holds the last stage handled, so a repeated stage event does nothing.
        /// </summary>
        private ProgressStage m_stage;

        ///<summary>
        ///Exporting to snapshot progress info
        ///</summary>
        internal ExportingToSnapshotProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            if (stage != m_stage)
            {
                switch (stage)
                {
                    // Reloading runs under the first step, which the base class has already
                    // started.
                    case ProgressStage.Reloading:
                        m_stage = ProgressStage.Reloading;
                        break;
                    case ProgressStage.GenerationSnapshot:
                        // Moves from the reloading step to the snapshot step.
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.GenerationSnapshot;
                        break;
                }
                Application.DoEvents();
            }
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // Every call reaches the display, passing -1 in place of an item count. ProgressUpdate
            // must implement IDiffProgressUpdate, or the cast throws.
            var temp = (IDiffProgressUpdate)ProgressUpdate;
            temp.SetProgress(text, -1);
        }

        ///<summary>
        ///Start work internal
        ///</summary>
        protected override void StartWorkInternal()
        {
            OnStartWork?.Invoke();
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            return new List<string>() { strings.ReloadingMetadata, strings.GeneratingSnapshot };
        }
    }
}
