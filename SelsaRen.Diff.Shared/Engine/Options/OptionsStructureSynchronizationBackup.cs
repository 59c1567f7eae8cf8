/*
 * Holds whether a backup is requested, as a boolean that defaults to false, and the backup path,
 * as a string option. BackupPathOption is typed as the base Option, whose Value is read and
 * written as a string.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureSynchronizationBackup : OptionGroup
    {
        public OptionsStructureSynchronizationBackup()
        {
            BackupOption = CreateBooleanOption("Backup", false);
            BackupPathOption = CreateStringOption("BackupPath", "");
        }

        private BooleanOption BackupOption;
        private Option BackupPathOption;

        public bool Backup
        {
            get { return BackupOption.Value; }
            set { BackupOption.Value = value; }
        }

        public string BackupPath
        {
            get { return BackupPathOption.Value; }
            set { BackupPathOption.Value = value; }
        }
    }
}
