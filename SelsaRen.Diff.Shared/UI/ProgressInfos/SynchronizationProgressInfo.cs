/*
 * Reports progress while a synchronization script is generated and, when requested, locked files
 * are checked. InitializeSteps lists the script step and adds the file-check step only when
 * needCheckLockFiles is true. The base class starts the first step. The GenerationSyncScript stage
 * starts a step with its item count, and CheckingFiles starts the next one. Updates show text and
 * the running count at most about every 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Synchronization progress info
    ///</summary>
    internal class SynchronizationProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// When true, adds the CheckingFiles1 step to the list.
        /// </summary>
        private bool m_needCheckLockFiles;

        private ProgressStage m_stage;

        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        
        ///<summary>
        ///Synchronization progress info
        ///</summary>
        internal SynchronizationProgressInfo(bool needCheckLockFiles)
        {
            m_stage = ProgressStage.Undefined;
            m_needCheckLockFiles = needCheckLockFiles;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // Reset on every call, including a repeat of the current stage.
            m_currentProgress = 0;
            if (stage != m_stage)
            {
                switch (stage)
                {
                    #region ProgressStage.GenerationSyncScript

                    case ProgressStage.GenerationSyncScript:
                        // The script stage passes its item count; the file-check stage passes 0.
                        ProgressUpdate.StartStep((int)countItems);
                        m_stage = ProgressStage.GenerationSyncScript;
                        break;

                    #endregion ProgressStage.GenerationSyncScript

                    #region ProgressStage.CheckingFiles

                    case ProgressStage.CheckingFiles:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.CheckingFiles;
                        break;

                    #endregion ProgressStage.CheckingFiles
                }
                // Pumps pending UI messages after a stage change.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // For calls at 30, 70 and 105 ms after the last shown update, only the third shows,
            // with value 2. The counter still grows on every call.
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
            OnStartWork?.Invoke();
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            var steps = new List<string>();

            steps.Add(GuiStrings.GeneratingSyncScript);
            if (m_needCheckLockFiles)
            {
                steps.Add(GuiStrings.CheckingFiles1);
            }

            return steps;
        }
    }
}
