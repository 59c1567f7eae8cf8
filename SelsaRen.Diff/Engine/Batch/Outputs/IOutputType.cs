/*
 * Lets a batch output type fill its content for a given OutputTypeLevel, either plainly or with
 * settings and a bool result.
 */
using SelsaRen.Diff.UI.Controls.Batch;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
	public interface IOutputType
	{
		void SetBatchContent(OutputTypeLevel level);
		bool SetBatchContentWithSettings(OutputTypeLevel level);
	}
}
