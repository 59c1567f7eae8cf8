using System;
using System.Collections.Generic;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Script execution progress info
    ///</summary>
    internal class ScriptExecutionProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(ScriptExecutor scriptExecutor);
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Handed to the subscriber unchanged when the work starts.
        /// </summary>
        private ScriptExecutor m_scriptExecutor;

        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Script execution progress info
        ///</summary>
        internal ScriptExecutionProgressInfo(ScriptExecutor scriptExecutor)
        {
            m_scriptExecutor = scriptExecutor;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Every stage, even a repeated one, resets the counter and starts a step sized by
            // countItems.
            m_currentProgress = 0;
            ProgressUpdate.StartStep((int)countItems);
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // At most one update every 100 ms, so thousands of statements cost few repaints.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                var temp = (IDiffProgressUpdate)ProgressUpdate;
                temp.SetProgress(text, (int)m_currentProgress);
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        ///<summary>
        ///Start work internal
        ///</summary>
        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
            {
                // A thread abort is swallowed so a cancelled run ends quietly; other exceptions
                // are passed on to the caller.
                try
                {
                    OnStartWork(m_scriptExecutor);
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            // One step; stages restart it with their own counts.
            return new List<string>() { strings.ExecutingScript };
        }
    }
}
