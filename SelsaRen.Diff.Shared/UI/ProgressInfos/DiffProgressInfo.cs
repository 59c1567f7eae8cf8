/*
 * Base class for the progress infos. IProgressInfo.StartWork clears the cancel flag, starts the
 * first step and calls StartWork. StartWork hooks the subclass OnStageStart and OnUpdateProgress
 * to the Project events, runs StartWorkInternal on a new thread, and blocks, polling every 500 ms,
 * until that thread ends. Subclasses supply the step list and react to stages and updates. When
 * the worker ends, the handlers are unhooked and any worker exception is rethrown on the calling
 * thread. CancelWork sets the flag and aborts the worker.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI.Forms;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Base class for diff progress infos
    ///</summary>
    internal abstract class DiffProgressInfo : IProgressInfo
    {
        private DiffProgressForm m_progressForm;

        ///<summary>
        ///Determines whether operation is canceled
        ///</summary>
        private bool m_canceled;

        ///<summary>
        ///Thread worker
        ///</summary>
        private Thread m_worker;

        /// <summary>
        /// Must be set before StartWork, which subscribes to its events.
        /// </summary>
        private CoreProject m_project;

        #region Abstract methods

        ///<summary>
        ///On update progress
        ///</summary>
        protected abstract void OnUpdateProgress(string text);

        ///<summary>
        ///On stage start
        ///</summary>
        protected abstract void OnStageStart(ProgressStage stage, long countItems);

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public abstract List<string> InitializeSteps();

        ///<summary>
        ///Start executing the current work step
        ///</summary>
        protected abstract void StartWorkInternal();

        #endregion Abstract methods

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

        #region IProgressInfo Members

        ///<summary>
        ///Cancel current work
        ///</summary>
        public void CancelWork()
        {
            // Set before the abort, so IProgressInfo.StartWork reports false even if the work ends
            // without an exception.
            m_canceled = true;
            if (m_worker != null)
            {
                m_worker.Abort();
                // Join waits for the aborted worker to end. It is skipped when the thread reports
                // Unstarted.
                if (m_worker.ThreadState != ThreadState.Unstarted)
                {
                    m_worker.Join();
                }
            }
        }
        bool IProgressInfo.StartWork()
        {
            try
            {
                m_canceled = false;
                ProgressUpdate.StartStep(0);
                StartWork();
            }
            catch (System.Exception)
            {
                return false;
            }
            // A cancel during the run yields false even when no exception reached this point.
            return !m_canceled;
        }

        #endregion IProgressInfo Members

        ///<summary>
        ///Start executing the current work step
        ///</summary>
        private void StartWork()
        {
            Project.OnStageStart += OnStageStart;
            Project.OnUpdateProgress += OnUpdateProgress;
            System.Exception workerError = null;
            // A captured local carries the worker's exception back to this thread, including the
            // one an abort injects.
            m_worker = new Thread(() => { try { StartWorkInternal(); } catch (System.Exception ex) { workerError = ex; } });
            m_worker.Start();

            // The caller stays blocked until the worker ends, checked every 500 ms.
            while (m_worker.IsAlive)
            {
                Thread.Sleep(500);
            }

            Project.OnStageStart -= OnStageStart;
            Project.OnUpdateProgress -= OnUpdateProgress;
            if (workerError != null)
            {
                throw workerError;
            }
        }
    }
}
