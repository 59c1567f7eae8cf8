/*
 * Reports progress for the snapshot and rollback work that can precede a synchronization.
 * InitializeSteps lists a step only for each option enabled in Commons.CurrentProjectOptions. Each
 * of the three creation stages starts a new step when first seen. Updates ignore the reported text
 * and show the title of the current stage instead, unthrottled, with -1 in place of a count. The
 * OnStartWork handlers run on the base class's worker thread.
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
    ///<summary>
    ///Generate snapshot anda rollback progress info
    ///</summary>
    internal class GenerateSnapshotAndRollbackProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Holds the last stage handled. It also picks the title that OnUpdateProgress shows.
        /// </summary>
        private ProgressStage m_stage;

        ///<summary>
        ///Generate snapshot anda rollback progress info
        ///</summary>
        internal GenerateSnapshotAndRollbackProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            // Entries follow the order of the options. With only the snapshot and rollback options
            // on, the list has two entries; with none on, it is empty.
            var steps = new List<string>();

            if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync)
                steps.Add(GuiStrings.CreatingSnapshotOfTargetDatabase);
            if (Commons.CurrentProjectOptions.CreateDiffSnapshotPriorSync)
                steps.Add(GuiStrings.CreatingDifferentialSnapshot);
            if (Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
                steps.Add(GuiStrings.CreatingRollbackScript);

            return steps;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            if (stage != m_stage)
            {
                // Any stage outside these three leaves both the step and the stored stage
                // unchanged.
                switch (stage)
                {
                    case ProgressStage.CreatingSnapshot:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.CreatingSnapshot;
                        break;
                    case ProgressStage.CreatingDiffSnapshot:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.CreatingDiffSnapshot;
                        break;
                    case ProgressStage.CreatingRollbackScript:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.CreatingRollbackScript;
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
            var title = string.Empty;
            // Before any of the three stages has started, the title stays empty.
            switch (m_stage)
            {
                case ProgressStage.CreatingSnapshot:
                    title = GuiStrings.CreatingSnapshotOfTargetDatabase;
                    break;
                case ProgressStage.CreatingDiffSnapshot:
                    title = GuiStrings.CreatingDifferentialSnapshot;
                    break;
                case ProgressStage.CreatingRollbackScript:
                    title = GuiStrings.CreatingRollbackScript;
                    break;
            }

            // ProgressUpdate must implement IDiffProgressUpdate, or this cast throws.
            var temp = (IDiffProgressUpdate)ProgressUpdate;
            temp.SetProgress(title, -1);
        }

        ///<summary>
        ///Start work internal
        ///</summary>
        protected override void StartWorkInternal()
        {
            OnStartWork?.Invoke();
        }
    }
}
