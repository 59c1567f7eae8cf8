/*
 * Exposes seven boolean settings as plain properties, each forwarding get and set to a
 * BooleanOption field that the other part of this class creates in its constructor. Nothing is
 * cached here, so a read returns the option object's current Value.
 */
namespace SelsaRen.Diff.Engine.Options
{
    public partial class OptionsCommonGeneral
    {
        /// <summary>
        /// Starts true because the constructor creates IncludeErrorOption with that default;
        /// assigning false changes the shared option object itself.
        /// </summary>
        public bool IncludeError
        {
            get
            {
                return IncludeErrorOption.Value;
            }
            set
            {
                IncludeErrorOption.Value = value;
            }
        }
        public bool AutoCompare
        {
            get
            {
                return AutoCompareOption.Value;
            }
            set
            {
                AutoCompareOption.Value = value;
            }
        }

        /// <summary>
        /// Also starts true, while the other properties here start false.
        /// </summary>
        public bool ShowSystemDatabase
        {
            get
            {
                return ShowSystemDatabaseOption.Value;
            }
            set
            {
                ShowSystemDatabaseOption.Value = value;
            }
        }

        public bool IgnoreOptions
        {
            get
            {
                return IgnoreOptionsOption.Value;
            }
            set
            {
                IgnoreOptionsOption.Value = value;
            }
        }

        /// <summary>
        /// TreatListAsExclude, TreatFilterAsExclude and TreatSyncListAsExclude each wrap their own
        /// option, so setting one leaves the other two unchanged.
        /// </summary>
        public bool TreatListAsExclude
        {
            get
            {
                return TreatListAsExcludeOption.Value;
            }
            set
            {
                TreatListAsExcludeOption.Value = value;
            }
        }

        public bool TreatFilterAsExclude
        {
            get
            {
                return TreatFilterAsExcludeOption.Value;
            }
            set
            {
                TreatFilterAsExcludeOption.Value = value;
            }
        }

        public bool TreatSyncListAsExclude
        {
            get
            {
                return TreatSyncListAsExcludeOption.Value;
            }
            set
            {
                TreatSyncListAsExcludeOption.Value = value;
            }
        }
    }
}
