using SelsaRen.Diff.Common;
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate target database connection options
    /// </summary>
    public class TargetConnectionCliTranslator : ConnectionCliTranslator
    {
        /// <summary>
        /// Target database constance
        /// </summary>
        private const int SOURCE_PASS = 2;

        /// <summary>
        /// Inherited TargetDatabaseConnectionInfo variable
        /// </summary>
        public string TargetConnectionInfo
        {
            get
            {
                try
                {
                    // Pass 2 marks the target connection built from Database2. Any exception is
                    // logged and gives an empty string, so the batch content then has no target
                    // connection switches instead of failing.
                    return GetConnectionInfo(Cp.Database2.DatabaseInfo, SOURCE_PASS);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return string.Empty;
                }
            }
        }

        #region Overrides of CliTranslator

        /// <summary>
        /// Gets Batch content
        /// </summary>
        internal override string BatchContent => TargetConnectionInfo;

        #endregion
    }
}
