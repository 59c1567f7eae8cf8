/*
 * Reports progress for a single dependency-investigation step. OnStageStart opens that step when
 * the Parsing stage begins, OnUpdateProgress sends throttled status text, and StartWorkInternal
 * runs the OnStartWork subscriber with thread-abort failures suppressed.
 */
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    internal class ParsingProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        public ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal ParsingProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // The counter is reset even for a repeated stage, which then returns before DoEvents.
            m_currentProgress = 0;

            if (stage == m_stage)
                return;

            // Only Parsing starts a step; any other stage leaves m_stage and the current step
            // unchanged.
            if (stage == ProgressStage.Parsing)
            {
                ProgressUpdate.StartStep(0);
                m_stage = ProgressStage.Parsing;
            }

            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // Text is sent only when more than 100 ms have passed since the last send. A count is
            // sent only for Comparing or Matching, which this OnStageStart never sets, so other
            // stages send -1.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                var callbackInterface = ProgressUpdate as IDiffProgressUpdate;
                if ((m_stage == ProgressStage.Comparing) || (m_stage == ProgressStage.Matching))
                {
                    callbackInterface.SetProgress(text, (int)m_currentProgress);
                }
                else
                {
                    callbackInterface.SetProgress(text, -1);
                }
                m_prevUpdateProgress = DateTime.Now;
            }

            m_currentProgress++;
        }

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
            {
                try { 
                OnStartWork();
                } 
                catch (Exception ex) 
                {
                    // An exception whose inner exception is a ThreadAbortException is swallowed,
                    // ending the work without an error; any other exception propagates to the
                    // caller.
                    if (!(ex.InnerException is ThreadAbortException))
                        throw ex;
                }
            }
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();
            steps.Add(Properties.strings.InvestigatingDependencies);
            return steps;
        }
    }
}
