/*
 * Wraps one boolean option, defaulting to true, that LoadDataTables reads and writes. The option
 * is stored under the key "MasterToTarget", not under the property's name.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsCoreState : OptionGroup
    {
        public OptionsCoreState()
        {
            LoadDataTablesOption = CreateBooleanOption("MasterToTarget", true);
        }

        private BooleanOption LoadDataTablesOption;

        public bool LoadDataTables
        {
            get { return LoadDataTablesOption.Value; }
            set { LoadDataTablesOption.Value = value; }
        }
    }
}
