/*
 * Reports progress while changes are synchronized into a script folder, which may sit in source
 * control. InitializeSteps builds the step list from the destination's DiffSourceType and the
 * backup option. Each new stage starts a step with the item count it reports. A count of -1 marks
 * the stage as undefined, and its updates then advance the counter without showing anything. The
 * OnStartWork handlers run on the base class's worker thread.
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
    ///Synchronization to source control progress info
    ///</summary>
    internal class SynchronizationToSCProgressInfo : DiffProgressInfo
    {
        internal delegate bool DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        public ProgressStage m_stage;

        private long m_currentProgress;

        ///<summary>
        ///Determines whether this is undefined process
        ///</summary>
        private bool m_isUndefinedProcess;

        private DateTime m_prevUpdateProgress = DateTime.Now;

        ///<summary>
        ///Synchronization to SC progress info
        ///</summary>
        internal SynchronizationToSCProgressInfo()
        {
            m_stage = ProgressStage.Undefined;
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
            m_currentProgress = 0;
            // Recomputed on every call, even for a repeated stage. A count of -1 sets the flag, so
            // OnUpdateProgress shows nothing until a later call reports another count.
            m_isUndefinedProcess = (countItems == -1);
            if (stage != m_stage)
            {
                // Unlike most infos here, every new stage starts its step with the reported count,
                // including stages that the switch below does not list.
                ProgressUpdate.StartStep((int)countItems);
                switch (stage)
                {
                    case ProgressStage.UpdatingInSC:
                        m_stage = ProgressStage.UpdatingInSC;
                        break;
                    case ProgressStage.CheckingOut:
                        m_stage = ProgressStage.CheckingOut;
                        break;
                    case ProgressStage.SynchronisingToSF:
                        m_stage = ProgressStage.SynchronisingToSF;
                        break;
                    case ProgressStage.GenerationSnapshot:
                        m_stage = ProgressStage.GenerationSnapshot;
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
            if (DateTime.Now.Subtract(m_prevUpdateProgress).TotalMilliseconds > 100)
            {
                // With an undefined count, nothing is shown, but the counter still advances.
                if (!m_isUndefinedProcess)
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
           
            var steps = new List<string>();

            // A source-control destination yields CheckingOutFiles, an optional BackupScripts,
            // SynchronizingToWorkingFolder and UpdatingFiles, so three or four steps. Any other
            // destination yields one or two steps.
            if(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType==DiffDataSourceType.SourceControl)
            {
                steps.Add(strings.CheckingOutFiles);
                if (Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    steps.Add(strings.BackupScripts);
                steps.Add(strings.SynchronizingToWorkingFolder);
                steps.Add(strings.UpdatingFiles);
            }
            else
            {
                if (Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization)
                    steps.Add(strings.BackupScripts);
                steps.Add(strings.SynchronizingToWorkingFolder);
            }
            return steps;

        }
    }
}
