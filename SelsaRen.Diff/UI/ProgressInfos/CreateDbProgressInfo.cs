using SelsaRen.Diff.Engine;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.ProgressInfos
{
    /// <summary>
    /// Create databse progress info; livens changes of the database generation 
    /// process, sets up user interface DiffProgressInfo strategy
    /// </summary>
    internal class CreateDbProgressInfo : DiffProgressInfo
    {
        /// <summary>
        /// Call delegate while database creation begins
        /// </summary>
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        /// <returns><see cref="DiffProgressInfo"/></returns>
        public override List<string> InitializeSteps()
        {
            // The single entry here is the only step shown for database creation; the list length
            // must match the steps the progress UI tracks.
            return new List<string> { "Creating database..." };
        }

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        /// <param name="stage"><see cref="DiffProgressInfo"/></param>
        /// <param name="countItems"><see cref="DiffProgressInfo"/></param>
        protected override void OnStageStart(ProgressStage stage, long countItems)
        {

        }

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        /// <param name="text"><see cref="DiffProgressInfo"/></param>
        protected override void OnUpdateProgress(string text)
        {

        }

        /// <summary>
        /// <see cref="DiffProgressInfo"/>
        /// </summary>
        protected override void StartWorkInternal()
        {
            // Raised on the caller's thread; with no subscribers nothing happens, since the
            // null-conditional skips the call.
            OnStartWork?.Invoke();
        }

        /// <summary>
        /// Called delegate method when database creation starts
        /// </summary>
        internal delegate void DelegateOnStartWork();
    }
}
