/*
 * Reports progress while a comparison report is written to a path, as a single step labeled for
 * either an Excel or an HTML report. The report stage opens that step sized by the engine's item
 * count. Each progress event advances a counter, which is shown with its text at most once per 100
 * ms. The path given at construction is passed to the OnStartWork handlers, which do the writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.UI.Controls;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// shows the progress for generation report
    /// </summary>
    internal class HtmlReportProgressInfo : DiffProgressInfo
    {
        #region Fields

        string m_path;
        bool m_isExcel;
        public Engine.ProgressStage m_stage;
        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        #endregion

        #region Delegates

        internal delegate void DelegateOnStartWork(string path);

        #endregion

        #region Public events

        internal event DelegateOnStartWork OnStartWork;

        #endregion

        #region Constructors

        internal HtmlReportProgressInfo(string path, bool isExcel = false)
        {
            this.m_path = path;
            this.m_isExcel = isExcel;
        }

        #endregion

        #region Methods

        #region Protected methods

        protected override void OnStageStart(Engine.ProgressStage stage, long countItems)
        {
            // There is no repeated-stage check here: each report stage event resets the counter
            // and calls StartStep again, while any other stage only resets the counter.
            m_currentProgress = 0;
            if (stage == Engine.ProgressStage.GenerationHtmlReport)
            {
                ProgressUpdate.StartStep((int)countItems);
                m_stage = Engine.ProgressStage.GenerationHtmlReport;
            }
            Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;
                // ProgressUpdate must implement IDiffProgressUpdate. The position shown is the
                // count before this call's increment, so the first shown update after a stage
                // starts reports 0.
                progressUpdate.SetProgress(text, (int)m_currentProgress);
                m_prevUpdateProgress = DateTime.Now;
            }
            m_currentProgress++;
        }

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork(m_path);
        }

        public override List<string> InitializeSteps()
        {
            return new List<string>
            {
                (m_isExcel ? strings.GeneratingExcelReport : strings.GeneratingHtmlReport)
            };
           
        }

        #endregion

        #endregion
    }
}
