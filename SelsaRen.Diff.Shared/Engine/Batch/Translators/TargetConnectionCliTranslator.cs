/*
 * Gets the target connection switches from the base GetConnectionInfo, using the second database
 * and pass number 2. Any exception is logged and yields an empty string instead of stopping batch
 * generation.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class TargetConnectionCliTranslator : ConnectionCliTranslator
    {
	    private const int TARGET_PASS = 2;
		
        public string TargetConnectionInfo
        {
			get
			{
				try
				{
					return GetConnectionInfo(Cp.Database2.DatabaseInfo, TARGET_PASS);
				}
				catch(System.Exception exc)
				{
				    Logger.Exception(exc);
				}
				
				return string.Empty;
			}
        }

        internal override string BatchContent => TargetConnectionInfo;
    }
}
