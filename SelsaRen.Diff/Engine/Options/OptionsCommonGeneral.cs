/*
 * Declares the seven BooleanOption fields behind this class's public properties and fills them
 * when an instance is built. Each field comes from CreateBooleanOption in the OptionGroup base,
 * given a name string and a default.
 */
using Microsoft.Win32;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// OptionsCommonGeneral sub-options class
    /// </summary>
    public partial class OptionsCommonGeneral : OptionGroup
    {
        private BooleanOption IncludeErrorOption;
        private BooleanOption AutoCompareOption;
        private BooleanOption ShowSystemDatabaseOption;
        private BooleanOption IgnoreOptionsOption;
        private BooleanOption TreatListAsExcludeOption;
        private BooleanOption TreatFilterAsExcludeOption;
        private BooleanOption TreatSyncListAsExcludeOption;
        /// <summary>
        /// Class constructor
        /// </summary>
        public OptionsCommonGeneral()
        {
            // Only IncludeError and ShowSystemDatabase default to true, and every other option
            // starts false. The properties in the other part read these fields directly, so each
            // one must be assigned here.
            IncludeErrorOption = CreateBooleanOption("IncludeError", true);
            AutoCompareOption = CreateBooleanOption("AutoCompare", false);
            IgnoreOptionsOption = CreateBooleanOption("IgnoreOptions", false);
            TreatListAsExcludeOption = CreateBooleanOption("TreatListAsExclude", false);
            TreatFilterAsExcludeOption = CreateBooleanOption("TreatFilterAsExclude", false);
            TreatSyncListAsExcludeOption = CreateBooleanOption("TreatSyncListAsExclude", false);
            ShowSystemDatabaseOption = CreateBooleanOption("ShowSystemDatabase", true);
        }
    }
}
