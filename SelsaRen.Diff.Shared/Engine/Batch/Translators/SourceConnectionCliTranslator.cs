/*
 * Gets the source connection switches from the base GetConnectionInfo, using the first database
 * and pass number 1. Any exception is logged and yields an empty string instead of stopping batch
 * generation.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class SourceConnectionCliTranslator : ConnectionCliTranslator
    {
	    private const int SOURCE_PASS = 1;
		
        public string SourceConnectionInfo
        {
			get
			{
				try
				{
					return GetConnectionInfo(Cp.Database1.DatabaseInfo, SOURCE_PASS);
				}
				catch(System.Exception exc)
				{
				    Logger.Exception(exc);
				}

				return string.Empty;
			}
        }

        internal override string BatchContent => SourceConnectionInfo;
    }
}
