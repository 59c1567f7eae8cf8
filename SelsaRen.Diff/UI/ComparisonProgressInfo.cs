/*
 * Drives the progress display while a comparison runs. IProgressInfo.StartWork in the base class
 * starts the first step and hooks OnStageStart and OnUpdateProgress to the project's events. It
 * then runs StartWorkInternal on a worker thread, which raises OnStartWork with the project and
 * main form so the subscriber does the comparison. Each new stage can advance one step, and item
 * updates refresh the display at most once per 100 ms. Only the matching and comparing stages show
 * a position. InitializeSteps must list as many steps as StartStep is called, which is why the
 * reload step depends on m_needReloadFolders.
 */
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.UI.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
    internal class ComparisonProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(CoreProject project, Form mainForm);
        internal event DelegateOnStartWork OnStartWork;
        /// <summary>
        /// Controls both whether the reload step is listed and whether the Reloading stage advances
        /// a step. With it set there are 4 steps and 4 StartStep calls: the base class, Reloading,
        /// Matching and Comparing. Without it there are 3 of each.
        /// </summary>
        bool m_needReloadFolders;
        Form m_mainForm;
        /// <summary>
        /// Last stage seen. It starts as Undefined so that the first real stage always counts as a
        /// change.
        /// </summary>
        ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        /// <summary>
        /// Number of progress updates since the current stage began, shown as the position.
        /// </summary>
        private long m_currentProgress;

        internal ComparisonProgressInfo(bool needReloadFolders, Form mainForm)
        {           
            m_needReloadFolders = needReloadFolders;
            m_stage = ProgressStage.Undefined;
            m_mainForm = mainForm;            
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Resets even when the same stage is reported again, so the position always counts
            // items within the current pass.
            m_currentProgress = 0;
            // A repeated notice for the current stage must not call StartStep again, or the
            // control would move onto steps meant for later stages.
            if (m_stage == stage)
                return;
                        
            switch(stage)
            {
                case ProgressStage.LoadingScriptFolder:
                    // Only records the stage. The step for this phase is the one already started
                    // by the base class before any stage event.
                    m_stage = ProgressStage.LoadingScriptFolder;
                    break;
                case ProgressStage.Reloading:
                    // Advances only when the reload step was listed, so the number of StartStep
                    // calls stays equal to the number of listed steps.
                    if (m_needReloadFolders)
                        ProgressUpdate.StartStep(0);

                    m_stage = ProgressStage.Reloading;
                    break;
                case ProgressStage.Matching:
                    ProgressUpdate.StartStep(0);
                    m_stage = ProgressStage.Matching;
                    break;
                case ProgressStage.Comparing:
                    ProgressUpdate.StartStep(0);
                    m_stage = ProgressStage.Comparing;
                    break;
            }

            // Lets pending window messages be processed so the step change can be painted.
            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // Throttles refreshes. If the last refresh was at 0 ms, calls at 40 ms and 90 ms only
            // count; the call at 130 ms refreshes and becomes the new reference time.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // Other stages still count items and move the timer, but show no position.
                if ((m_stage == ProgressStage.Comparing) || 
                    (m_stage == ProgressStage.Matching))                                
                {
                    // Requires ProgressUpdate to implement IDiffProgressUpdate; otherwise
                    // progressUpdate is null and SetProgress throws.
                    SelsaRen.Diff.UI.Controls.IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;
                    progressUpdate.SetProgress(text, (int)m_currentProgress);
                }                
                m_prevUpdateProgress = DateTime.Now;
            }
            // Counts throttled calls too, so the position shown is the real number of items
            // handled so far, not the number of refreshes.
            m_currentProgress++;
        }        

        protected override void StartWorkInternal()
        {
            // Runs on the base class's worker thread. With no subscriber the worker ends at once
            // and the run reports success.
            if (OnStartWork != null)
                OnStartWork.Invoke(this.Project, m_mainForm);
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();            
            
            if (m_needReloadFolders)
                steps.Add(SelsaRen.Diff.Properties.strings.ReloadingScriptFolders);

            steps.Add(SelsaRen.Diff.Properties.strings.LoadingMetadata);
            steps.Add(SelsaRen.Diff.Properties.strings.MatchingObjects);
            steps.Add(SelsaRen.Diff.Properties.strings.ComparingObjects);
            return steps;
        }        
    } 
}
