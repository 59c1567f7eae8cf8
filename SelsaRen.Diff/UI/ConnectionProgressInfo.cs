/*
 * Shows progress while connecting to a source and reloading its users. StartWorkInternal runs on
 * the base class's worker thread and raises OnStartWork with the two accordion elements and the
 * skip flag. It stores the handler's bool in ExecutionResult, which the caller reads once the run
 * returns. Stage notices advance a step for ReloadingUsers every time the stage changes, and for
 * Connecting only when connecting was requested. Item updates refresh the display at most every
 * 100 ms.
 */
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.UI.Controls;
using DevExpress.XtraBars.Navigation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
    internal class ConnectionProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect);
        internal event DelegateOnStartWork OnStartWork;
        AccordionControlElement m_tab;
        AccordionControlElement m_nextTab;
        bool m_skipConnect;
        /// <summary>
        /// Decides whether the Connecting step is listed and whether the Connecting stage advances
        /// a step.
        /// </summary>
        bool m_needConnect;
        /// <summary>
        /// Decides whether the ReloadingUsers step is listed.
        /// </summary>
        bool m_needLoadUsers;
        /// <summary>
        /// Current stage. It starts as Undefined, and OnStageStart sets it only to ReloadingUsers
        /// or Connecting.
        /// </summary>
        public ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal ConnectionProgressInfo(AccordionControlElement tab, AccordionControlElement nextTab, bool skipConnect, bool needConnect, bool needLoadUsers)
        {                        
            m_stage = ProgressStage.Undefined;
            m_tab = tab;
            m_nextTab = nextTab;
            m_skipConnect = skipConnect;
            m_needConnect = needConnect;
            m_needLoadUsers = needLoadUsers;
        }

        /// <summary>
        /// Outcome of the handler: true when no handler is attached, otherwise its return value. If
        /// the handler throws, this keeps the true set before the call, and IProgressInfo.StartWork
        /// returns false instead.
        /// </summary>
        public bool ExecutionResult { get; set; }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Resets on every notice, including repeats, so the position restarts with each pass.
            m_currentProgress = 0;
            // A repeated notice must not start another step.
            if (m_stage == stage)
                return;
                        
            switch(stage)
            {
                case ProgressStage.ReloadingUsers:
                    ProgressUpdate.StartStep(0);
                    m_stage = ProgressStage.ReloadingUsers;
                    break;
                case ProgressStage.Connecting:
                    if(m_needConnect)
                        ProgressUpdate.StartStep(0);

                    m_stage = ProgressStage.Connecting;
                    break;
            }

            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                SelsaRen.Diff.UI.Controls.IDiffProgressUpdate progressUpdate = ProgressUpdate  as IDiffProgressUpdate;
                // For Comparing or Matching the counter is shown as the position. Every other
                // stage passes -1 in place of a position, together with the text.
                if ((m_stage == ProgressStage.Comparing) || (m_stage == ProgressStage.Matching))
                {
                    progressUpdate.SetProgress(text, (int)m_currentProgress);                
                }
                else
                    progressUpdate.SetProgress(text, -1);

                // Moves the reference time only when a refresh happened, so the next refresh comes
                // at least 100 ms later.
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }        

        protected override void StartWorkInternal()
        {
            // Preset so that a run with no subscriber counts as successful.
            ExecutionResult = true;
            if (OnStartWork != null)
                ExecutionResult = OnStartWork.Invoke(m_tab, m_nextTab, m_skipConnect);
        }

        public override List<string> InitializeSteps()
        {
            List<string> steps = new List<string>();            
            
            if (m_needConnect)
                steps.Add(SelsaRen.Diff.Properties.strings.Connecting);

            if (m_needLoadUsers)
                steps.Add(SelsaRen.Diff.Properties.strings.ReloadingUsers);    
                              
            return steps;
        }        
    } 
}
