using SelsaRen.Diff.UI.Controls.Batch;

namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    /// <summary>
    /// Output type manager calss
    /// </summary>
    public class OutputTypeManager
    {
        private static OutputTypeManager s_manager;

        /// <summary>
        /// Default constructor
        /// </summary>
        public OutputTypeManager()
        {
            // Each new instance replaces the shared one, so Instance always returns the one made
            // most recently.
            s_manager = this;
        }

        /// <summary>
        /// Manager instance
        /// </summary>
        public static OutputTypeManager Instance
        {
            // The constructor stores itself, so the first read creates the shared instance and
            // later reads reuse it.
            get { return s_manager ?? (new OutputTypeManager()); }
        }

        /// <summary>
        /// Save the cli options into primary or secondary content object based on output level
        /// </summary>
        /// <param name="level">Primary or secondary output</param>
        /// <param name="batchContent">Cli otions to be saved</param>
        internal void SetBatchContent(OutputTypeLevel level, string batchContent)
        {
            // Only Primary and Secondary are written; any other level is ignored without an error.
            switch (level)
            {
                case OutputTypeLevel.Primary:
                    {
                        BatchScriptGenerator.Instance.BatchContentSupplier.
                            PrimaryOutputTranslator.BatchContent = batchContent;
                        break;
                    }
                case OutputTypeLevel.Secondary:
                    {
                        BatchScriptGenerator.Instance.BatchContentSupplier.
                            SecondaryOutputTranslator.BatchContent = batchContent;
                        break;
                    }
            }
        }
    }
}
