/*
 * Gives long-running engine work a shared way to report progress while keeping a Windows Forms UI
 * responsive. A derived class sets Progress, which stores the given IProgressInfo wrapped in the
 * internal ProgressBar type. It then calls the protected helpers. The helpers that take text first
 * call CheckIfCancel and then pass the stored progress object to a public static overload. The
 * static overloads do nothing for a null progress object and otherwise pump the message queue with
 * Application.DoEvents when CoreProject reports GUI mode, so code without a ProgressHelper can
 * call them directly too.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Wraps another IProgressInfo; ProgressHelper.Progress creates it and passes it only non-null
    /// values.
    /// </summary>
    internal class ProgressBar : IProgressInfo
    {
        /// <summary>
        /// Instance supplied to the constructor, fixed for the wrapper's lifetime.
        /// </summary>
        private readonly IProgressInfo bar;

        #region IProgressInfo Members

        public IProgressUpdate ProgressUpdate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        #endregion

        public ProgressBar(IProgressInfo bar)
        {
            this.bar = bar;
        }

        #region IProgressInfo Members

        public void SetText(string text)
        {
        }

        public void SetMin(int minValue)
        {
        }

        public void SetMax(int maxValue)
        {
        }

        public void SetTo(int value)
        {
        }

        public void Inc()
        {
        }

        public void CancelWork()
        {
            throw new NotImplementedException();
        }

        public List<string> InitializeSteps()
        {
            throw new NotImplementedException();
        }

        public bool StartWork()
        {
            throw new NotImplementedException();
        }

        #endregion
    }


    /// <summary>
    /// Class providing progress report functionality.
    /// </summary>
    public abstract class ProgressHelper
    {
        #region declarations

        #region fields

        private bool canThrowCancelException;

        private IProgressInfo progress;

        #endregion

        #endregion

        #region methods

        #region instance

        /// <summary>
        /// Internal, so only types in this assembly can derive from this public abstract class.
        /// </summary>
        internal ProgressHelper()
        {
        }

        /// <summary>
        /// Reading back returns the ProgressBar wrapper, not the object that was assigned, so a
        /// reference comparison with the assigned value is false. Assigning null clears it, after
        /// which the forwarded static calls return at once.
        /// </summary>
        public IProgressInfo Progress
        {
            get { return progress; }
            set
            {
                if (null == value)
                {
                    progress = null;
                    return;
                }

                progress = new ProgressBar(value);
            }
        }

        public bool CanThrowCancelException
        {
            get { return canThrowCancelException; }
            set { canThrowCancelException = value; }
        }

        protected void CheckIfCancel()
        {
        }

        /// <summary>
        /// Calls CheckIfCancel before touching progress, then forwards the stored progress object;
        /// with a null Progress the forwarded call does nothing.
        /// </summary>
        protected void InitProgress(string progressText, int min, int max)
        {
            CheckIfCancel();
            InitProgress(progress, progressText, min, max);
        }

        protected void IncrementProgress(string progressText)
        {
            CheckIfCancel();
            IncrementProgress(progress, progressText);
        }

        /// <summary>
        /// Virtual so a subclass can change how text-only updates are reported; it forwards to the
        /// two-argument static UpdateProgress.
        /// </summary>
        protected virtual void UpdateProgressText(string progressText)
        {
            CheckIfCancel();
            UpdateProgress(progress, progressText);
        }

        protected void UpdateProgress(string progressText, int stepValue)
        {
            CheckIfCancel();
            UpdateProgress(progress, progressText, stepValue);
        }

        protected void SetTo(int val)
        {
        }

        /// <summary>
        /// Returns without effect when pi is null. DoEvents runs only in GUI mode because it
        /// processes the Windows messages queued on the calling thread. That lets repaints and
        /// clicks be handled mid-work and can re-enter event handlers.
        /// </summary>
        public static void InitProgress(IProgressInfo pi, string progressText, int min, int max)
        {
            if (null != pi)
            {
                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Same null guard and GUI-mode message pumping as InitProgress.
        /// </summary>
        public static void UpdateProgress(IProgressInfo pi, string progressText, int stepValue)
        {
            if (null != pi)
            {
                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        public static void UpdateProgress(IProgressInfo pi, string progressText)
        {
            if (null != pi)
            {
                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Same pattern as the other static overloads: a null pi or a run outside GUI mode leaves
        /// nothing done.
        /// </summary>
        public static void IncrementProgress(IProgressInfo pi, string progressText)
        {
            if (null != pi)
            {
                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Takes no text; with a non-null pi in GUI mode it pumps the message queue exactly as the
        /// other overloads do.
        /// </summary>
        public static void UpdateProgress(IProgressInfo pi)
        {
            if (null != pi)
            {
                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                if (CoreProject.IsGuiMode)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        #endregion

        #endregion
    }
}
