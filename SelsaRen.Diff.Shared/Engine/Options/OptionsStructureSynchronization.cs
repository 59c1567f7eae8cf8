/*
 * Holds the switches that govern how synchronization scripts are built, such as dependent objects,
 * drop-and-create instead of alter, existence checks and tolerance of a failing pre-processing
 * script. Eight options are kept in private fields and read through them. ScriptUseForDatabase is
 * created without keeping the returned object and is found again by its key through the inherited
 * GetOption and GetOptionAsBoolean. Some properties read Value and others read AsBoolean on the
 * same BooleanOption type.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureSynchronization : OptionGroup
    {
        public OptionsStructureSynchronization()
        {
            // IncludeDependentObjects, ScriptUseForDatabase and IgnorePreProcessingScriptFailure
            // start true; the remaining six start false.
            IncludeDependentObjectsOption = CreateBooleanOption("IncludeDependentObjects", true);
            UseDropCreateInsteadOfAlterOption = CreateBooleanOption("UseDropCreateInsteadOfAlter", false);
            // UseDropCreateInsteadOfAlterTables is its own option, so setting
            // UseDropCreateInsteadOfAlter does not change it.
            UseDropCreateInsteadOfAlterTablesOption = CreateBooleanOption("UseDropCreateInsteadOfAlterTables", false);
            DisableDdlTriggersOption = CreateBooleanOption("DisableDdlTriggers", false);
            // The return value is discarded, so this option is reached later only by the name in
            // strScriptUseForDatabase. This call must run before ScriptUseForDatabase is read or
            // written.
            CreateBooleanOption(strScriptUseForDatabase, true);
            CheckForExistenceOption = CreateBooleanOption("CheckForExistence", false);
            AddWithEncryptionOption = CreateBooleanOption("AddWithEncryption", false);
            AddWithValuesOption = CreateBooleanOption("AddWithValues", false);
            IgnorePreProcessingScriptFailureOption = CreateBooleanOption("IgnorePreProcessingScriptFailure", true);
        }

        /// <summary>
        /// One constant serves both creation and lookup. Writing the literal separately in either
        /// place would make the lookup search under a different name from the one created.
        /// </summary>
        const string strScriptUseForDatabase = "ScriptUseForDatabase";

        private BooleanOption IncludeDependentObjectsOption;
        private BooleanOption UseDropCreateInsteadOfAlterOption;
        private BooleanOption UseDropCreateInsteadOfAlterTablesOption;
        private BooleanOption DisableDdlTriggersOption;
        private BooleanOption CheckForExistenceOption;
        private BooleanOption AddWithEncryptionOption;
        private BooleanOption AddWithValuesOption;
        private BooleanOption IgnorePreProcessingScriptFailureOption;

        public bool IncludeDependentObjects
        {
            get { return IncludeDependentObjectsOption.Value; }
            set { IncludeDependentObjectsOption.Value = value; }
        }

        public bool UseDropCreateInsteadOfAlter
        {
            get { return UseDropCreateInsteadOfAlterOption.Value; }
            set { UseDropCreateInsteadOfAlterOption.Value = value; }
        }

        public bool UseDropCreateInsteadOfAlterTables
        {
            get { return UseDropCreateInsteadOfAlterTablesOption.Value; }
            set { UseDropCreateInsteadOfAlterTablesOption.Value = value; }
        }

        public bool DisableDdlTriggers
        {
            get { return DisableDdlTriggersOption.Value; }
            set { DisableDdlTriggersOption.Value = value; }
        }

        public bool ScriptUseForDatabase
        {
            // Reads go through GetOptionAsBoolean and writes through GetOption(...).AsBoolean,
            // both keyed by the same constant.
            get { return GetOptionAsBoolean(strScriptUseForDatabase); }
            set { GetOption(strScriptUseForDatabase).AsBoolean = value; }
        }

        public bool CheckForExistence
        {
            // This property and the three below go through AsBoolean, whereas the four above use
            // Value.
            get { return CheckForExistenceOption.AsBoolean; }
            set { CheckForExistenceOption.AsBoolean = value; }
        }

        public bool AddWithEncryption
        {
            get { return AddWithEncryptionOption.AsBoolean; }
            set { AddWithEncryptionOption.AsBoolean = value; }
        }

        public bool AddWithValues
        {
            get { return AddWithValuesOption.AsBoolean; }
            set { AddWithValuesOption.AsBoolean = value; }
        }

        public bool IgnorePreProcessingScriptFailure
        {
            get { return IgnorePreProcessingScriptFailureOption.AsBoolean; }
            set { IgnorePreProcessingScriptFailureOption.AsBoolean = value; }
        }
    }
}
