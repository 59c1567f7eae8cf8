/*
 * Reports progress for exporting to source control in four listed steps: metadata reload,
 * checkout, export to the working folder and file update. Stage events open steps as they arrive.
 * Only the export step gets an item count, and only during export do the per-item text and
 * position reach the screen, at most once per 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.Engine;

namespace SelsaRen.Diff.UI
{
    internal class ExportingToSourceControlProgressInfo : DiffProgressInfo
    {
        #region Fields

        private long m_currentProgress;
        private Engine.ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        #endregion

        #region Delegates

        internal delegate void DelegateOnStartWork();

        #endregion

        #region Public events

        internal event DelegateOnStartWork OnStartWork;

        #endregion

        #region Constructors

        internal ExportingToSourceControlProgressInfo()
        {
            this.m_stage = Engine.ProgressStage.Undefined;
        }

        #endregion

        #region Methods

        #region Protected methods

        protected override void OnStageStart(Engine.ProgressStage stage, long countItems)
        {
            // A repeated stage returns before the counter is reset, so repeated export events keep
            // counting from where they left off.
            if (stage == m_stage)
                return;

            m_currentProgress = 0;
            switch (stage)
            {
                case Engine.ProgressStage.Reloading:
                    m_stage = Engine.ProgressStage.Reloading;
                    break;

                case Engine.ProgressStage.ExportingToSF:
                    // The export is the only step sized by the engine's item count, so the bar can
                    // show the position against that total; the other stages open with 0.
                    ProgressUpdate.StartStep((int)countItems);
                    m_stage = Engine.ProgressStage.ExportingToSF;
                    break;

                case Engine.ProgressStage.UpdatingInSC:
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.UpdatingInSC;
                    break;

                case Engine.ProgressStage.CheckingOut:
                    ProgressUpdate.StartStep(0);
                    m_stage = Engine.ProgressStage.CheckingOut;
                    break;
            }
            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            // For example, after the export step starts, calls at 50, 80 and 150 ms after the last
            // shown update lead to only the third being shown, with position 2. The counter rises
            // on every call, but it is shown before that call's increment.
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                if (m_stage == Engine.ProgressStage.ExportingToSF)
                {
                    IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;
                    progressUpdate.SetProgress(text, (int)m_currentProgress);
                    
                }
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork();
        }

        #endregion

        public override List<string> InitializeSteps()
        {
            return new List<string>
            {
                strings.ReloadingMetadata,
                strings.CheckingOutFiles,
                strings.ExportingToWorkingFolder,
                strings.UpdatingFiles,
            };
        }

        #endregion
    }
}
