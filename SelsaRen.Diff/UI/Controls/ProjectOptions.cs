/*
 * Builds the project settings panel. Init fills a scrollable panel with groups of option controls,
 * and hands each control one section object of an Options instance. Each group registered through
 * Add is kept in m_groups. LoadOptions, SaveOptions and SetDefault forward to every registered
 * group in the order the groups were added. Options that affect comparison receive
 * CompareOptionsChangedCallback, which writes all groups back and then raises the inherited
 * options-changed notification. The options-taking constructor runs InitializeComponent and then
 * Init, while the parameterless one leaves Init to the caller; CheckOptions depends on Init having
 * created the script header option.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Options.TransferOptions;
using SelsaRen.Diff.Extensibility;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Diff.Application.Controls;
using SelsaRen.Diff.UI.Controls.Synchronize;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Control that contains all settings that can be configured for a project
    /// </summary>
    public class ProjectOptions : AxDiffUserControl
    {
        #region Fields
        
        /// <summary>
        /// Top-level groups in the order Add received them; the load, save and default loops walk
        /// this list, so a group missing from it is skipped by all three.
        /// </summary>
        private readonly List<axGroup> m_groups = new List<axGroup>();
		/// <summary>
		/// Kept in a field, unlike the other option controls, because CheckOptions validates it
		/// after Init; it stays null until Init runs.
		/// </summary>
		private axScriptHeaderOption m_axScriptHeaderOption;
        /// <summary>
        /// The options object whose sections are handed to the option controls when Init runs.
        /// </summary>
        private SelsaRen.Diff.Engine.Options.Options m_options;
        /// <summary>
        /// Scrollable host that fills the control; every top-level group is docked inside it.
        /// </summary>
        private XtraScrollableControl pnlMain;

        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Builds the whole panel straight away for the given options; passing null makes Init
        /// create a fresh Options instance.
        /// </summary>
        public ProjectOptions(SelsaRen.Diff.Engine.Options.Options options)
        {
            // Must come before Init, because Init reads and sizes against pnlMain, which is
            // created here.
            InitializeComponent();
            m_options = options;
            Init();
        }

        /// <summary>
        /// Creates only the empty panel and skips Init. A caller must set Options and call Init
        /// before loading, saving or calling CheckOptions, or those calls find no groups or a null
        /// header option.
        /// </summary>
        public ProjectOptions()
		{
			InitializeComponent();
		}

        #endregion

        #region Properties
        
        /// <summary>
        /// Gets or sets the options
        /// </summary>
        public SelsaRen.Diff.Engine.Options.Options Options
        {
            get
            {
                return m_options;
            }
            // Only replaces the reference. Controls built by an earlier Init still hold the
            // section objects they were given then, so a new value reaches them only through a new
            // Init.
            set
            {
                m_options = value;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Passed to the comparison-related options as their change handler, so a change in one of
        /// them takes effect at once instead of waiting for an outside SaveOptions call.
        /// </summary>
        public void CompareOptionsChangedCallback()
        {
            // Saves every group, not just the one that changed, so m_options is fully current
            // before listeners are told about the change.
            SaveOptions();
            RaiseOptionsChanged();
        }

        /// <summary>
        /// Builds the five top-level groups and hands each option control its section of m_options.
        /// Every call appends a fresh set of groups to m_groups and pnlMain, and nothing here
        /// clears the ones already there.
        /// </summary>
        public void Init()
        {
            // Falls back to a new Options instance so the section lookups below never dereference
            // null.
            if (m_options == null)
            {
                m_options = new SelsaRen.Diff.Engine.Options.Options();
            }
            pnlMain.Left = 0;
            pnlMain.Top = 0;

            axGroup grp;

            #region Synchronization options ownership
            // Each group gets a header and two offsets for its header and first child; the numbers
            // adjust the layout per group and differ from group to group.
            grp = new axGroup(ControlStrings.IncludeOwnersInScript);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));

            // This group holds a single control, built from the StructureSynchronizationOwners
            // section.
            grp.Add(new AxStructSyncOwnersOptions(m_options.StructureSynchronizationOwners));

            Add(grp, 8);
            #endregion
            
            #region Output script options
            grp = new axGroup(ControlStrings.OutputElements);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));

            // Created before it is added so the field can be used later by CheckOptions.
            m_axScriptHeaderOption = new axScriptHeaderOption(m_options.ScriptHeader);
            grp.Add(m_axScriptHeaderOption);

            // Boolean options are built from a display name, a key string, the section object that
            // holds the setting, a flag, a description and an SQL example; these two also pass a
            // trailing true.
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.Comments),
                "SuppressComments", m_options.CommonOutputScript,
                true, ControlStrings.CommentsDesc, SqlExamples.SuppressComments, true));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.PrintStatements),
                "SuppressPrintStatements", m_options.CommonOutputScript,
                true, ControlStrings.PrintStatementDesc, SqlExamples.SuppressPrintStatements, true));


            Add(grp, 7);

            #endregion
            
            #region Synchronization options
            grp = new axGroup(ControlStrings.SynchronizationOptions);
            grp.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));

            // Synchronization options get no change callback, so their edits reach m_options only
            // when SaveOptions is called from outside.
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.AddWithEncryption),
                    "AddWithEncryption", m_options.StructureSynchronization, false,
                    "The WITH ENCRYPTION clause is added to SQL statements in a synchronization script", SqlExamples.AddWithEncryption));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.AddWithValues),
                    "AddWithValues", m_options.StructureSynchronization, false, ControlStrings.AddWithValuesDesc, SqlExamples.AddWithValues));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.CheckForObjectExistence), 
                    "CheckForExistence", m_options.StructureSynchronization, false, 
                    "The IF EXISTS statement is added to the synchronization script to verify the object existence before the DROP, CREATE or ALTER statements", 
                    SqlExamples.CheckForExistence));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.DisableDDLTriggers),
                    "DisableDdlTriggers", m_options.StructureSynchronization, false, 
                    "DDL triggers that may cause problems during synchronization are disabled in a destination data source. The option is available only for SQL Server 2005 and up", 
                    SqlExamples.DisableDDLTriggers));

            // The cast makes null bind to the string-typed example parameter when the constructor
            // overload is chosen, so this option is shown without an SQL example.
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnorePreProcessingScriptFailure),
                "IgnorePreProcessingScriptFailure", m_options.StructureSynchronization, true, 
                "If this option is checked, in case of pre-processing script execution failure, application will ignore this and automatically continue with synchronization script execution", 
                (string)null));

            // This option sits in the synchronization group but is stored in the CommonGeneral
            // section; the visible group does not decide the section.
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.IncludeTransactionHandling),
                    "IncludeError", m_options.CommonGeneral, true, 
                    "Error handling statements with Rollback/Commit commands depending on the success or failure of the synchronization are added to the synchronization script ", 
                    SqlExamples.IncludeError));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.IncludeDependentDatabaseObjects),
                    "IncludeDependentObjects", m_options.StructureSynchronization, true, 
                    "Dependent database objects will be included in the synchronization script, even if they were unchecked for the synchronization process", 
                    SqlExamples.IncludeDependentObjects));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.ScriptUSEForDatabase),
                    "ScriptUseForDatabase", m_options.StructureSynchronization, true, "The USE statement is added to a synchronization script", SqlExamples.ScriptUseForDatabase));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.UseDropCreateStatement),
                    "UseDropCreateInsteadOfAlter", m_options.StructureSynchronization, false, 
                    "The DROP/CREATE statements are used in a synchronization script when a database object (procedure, function, trigger or view) is to be created in a destination data source. The ALTER statement is used otherwise", 
                    SqlExamples.UseDropCreateInsteadOfAlter));
            grp.Add(new axBooleanOption(GetOptionName(ControlStrings.UseDropCreateTablesStatement),
                    "UseDropCreateInsteadOfAlterTables", m_options.StructureSynchronization, false, 
                    "The DROP/CREATE statements are used in a synchronization script when a table is to be created in a destination data source. The ALTER statement is used otherwise", 
                    SqlExamples.UseDropCreateInsteadOfAlterTable));
            
            Add(grp, 6);
            #endregion

            #region Structure Renaming
            grp = new axGroup(ControlStrings.RenamedColumnDetection);
            // Only this group scales its child offset through HighDpi; the other groups pass fixed
            // pixel values.
            grp.OffsetHeaderAndStartingLocation(new Point(0, 5), new Point(0, HighDpi.GetSizeDpiScaled(-3)));

            axOption opt;
            // One numeric control covers two keys, AssociateSimilar and DegreeOfSimilarity, in the
            // StructureRenaming section. The integers 1, 99 and 80 are passed to
            // axNumericUpDownOption, and a change triggers the compare callback.
            opt = new axNumericUpDownOption(GetOptionName(ControlStrings.AssociateColumns), "AssociateSimilar", "DegreeOfSimilarity", m_options.StructureRenaming,
                false, ControlStrings.SimilarityThreshold, 1, 99, 80, ControlStrings.AssociateColumnsDesc, CompareOptionsChangedCallback);
            grp.Add(opt);

            Add(grp, 5);
            #endregion

            #region Structure comparison options

            // An outer group that holds four nested groups. Only this outer group is passed to
            // Add, so the loops over m_groups reach the nested ones only through it.
            grp = new axGroup("Ignore comparison options");
            grp.OffsetHeaderAndStartingLocation(new Point(0, -7), new Point(1, -18));

            // Each nested group is made 10 pixels narrower than the panel: with the designer size
            // of 570, the width comes out as 560. The width is read at this moment, so later
            // resizing of the panel does not change it here.
            axGroup grp2 = new axGroup(ControlStrings.IgnoredScriptObjects);
            grp2.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            grp2.Width = pnlMain.Width - 10;


            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCase),
                "IgnoreCase", m_options.StructureComparisonIgnoredOthers,
                true, ControlStrings.IgnoreCaseDesc, SqlExamples.IgnoreCase, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreComments), "IgnoreComments", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreCommentsDesc, SqlExamples.IgnoreComments, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreInvalidObjects),
                "IgnoreInvalidObjects", m_options.StructureComparisonIgnoredOthers,
                true, ControlStrings.IgnoreInvalidObjectTooltipDesc, SqlExamples.IgnoreInvalidObjects, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWhiteSpace), "IgnoreSpace", m_options.StructureComparisonIgnoredOthers,
                 true, ControlStrings.IgnoreWhiteSpaceDesc, SqlExamples.IgnoreWhiteSpace, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWithEncryption), "IgnoreWithEncryption", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreWithEncryptionDesc, SqlExamples.IgnoreWithEncryption, CompareOptionsChangedCallback));

            // Nested groups go into the outer group with grp.Add, not through ProjectOptions.Add,
            // so they get no tab order or docking from this class.
            grp.Add(grp2);


            grp2 = new axGroup(ControlStrings.IgnoredGeneralAttributes);
            grp2.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            grp2.Width = pnlMain.Width - 10;


            // ignore ANSI options
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAnsiOptions), "IgnoreANSIOptions", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreAnsiOptionsDesc, SqlExamples.IgnoreAnsiOptions, CompareOptionsChangedCallback));

            //ignore authorization
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAuthorization), "IgnoreAuthorization", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreAuthorizationDesc, SqlExamples.IgnoreAuthorization, CompareOptionsChangedCallback));

            // ignore bounds rules and defaults
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreBoundRulesDefaults), "IgnoreBoundDefaultsAndRules", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreBoundRulesDefaultsDesc, SqlExamples.IgnoreBoundRulesDefaults, CompareOptionsChangedCallback));

            //ignore case in names
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCaseInNames), "IgnoreCaseInNames", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreCaseInNamesStructDesc, SqlExamples.IgnoreCaseInNames, CompareOptionsChangedCallback));

            //ignore database properties
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDatabaseProperties), "IgnoreDatabaseProperties", m_options.StructureComparisonIgnoredOthers,
                true, ControlStrings.IgnoreDatabaseExtendedPropertiesDesc, SqlExamples.IgnoreDatabaseExtendedProperties, CompareOptionsChangedCallback));

            //ignore extended properties
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreExtendedProps), "IgnoreExtendedProperties", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreExtendedPropsDesc, SqlExamples.IgnoreExtendedProps, CompareOptionsChangedCallback));

            //ignore permissions
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnorePermissions), "IgnorePermissions", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnorePermissionsDesc, SqlExamples.IgnorePermissions, CompareOptionsChangedCallback));

            // This general-attributes group mixes sections: the bound rules and defaults option
            // writes to StructureComparisonIgnoredTables, while its neighbours write to
            // StructureComparisonIgnoredOthers.
            grp.Add(grp2);

            // Same setup as the other nested groups, with width set before the offsets; the order
            // of those two calls does not matter here.
            grp2 = new axGroup(ControlStrings.IgnoredObjects);
            grp2.Width = pnlMain.Width - 10;
            grp2.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));


            // ignore objects
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreNewObjects), "IgnoreNewObjects", m_options.StructureComparisonIgnoredOthers,
              false, "Ignore newly added objects from a saved project file during the comparison and synchronization process", (string)null, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreReplicationTriggers), "IgnoreReplicationTriggers", m_options.StructureComparisonIgnoredOthers,
              false, ControlStrings.IgnoreReplicationTriggersDesc, SqlExamples.IgnoreReplicationTriggers, CompareOptionsChangedCallback));

            // All options in this nested group write to StructureComparisonIgnoredOthers and
            // notify through the compare callback.
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreServerAndDatabaseInSynonyms), "IgnoreServerAndDatabaseInSynonyms",
                m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreServerAndDatabaseInSynonymsDesc,
                SqlExamples.IgnoreServerAndDatabaseInSynonyms, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreSystemObjects), "IgnoreSystemObjects", m_options.StructureComparisonIgnoredOthers,
                true, ControlStrings.IgnoreSystemObjectsDesc, SqlExamples.IgnoreSystemObjects, CompareOptionsChangedCallback));

            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDMLTriggerOrder), "IgnoreDmlTriggersOrder", m_options.StructureComparisonIgnoredOthers,
                false, ControlStrings.IgnoreDMLTriggerOrderDesc, SqlExamples.IgnoreDMLTriggerOrder, CompareOptionsChangedCallback));

            grp.Add(grp2);



            // Every option in this nested group writes to the StructureComparisonIgnoredTables
            // section.
            grp2 = new axGroup(ControlStrings.IgnoredTableAttributes);
            grp2.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
            grp2.Width = pnlMain.Width - 10;

            //ignore index sort order
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAscDescForIndexColumns), "IgnoreIndexSortOrder", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreAscDescForIndexColumnsDesc, SqlExamples.IgnoreAscDescForIndexColumns, CompareOptionsChangedCallback));

            //ignore checks and defaults
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreChecksAndDefaults), "IgnoreChecksAndDefaults", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreChecksAndDefaultsDesc, SqlExamples.IgnoreChecksAndDefaults, CompareOptionsChangedCallback));

            //ignore change tracking
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreChangeTracking), "IgnoreChangeTracking", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreChangeTrackingDesc, SqlExamples.IgnoreChangeTracking, CompareOptionsChangedCallback));

            //ignore collations
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCollations), "IgnoreCollations", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreCollationsDesc, SqlExamples.IgnoreCollation, CompareOptionsChangedCallback));

            //ignore column order
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreColumnOrders), "IgnoreColumnOrders", m_options.StructureComparisonIgnoredTables,
                true, ControlStrings.IgnoreColumnOrdersDesc, SqlExamples.IgnoreColumnOrder, CompareOptionsChangedCallback));

            //ignore constraints names
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreConstraintNames), "IgnoreConstraintNames", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreConstraintNamesDesc, SqlExamples.IgnoreConstraintNames, CompareOptionsChangedCallback));

            //ignore dataspaces
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDataspaces), "IgnoreFileGroups", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreDataspacesDesc, SqlExamples.IgnoreDataspaces, CompareOptionsChangedCallback));
         
            //ignore data compression
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDataCompression), "IgnoreDataCompression", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreDataCompressionDesc, SqlExamples.IgnoreDataCompression, CompareOptionsChangedCallback));

            //ignore fillfactors
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreFillfactor), "IgnoreFillfactor", m_options.StructureComparisonIgnoredTables,
                true, ControlStrings.IgnoreFillfactorDesc, SqlExamples.IgnoreFillFactorAttribute, CompareOptionsChangedCallback));

            //ignore foreign keys actions
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeysActions), "IgnoreForeignKeysActions", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreForeignKeysActionsDesc, SqlExamples.IgnoreForeignKeyActions, CompareOptionsChangedCallback));

            //ignore foreign keys
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeys), "IgnoreForeignKeys", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreForeignKeysDesc, SqlExamples.IgnoreFKs, CompareOptionsChangedCallback));

            //ignore full text indexes
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreFullTextIndexes), "IgnoreFullTextIndexes", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreFullTextIndexesDesc, SqlExamples.IgnoreFullTextIndexes, CompareOptionsChangedCallback));

            // ignore identity
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIdentity), "IgnoreIdentity", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreIdentityDesc, SqlExamples.IgnoreIdentityPropertyOnColumns, CompareOptionsChangedCallback));

            // ignore identity seed and increments
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIdentitySeedAndIncrement), "IgnoreIdentitySeedAndIncrement", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreIdentitySeedAndIncrementDesc, SqlExamples.IgnoreIdentitySeed, CompareOptionsChangedCallback));

            //ignore indexes
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexes), "IgnoreIndexes", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreIndexesDesc, SqlExamples.IgnoreIndexes, CompareOptionsChangedCallback));

            //ignore indexes name
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexesName), "IgnoreIndexesName", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreIndexesNameDesc, SqlExamples.IgnoreIndexesName, CompareOptionsChangedCallback));

            //ignore lock escalation
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreLockEscalation), "IgnoreLockEscalation", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreLockEscalationkDesc, SqlExamples.IgnoreLockEscalationkDesc, CompareOptionsChangedCallback));

            //ignore next file groups
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreNextFileGroups), "IgnoreNextFileGroups", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreNextFileGroupsDesc, SqlExamples.IgnoreNextFileGroups, CompareOptionsChangedCallback));

            //ignore not for replication
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreNotForReplication), "IgnoreNotForReplication", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreNotForReplicationDesc, SqlExamples.IgnoreNotForReplication, CompareOptionsChangedCallback));

            // ignore index lock
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexLock), "IgnoreIndexLock", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreIndexLockDesc, SqlExamples.IgnoreLockPropertiesOfIndexes, CompareOptionsChangedCallback));

            //ignore primary keys
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnorePrimaryKeys), "IgnorePrimaryKeys", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnorePrimaryKeysDesc, SqlExamples.IgnorePK, CompareOptionsChangedCallback));

            //ignore secondary attributes
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreSecondaryAttributes), "IgnoreSecondaryAttributes", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreSecondaryAttributesDesc, SqlExamples.IgnoreSecondaryAttributes, CompareOptionsChangedCallback));

            //ignore statistics
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreStatistics), "IgnoreStatistics", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreStatisticsDesc, SqlExamples.IgnoreStat, CompareOptionsChangedCallback));

            //ignore unique
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreUniques), "IgnoreUniques", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreUniquesDesc, SqlExamples.IgnoreUKs, CompareOptionsChangedCallback));

            //ignore user defined data types
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreUserDefinedDataTypes), "IgnoreUserDefinedDataTypes", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreUserDefinedDataTypesDesc, SqlExamples.IgnoreUserDefinedDataTypes, CompareOptionsChangedCallback));

            //ignore "with" no check
            grp2.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWithNoCheck), "IgnoreWithNoCheck", m_options.StructureComparisonIgnoredTables,
                false, ControlStrings.IgnoreWithNoCheckDesc, SqlExamples.IgnoreWithNoCheck, CompareOptionsChangedCallback));

            // Registered last among the nested groups, so it is the fourth child handed to the
            // outer group.
            grp.Add(grp2);

            // The tab orders run 8, 7, 6, 5, 4 in the order the groups are added. Because every
            // group docks to the top of pnlMain, this order decides where each group is placed.
            Add(grp, 4);
            #endregion
        }

        /// <summary>
        /// Each group refreshes its controls from its section objects; dontChangeDirty is passed
        /// through unchanged, and its meaning is set by axGroup.
        /// </summary>
        public void LoadOptions(bool dontChangeDirty)
        {
            foreach (axGroup grp in m_groups)
            {
                grp.LoadOptions(dontChangeDirty);
            }
        }

        /// <summary>
        /// Writes control values back into the section objects, group by group, in m_groups order.
        /// </summary>
        public void SaveOptions()
        {
            foreach (axGroup grp in m_groups)
            {
                grp.SaveOptions();
            }
        }

        /// <summary>
        /// Resets every registered group; nothing is written into m_options until SaveOptions runs.
        /// </summary>
        public void SetDefault()
        {
            foreach (axGroup grp in m_groups)
            {
                grp.SetDefault();
            }
        }


        #endregion

        #region Private

        /// <summary>
        /// Validates only the script header option, the one control kept in a field. It needs Init
        /// to have run, because the field is null before that.
        /// </summary>
        internal bool CheckOptions()
        {
            return m_axScriptHeaderOption.ValidateOptions();
        }

        #region Handlers

        /// <summary>
        /// Registers the group for the load, save and default loops and places it in the panel; a
        /// group added straight to pnlMain would be shown but never loaded or saved.
        /// </summary>
        private void Add(axGroup gr, int tabOrder)
		{
			m_groups.Add(gr);
			gr.Padding = new Padding(0);
			gr.Margin = new Padding(0);
			gr.TabIndex = tabOrder;
			// Top docking stacks the groups edge to edge across the panel width, so their vertical
			// layout follows the add order rather than any set position.
			gr.Dock = DockStyle.Top;
			pnlMain.Controls.Add(gr);
		}

        /// <summary>
        /// Removes every ampersand, which is the WinForms access-key marker, so a label such as
        /// "&amp;Ignore case" becomes "Ignore case". A doubled "&amp;&amp;" is removed as well, and
        /// a null name throws.
        /// </summary>
        internal static string GetOptionName(string name)
        {
            return name.Replace("&", string.Empty);
        }

		#endregion

        /// <summary>
        /// Managed cleanup runs only when disposing is true, and base.Dispose runs in both cases.
        /// The base call also disposes child controls, including pnlMain and the groups inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fu != null)
                {
                    fu.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. pnlMain is created here so that Init can use it, and DPI
        /// auto-scaling is based on 96 DPI. Layout is suspended while properties are set, and
        /// ResumeLayout(false) skips an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new XtraScrollableControl();
            SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(570, 483);
            pnlMain.TabIndex = 1;
            pnlMain.TabStop = false;
            // 
            // ProjectOptions
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(pnlMain);
            Name = "ProjectOptions";
            Size = new Size(570, 483);
            ResumeLayout(false);
        }

        #endregion
    }
}
