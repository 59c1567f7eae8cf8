/*
 * Shows progress while a synchronization script is generated, optionally followed by a file check.
 * StartWorkInternal runs on the base class's worker thread and raises OnStartWork, ignoring its
 * bool result. Script generation starts a step sized by its item count; the file check starts one
 * with no size. Item updates refresh the position at most every 100 ms.
 */
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.UI.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
    internal class SynchronizationProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;
        /// <summary>
        /// Decides whether the file-check step is listed.
        /// </summary>
        bool m_needCheckLockFiles;
        /// <summary>
        /// Starts as Undefined so the first stage always counts as a change.
        /// </summary>
        ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal SynchronizationProgressInfo(bool needCheckLockFiles)      
        {
            m_stage = ProgressStage.Undefined;  
            m_needCheckLockFiles = needCheckLockFiles;
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Resets on every notice, including repeats.
            m_currentProgress = 0;
            // A repeated notice must not start another step.
            if (m_stage == stage)
                return;
                        
            switch (stage)
            {
                case ProgressStage.GenerationSyncScript:
                    // The item count sizes the step, so the counter below moves through it. The
                    // cast to int wraps values above int.MaxValue.
                    ProgressUpdate.StartStep((int)countItems);
                    m_stage = ProgressStage.GenerationSyncScript;
                    break;
                case ProgressStage.CheckingFiles:
                    ProgressUpdate.StartStep(0);
                    m_stage = ProgressStage.CheckingFiles;
                    break;
            }

            // Lets pending window messages be processed so the new step can be painted.
            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                SelsaRen.Diff.UI.Controls.IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;                
                // Requires ProgressUpdate to implement IDiffProgressUpdate, or SetProgress is
                // called on null.
                progressUpdate.SetProgress(text, (int)m_currentProgress);

                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }        

        protected override void StartWorkInternal()
        {
            // The handler's bool result is not kept.
            if (OnStartWork != null)
                OnStartWork.Invoke();
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();
            steps.Add(SelsaRen.Diff.Properties.GuiStrings.GeneratingSyncScript);
            if (m_needCheckLockFiles)
                steps.Add(SelsaRen.Diff.Properties.GuiStrings.CheckingFiles1);

            return steps;
        }        
    }  
}
