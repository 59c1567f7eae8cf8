/*
 * Adapts the IProgressInfo contract for command-line runs. Status text is passed to the
 * DiffCliProcessor as a verbose line, and range, step and cancel calls do nothing. StartWork
 * always reports success and StopNeeded always reads false, so work reported through it is never
 * asked to stop.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Diff.Cli
{
	internal class CliProgress : IProgressInfo
	{
		readonly DiffCliProcessor cli;

		public CliProgress(DiffCliProcessor cli)
		{
			this.cli = cli;
		}

		#region IProgressInfo Members

		public void SetText(string text)
		{
			cli.WriteVerboseLine(text);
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
		}

		public List<string> InitializeSteps()
		{
			return new List<string>();
		}

		public bool StartWork()
		{
			return (true);
		}

		public bool StopNeeded
		{
			get { return false; }
			set { }
		}

        public IProgressUpdate ProgressUpdate { get; set; }

		#endregion // IProgressInfo Members
	}
}
