/*
 * Shows progress for the optional snapshot, differential snapshot and rollback script steps that
 * can run before a sync. InitializeSteps builds the step list from the current project options,
 * and OnStageStart restarts the progress step when the base class reports a new stage.
 * OnUpdateProgress then labels the progress with the text for the stage held in m_stage. m_stage
 * is the only state these two overrides share, so a stage has to be started before updates can
 * show a label. StartWorkInternal only raises OnStartWork, leaving the real work to whoever
 * subscribed.
 */
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.ProgressInfos
{
    /// <summary>
    /// Provide UI "dressing" for DiffProgressInfo abstract class
    /// </summary>
    internal class GenerateSnapshotAndRollbackProgressInfo : DiffProgressInfo
    {
        /// <summary>
        /// Last stage passed to OnStageStart. It starts as Undefined, and OnUpdateProgress reads it
        /// to choose a label.
        /// </summary>
        private ProgressStage m_stage;
        internal event DelegateOnStartWork OnStartWork;

        internal GenerateSnapshotAndRollbackProgressInfo()
            : base()
        {
            m_stage = ProgressStage.Undefined;
        }

        /// <summary>
        /// Initialize steps per stage
        /// </summary>
        /// <returns>List with initialized steps</returns>
        public override List<string> InitializeSteps()
        {
            // Steps follow a fixed order: snapshot, differential snapshot, rollback script. Each
            // is added only when its option is on, so the list holds zero to three entries. With
            // all three options off, the list is empty.
            List<string> steps = new List<string>();
            
            if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync)
            {
                steps.Add(GuiStrings.CreatingSnapshotOfTargetDatabase);
            }
            if (Commons.CurrentProjectOptions.CreateDiffSnapshotPriorSync)
            {
                steps.Add(GuiStrings.CreatingDifferentialSnapshot);
            }
            if (Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
            {
                steps.Add(GuiStrings.CreatingRollbackScript);
            }

            return steps;
        }

        /// <summary>
        /// When stage starts reset progress bar and set label text
        /// </summary>
        /// <param name="stage">Creation stage</param>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Repeated calls for the stage already running return at once, so the progress step is
            // not restarted and no message pumping happens.
            if (stage == m_stage)
            {
                return;
            }

            // Only the three snapshot and rollback stages are recorded. Any other stage leaves
            // m_stage unchanged but still reaches DoEvents.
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

            // Processes pending window messages, such as repaints of the progress controls, before
            // returning to the caller.
            Application.DoEvents();
        }

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        /// <param name="text"><see cref="DiffProgressInfo"/></param>
        protected override void OnUpdateProgress(string text)
        {
            // The label comes from m_stage, not from the text argument. While no known stage has
            // started, an empty label is sent.
            string curr = string.Empty;
            switch (m_stage)
            {
                case ProgressStage.CreatingSnapshot:
                    
                    curr = GuiStrings.CreatingSnapshotOfTargetDatabase;
                    
                    break;

                case ProgressStage.CreatingDiffSnapshot:
                    
                    curr = GuiStrings.CreatingDifferentialSnapshot;
                    
                    break;

                case ProgressStage.CreatingRollbackScript:
                    
                    curr = GuiStrings.CreatingRollbackScript;
                    
                    break;
            }

            var progress = (object)ProgressUpdate as IDiffProgressUpdate;
            
            progress.SetProgress(curr, -1);
        }

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        protected override void StartWorkInternal()
        {
            OnStartWork?.Invoke();
        }

        /// <summary>
        /// Called delegate method when snapshot and rollback creation starts
        /// </summary>
        internal delegate void DelegateOnStartWork(); 
    }
}
