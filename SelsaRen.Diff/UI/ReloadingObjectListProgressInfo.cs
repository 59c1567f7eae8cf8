using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SelsaRen.Diff.Common.Diagnostics;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Provides functionality for progress dialog used when reloading object list.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    internal class ReloadingObjectListProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();

        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Starts Undefined so the first real stage always runs its setup.
        /// </summary>
        private ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        private long m_currentProgress;        

        /// <summary>
        /// Constructor for ProgressInfo class.
        /// </summary>        
        internal ReloadingObjectListProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        /// <summary>
        /// Resets current progress
        /// </summary>
        /// <param name="stage">New progress level</param>
        /// <param name="countItems">Number of items in new stage</param>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;

            // A repeat of the current stage only resets the counter.
            if (stage == m_stage)
            {
                return;
            }

            switch (stage)
            {
                case ProgressStage.Reloading:
                    // Reloading runs under the first step, which the base class has already
                    // started as an indeterminate bar; OnUpdateProgress shows -1.
                    m_stage = ProgressStage.Reloading;
                    break;
                case ProgressStage.Matching:
                    // Matching sizes the bar by countItems, cast to int, so counts above
                    // int.MaxValue overflow.
                    ProgressUpdate.StartStep((int)countItems);
                    m_stage = ProgressStage.Matching;
                    break;
            }

            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // Repaint at most every 100 ms; counting continues between repaints.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                IDiffProgressUpdate p = ProgressUpdate as IDiffProgressUpdate;

                // Only Matching is reachable here, since Comparing is never set by this class.
                if (m_stage == ProgressStage.Comparing || m_stage == ProgressStage.Matching)
                {
                    p.SetProgress(text, (int)m_currentProgress);
                }
                else
                {
                    p.SetProgress(text, -1);
                }

                m_prevUpdateProgress = DateTime.Now;
            }

            m_currentProgress++;
        }
        
        /// <summary>
        /// Callback function that will be called when the work is about to start
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void StartWorkInternal()
        {
            // Exceptions from the handler propagate as-is, unlike the parsing variant, which
            // swallows thread aborts.
            OnStartWork?.Invoke();
        }

        /// <summary>
        /// Steps description
        /// </summary>
        public override List<string> InitializeSteps()
        {
            // Order matches the stages: Reloading first, then Matching.
            return new List<string>
                {
                    strings.LoadingMetadata,
                    strings.MatchingObjects
                };
        }        
    }
}
