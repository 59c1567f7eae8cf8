/*
 * Reports progress while an XML report is written to the path given at construction. That path is
 * passed to the OnStartWork handlers on the base class's worker thread. The single step is started
 * by the base class. OnStageStart only resets the counter and records the GenerationXmlReport
 * stage. Updates show text and the running count at most about every 100 ms.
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
    ///Xml report progress info
    ///</summary>
    internal class XmlReportProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(string path);
        internal event DelegateOnStartWork OnStartWork;

        private string m_path;

        public ProgressStage m_stage;

        private long m_currentProgress;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Xml report progress info
        ///</summary>
        internal XmlReportProgressInfo(string path)
        {
            m_path = path;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            // No step is started here, so the count stays under the step that the base class
            // opened.
            m_currentProgress = 0;
            if (stage == ProgressStage.GenerationXmlReport)
            {
                m_stage = ProgressStage.GenerationXmlReport;
            }
            Application.DoEvents();
        }

        ///<summary>
        ///On update progress
        ///</summary>
        protected override void OnUpdateProgress(string text)
        {
            // For calls at 20, 60 and 140 ms after the last shown update, only the third shows,
            // with value 2. The counter grows on every call.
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
            return new List<string>() { strings.GenerationXmlReport };
        }
    }
}
