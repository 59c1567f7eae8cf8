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
    internal class ExportingToScriptFolderProgressInfo : DiffProgressInfo
    {
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// Starts as Undefined so the first stage is always treated as new.
        /// </summary>
        public ProgressStage m_stage;

        ///<summary>
        ///Exporting to script folder progress info
        ///</summary>
        internal ExportingToScriptFolderProgressInfo()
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
                switch (stage)
                {
                    // Reloading runs under the first step, which the base class has already
                    // started.
                    case ProgressStage.Reloading:
                        m_stage = ProgressStage.Reloading;
                        break;
                    case ProgressStage.ExportingToSF:
                        ProgressUpdate.StartStep(0);
                        m_stage = ProgressStage.ExportingToSF;
                        // Gives the window an extra chance to repaint before the long export
                        // starts.
                        Application.DoEvents();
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
            return new List<string>() {
                strings.ReloadingMetadata,
                strings.ExportingToScriptFolder};
        }

    }
}
