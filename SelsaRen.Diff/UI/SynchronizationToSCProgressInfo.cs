/*
 * Shows progress while changes are synchronized to a script folder and, when the destination is
 * source control, while files are checked out and updated. StartWorkInternal runs on the base
 * class's worker thread and raises OnStartWork, ignoring its bool result. Every stage change
 * starts a step sized by countItems. A count of -1 marks the stage as having no known size: while
 * it lasts, updates still count and move the timer but do not refresh the display. InitializeSteps
 * reads the project and options through Commons, so those must be set first.
 */
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Common.SourceControl;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.UI.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
    internal class SynchronizationToSCProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;
        /// <summary>
        /// Last recognised stage. Only the four stages in the switch below update it.
        /// </summary>
        public ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;
        /// <summary>
        /// True while the current stage was announced with a count of -1.
        /// </summary>
        private bool m_isUndefinedProcess = false;

        internal SynchronizationToSCProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            // Set before the same-stage check, so a repeated notice can still switch between sized
            // and unsized progress.
            m_isUndefinedProcess = countItems == -1;
            if(m_stage == stage)
                return;

            // Runs before the switch, so an unlisted stage still starts a step but leaves m_stage
            // unchanged. For example, after CheckingOut, an unlisted stage and then CheckingOut
            // again, the last notice matches m_stage and starts no step.
            ProgressUpdate.StartStep((int)countItems);

            switch (stage)
            {
                case ProgressStage.UpdatingInSC:
                    m_stage = ProgressStage.UpdatingInSC;
                    break;
                case ProgressStage.CheckingOut:
                    m_stage = ProgressStage.CheckingOut;
                    break;
                case ProgressStage.SynchronisingToSF:
                    m_stage = ProgressStage.SynchronisingToSF;
                    break;
                case ProgressStage.GenerationSnapshot:
                    m_stage = ProgressStage.GenerationSnapshot;
                    break;
            }

            Application.DoEvents();            
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // During a stage of unknown size the counter has no meaningful total, so no
                // position is sent.
                if (!m_isUndefinedProcess)
                {
                    SelsaRen.Diff.UI.Controls.IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;
                    progressUpdate.SetProgress(text, (int)m_currentProgress);
                }
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }        

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork.Invoke();
        }

        public override List<string> InitializeSteps()
        {
            // Steps follow the order of the stage notices. A source control destination adds
            // checking out first and updating files last, around the optional backup and the sync
            // to the working folder.
            var steps = new List<string>();
            if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
            {
                steps.Add(SelsaRen.Diff.Properties.strings.CheckingOutFiles);
                if (Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    steps.Add(SelsaRen.Diff.Properties.strings.BackupScripts);

                steps.Add(SelsaRen.Diff.Properties.strings.SynchronizingToWorkingFolder);
                steps.Add(SelsaRen.Diff.Properties.strings.UpdatingFiles);
            }
            else
            {
                if (Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    steps.Add(SelsaRen.Diff.Properties.strings.BackupScripts);

                steps.Add(SelsaRen.Diff.Properties.strings.SynchronizingToWorkingFolder);
            }

            return steps;            
        }        
    } 
}
