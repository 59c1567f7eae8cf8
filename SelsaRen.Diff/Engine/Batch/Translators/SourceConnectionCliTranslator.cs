using SelsaRen.Diff.Common;
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate source database connection options
    /// </summary>
    public class SourceConnectionCliTranslator : ConnectionCliTranslator
    {
        /// <summary>
        /// Source number
        /// </summary>
        private const int SOURCE_PASS = 1;
        /// <summary>
        /// Inherited SourceDatabaseConnectionInfo variable
        /// </summary>
        public string SourceConnectionInfo
        {
            get
            {
                try
                {
                    // Pass 1 marks the source connection built from Database1. Any exception is
                    // logged and gives an empty string, so the batch content then has no source
                    // connection switches instead of failing.
                    return GetConnectionInfo(Cp.Database1.DatabaseInfo, SOURCE_PASS);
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
        internal override string BatchContent => SourceConnectionInfo;

        #endregion
    }
}
