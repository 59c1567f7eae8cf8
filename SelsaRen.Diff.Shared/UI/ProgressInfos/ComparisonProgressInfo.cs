/*
 * Maps the stage events of a CoreProject comparison onto the progress steps, and shows per-item
 * progress text while objects are matched and compared. The base class hooks OnStageStart and
 * OnUpdateProgress to the project and runs StartWorkInternal on its worker thread.
 * StartWorkInternal passes the project and the main form to the OnStartWork handlers. The step
 * list depends on needReloadFolders, and OnStageStart starts steps so that they line up with that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Compare progress form
    ///</summary>
    internal class ComparisonProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(CoreProject project, Form mainForm);
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// When true, adds a leading step to InitializeSteps and makes the Reloading stage start a
        /// new step.
        /// </summary>
        private bool m_needReloadFolders;

        private Form m_mainForm;

        private ProgressStage m_stage;

        #region New

        /// <summary>
        /// Items reported since the last stage start; this is the value shown with the progress
        /// text.
        /// </summary>
        private long m_currentProgress;

        #endregion New

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Comparison progress info
        ///</summary>
        internal ComparisonProgressInfo(bool needReloadFolders, Form mainForm)
        {
            m_needReloadFolders = needReloadFolders;
            m_stage = ProgressStage.Undefined;
            m_mainForm = mainForm;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            #region New

            // Reset on every call, including a repeat of the current stage.
            m_currentProgress = 0;

            #endregion New

            if (stage != m_stage)
            {
                // The base class has already started the first step. With needReloadFolders true
                // there are four steps: LoadingScriptFolder stays on the first, Reloading moves to
                // the second, Matching to the third and Comparing to the fourth. With it false,
                // Reloading stays on the first of three steps.
                switch (stage)
                {
                    case ProgressStage.LoadingScriptFolder:
                        m_stage = ProgressStage.LoadingScriptFolder;
                        break;
                    case ProgressStage.Reloading:
                        if (m_needReloadFolders)
                        {
                            ProgressUpdate.StartStep(0);
                        }
                        m_stage = ProgressStage.Reloading;
                        break;
                    case ProgressStage.Matching:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.Matching;
                        break;
                    case ProgressStage.Comparing:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.Comparing;
                        break;
                }
                Application.DoEvents();
            }
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // Text is shown at most about once per 100 ms, while the counter grows on every call.
            // For calls at 40, 90 and 130 ms after the last shown update, only the third passes,
            // and it shows 2, the number of calls counted before it.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                if (m_stage == ProgressStage.Comparing || m_stage == ProgressStage.Matching)
                {
                    // ProgressUpdate must implement IDiffProgressUpdate here, or the cast throws
                    // InvalidCastException.
                    var temp = (IDiffProgressUpdate)ProgressUpdate;
                    temp.SetProgress(text, (int)m_currentProgress);
                }
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        ///<summary>
        ///Start work internal
        ///</summary>
        protected override void StartWorkInternal()
        {
            OnStartWork?.Invoke(Project, m_mainForm);
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            var steps = new List<string>();

            if (m_needReloadFolders)
            {
                steps.Add(strings.ReloadingScriptFolders);
            }

            steps.Add(strings.LoadingMetadata);
            steps.Add(strings.MatchingObjects);
            steps.Add(strings.ComparingObjects);

            return steps;
        }
    }
}
