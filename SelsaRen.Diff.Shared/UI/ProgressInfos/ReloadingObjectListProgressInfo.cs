/*
 * Tracks a two-step reload: loading metadata, then matching objects. The Reloading stage stays in
 * the step the base class has already started, while Matching opens the second step sized by the
 * item count. OnUpdateProgress then reports the counter against that size, sending at most once
 * per 100 ms.
 */
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    internal class ReloadingObjectListProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        private ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal ReloadingObjectListProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Each new stage restarts the counter, so Matching progress counts up from 0 toward
            // countItems.
            m_currentProgress = 0;

            if (stage == m_stage)
                return;

            switch (stage)
            {
                // Reloading runs under the first step, which the base class has already started.
                case ProgressStage.Reloading:
                    m_stage = ProgressStage.Reloading;
                    break;
                case ProgressStage.Matching:
                    // Sizing the step by countItems lets SetProgress report a position. For
                    // example, 300 updates into 500 items reports up to 300 of 500, depending on
                    // when the last throttled send happened.
                    ProgressUpdate.StartStep((int)countItems);
                    m_stage = ProgressStage.Matching;
                    break;
            }

            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // A send needs more than 100 ms since the previous one; calls in between only raise
            // the counter. Reloading sends -1 because only Comparing and Matching send a count.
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
                OnStartWork();
            }
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();
            steps.Add(Properties.strings.LoadingMetadata);
            steps.Add(Properties.strings.MatchingObjects);
            return steps;
        }
    }
}
