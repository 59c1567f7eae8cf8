using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Properties;
using System.Threading;
using SelsaRen.Diff.UI.Forms;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Drives the package comparison job: steps are loading metadata, matching and comparing, and
    /// the display is moved to a new step when the project reports a new stage.
    /// </summary>
    internal class ComparisonPackagesProgressInfo : IProgressInfo
    {
        #region Constants

        const string ComparingPackagesPleaseWait = "Comparing packages. Please wait...";
        const string ReloadingPackageMetadataPleaseWait = "Reloading package metadata. Please wait...";
        const string MatchingPackagesPleaseWait = "Matching packages. Please wait...";

        #endregion

        #region Fields

        DiffProgressForm m_diffProgressForm = null;
        PackageProject m_project;
        Thread worker;

        public Engine.ProgressStage m_stage;
        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        #endregion

        #region Delegates

        internal delegate void DelegateOnStartWork();

        #endregion

        #region Public events

        internal event DelegateOnStartWork OnStartWork;

        #endregion

        #region Constructors

        internal ComparisonPackagesProgressInfo(PackageProject project)
        {
            this.m_stage = Engine.ProgressStage.Undefined;
            
            this.m_project = project;
        }

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Aborts the worker and waits for it only when it was started, since Join on an unstarted
        /// thread would not return a finished state.
        /// </summary>
        public void CancelWork()
        {
            if (worker != null)
            {
                worker.Abort();
                if (worker.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    worker.Join();
                }
            }
        }
         
        /// <summary>
        /// Repeated reports of the current stage are ignored, but the item counter is reset to zero
        /// first in every case.
        /// </summary>
        void OnStageStart(Engine.ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            if (stage == m_stage)
                return;

            switch (stage)
            {
                case Engine.ProgressStage.Reloading:
                    m_stage = Engine.ProgressStage.Reloading;
                    break;

                case Engine.ProgressStage.Matching:
                    // Matching and comparing start an indeterminate step (count 0); reloading
                    // stays on the first step, which was started before the worker.
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.Matching;
                    break;

                case Engine.ProgressStage.Comparing:
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.Comparing;
                    break;
                   
            }
            Application.DoEvents();
        }
        
        /// <summary>
        /// Counts items only; the timestamp is refreshed at most every 100 ms but nothing is shown.
        /// </summary>
        void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        /// <summary>
        /// Blocks the calling thread until the worker ends, polling every 500 ms; handlers are
        /// attached before the thread starts so no stage report is missed.
        /// </summary>
        public void StartWork()
        {
            Project.OnStageStart += OnStageStart;
            Project.OnUpdateProgress += OnUpdateProgress;

            Exception workerError = null;
            worker = new Thread(() => { try { StartWorkInternal(); } catch (Exception ex) { workerError = ex; } });
            worker.Name = "ComparingThread";
            worker.Start();
            while (worker.IsAlive)
            {
                Thread.Sleep(500);
            }

            // Detached after the worker ends so a later run on the same project does not call this
            // instance.
            Project.OnStageStart -= OnStageStart;
            Project.OnUpdateProgress -= OnUpdateProgress;
            if (workerError != null)
            {
                throw workerError;
            }
        }

        void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork();
        }

        List<string> IProgressInfo.InitializeSteps()
        {
            return new List<string>
            {
                strings.LoadingPackageMetadata,
                strings.MatchingPackages,
                strings.ComparingPackages,
            };
        }

        /// <summary>
        /// Starts the first step before the worker runs; any exception during the run is reported
        /// as false instead of being thrown.
        /// </summary>
        bool IProgressInfo.StartWork()
        {
            try
            {
                ProgressUpdate.StartStep(0);

                StartWork();

            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion

        #region Properties

        public DiffProgressForm ProgressForm
        {
            set { m_diffProgressForm = value; }
        }

        internal PackageProject Project
        {
            get
            {
                return m_project;
            }
            set { m_project = value; }
        }

        public SelsaRen.Common.UI.Controls.IProgressUpdate ProgressUpdate { get; set; }     
        
        #endregion
    }
}
