#region

using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

#endregion

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Encapsulates methods/properties for change progress.
    /// </summary>
    public class EngineProgress : IProgressInfo
    {
        #region Service fields

        private IProgressInfo baseProgress;
        private int min;
        private int max = 20;

        /// <summary>
        /// N * SetTo = current position
        /// </summary>
        private int step = 1;

        /// <summary>
        /// Represents current position (all time jump for 1 step).
        /// </summary>
        private int cur;

        /// <summary>
        /// If current position reach end (max) if means, that is reinitialize.
        /// </summary>
        private bool loop;

        #endregion

        #region Propertys

        /// <summary>
        /// Base progress this class, which his propertyes will be explorer and changes.
        /// </summary>
        public IProgressInfo BaseProgress
        {
            get { return baseProgress; }
        }

        /// <summary>
        /// Gets/sets maximum value of the control.
        /// </summary>
        public int Max
        {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// Gets/sets minimum value of the control.
        /// </summary>
        public int Min
        {
            get { return min; }
            set { min = value; }
        }

        /// <summary>
        /// N * SetTo (Inc) = 1, where N is Step propertie
        /// </summary>
        public int Step
        {
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// Represents position of a ProgressBarControl.
        /// </summary>
        public int Cur
        {
            get { return cur; }
            set { cur = value; }
        }

        /// <summary>
        /// If cur is at max end, cur will be programmly settted to min.
        /// </summary>
        public bool Loop
        {
            get { return loop; }
            set { loop = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="baseProgress">IProgressInfo interface implementing class, which
        /// the progress will be changed</param>
        public EngineProgress(IProgressInfo baseProgress)
        {
            // No null check here; the base progress is only returned through BaseProgress and
            // never called from this class.
            this.baseProgress = baseProgress;
        }

        /// <summary>
        /// Constructor which enable to set loop.
        /// </summary>
        /// <param name="baseProgress">IProgressInfo interface implementing class,
        /// which the progress will be changed</param>
        /// <param name="useLoop">true for loop enabled</param>
        public EngineProgress(IProgressInfo baseProgress, bool useLoop)
        {
            this.baseProgress = baseProgress;
            this.loop = useLoop;
        }

        #endregion

        #region ImplementingIProgressInfo
        /// <summary>
        /// Text is dropped, so Inc(string) only advances the position.
        /// </summary>
        public void SetText(string text)
        {
            // do nothing. It means no add on functionality
        }

        public void SetMin(int minValue)
        {
            this.min = minValue;
        }

        public void SetMax(int maxValue)
        {
            this.max = maxValue;
        }

        public void SetTo(int value)
        {
            // Values at or above Max are ignored; values below Min are raised to Min. The result
            // is not stored or forwarded to the base progress.
            if (value < this.max)
            {
                int tr = value;

                if (tr < this.min)
                    tr = this.min;
            }
        }

        /// <summary>
        /// Advances Cur by Step and then hands Cur to SetTo. Overshooting Max is handled before
        /// SetTo is called.
        /// </summary>
        public void Inc()
        {
                this.cur += step;

                // reached max, so start by the first one
                if (cur > max)
                {
                    // not use loop
                    if (!this.loop)
                    {
                        // Without looping the increment is undone, so Cur stays at its last value
                        // not above Max. Example: Max 20, Step 3, Cur 18 gives 21, which goes back
                        // to 18.
                        cur -= step;
                    }
                    else
                    {
                        // With looping the overshoot wraps around from zero rather than from Min.
                        // Example: Max 20, Step 3, Cur 18 gives 21, then 1.
                        cur -= max; // use loop
                    }
                }
           SetTo(cur);
        }
        
        /// <summary>
        /// Increment progress and set text to also.
        /// </summary>
        /// <param name="text"></param>
        public void Inc(string text)
        {
            SetText(text);
            Inc();
        }
        #endregion

        #region IProgressInfo members
        public void CancelWork()
        {
            // This wrapper only tracks position; work control members throw if called.
            throw new System.NotSupportedException();
        }

        public System.Collections.Generic.List<string> InitializeSteps()
        {
            throw new System.NotSupportedException();
        }

        public bool StartWork()
        {
            throw new System.NotSupportedException();
        }
        
        /// <summary>
        /// Kept as a plain flag; nothing in this class reads it.
        /// </summary>
        public bool StopNeeded { get; set; }

        public IProgressUpdate ProgressUpdate
        {
            get
            {
                throw new System.NotSupportedException();
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        #endregion
    }
}
