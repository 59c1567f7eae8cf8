using System.Text;
using SelsaRen.Diff.UI;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Additional outputs cli translator implementation class
    /// </summary>
    public class AdditionalOutputsCliTranslator : CliTranslator
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AdditionalOutputsCliTranslator()
        {
            // Gives every log a path up front, so switching on a log never writes an empty path.
            SetDefaults();
        }

        /// <summary>
        /// Actions log file path
        /// </summary>
        public string Actions { get; set; }

        /// <summary>
        /// Comparison summary log file path
        /// </summary>
        public string ComparisonSummary { get; set; }

        /// <summary>
        /// Execution results log file path
        /// </summary>
        public string ExecutionResults { get; set; }

        /// <summary>
        /// Indicates if the actions log file will be generated
        /// </summary>
        public bool IsActions { get; set; }

        /// <summary>
        /// Indicates if the comparison log file will be generated
        /// </summary>
        public bool IsComparisonSummary { get; set; }

        /// <summary>
        /// Indicates if the execution results log file will be generated
        /// </summary>
        public bool IsExecutionResults { get; set; }

        /// <summary>
        /// Indicates if the synchronization summary log file will be generated
        /// </summary>
        public bool IsSyncSummary { get; set; }

        /// <summary>
        /// Indicates if the warnings log file will be generated
        /// </summary>
        public bool IsWarnings { get; set; }

        /// <summary>
        /// Synchronization summary log file path
        /// </summary>
        public string SyncSummary { get; set; }

        /// <summary>
        /// Warnings log file path
        /// </summary>
        public string Warnings { get; set; }

        /// <summary>
        /// Cli options
        /// </summary>
        internal override string BatchContent
        {
            get
            {
                var batchContent = new StringBuilder();
                if (IsActions)
                {
                    // Each log is written only when its flag is on, so a path with its flag off
                    // adds nothing.
                    batchContent.Append(FormatSwitch("actions_output", Actions));
                }
                if (IsComparisonSummary)
                {
                    batchContent.Append(FormatSwitch("comparison_summary_output", ComparisonSummary));
                }
                if (IsExecutionResults)
                {
                    batchContent.Append(FormatSwitch("execution_results_output", ExecutionResults));
                }
                if (IsSyncSummary)
                {
                    batchContent.Append(FormatSwitch("summary_output", SyncSummary));
                }
                if (IsWarnings)
                {
                    batchContent.Append(FormatSwitch("warnings_output", Warnings));
                }
                // Gives an empty string when no flag is on.
                return batchContent.ToString();
            }
        }

        /// <summary>
        /// Sets output file paths to default values
        /// </summary>
        private void SetDefaults()
        {
            // Each path is made from the export folder, a prefix and a timestamp read at
            // construction, so logs from different jobs do not overwrite each other.
            Actions = System.IO.Path.Combine(Options.Options.GetExportDirectory(), "Actions_" + Utils.GetFormattedDateTimeStamp + ".txt");
            ComparisonSummary = System.IO.Path.Combine(Options.Options.GetExportDirectory(), "ComparisonSummary_" + Utils.GetFormattedDateTimeStamp + ".txt");
            ExecutionResults = System.IO.Path.Combine(Options.Options.GetExportDirectory(), "Execution_results_" + Utils.GetFormattedDateTimeStamp + ".txt");
            SyncSummary = System.IO.Path.Combine(Options.Options.GetExportDirectory(), "SynchronizationSummary_" + Utils.GetFormattedDateTimeStamp + ".txt");
            Warnings = System.IO.Path.Combine(Options.Options.GetExportDirectory(), "Warnings_" + Utils.GetFormattedDateTimeStamp + ".txt");
        }
    }
}
