/*
 * Reports progress while a report is written to the path given at construction. That path is
 * passed to the OnStartWork handlers on the base class's worker thread. A single step is listed,
 * labelled for an Excel or an HTML report by isExcel. The GenerationHtmlReport stage restarts the
 * step with its item count, and updates show text and the running count at most about every 100
 * ms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Html report progress info
    ///</summary>
    internal class HtmlReportProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(string path);
        internal event DelegateOnStartWork OnStartWork;

        private string m_path;

        /// <summary>
        /// Changes only the step label, not the path or the handler call.
        /// </summary>
        private bool m_isExcel;

        public ProgressStage m_stage;

        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Html report progress info
        ///</summary>
        internal HtmlReportProgressInfo(string path, bool isExcel = false)
        {
            m_path = path;
            m_isExcel = isExcel;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            // Any other stage only resets the counter and pumps messages.
            if (stage == ProgressStage.GenerationHtmlReport)
            {
                ProgressUpdate.StartStep((int)countItems);
                m_stage = ProgressStage.GenerationHtmlReport;
            }
            Application.DoEvents();
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // Shown in any stage once more than 100 ms have passed since the last shown update.
            // For calls at 30, 70 and 120 ms after it, only the third shows, with value 2.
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
            OnStartWork?.Invoke(m_path);
        }

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            return new List<string>()
            {
                m_isExcel ? strings.GeneratingExcelReport : strings.GeneratingHtmlReport
            };
        }
    }
}
