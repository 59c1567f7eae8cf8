/*
 * An ElementCmp that ignores progress maximums and only counts IncProgress calls in dbg;
 * ElementsIncrement lets an event handler drive that count.
 */
using System;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.SsisCompareEngine
{
	public class PackageVersionCmp : ElementCmp
    {
        private SelsaRen.Common.UI.IProgressInfo progressInfo;
        int dbg = 0;
		internal override void SetMax(int value)
		{
		}

		internal override void IncProgress()
		{
            dbg++;
        }

		private void ElementsIncrement(object sender, EventArgs e)
		{
			IncProgress();
		}

		internal SelsaRen.Common.UI.IProgressInfo ProgressInfo
		{
			get{ return progressInfo;}
			set{ progressInfo = value;}
		}
	}
}
