/*
 * Holds secondary-output batch content as a plain settable string, with no logic.
 */
namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
	public class SecondaryOutputTranslator
	{
		public string BatchContent { get; set; }
	}
}
