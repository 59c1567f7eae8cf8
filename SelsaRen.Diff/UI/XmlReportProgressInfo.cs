/*
 * Shows progress while an XML report is written to the path passed to the constructor.
 * StartWorkInternal runs on the base class's worker thread and raises OnStartWork with that path.
 * Stage notices only reset the counter and record the GenerationXmlReport stage; they start no
 * step. The only step advance is therefore the base class's initial StartStep, which matches the
 * single listed step.
 */
using SelsaRen.Diff.UI.Controls;
using System;
using System.Collections.Generic;
using SelsaRen.Diff.Engine;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI
{
    internal class XmlReportProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork(string path);
        internal event DelegateOnStartWork OnStartWork;
        string m_path;
        /// <summary>
        /// Set only when GenerationXmlReport is reported; no method shown here reads it.
        /// </summary>
        public ProgressStage m_stage;

        private DateTime m_prevUpdateProgress = DateTime.Now;
        private long m_currentProgress;

        internal XmlReportProgressInfo(string path)
        {           
            m_path = path;
        }

        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            // Other stages only reset the counter.
            if (stage == ProgressStage.GenerationXmlReport)
            {                
                m_stage = ProgressStage.GenerationXmlReport;                
            }

            System.Windows.Forms.Application.DoEvents();
        }

        protected override void OnUpdateProgress(string text)
        {
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // Requires ProgressUpdate to implement IDiffProgressUpdate, or SetProgress is
                // called on null.
                IDiffProgressUpdate progressUpdate = ProgressUpdate as IDiffProgressUpdate;                
                progressUpdate.SetProgress(text,(int)m_currentProgress);               
            }
            // Counts throttled calls too, so the position is the number of items reported in the
            // current stage.
            m_currentProgress++;            
        }        

        protected override void StartWorkInternal()
        {
            if (OnStartWork != null)
                OnStartWork.Invoke(m_path);
        }

        public override List<string> InitializeSteps()
        {
            return new List<string>()
            {
                SelsaRen.Diff.Properties.strings.GenerationXmlReport
            };
        }
    }
}
