/*
 * Keeps a progress counter that implements IProgressInfo. The caller sets Min, Max and Step, and
 * each Inc then advances Cur and either holds it or wraps it once it passes Max. The base progress
 * given to the constructor is stored only so that BaseProgress can return it. StopNeeded is a
 * plain stored flag, and the remaining work-control members of the interface throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Diff.Engine
{
    public class EngineProgress : IProgressInfo
    {
        public EngineProgress(IProgressInfo baseProgress)
        {
            this.baseProgress = baseProgress;
        }

        /// <summary>
        /// useLoop makes Inc wrap Cur around when it passes Max instead of holding it.
        /// </summary>
        public EngineProgress(IProgressInfo baseProgress, bool useLoop)
        {
            this.baseProgress = baseProgress;
            loop = useLoop;
        }

        #region Regular progress members

        /// <summary>
        /// With these defaults, Cur starts at 0 and moves up by 1 on each Inc toward a limit of 20.
        /// Inc itself never reads min.
        /// </summary>
        private int min = 0;
        private int max = 20;
        private int step = 1;
        private int cur = 0;
        private bool loop = false;
        private IProgressInfo baseProgress;

        public IProgressInfo BaseProgress
        {
            get
            {
                return this.baseProgress;
            }
        }

        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }

        public int Min
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }

        public int Step
        {
            get
            {
                return step;
            }
            set
            {
                step = value;
            }
        }

        public int Cur
        {
            get
            {
                return cur;
            }
            set
            {
                cur = value;
            }
        }

        public bool Loop
        {
            get
            {
                return loop;
            }
            set
            {
                loop = value;
            }
        }

        public void SetText(string text)
        {
        }

        public void SetMin(int minValue)
        {
            min = minValue;
        }

        public void SetMax(int maxValue)
        {
            max = maxValue;
            return;
        }

        public void SetTo(int value)
        {
            if (value < this.max)
            {
                int dummy = value < this.min ? this.min : value;
            }
        }

        /// <summary>
        /// Adds Step to Cur, and if that passes Max it either takes the step back (no loop) or
        /// subtracts Max (loop). Example with the defaults Max 20 and Step 1: Cur 20 becomes 21,
        /// then goes back to 20 without loop or becomes 1 with loop. Wrapping lands on the
        /// overshoot, not on Min.
        /// </summary>
        public void Inc()
        {
            cur += step;
            if (cur > max)
            {
                if (!loop)
                {
                    cur -= step;
                }
                else
                {
                    cur -= max;
                }
            }
            this.SetTo(cur);
        }

        /// <summary>
        /// Passes the text to SetText before advancing, so one call both labels and steps the
        /// counter.
        /// </summary>
        public void Inc(string text)
        {
            this.SetText(text);
            this.Inc();
        }

        #endregion

        #region IProgressInfo Members

        /// <summary>
        /// These IProgressInfo members are not supported by this class and throw
        /// NotSupportedException. Callers can rely only on the counter members and StopNeeded.
        /// </summary>
        public void CancelWork()
        {
            throw new NotSupportedException();
        }

        public List<string> InitializeSteps()
        {
            throw new NotSupportedException();
        }

        public bool StartWork()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Holds whatever the caller sets and starts as false.
        /// </summary>
        public bool StopNeeded
        {
            get;
            set;
        }

        public IProgressUpdate ProgressUpdate
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
