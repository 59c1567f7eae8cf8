/*
 * Drives the progress display for a package comparison. The explicit IProgressInfo.StartWork
 * starts the first step and then calls StartWork. StartWork hooks OnStageStart and
 * OnUpdateProgress to the PackageProject events, runs the OnStartWork handlers on a separate
 * thread, and blocks the caller, polling every 500 ms, until that thread ends. Stage events move
 * through the three steps listed by InitializeSteps, and CancelWork aborts the worker. Once the
 * worker finishes, the handlers are unhooked and any exception the worker raised is rethrown to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Compare packages progress form
    ///</summary>
    internal class ComparisonPackagesProgressInfo : IProgressInfo
    {
        private DiffProgressForm m_diffProgressForm;
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        private PackageProject m_project;

        /// <summary>
        /// Set by StartWork and read by CancelWork. It is null until the first StartWork, so a
        /// CancelWork before then does nothing.
        /// </summary>
        private Thread worker;

        /// <summary>
        /// Holds the last stage seen by OnStageStart, so a repeated stage event does not start a
        /// step a second time.
        /// </summary>
        public ProgressStage m_stage;

        /// <summary>
        /// Counts the OnUpdateProgress calls since the last OnStageStart call.
        /// </summary>
        private long m_currentProgress;

        private const string ComparingPackagesPleaseWait = "Comparing packages. Please wait...";
        private const string ReloadingPackageMetadataPleaseWait = "Reloading package metadata. Please wait...";
        private const string MatchingPackagesPleaseWait = "Matching packages. Please wait...";

        private DateTime m_prevUpdateProgress = DateTime.Now;

        internal ComparisonPackagesProgressInfo(PackageProject project)
        {
            m_stage = ProgressStage.Undefined;
            m_project = project;
        }

        public void CancelWork()
        {
            if (worker != null)
            {
                worker.Abort();
                // Join blocks until the aborted worker has ended, so its handlers are not still
                // running when this returns. It is skipped when the thread reports Unstarted.
                if (worker.ThreadState != ThreadState.Unstarted)
                {
                    worker.Join();
                }
            }
        }

        private void OnStageStart(ProgressStage stage, long countItems)
        {
            // The counter restarts on every call, even when the stage repeats and the method
            // returns early below.
            m_currentProgress = 0;
            if (stage == m_stage)
            {
                return;
            }
            // IProgressInfo.StartWork has already started the first step, so Reloading stays on
            // it, while Matching and Comparing each start the next step. With the three entries
            // from InitializeSteps, Reloading runs under the first, Matching moves to the second
            // and Comparing to the third.
            switch (stage)
            {
                case ProgressStage.Reloading:
                    {
                        m_stage = ProgressStage.Reloading;
                        break;
                    }
                case ProgressStage.Matching:
                    {
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.Matching;
                        break;
                    }
                case ProgressStage.Comparing:
                    {
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.Comparing;
                        break;
                    }
            }
            // Lets the message loop process pending UI messages after a stage change.
            Application.DoEvents();
        }

        private void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        public void StartWork()
        {
            Project.OnStageStart += OnStageStart;
            Project.OnUpdateProgress += OnUpdateProgress;

            System.Exception workerError = null;
            // Any exception from the worker is kept in a captured local, including the one an
            // abort injects. It is then rethrown on the calling thread rather than going unhandled
            // on the worker.
            worker = new Thread(() => { try { StartWorkInternal(); } catch (System.Exception ex) { workerError = ex; } });
            worker.Name = "ComparingThread";
            worker.Start();

            // Polls instead of calling Join, checking every 500 ms. The caller stays blocked until
            // the worker has ended.
            while (worker.IsAlive)
            {
                Thread.Sleep(500);
            }

            // The handlers are unhooked before the rethrow, so they leave the project events on
            // both the success path and the failure path.
            Project.OnStageStart -= OnStageStart;
            Project.OnUpdateProgress -= OnUpdateProgress;
            if (workerError != null)
            {
                throw workerError;
            }
        }

        private void StartWorkInternal()
        {
            if (OnStartWork != null)
            {
                OnStartWork.Invoke();
            }
        }
        #region IProgressInfo Members

        List<string> IProgressInfo.InitializeSteps()
        {
            return new List<string>()
            {
                strings.LoadingPackageMetadata,
                strings.MatchingPackages,
                strings.ComparingPackages
            };
        }
        bool IProgressInfo.StartWork()
        {
            try
            {
                // Starts the first step before the work runs, so stages that start no step of
                // their own report under it. Any exception from StartWork, including one from the
                // worker, turns into false.
                ProgressUpdate.StartStep(0);
                StartWork();
            }
            catch
            {
                return false;
            }
            return true;
        }
        public DiffProgressForm ProgressForm
        {
            set { m_diffProgressForm = value; }
        }
        internal PackageProject Project
        {
            get { return m_project; }
            set { m_project = value; }
        }

        public IProgressUpdate ProgressUpdate
        {
            get; set;
        }

        #endregion
    }
}
