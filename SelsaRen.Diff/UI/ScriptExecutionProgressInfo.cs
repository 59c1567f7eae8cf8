/*
 * Shows progress while a script runs. StartWorkInternal runs on the base class's worker thread and
 * raises OnStartWork with the ScriptExecutor passed to the constructor. Each stage notice starts a
 * step sized by that stage's item count and resets the counter. Item updates refresh the position
 * at most every 100 ms.
 */
using SelsaRen.Diff.Common;
using SelsaRen.Diff.UI.Controls;
using System;
using System.Collections.Generic;

namespace SelsaRen.Diff.UI
{
    internal class ScriptExecutionProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(ScriptExecutor scriptExecutor);
        internal event DelegateOnStartWork OnStartWork;
        /// <summary>
        /// Passed unchanged to the OnStartWork handler.
        /// </summary>
        ScriptExecutor m_scriptExecutor;
        private DateTime m_prevUpdateProgress = DateTime.Now;
        /// <summary>
        /// Updates since the last stage notice, shown as the position.
        /// </summary>
        private long m_currentProgress;

        internal ScriptExecutionProgressInfo(ScriptExecutor scriptExecutor)
        {            
            this.m_scriptExecutor = scriptExecutor;
        }

        protected override void OnStageStart(SelsaRen.Diff.Engine.ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            // Unlike the other runners there is no same-stage check, so every notice starts a
            // step. The item count is cast to int, so values above int.MaxValue wrap.
            ProgressUpdate.StartStep((int)countItems);                     
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // Requires ProgressUpdate to implement IDiffProgressUpdate, or SetProgress is
                // called on null.
                SelsaRen.Diff.UI.Controls.IDiffProgressUpdate progressUpdate = ProgressUpdate  as IDiffProgressUpdate;
                progressUpdate.SetProgress(text,(int)this.m_currentProgress);            
                m_prevUpdateProgress = DateTime.Now;
            }
            // Counts throttled calls too, so the position is the number of items reported in this
            // stage.
            m_currentProgress++;            
        }        

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
            {
                // The abort from CancelWork is swallowed here so it never escapes the worker
                // thread; other exceptions are passed on to the caller.
                try
                {
                    OnStartWork.Invoke(m_scriptExecutor);
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch(Exception)
                {
                    throw;
                }         
            } 
        }

        /// <summary>
        /// One step only; further steps come from stage notices.
        /// </summary>
        public override List<string> InitializeSteps()
        {
            return new List<string>()
            {
                SelsaRen.Diff.Properties.strings.ExecutingScript
            };
        }
    }    
}
