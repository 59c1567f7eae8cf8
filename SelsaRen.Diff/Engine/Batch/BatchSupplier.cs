/*
 * Creates one instance of each of nine command-line translators and hands them out through
 * read-only properties. Every read of a given property on the same supplier returns the same
 * translator object. BatchScriptGenerator reads these translators when it concatenates the batch
 * argument string. The supplier holds no state besides these nine references.
 */
using SelsaRen.Diff.Engine.Batch.Translators;


namespace SelsaRen.Diff.Engine.Batch
{
    public class BatchSupplier
    {
        #region Fields

        private AdditionalOutputsCliTranslator m_additionalOutputsTranslator;
        private GeneralSynchronizationCliTranslator m_generalSyncTranslator;
        private PackageOptionsCliTranslator m_packageTranslator;
        private PrimaryOutputTranslator m_primaryOutputTranslator;
        private SecondaryOutputTranslator m_secondaryOutputTranslator;
        private SourceConnectionCliTranslator m_sourceConnectionTranslator;
        private StructureComparisonCliTranslator m_structureComparisonTranslator;
        private StructureSyncCliTranslator m_structureSyncTranslator;
        private TargetConnectionCliTranslator m_targetConnectionTranslator;

        #endregion

        #region Constructors

        /// <summary>
        /// All nine fields are assigned here and nowhere else. They are private and get freshly
        /// constructed objects, so none of them is null after construction.
        /// </summary>
        public BatchSupplier()
        {
            m_sourceConnectionTranslator = new SourceConnectionCliTranslator();
            m_targetConnectionTranslator = new TargetConnectionCliTranslator();
            m_generalSyncTranslator = new GeneralSynchronizationCliTranslator();
            m_packageTranslator = new PackageOptionsCliTranslator();
            m_structureComparisonTranslator = new StructureComparisonCliTranslator();
            m_structureSyncTranslator = new StructureSyncCliTranslator();
            m_primaryOutputTranslator = new PrimaryOutputTranslator();
            m_secondaryOutputTranslator = new SecondaryOutputTranslator();
            m_additionalOutputsTranslator = new AdditionalOutputsCliTranslator();
        }

        #endregion

        #region Properties

        public AdditionalOutputsCliTranslator AdditionalOutputsTranslator
        {
            // The field is set in the constructor, so this returns the stored translator. The ??
            // branch would build a new translator on each call and never store it. Every property
            // below follows the same pattern.
            get { return m_additionalOutputsTranslator ?? new AdditionalOutputsCliTranslator(); }
        }

        public GeneralSynchronizationCliTranslator GeneralSynchronizationTranslator
        {
            get { return m_generalSyncTranslator ?? new GeneralSynchronizationCliTranslator(); }
        }

        public PackageOptionsCliTranslator PackageOptionsTranslator
        {
            get { return m_packageTranslator ?? new PackageOptionsCliTranslator(); }
        }

        public PrimaryOutputTranslator PrimaryOutputTranslator
        {
            get { return m_primaryOutputTranslator ?? new PrimaryOutputTranslator(); }
        }

        public SecondaryOutputTranslator SecondaryOutputTranslator
        {
            get { return m_secondaryOutputTranslator ?? new SecondaryOutputTranslator(); }
        }

        public SourceConnectionCliTranslator SourceConnectionTranslator
        {
            get { return m_sourceConnectionTranslator ?? new SourceConnectionCliTranslator(); }
        }

        public StructureComparisonCliTranslator StructureComparisonTranslator
        {
            get { return m_structureComparisonTranslator ?? new StructureComparisonCliTranslator(); }
        }

        public StructureSyncCliTranslator StructureSyncTranslator
        {
            get { return m_structureSyncTranslator ?? new StructureSyncCliTranslator(); }
        }

        public TargetConnectionCliTranslator TargetConnectionTranslator
        {
            get { return m_targetConnectionTranslator ?? new TargetConnectionCliTranslator(); }
        }

        #endregion
    }
}
