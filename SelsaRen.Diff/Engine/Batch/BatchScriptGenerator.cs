/*
 * Builds the command-line argument string for a batch run and gives the path of the .com file
 * beside the running executable. GetBatchScriptContent takes text fragments from the translators
 * held by a BatchSupplier and picks which ones to use from flags on the shared
 * BatchModelTranslator. ApplicationArgs rebuilds that string on every read. Each constructor call
 * overwrites the static instance field, so Instance returns the last object built, or builds one
 * on first use.
 */
using SelsaRen.Diff.Engine.Batch.Interpreters;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Diff.Engine.Batch
{
    public class BatchScriptGenerator
    {
        #region Fields and constants

        private static BatchScriptGenerator s_instance;
        /// <summary>
        /// Only the extension of the running executable's path changes, so Tool.exe becomes
        /// Tool.com in the same folder; the single-placeholder format returns that path as it is.
        /// </summary>
        private static readonly string EXECUTABLE_PATH_WITH_COM_FILE = string.Format(CultureInfo.CurrentCulture, "{0}", Path.ChangeExtension(Application.ExecutablePath, "com"));

        private Translators.BatchModelTranslator m_model = Translators.BatchModelTranslator.Instance;
        private BatchSupplier m_supplier;

        #endregion

        #region Constructors

        public BatchScriptGenerator()
        {
            s_instance = this;
            m_supplier = new BatchSupplier();
        }

        #endregion

        #region Properties

        public static BatchScriptGenerator Instance
        {
            // When no instance exists yet, the constructor stores the new object in s_instance, so
            // later calls get that same object.
            get { return s_instance ?? new BatchScriptGenerator(); }
        }

        public string ApplicationArgs
        {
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

        public Translators.BatchModelTranslator Model
        {
            get { return m_model; }
        }

        public string OutputPath
        {
            get { return m_model.OutputPath; }
        }

        internal string BatchScriptFileName { get; set; }

        #endregion

        #region Methods

        internal string GetBatchScriptContent()
        {
            var sb = new System.Text.StringBuilder();
            // For a project file only the project switch and the synchronize-now fragment are
            // emitted; otherwise five fragments are appended in fixed order: source connection,
            // target connection, structure comparison, structure sync, general sync.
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

            // Primary and secondary output fragments are added only when their flags are set;
            // additional outputs are added every time.
            sb.Append(m_supplier.AdditionalOutputsTranslator.BatchContent);

            return sb.ToString();
        }

        internal string SaveProjectAndGetFileName()
        {
            // The file name is read only after the save-as call returns, so it reflects the name
            // the save produced.
            UI.Forms.MainForm.Instance.DoProjectSaveAs();
            return UI.Commons.RootDiffProject.FileName;
        }

        #endregion
    }
}
