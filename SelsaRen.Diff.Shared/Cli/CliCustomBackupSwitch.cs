/*
 * Command-line string switch for choosing database backup behaviour, with help text that documents
 * a None and a Default value and their short forms.
 */
using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Shared.Cli
{
    class CliCustomBackupSwitch : CliStringSwitchEx
    {
        /// <summary>
        /// Full and short spellings of the two documented values, shown in help as Name [short].
        /// </summary>
        private const string None = "None";
        private const string ShortNone = "n";
        private const string Default = "Default";
        private const string ShortDefault = "dft";

        public CliCustomBackupSwitch(string shortName, string fullName, string description)
            : base(shortName, fullName, description, string.Empty)
        {

        }

        /// <summary>
        /// The first two lines describe the values and the last two are notes, so the note lines
        /// are not choosable arguments.
        /// </summary>
        protected override string[] GetHelpForArguments()
        {
            return new string[]
            {
                $"{None} [{ShortNone}] - {"Prevents the database backup from being created"}",
                $"{Default} [{ShortDefault}] - {"Saves the backup in the default backup directory of used SQL Server where destination database is located"}",
                $"Note: These arguments can’t be combined.",
                $"Omitting this switch will result in not creating the database backup and using the {None} [{ShortNone}] value."
            };

        }

    }
}
