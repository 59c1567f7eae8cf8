/*
 * Builds the command-line argument string for running the application's console (.com) counterpart
 * from the current comparison settings. A shared BatchModelTranslator decides which sections
 * apply, and a BatchSupplier provides a translator for each section. GetBatchScriptContent joins
 * their BatchContent strings in a fixed order. The instance is tracked through a static field that
 * every constructor call overwrites.
 */
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Batch.Translators;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Activation;

namespace SelsaRen.Diff.Shared.Engine.Batch
{
    /// <summary>
    /// This class serves for the generating COM program in.
    /// </summary>
    public class BatchScriptGenerator
    {
        public static BatchScriptGenerator Instance
        {
            // When no instance exists yet, this constructs one, and the constructor stores itself
            // in s_instance. Later reads therefore return the most recently constructed generator
            // rather than a fresh one.
            get { return s_instance ?? new BatchScriptGenerator(); }
        }

        /// <summary>
        /// The COM file path concatenated to its file name for e.g. C:\Program files\SelsaRen\AlneTor.exe.com
        /// </summary>
        private static readonly string EXECUTABLE_PATH_WITH_COM_FILE = string.Format(CultureInfo.CurrentCulture, "{0}", Path.ChangeExtension(Application.ExecutablePath, "com"));

        protected BatchSupplier m_supplier;
        protected BatchModelTranslator m_model = BatchModelTranslator.Instance;

        public BatchScriptGenerator()
        {
            s_instance = this;
            m_supplier = new BatchSupplier();
        }

        public string ApplicationArgs
        {
            // Rebuilt on every read, so it reflects the model and supplier state at the moment of
            // access.
            get { return GetBatchScriptContent(); }
        }

        public string ApplicationCom
        {
            get { return EXECUTABLE_PATH_WITH_COM_FILE; }
        }

        public BatchSupplier BatchContentSupplier
        {
            get { return m_supplier; }
            set { m_supplier = value; }
        }

        public BatchModelTranslator Model
        {
            get { return m_model; }
        }

        public string OutputPath
        {
            get { return m_model.OutputPath; }
        }

        internal string BatchScriptFileName { get; set; }

        /// <summary>
        /// Builds the batch script file content based on the current process settings.
        /// </summary>
        /// <returns>The corespoindent CLI command.</returns>
        protected virtual string GetBatchScriptContent()
        {
            StringBuilder sb = new StringBuilder();

            // In project-file mode, the project switch plus the synchronize-now fragment replace
            // the five connection and comparison sections. Output sections are appended in both
            // modes, and the pieces are joined with no separator added here.
            if (!m_model.IsProjectFile)
            {
                sb.Append(m_supplier.SourceConnectionTranslator.BatchContent);
                sb.Append(m_supplier.TargetConnectionTranslator.BatchContent);
                sb.Append(m_supplier.StructureComparisonTranslator.BatchContent);
                sb.Append(m_supplier.StructureSyncTranslator.BatchContent);
                sb.Append(m_supplier.GeneralSynchronizationTranslator.BatchContent);
            }
            else
            {
                sb.Append(m_model.ProjectFileSwitch);
                sb.Append(m_supplier.GeneralSynchronizationTranslator.SynchronizeNow);
            }

            if (m_model.IsPrimaryOutputType)
            {
                sb.Append(m_supplier.PrimaryOutputTranslator.BatchContent);
            }

            if (m_model.IsSecondaryOutputType)
            {
                sb.Append(m_supplier.SecondaryOutputTranslator.BatchContent);
            }

            sb.Append(m_supplier.AdditionalOutputsTranslator.BatchContent);

            return sb.ToString();
        }

        internal string SaveProjectAndGetFileName()
        {
            // The file name is read from the root project right after the save-as call, with no
            // check of how that call ended.
            MainForm.Instance.DoProjectSaveAs();
            return Commons.RootDiffProject.FileName;
        }

        private static BatchScriptGenerator s_instance;
    }
}
