using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Common.Diagnostics;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Provides functionality for progress dialog used when objects are parsed.
    /// </summary>
    internal class ParsingProgressInfo : DiffProgressInfo
    {
        /// <summary>
        /// The handler returns a bool, but StartWorkInternal ignores it.
        /// </summary>
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        public ProgressStage m_stage;

        /// <summary>
        /// Determines minimal progress update interval
        /// </summary>
        private DateTime m_prevUpdateProgress = DateTime.Now;

        /// <summary>
        /// Progress count state handler
        /// </summary>
        private long m_currentProgress;

        /// <summary>
        /// Constructor for this class.
        /// </summary>        
        internal ParsingProgressInfo()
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
            // The counter resets on every stage start, even when the stage is unchanged.
            m_currentProgress = 0;

            // Repeating the current stage does not restart the progress step.
            if (stage == m_stage)
            {
                return;
            }

            // Only Parsing starts a step; any other new stage leaves m_stage unchanged.
            if (stage == ProgressStage.Parsing)
            {
                ProgressUpdate.StartStep(0);
                m_stage = ProgressStage.Parsing;
            }

            // Lets the form repaint while work runs on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Callback function for update progress
        /// </summary>
        /// <param name="text">Text to be displayed in progress bar</param>
        protected override void OnUpdateProgress(string text)
        {
            // Throttles repaints to at most one per 100 ms; the counter below still advances on
            // every call.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                IDiffProgressUpdate p = ProgressUpdate as IDiffProgressUpdate;

                // A real position is shown only for Comparing or Matching; otherwise -1 is passed.
                // This class itself never sets either stage.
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

            // Counts calls, not items; with 1,000 calls the last value shown may be below 1,000
            // due to throttling.
            m_currentProgress++;
        }

        /// <summary>
        /// Callback function that will be called when the work is about to start
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
            {
                try
                {
                    OnStartWork();
                }
                catch (Exception exc)
                {
                    // Swallows only exceptions wrapping a ThreadAbortException, so aborting the
                    // worker ends quietly; anything else is rethrown with its stack intact.
                    if (!(exc.InnerException is System.Threading.ThreadAbortException))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Steps description
        /// </summary>
        public override List<string> InitializeSteps()
        {
            // One step only, matching the single step started for Parsing.
            return new List<string>
                {
                    strings.InvestigatingDependencies,
                };
        }    
    }
}
