/*
 * Groups the switches that tell the structure comparison which table-level differences to
 * disregard. These range from keys, indexes and constraints to storage details such as file
 * groups, compression and fill factor. The constructor creates twenty-nine BooleanOption objects
 * through the inherited CreateBooleanOption and keeps each one in a private field. Simple
 * properties forward get and set to a single field. Three composite properties write two options
 * at once but read back only the first. They have no storage of their own, so they can report a
 * value that differs from the second option.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureComparisonIgnoredTables : OptionGroup
    {
        public OptionsStructureComparisonIgnoredTables()
        {
            // Only IgnoreColumnOrders and IgnoreFillfactor start true; every other switch in this
            // group starts false. Each key matches its property name, except the lock escalation
            // option at the end of this constructor.
            IgnoreBoundDefaultsOption = CreateBooleanOption("IgnoreBoundDefaults", false);
            IgnoreBoundRulesOption = CreateBooleanOption("IgnoreBoundRules", false);
            IgnoreCollationsOption = CreateBooleanOption("IgnoreCollations", false);
            IgnoreColumnOrdersOption = CreateBooleanOption("IgnoreColumnOrders", true);
            IgnoreChecksOption = CreateBooleanOption("IgnoreChecks", false);
            IgnoreDefaultsOption = CreateBooleanOption("IgnoreDefaults", false);
            IgnoreConstraintNamesOption = CreateBooleanOption("IgnoreConstraintNames", false);
            IgnoreFileGroupsOption = CreateBooleanOption("IgnoreFileGroups", false);
            IgnoreDataCompressionOption = CreateBooleanOption("IgnoreDataCompression", false);
            IgnoreForeignKeysOption = CreateBooleanOption("IgnoreForeignKeys", false);
            IgnoreFullTextIndexesOption = CreateBooleanOption("IgnoreFullTextIndexes", false);
            // IgnoreIndexesName and IgnoreIndexes are separate options, so ignoring indexes does
            // not switch on ignoring index names, and the reverse also holds.
            IgnoreIndexesNameOption = CreateBooleanOption("IgnoreIndexesName", false);
            IgnoreIndexesOption = CreateBooleanOption("IgnoreIndexes", false);
            IgnorePrimaryKeysOption = CreateBooleanOption("IgnorePrimaryKeys", false);
            IgnoreSecondaryAttributesOption = CreateBooleanOption("IgnoreSecondaryAttributes", false);
            IgnoreStatisticsOption = CreateBooleanOption("IgnoreStatistics", false);
            IgnoreUniquesOption = CreateBooleanOption("IgnoreUniques", false);
            IgnoreUserDefinedDataTypesOption = CreateBooleanOption("IgnoreUserDefinedDataTypes", false);

            // This block of storage and constraint detail switches is independent of the switches
            // above. For example, IgnoreForeignKeysActions does not follow IgnoreForeignKeys.
            IgnoreFillfactorOption = CreateBooleanOption("IgnoreFillfactor", true);
            IgnoreIndexSortOrderOption = CreateBooleanOption("IgnoreIndexSortOrder", false);
            IgnoreIndexLockOption = CreateBooleanOption("IgnoreIndexLock", false);
            IgnoreNotForReplicationOption = CreateBooleanOption("IgnoreNotForReplication", false);
            IgnoreWithNoCheckOption = CreateBooleanOption("IgnoreWithNoCheck", false);
            IgnoreForeignKeysActionsOption = CreateBooleanOption("IgnoreForeignKeysActions", false);

            // Ignoring identity and ignoring its seed and increment are two separate options.
            // Setting IgnoreIdentity leaves IgnoreIdentitySeedAndIncrement as it was.
            IgnoreIdentitySeedAndIncrementOption = CreateBooleanOption("IgnoreIdentitySeedAndIncrement", false);
            IgnoreIdentityOption = CreateBooleanOption("IgnoreIdentity", false);
            IgnoreChangeTrackingOption = CreateBooleanOption("IgnoreChangeTracking", false);

            // IgnoreNextFileGroups is its own option and does not change with IgnoreFileGroups.
            IgnoreNextFileGroupsOption = CreateBooleanOption("IgnoreNextFileGroups", false);
            // The property is IgnoreLockEscalation, but the stored key is "IgnoreEscalation". Any
            // code that looks this option up by key must use the stored string.
            IgnoreLockEscalationOption = CreateBooleanOption("IgnoreEscalation", false);
        }
        
        /// <summary>
        /// Twenty-nine fields, one per option created in the constructor. Declaration order differs
        /// from creation order, which has no effect because none of the fields has an initializer.
        /// </summary>
        private BooleanOption IgnoreLockEscalationOption;
        private BooleanOption IgnoreBoundDefaultsOption;
        private BooleanOption IgnoreBoundRulesOption;
        private BooleanOption IgnoreCollationsOption;
        private BooleanOption IgnoreColumnOrdersOption;
        private BooleanOption IgnoreChecksOption;
        private BooleanOption IgnoreDefaultsOption;
        private BooleanOption IgnoreConstraintNamesOption;
        private BooleanOption IgnoreFileGroupsOption;
        private BooleanOption IgnoreDataCompressionOption;
        private BooleanOption IgnoreChangeTrackingOption;
        private BooleanOption IgnoreNextFileGroupsOption;
        private BooleanOption IgnoreForeignKeysOption;
        private BooleanOption IgnoreFullTextIndexesOption;
        private BooleanOption IgnoreIndexesNameOption;
        private BooleanOption IgnoreIndexesOption;
        private BooleanOption IgnorePrimaryKeysOption;
        private BooleanOption IgnoreSecondaryAttributesOption;
        private BooleanOption IgnoreStatisticsOption;
        private BooleanOption IgnoreUniquesOption;
        private BooleanOption IgnoreUserDefinedDataTypesOption;
        private BooleanOption IgnoreFillfactorOption;
        private BooleanOption IgnoreIndexSortOrderOption;
        private BooleanOption IgnoreIndexLockOption;
        private BooleanOption IgnoreNotForReplicationOption;
        private BooleanOption IgnoreWithNoCheckOption;
        private BooleanOption IgnoreForeignKeysActionsOption;
        private BooleanOption IgnoreIdentitySeedAndIncrementOption;
        private BooleanOption IgnoreIdentityOption;

        /// <summary>
        /// The setter writes the same value to both the bound defaults and the bound rules options,
        /// but the getter returns IgnoreBoundDefaults alone. Example: setting IgnoreBoundRules to
        /// true by itself leaves this property reading false. Setting this property to false then
        /// clears both options.
        /// </summary>
        public bool IgnoreBoundDefaultsAndRules
        {
            get { return IgnoreBoundDefaults; }
            set
            {
                IgnoreBoundDefaults = value;
                IgnoreBoundRules = value;
            }
        }

        /// <summary>
        /// Reads and writes the option stored under "IgnoreEscalation".
        /// </summary>
        public bool IgnoreLockEscalation
        {
            get { return IgnoreLockEscalationOption.Value; }
            set { IgnoreLockEscalationOption.Value = value; }
        }

        public bool IgnoreBoundDefaults
        {
            get { return IgnoreBoundDefaultsOption.Value; }
            set { IgnoreBoundDefaultsOption.Value = value; }
        }

        public bool IgnoreBoundRules
        {
            get { return IgnoreBoundRulesOption.Value; }
            set { IgnoreBoundRulesOption.Value = value; }
        }

        /// <summary>
        /// Has the same body as IgnoreBoundDefaultsAndRules under a different spelling. Both names
        /// write the same two options and read IgnoreBoundDefaults, so either one has the same
        /// effect.
        /// </summary>
        public bool IgnoreBoundDefaulltsAndRules
        {
            get { return IgnoreBoundDefaults; }
            set
            {
                IgnoreBoundDefaults = value;
                IgnoreBoundRules = value;
            }
        }

        public bool IgnoreCollations
        {
            get { return IgnoreCollationsOption.Value; }
            set { IgnoreCollationsOption.Value = value; }
        }

        public bool IgnoreColumnOrders
        {
            get { return IgnoreColumnOrdersOption.Value; }
            set { IgnoreColumnOrdersOption.Value = value; }
        }

        public bool IgnoreChecks
        {
            get { return IgnoreChecksOption.Value; }
            set { IgnoreChecksOption.Value = value; }
        }

        public bool IgnoreDefaults
        {
            get { return IgnoreDefaultsOption.Value; }
            set { IgnoreDefaultsOption.Value = value; }
        }

        /// <summary>
        /// The setter writes both options, but the getter reads IgnoreChecks only. With
        /// IgnoreChecks false and IgnoreDefaults true, it returns false.
        /// </summary>
        public bool IgnoreChecksAndDefaults
        {
            get { return IgnoreChecks; }
            set
            {
                IgnoreChecks = value;
                IgnoreDefaults = value;
            }
        }

        public bool IgnoreConstraintNames
        {
            get { return IgnoreConstraintNamesOption.Value; }
            set { IgnoreConstraintNamesOption.Value = value; }
        }

        public bool IgnoreFileGroups
        {
            get { return IgnoreFileGroupsOption.Value; }
            set { IgnoreFileGroupsOption.Value = value; }
        }

        public bool IgnoreDataCompression
        {
            get { return IgnoreDataCompressionOption.Value; }
            set { IgnoreDataCompressionOption.Value = value; }
        }

        public bool IgnoreChangeTracking
        {
            get { return IgnoreChangeTrackingOption.Value; }
            set { IgnoreChangeTrackingOption.Value = value; }
        }

        public bool IgnoreNextFileGroups
        {
            get { return IgnoreNextFileGroupsOption.Value; }
            set { IgnoreNextFileGroupsOption.Value = value; }
        }

        public bool IgnoreForeignKeys
        {
            get { return IgnoreForeignKeysOption.Value; }
            set { IgnoreForeignKeysOption.Value = value; }
        }

        public bool IgnoreFullTextIndexes
        {
            get { return IgnoreFullTextIndexesOption.Value; }
            set { IgnoreFullTextIndexesOption.Value = value; }
        }

        public bool IgnoreIndexesName
        {
            get { return IgnoreIndexesNameOption.Value; }
            set { IgnoreIndexesNameOption.Value = value; }
        }

        public bool IgnoreIndexes
        {
            get { return IgnoreIndexesOption.Value; }
            set { IgnoreIndexesOption.Value = value; }
        }

        public bool IgnorePrimaryKeys
        {
            get { return IgnorePrimaryKeysOption.Value; }
            set { IgnorePrimaryKeysOption.Value = value; }
        }

        public bool IgnoreSecondaryAttributes
        {
            get { return IgnoreSecondaryAttributesOption.Value; }
            set { IgnoreSecondaryAttributesOption.Value = value; }
        }

        public bool IgnoreStatistics
        {
            get { return IgnoreStatisticsOption.Value; }
            set { IgnoreStatisticsOption.Value = value; }
        }

        public bool IgnoreUniques
        {
            get { return IgnoreUniquesOption.Value; }
            set { IgnoreUniquesOption.Value = value; }
        }

        public bool IgnoreUserDefinedDataTypes
        {
            get { return IgnoreUserDefinedDataTypesOption.Value; }
            set { IgnoreUserDefinedDataTypesOption.Value = value; }
        }

        public bool IgnoreFillfactor
        {
            get { return IgnoreFillfactorOption.Value; }
            set { IgnoreFillfactorOption.Value = value; }
        }

        public bool IgnoreIndexSortOrder
        {
            get { return IgnoreIndexSortOrderOption.Value; }
            set { IgnoreIndexSortOrderOption.Value = value; }
        }

        public bool IgnoreIndexLock
        {
            get { return IgnoreIndexLockOption.Value; }
            set { IgnoreIndexLockOption.Value = value; }
        }

        public bool IgnoreNotForReplication
        {
            get { return IgnoreNotForReplicationOption.Value; }
            set { IgnoreNotForReplicationOption.Value = value; }
        }

        public bool IgnoreWithNoCheck
        {
            get { return IgnoreWithNoCheckOption.Value; }
            set { IgnoreWithNoCheckOption.Value = value; }
        }

        public bool IgnoreForeignKeysActions
        {
            get { return IgnoreForeignKeysActionsOption.Value; }
            set { IgnoreForeignKeysActionsOption.Value = value; }
        }

        public bool IgnoreIdentitySeedAndIncrement
        {
            get { return IgnoreIdentitySeedAndIncrementOption.Value; }
            set { IgnoreIdentitySeedAndIncrementOption.Value = value;   }
        }

        public bool IgnoreIdentity
        {
            get { return IgnoreIdentityOption.Value; }
            set { IgnoreIdentityOption.Value = value; }
        }
    }
}
