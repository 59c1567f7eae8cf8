/*
 * Groups sixteen switches that tell the structure comparison which differences outside tables to
 * disregard, such as permissions, comments, whitespace, case and system objects. The constructor
 * registers each switch with the inherited CreateBooleanOption under a key equal to its property
 * name. It keeps the returned BooleanOption in a private field. Each public property forwards get
 * and set to that field, so the option objects are the only storage. Fields are declared in a
 * different order from the constructor calls, which has no effect because none of them has an
 * initializer.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureComparisonIgnoredOthers : OptionGroup
    {
        public OptionsStructureComparisonIgnoredOthers()
        {
            // Whitespace, case, invalid objects, system objects and database properties are the
            // only switches here that default to true. All the others start false.
            IgnorePermissionsOption = CreateBooleanOption("IgnorePermissions", false);
            IgnoreANSIOptionsOption = CreateBooleanOption("IgnoreANSIOptions", false);
            // IgnoreCaseInNames is a separate key from IgnoreCase further down, so setting one
            // leaves the other unchanged.
            IgnoreCaseInNamesOption = CreateBooleanOption("IgnoreCaseInNames", false);
            IgnoreWithEncryptionOption = CreateBooleanOption("IgnoreWithEncryption", false);
            IgnoreExtendedPropertiesOption = CreateBooleanOption("IgnoreExtendedProperties", false);
            IgnoreAuthorizationOption = CreateBooleanOption("IgnoreAuthorization", false);
            IgnoreCommentsOption = CreateBooleanOption("IgnoreComments", false);
            IgnoreSpaceOption = CreateBooleanOption("IgnoreSpace", true);
            IgnoreCaseOption = CreateBooleanOption("IgnoreCase", true);
            IgnoreInvalidObjectsOption = CreateBooleanOption("IgnoreInvalidObjects", true);
            IgnoreReplicationTriggersOption = CreateBooleanOption("IgnoreReplicationTriggers", false);
            IgnoreDmlTriggersOrderOption = CreateBooleanOption("IgnoreDmlTriggersOrder", false);
            IgnoreSystemObjectsOption = CreateBooleanOption("IgnoreSystemObjects", true);
            IgnoreServerAndDatabaseInSynonymsOption = CreateBooleanOption("IgnoreServerAndDatabaseInSynonyms", false);
            IgnoreDatabasePropertiesOption = CreateBooleanOption("IgnoreDatabaseProperties", true);
            IgnoreNewObjectsOption = CreateBooleanOption("IgnoreNewObjects", false);
        }

        /// <summary>
        /// One BooleanOption per switch, each assigned once in the constructor and never replaced
        /// afterwards. The properties below depend on these references staying the same.
        /// </summary>
        private BooleanOption IgnoreNewObjectsOption;
        private BooleanOption IgnoreDatabasePropertiesOption;
        private BooleanOption IgnorePermissionsOption;
        private BooleanOption IgnoreANSIOptionsOption;
        private BooleanOption IgnoreCaseInNamesOption;
        private BooleanOption IgnoreAuthorizationOption;
        private BooleanOption IgnoreWithEncryptionOption;
        private BooleanOption IgnoreExtendedPropertiesOption;
        private BooleanOption IgnoreCommentsOption;
        private BooleanOption IgnoreSystemObjectsOption;
        private BooleanOption IgnoreServerAndDatabaseInSynonymsOption;
        private BooleanOption IgnoreSpaceOption;
        private BooleanOption IgnoreCaseOption;
        private BooleanOption IgnoreInvalidObjectsOption;
        private BooleanOption IgnoreReplicationTriggersOption;
        private BooleanOption IgnoreDmlTriggersOrderOption;

        /// <summary>
        /// Defaults to false, so new objects take part in the comparison unless this is switched
        /// on.
        /// </summary>
        public bool IgnoreNewObjects
        {
            get { return IgnoreNewObjectsOption.Value; }
            set { IgnoreNewObjectsOption.Value = value; }
        }

        public bool IgnoreDatabaseProperties
        {
            get { return IgnoreDatabasePropertiesOption.Value; }
            set { IgnoreDatabasePropertiesOption.Value = value; }
        }

        public bool IgnorePermissions
        {
            get { return IgnorePermissionsOption.Value; }
            set { IgnorePermissionsOption.Value = value; }
        }

        public bool IgnoreANSIOptions
        {
            get { return IgnoreANSIOptionsOption.Value; }
            set { IgnoreANSIOptionsOption.Value = value; }
        }

        public bool IgnoreCaseInNames
        {
            get { return IgnoreCaseInNamesOption.Value; }
            set { IgnoreCaseInNamesOption.Value = value; }
        }

        public bool IgnoreAuthorization
        {
            get { return IgnoreAuthorizationOption.Value; }
            set { IgnoreAuthorizationOption.Value = value; }
        }

        public bool IgnoreWithEncryption
        {
            get { return IgnoreWithEncryptionOption.Value; }
            set { IgnoreWithEncryptionOption.Value = value; }
        }

        public bool IgnoreExtendedProperties
        {
            get { return IgnoreExtendedPropertiesOption.Value; }
            set { IgnoreExtendedPropertiesOption.Value = value; }
        }

        public bool IgnoreComments
        {
            get { return IgnoreCommentsOption.Value; }
            set { IgnoreCommentsOption.Value = value; }
        }

        public bool IgnoreSystemObjects
        {
            // Unlike the properties above, this one and the next reach their option through
            // AsBoolean instead of Value. Any difference between those two BooleanOption members
            // therefore shows up only in these two properties.
            get { return IgnoreSystemObjectsOption.AsBoolean; }
            set { IgnoreSystemObjectsOption.AsBoolean = value; }
        }

        public bool IgnoreServerAndDatabaseInSynonyms
        {
            get { return IgnoreServerAndDatabaseInSynonymsOption.AsBoolean; }
            set { IgnoreServerAndDatabaseInSynonymsOption.AsBoolean = value; }
        }

        public bool IgnoreSpace
        {
            get { return IgnoreSpaceOption.Value; }
            set { IgnoreSpaceOption.Value = value; }
        }

        public bool IgnoreCase
        {
            get { return IgnoreCaseOption.Value; }
            set { IgnoreCaseOption.Value = value; }
        }

        public bool IgnoreInvalidObjects
        {
            get { return IgnoreInvalidObjectsOption.Value; }
            set { IgnoreInvalidObjectsOption.Value = value; }
        }

        public bool IgnoreReplicationTriggers
        {
            get { return IgnoreReplicationTriggersOption.Value; }
            set { IgnoreReplicationTriggersOption.Value = value; }
        }

        public bool IgnoreDmlTriggersOrder
        {
            get { return IgnoreDmlTriggersOrderOption.Value; }
            set { IgnoreDmlTriggersOrderOption.Value = value; }
        }
    }
}
