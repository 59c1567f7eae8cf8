/*
 * Reports progress for exporting objects to a source-controlled working folder across four steps:
 * reloading metadata, checking out files, exporting and updating files. The base class starts the
 * first step and hooks these handlers. After that, each new stage other than Reloading starts the
 * next step. Only the exporting stage shows per-item text and a count, at most about every 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;
namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    internal class ExportingToSourceControlProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Items reported since the current stage began. Unlike the counter in most other infos, it
        /// is reset only when the stage changes.
        /// </summary>
        private long m_currentProgress;

        private ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Synchronization to SC progress info
        ///</summary>
        internal ExportingToSourceControlProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            if (stage != m_stage)
            {
                // Because the reset sits inside the stage-change check, a repeated stage event
                // keeps counting from where it was.
                m_currentProgress = 0;

                switch (stage)
                {
                    case ProgressStage.Reloading:
                        m_stage = ProgressStage.Reloading;
                        break;
                    case ProgressStage.ExportingToSF:
                        // Only this stage passes its item count when starting its step; the other
                        // stages pass 0.
                        ProgressUpdate.StartStep((int)countItems);
                        m_stage = ProgressStage.ExportingToSF;
                        break;
                    case ProgressStage.UpdatingInSC:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.UpdatingInSC;
                        break;
                    case ProgressStage.CheckingOut:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.CheckingOut;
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
            // For example, after a stage start with the counter at 0, suppose calls arrive at 50,
            // 80 and 110 ms after the last shown update. The first two are only counted. The third
            // shows 2 and then raises the counter to 3.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // Other stages count their items but show nothing.
                if (m_stage == ProgressStage.ExportingToSF)
                {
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
            OnStartWork?.Invoke();
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            return new List<string>()
            {
                strings.ReloadingMetadata,
                strings.CheckingOutFiles,
                strings.ExportingToWorkingFolder,
                strings.UpdatingFiles
            };
        }
    }
}
