using System.Collections.Generic;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.ProgressInfos
{
    ///<summary>
    ///Create databse progress info
    ///</summary>
    internal class CreateDbProgressInfo: DiffProgressInfo
    {
        /// <summary>
        /// Handlers run on the worker thread, not on the UI thread.
        /// </summary>
        internal delegate void DelegateOnStartWork();
        internal event DelegateOnStartWork OnStartWork;

        ///<summary>
        ///Initialize progress steps
        ///</summary>
        public override List<string> InitializeSteps()
        {
            // A single step, opened by the base class before the work starts; stage and progress
            // events are ignored.
            return new List<string>() { "Creating database..." };
        }

        ///<summary>
        ///On stage start
        ///</summary>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {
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
            // With no subscriber the worker ends at once and the step completes empty.
            if (OnStartWork != null)
                OnStartWork();
        }
    }
}
