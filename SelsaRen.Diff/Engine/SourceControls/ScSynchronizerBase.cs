using System;
using System.Collections.Generic;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Engine.SourceControls
{
    /// <summary>
    /// Class that represents the base for synchronization.
    /// </summary>
    internal abstract class ScSynchronizerBase : ProgressHelper, IDisposable
    {
        #region Fields
        private string comment = String.Empty;
        private string labelName = String.Empty;
        protected readonly IList<ScriptFolderAction> actions;
        #endregion Fields

        #region Delegates
        internal delegate void OnGenerateScriptFolder(List<ScriptFolderAction> actions, IProgressInfo pi);
        #endregion Delegates

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ScSynchronizerBase class.
        /// </summary>
        /// <param name="actions">List of folder actions</param>
        protected ScSynchronizerBase(IList<ScriptFolderAction> actions)
        {
            this.actions=actions;
        }

        /// <summary>
        /// Finalizes an instance of the ScSynchronizerBase class.
        /// </summary>
        ~ScSynchronizerBase()
        {
            // Passes false because the finalizer runs only when Dispose was never called.
            Dispose(false);
        }

        #endregion Constructor

        #region Properties

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Read-only. Only Synchronize assigns it.
        /// </summary>
        public string LabelName
        {
            get { return labelName; }
        }

        #endregion Properties

        #region Public methods

        internal delegate void SynchronizeDelegate(string comment, string labelName, OnGenerateScriptFolder generateScriptFolder, List<ScriptFolderAction> actions);

        /// <summary>
        /// Pefrorms a CheckIn/CheckOut based on the actions.
        /// </summary>
        /// <param name="comment">The comment</param>
        /// <param name="labelName">Name of the label</param>
        /// <param name="generateScriptFolder">Reference to the OnGenerateScriptFolder method</param>
        /// <param name="actions">List of folder actions</param>
        public void Synchronize(string comment, string labelName, OnGenerateScriptFolder generateScriptFolder, List<ScriptFolderAction> actions)
        {
            try
            {
                // Stored in fields so that UpdateFiles and SetLabel overrides can read them after
                // this call sets them.
                this.comment = comment;
                this.labelName = labelName;

                // In GUI mode the progress range is twice the action count; for 5 actions it runs
                // from 0 to 10.
                if (CoreProject.IsGuiMode)
                {
                    InitProgress(strings.Starting, 0, 2*actions.Count);
                }else{
                    // In command-line mode the progress is first reset with blank text and a zero
                    // range, then started with the real range.
                    InitProgress(" ", 0, 0);
                    InitProgress(CliStrings.SynchronizingFilesToScRepo, 0, 2 * actions.Count);
                }
                
                Core.StructureProject.StageStart(ProgressStage.CheckingOut, -1);
                if (generateScriptFolder != null)
                {
                    // Optional step: a null callback skips script folder generation. It gets the
                    // actions argument, not the actions field.
                    generateScriptFolder(actions, this.Progress);
                }

                Core.StructureProject.StageStart(ProgressStage.UpdatingInSC, -1);
                if (CoreProject.IsGuiMode)
                {
                    var re = new System.Threading.ManualResetEvent(false);
                    Exception workerError = null;
                    System.Threading.ThreadPool.QueueUserWorkItem(c =>
                    {
                        try
                        {
                            UpdateFiles();
                        }
                        catch (Exception e)
                        {
                            workerError = e;
                        }
                        finally
                        {
                            re.Set();
                        }
                    });

                    // The UI thread pumps messages every 200 ms so the window stays responsive,
                    // yet this method still does not return until UpdateFiles finishes.
                    while (!re.WaitOne(200))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    if (workerError != null)
                    {
                        throw workerError;
                    }
                }
                else
                {
                    UpdateFiles();
                }
                
                // Runs only after UpdateFiles has completed. Any earlier exception skips
                // labelling.
                SetLabel();
            }
            catch (Exception ex)
            {
                // Every failure is logged as a warning and rethrown to the caller.
                Logger.Warning(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Does nothing by default. Override to apply LabelName.
        /// </summary>
        protected virtual void SetLabel()
        {}
     
        /// <summary>
        /// Performs a check out
        /// </summary>
        public abstract void DoCheckOut();

        /// <summary>
        /// Undoes a check out
        /// </summary>
        public abstract void UndoCheckOut();

        /// <summary>
        /// Undoes a check out
        /// </summary>
        /// <param name="suppressException">If exception should be suppressed</param>
        public void UndoCheckOut(bool suppressException)
        {
            try
            {
                UndoCheckOut();
            }
            catch (SourceControlErrorException)
            {
                // Only source control errors can be suppressed; other exceptions always propagate.
                if (!suppressException) throw;
            }
        }
     
        /// <summary>
        /// Gets warning depending of code that is in repository
        /// </summary>
        /// <param name="folderAction">Action for script folder</param>
        /// <returns>Warning</returns>
        public abstract Warning GetWarning(ScriptFolderAction folderAction);

        protected abstract bool IsLockedByCurrentUser(ScriptFolderAction file);

        /// <summary>
        /// Performs actually files updates. It's invoked from Synchronize.
        /// </summary>
        protected abstract void UpdateFiles();

        #endregion // Public methods

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the ScSynchronizerBase class
        /// </summary>
        /// <param name="disposing">Indicates if the Dispose should suppress the 
        /// finalize event</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion // IDisposable Members
    }
}
