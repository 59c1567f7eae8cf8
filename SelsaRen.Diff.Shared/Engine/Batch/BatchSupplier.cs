/*
 * Holds one CLI translator per batch-script section, such as connections, structure comparison and
 * synchronization, outputs and package options, so BatchScriptGenerator can ask each for its
 * fragment. All nine translators are created together in the constructor and live as long as the
 * supplier. Replacing the supplier on the generator therefore swaps the whole set at once.
 */
using SelsaRen.Diff.Shared.Engine.Batch.Translators;

namespace SelsaRen.Diff.Shared.Engine.Batch
{
    /// <summary>
    /// A new model for the batch translations.
    /// </summary>
    public class BatchSupplier
    {
        /// <summary>
        /// These fields are assigned only in the constructor. Each property below therefore returns
        /// the same translator object on every read, and state set on it carries over to later
        /// BatchContent reads.
        /// </summary>
        private AdditionalOutputsCliTranslator m_additionalOutputsTranslator;
        private GeneralSynchronizationCliTranslator m_generalSyncTranslator;
        private PackageOptionsCliTranslator m_packageTranslator;
        private PrimaryOutputTranslator m_primaryOutputTranslator;
        private SecondaryOutputTranslator m_secondaryOutputTranslator;
        private SourceConnectionCliTranslator m_sourceConnectionTranslator;
        private StructureComparisonCliTranslator m_structureComparisonTranslator;
        private StructureSyncCliTranslator m_structureSyncTranslator;
        private TargetConnectionCliTranslator m_targetConnectionTranslator;

        /// <summary>
        /// Because every translator is created up front, no property getter reaches its fallback
        /// branch for an instance built through this constructor.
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

        /// <summary>
        /// Additional arguments.
        /// </summary>
        public AdditionalOutputsCliTranslator AdditionalOutputsTranslator
        {
            // If the field were null, the fallback would hand back a new, unstored translator on
            // each call, so settings made on it would not reach the next read.
            get { return (m_additionalOutputsTranslator ?? new AdditionalOutputsCliTranslator()); }
        }

        /// <summary>
        /// General synchronization options.
        /// </summary>
        public GeneralSynchronizationCliTranslator GeneralSynchronizationTranslator
        {
            // The generator reads this translator in both modes: its full BatchContent for
            // explicit settings, and only SynchronizeNow when a project file drives the run.
            get { return (m_generalSyncTranslator ?? new GeneralSynchronizationCliTranslator()); }
        }

        /// <summary>
        /// Package options.
        /// </summary>
        public PackageOptionsCliTranslator PackageOptionsTranslator
        {
            get { return m_packageTranslator ?? new PackageOptionsCliTranslator(); }
        }

        /// <summary>
        /// Cli translation for the primary output type.
        /// </summary>
        public PrimaryOutputTranslator PrimaryOutputTranslator
        {
            get { return m_primaryOutputTranslator ?? new PrimaryOutputTranslator(); }
        }

        /// <summary>
        /// Cli translation for the secondary output type.
        /// </summary>
        public SecondaryOutputTranslator SecondaryOutputTranslator
        {
            get { return m_secondaryOutputTranslator ?? new SecondaryOutputTranslator(); }
        }

        /// <summary>
        /// Source connection options.
        /// </summary>
        public SourceConnectionCliTranslator SourceConnectionTranslator
        {
            // Source and target connection content are the first two pieces of the generated
            // arguments, and they are skipped entirely when a project file is used.
            get { return (m_sourceConnectionTranslator ?? new SourceConnectionCliTranslator()); }
        }

        /// <summary>
        /// Structure comparison options.
        /// </summary>
        public StructureComparisonCliTranslator StructureComparisonTranslator
        {
            get { return m_structureComparisonTranslator ?? new StructureComparisonCliTranslator(); }
        }

        /// <summary>
        /// Structure synchronization options.
        /// </summary>
        public StructureSyncCliTranslator StructureSyncTranslator
        {
            get { return m_structureSyncTranslator ?? new StructureSyncCliTranslator(); }
        }

        /// <summary>
        /// Target connection options.
        /// </summary>
        public TargetConnectionCliTranslator TargetConnectionTranslator
        {
            get { return (m_targetConnectionTranslator ?? new TargetConnectionCliTranslator()); }
        }
    }
}
