/*
 * Builds the optional report-file switches for a batch command line. Each of five outputs has a
 * path and an on/off flag. The constructor fills every path with a file in the export directory
 * whose name carries a date-time stamp. BatchContent appends one quoted switch per enabled output
 * in a fixed order.
 */
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Options;
using System.IO;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class AdditionalOutputsCliTranslator : CliTranslator
    {
        /// <summary>
        /// Defaults are set once here, so the timestamps in the names come from construction time,
        /// not from when BatchContent is read.
        /// </summary>
        public AdditionalOutputsCliTranslator()
        {
            SetDefaults();
        }

        public string Actions { get; set; }

        public string ComparisonSummary { get; set; }

        public string ExecutionResults { get; set; }

        public bool IsActions { get; set; }

        public bool IsComparisonSummary { get; set; }

        public bool IsExecutionResults { get; set; }

        public bool IsSyncSummary { get; set; }

        public bool IsWarnings { get; set; }

        public string SyncSummary { get; set; }

        public string Warnings { get; set; }

        /// <summary>
        /// With only IsActions and IsWarnings true, the result is '
        /// /actions_output:"&lt;Actions&gt;" /warnings_output:"&lt;Warnings&gt;"'. With every flag
        /// false, it is an empty string.
        /// </summary>
        internal override string BatchContent
        {
            get
            {
                StringBuilder batchContentBuilder = new StringBuilder();
                if (IsActions)
                {
                    batchContentBuilder.Append(FormatSwitch("actions_output", Actions));
                }

                if (IsComparisonSummary)
                {
                    batchContentBuilder.Append(FormatSwitch("comparison_summary_output", ComparisonSummary));
                }

                if (IsExecutionResults)
                {
                    batchContentBuilder.Append(FormatSwitch("execution_results_output", ExecutionResults));
                }

                if (IsSyncSummary)
                {
                    batchContentBuilder.Append(FormatSwitch("summary_output", SyncSummary));
                }

                if (IsWarnings)
                {
                    batchContentBuilder.Append(FormatSwitch("warnings_output", Warnings));
                }

                return batchContentBuilder.ToString();
            }
        }

        /// <summary>
        /// Every path is built in Options.GetExportDirectory() as a prefix, then the stamp, then
        /// the .txt extension.
        /// </summary>
        private void SetDefaults()
        {
            Actions = Path.Combine(Options.Options.GetExportDirectory(), @"Actions_" + Utils.GetFormattedDateTimeStamp + @".txt");
            ComparisonSummary = Path.Combine(Options.Options.GetExportDirectory(), @"ComparisonSummary_" + Utils.GetFormattedDateTimeStamp + @".txt");
            ExecutionResults = Path.Combine(Options.Options.GetExportDirectory(), @"Execution_results_" + Utils.GetFormattedDateTimeStamp + @".txt");
            SyncSummary = Path.Combine(Options.Options.GetExportDirectory(), @"SynchronizationSummary_" + Utils.GetFormattedDateTimeStamp + @".txt");
            Warnings = Path.Combine(Options.Options.GetExportDirectory(), @"Warnings_" + Utils.GetFormattedDateTimeStamp + @".txt");
        }
    }
}
