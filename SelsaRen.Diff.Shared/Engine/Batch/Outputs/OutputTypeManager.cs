/*
 * Routes switch text produced by output types to the primary or secondary output translator of
 * BatchScriptGenerator's content supplier.
 */
using SelsaRen.Diff.Shared.UI.Controls.Batch;

namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class OutputTypeManager
    {
        private static OutputTypeManager s_manager;
        public OutputTypeManager()
        {
            // The constructor registers each new object as the shared instance, which is how
            // Instance reuses it later.
            s_manager = this;
        }
        /// <summary>
        /// The first read constructs a manager, and the constructor saves it, so later reads return
        /// that same object.
        /// </summary>
        public static OutputTypeManager Instance => s_manager ?? new OutputTypeManager();

        internal void SetBatchContent(OutputTypeLevel level, string batchContent)
        {
            // Levels other than Primary and Secondary fall through, and the text is dropped.
            switch (level)
            {
                case OutputTypeLevel.Primary:
                    BatchScriptGenerator.Instance.BatchContentSupplier.PrimaryOutputTranslator.BatchContent = batchContent;
                    break;
                case OutputTypeLevel.Secondary:
                    BatchScriptGenerator.Instance.BatchContentSupplier.SecondaryOutputTranslator.BatchContent = batchContent;
                    break;
            }
        }
    }
}
