using System;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.Common
{
	/// <summary>
	///  Provide an empty setup for the implemantation of the IProgress
	/// </summary>
	internal class ProgressStub: IProgressInfo
	{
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
		/// <summary>
		/// StopNeeded always reads false and ignores writes, so work reporting to this sink is
		/// never asked to stop.
		/// </summary>
		public bool StopNeeded
		{
			get{return false;}
			set{}
		}
	}
}
