/*
 * Holds the settings read before a synchronization runs: whether to write a snapshot, a rollback
 * script and a diff snapshot, with the folders and file names for them. Eight values live in
 * option objects created in the constructor and are exposed through forwarding properties.
 * IncludeForSyncBitwise is a plain long field that no Create call registers, so it lives only in
 * this instance.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class PreSyncOptions : OptionGroup
    {
        private BooleanOption m_createSnapshot;
        private BooleanOption m_createRollback;
        private BooleanOption m_createDiffSnapshot;
        private Option m_snapshotFileName;
        private Option m_rollbackFileName;
        private Option m_snapshotFilePath;
        private Option m_rollbackFilePath;
        private Option m_diffSnapshotFullFileName;
        /// <summary>
        /// This is a plain field, not an option. It starts at 0 because C# zeroes fields, and it is
        /// read and written only through IncludeForSyncBitwise.
        /// </summary>
        private long m_includeNewObjectsForSyncBitwise;

        public PreSyncOptions()
        {
            // The export directory is fetched once here and becomes the default for both the
            // snapshot folder and the rollback folder. A later change in what
            // Options.GetExportDirectory returns does not move these defaults for an instance
            // already built.
            string exportDirectory = Options.GetExportDirectory();
            m_createSnapshot = this.CreateBooleanOption("CreateSnapshot", false);
            m_createRollback = this.CreateBooleanOption("CreateRollback", false);
            m_createDiffSnapshot = this.CreateBooleanOption("CreateDiffSnapshot", false);
            m_snapshotFilePath = this.CreateStringOption("SnapshotFilePath", exportDirectory);
            m_rollbackFilePath = this.CreateStringOption("RollbackFilePath", exportDirectory);
            m_snapshotFileName = this.CreateStringOption("SnapshotFileName", string.Empty);
            m_rollbackFileName = this.CreateStringOption("RollbackFileName", string.Empty);
            // This option is stored under the key "DiffSnapshotFileName". Unlike the snapshot and
            // rollback settings, the diff snapshot has no separate path option here.
            m_diffSnapshotFullFileName = this.CreateStringOption("DiffSnapshotFileName", string.Empty);
        }

        public bool CreateSnapshot
        {
            get { return m_createSnapshot.Value; }
            set { m_createSnapshot.Value = value; }
        }

        public bool CreateRollback
        {
            get { return m_createRollback.Value; }
            set { m_createRollback.Value = value; }
        }

        public bool CreateDiffSnapshot
        {
            get { return m_createDiffSnapshot.Value; }
            set { m_createDiffSnapshot.Value = value; }
        }

        public string DiffSnapshotFileName
        {
            // This getter reads the option's Value, like the setter and the other properties.
            get { return m_diffSnapshotFullFileName.Value; }
            set { m_diffSnapshotFullFileName.Value = value; }
        }

        public string SnapshotFilePath
        {
            get { return m_snapshotFilePath.Value; }
            set { m_snapshotFilePath.Value = value; }
        }

        public string RollbackFilePath
        {
            get { return m_rollbackFilePath.Value; }
            set { m_rollbackFilePath.Value = value; }
        }

        public string SnapshotFileName
        {
            get { return m_snapshotFileName.Value; }
            set { m_snapshotFileName.Value = value; }
        }

        public string RollbackFileName
        {
            get { return m_rollbackFileName.Value; }
            set { m_rollbackFileName.Value = value; }
        }

        /// <summary>
        /// No option object backs this property, so its value is kept only in the field and is
        /// never passed through OptionGroup.
        /// </summary>
        public long IncludeForSyncBitwise
        {
            get { return m_includeNewObjectsForSyncBitwise; }
            set { m_includeNewObjectsForSyncBitwise = value; }
        }
    }
}
