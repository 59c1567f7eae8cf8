/*
 * Base for the progress runners, which share one run sequence. IProgressInfo.StartWork starts the
 * first step, hooks the derived stage and update handlers to the project's events, and runs
 * StartWorkInternal on a separate thread. It blocks the calling thread, polling every 500 ms,
 * until that thread ends. Afterwards it unhooks the handlers and rethrows any worker exception,
 * which the outer StartWork turns into false. CancelWork sets a flag and aborts the worker; the
 * flag makes StartWork report false even if the worker then ends normally. Project must be set
 * before StartWork, because hooking and unhooking both use it.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.UI.Forms;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Diff.UI
{
    internal abstract class DiffProgressInfo : IProgressInfo
    {
        private DiffProgressForm m_progressForm;
        /// <summary>
        /// Set by CancelWork and cleared at the start of each run; it decides what StartWork
        /// returns.
        /// </summary>
        private bool m_canceled;
        /// <summary>
        /// Worker thread of the latest run. It stays referenced after the run ends, so CancelWork
        /// may still find it.
        /// </summary>
        private Thread m_worker;
        private CoreProject m_project;
        protected abstract void OnUpdateProgress(string text);
        protected abstract void OnStageStart(ProgressStage stage, long countItems);
        public abstract List<string> InitializeSteps();
        public IProgressUpdate ProgressUpdate { get; set; }

        internal CoreProject Project
        {
            get { return m_project; }
            set { m_project = value; }
        }

        internal DiffProgressForm ProgressForm
        {
            set { m_progressForm = value; }
        }

        public void CancelWork()
        {
            m_canceled = true;
            if (m_worker != null)
            {
                m_worker.Abort();
                // Join is skipped for a thread that was never started, because joining an
                // unstarted thread throws.
                if (m_worker.ThreadState != ThreadState.Unstarted)  
                    m_worker.Join();
            }
        }

        bool IProgressInfo.StartWork()
        {
            try
            {        
                m_canceled = false;
                // The first step starts before any stage event arrives. The derived classes rely
                // on this, since their stage handlers only advance the steps after it.
                ProgressUpdate.StartStep(0);
                StartWork();
                // A run cancelled through CancelWork reports false even when no exception
                // occurred.
                return !m_canceled;
            }
            catch(Exception)
            {
                // Any failure, including a worker exception rethrown by StartWork, is reported as
                // false.
                return false;
            }
        }

        private void StartWork()
        {
            // The handlers are hooked only for the length of this run; the -= calls below remove
            // them, since delegates for the same method and instance are equal.
            Project.OnStageStart += new CoreProject.DelegateOnStageStart(OnStageStart);
            Project.OnUpdateProgress += new CoreProject.DelegateOnUpdateProgress(OnUpdateProgress);
            
            Exception workerError = null;
            // The lambda stores a worker exception in a captured variable. It is read only after
            // the thread has ended, so it holds the final value.
            m_worker = new Thread(() => { try { StartWorkInternal(); } catch (Exception ex) { workerError = ex; } });
            m_worker.Start();
            // The calling thread waits here, so StartWork returns up to 500 ms after the worker
            // ends.
            while (m_worker.IsAlive)
               System.Threading.Thread.Sleep(500);
            
            Project.OnStageStart -= new CoreProject.DelegateOnStageStart(OnStageStart);
            Project.OnUpdateProgress -= new CoreProject.DelegateOnUpdateProgress(OnUpdateProgress);
            // Passes a worker failure back to the calling thread, where IProgressInfo.StartWork
            // catches it.
            if (workerError != null)
                throw workerError;
        }

        protected abstract void StartWorkInternal();
    }
}
