/*
 * Drives the progress display for a connect-and-reload-users run. InitializeSteps builds the step
 * list from the constructor flags, StartWorkInternal passes the tab pair and skip flag to the
 * OnStartWork subscriber and stores its answer in ExecutionResult, and the stage and progress
 * overrides advance steps and push throttled text.
 */
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Controls;
using DevExpress.XtraBars.Navigation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    internal class ConnectionProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect);
        internal event DelegateOnStartWork OnStartWork;

        private AccordionControlElement m_tab;
        private AccordionControlElement m_nextTab;
        private bool m_skipConnect;
        private bool m_needConnect;
        private bool m_needLoadUsers;

        /// <summary>
        /// The stage most recently started; a repeated start for the same stage returns early and
        /// skips DoEvents.
        /// </summary>
        public ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal ConnectionProgressInfo(AccordionControlElement tab, AccordionControlElement nextTab,
            bool skipConnect, bool needConnect, bool needLoadUsers)
        {
            m_stage = ProgressStage.Undefined;

            m_tab = tab;
            m_nextTab = nextTab;

            m_skipConnect = skipConnect;
            m_needConnect = needConnect;
            m_needLoadUsers = needLoadUsers;
        }

        public bool ExecutionResult { get; set; }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // The counter is reset on every call, even when the stage repeats.
            m_currentProgress = 0;

            if (stage == m_stage)
                return;

            if (stage == ProgressStage.ReloadingUsers)
            {
                ProgressUpdate.StartStep(0);
                m_stage = ProgressStage.ReloadingUsers;
            }
            else if (stage == ProgressStage.Connecting)
            {
                // InitializeSteps lists Connecting only when m_needConnect is set, so no step is
                // started otherwise, though the stage is still recorded.
                if (m_needConnect)
                {
                    ProgressUpdate.StartStep(0);
                }
                m_stage = ProgressStage.Connecting;
            }

            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // Text is sent only when more than 100 ms have passed since the last send, measured
            // from construction for the first one. Calls at 0, 40 and 130 ms after a send push
            // only the third, yet all three raise the counter. Only Comparing and Matching send a
            // count; other stages send -1.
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
            // With no subscriber the result is true; with several subscribers, the last one's
            // return value is kept.
            ExecutionResult = true;

            if (OnStartWork != null)
            {
                ExecutionResult = OnStartWork(m_tab, m_nextTab, m_skipConnect);
            }
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();

            // Connecting comes before ReloadingUsers; with both flags false the list is empty.
            if (m_needConnect)
                steps.Add(Properties.strings.Connecting);
            if (m_needLoadUsers)
                steps.Add(Properties.strings.ReloadingUsers);

            return steps;
        }
    }
}
