/*
 * Builds a scrollable settings panel of grouped option editors for script output, synchronization,
 * renamed-column detection and ignore-during-comparison choices, each editor bound to a section of
 * one shared Options object. Init creates the groups, and Add registers each top-level group in
 * m_groups and docks it inside pnlMain. LoadOptions, SaveOptions and SetDefault then fan out to
 * those groups, which move values between the editors and the Options sections. Editors for
 * comparison settings carry CompareOptionsChangedCallback, so editing one writes every group back
 * into Options and then raises the options-changed notification. The control must be initialized
 * before CheckOptions, because the script-header editor only exists once Init has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.Shared;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.UI.Classes;
using OptionsChangedEvent = SelsaRen.Diff.Shared.DiffCommon.OptionsChangedEvent;

namespace SelsaRen.Diff.Shared.UI.Controls
{
	/// <summary>
	/// User control holding every project-level option editor; all of them read and write the
	/// single Options instance held in m_options.
	/// </summary>
	public class ProjectOptions : AxDiffUserControl
	{
		#region Constructor

		/// <summary>
		/// Builds the designer parts first, because Init places groups in pnlMain and reads its
		/// width, and then creates all editors from the given options.
		/// </summary>
		public ProjectOptions (SelsaRen.Diff.Shared.Engine.Options.Options options)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stored before Init so the editors are handed sections of this instance rather than a
			// fresh default Options.
			m_options = options;
			Init ();
		}

		/// <summary>
		/// Designer-only path: no groups are created here, so a caller using this constructor has
		/// to set Options and then call Init before loading, saving or validating.
		/// </summary>
		public ProjectOptions ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion //Constructor

		#region Fields (4)

		/// <summary>
		///  list of the groups in this form
		/// </summary>
		protected System.Collections.Generic.List<axGroup> m_groups = new System.Collections.Generic.List<axGroup>();

        /// <summary>
        /// Kept separately from the groups so CheckOptions can validate the script header without
        /// searching the group tree; null until Init runs.
        /// </summary>
        private axScriptHeaderOption m_axScriptHeaderOption;
        /// <summary>
        /// Shared settings object; every editor created by Init is handed one of its sections.
        /// </summary>
        private SelsaRen.Diff.Shared.Engine.Options.Options m_options;
        /// <summary>
        /// Scrollable host for the docked groups; the option list can grow past the 483-pixel
        /// designer height and scrolls instead of clipping.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl pnlMain;

        #endregion Fields

		#region Public Methods (8)

		/// <summary>
		/// Replaces only the reference: editors already created by Init keep the sections of the
		/// Options instance present when Init ran, so setting a new value afterwards does not
		/// rebind them.
		/// </summary>
		public SelsaRen.Diff.Shared.Engine.Options.Options Options
		{
			get
			{
				return m_options;
			}
			set
			{
				m_options = value;
			}		
		}

        /// <summary>
        /// Callback method for compare engine options 
        /// </summary>
        public void CompareOptionsChangedCallback()
        {
            // Saving comes first so m_options matches the UI before listeners are notified;
            // raising first would let them read the values from before the edit. Every group is
            // saved, not only the one that changed.
            SaveOptions();
            RaiseOptionsChanged();
        }

		/// <summary>
		/// Dynamically adds all the options that allows user to customize script generation
		/// </summary>
		public virtual void Init ()
		{
			// Without options a default Options instance is created, so the editors below always
			// receive non-null sections.
			if (m_options == null)
				m_options = new SelsaRen.Diff.Shared.Engine.Options.Options ();

			// Each call adds another full set of groups to m_groups and pnlMain; nothing created
			// earlier is removed.
			pnlMain.Left = 0;
			pnlMain.Top = 0;

			// Each editor gets a display name with '&' removed, a property name string and the
			// Options section it belongs to, so the group that shows an editor does not decide
			// where its value is stored.
			axGroup grStructSyncOwnerOptions = new axGroup (ControlStrings.IncludeOwnersInScript);
			// The offsets nudge the group's header and the start of its content by a few pixels;
			// every group below sets its own pair.
			grStructSyncOwnerOptions.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));
			grStructSyncOwnerOptions.Add (new AxStructSyncOwnersOptions (m_options.StructureSynchronizationOwners));
			// The tab orders passed to Add fall from 8 to 4; WinForms lays out Top-docked controls
			// starting from the last one added, so the last group sits at the top and tab order
			// runs top to bottom down the panel.
			Add (grStructSyncOwnerOptions, 8);

			axGroup grCommon = new axGroup (ControlStrings.OutputElements);
			grCommon.OffsetHeaderAndStartingLocation(new Point(0, 7), new Point(0, 2));
			// Kept in a field as well as added to the group, because CheckOptions validates this
			// editor directly.
			m_axScriptHeaderOption = new axScriptHeaderOption(m_options.ScriptHeader);
            grCommon.Add(m_axScriptHeaderOption);
			// Output and synchronization editors carry no change callback, so editing them does
			// not save or raise anything until SaveOptions is called from outside.
			grCommon.Add (new axBooleanOption (GetOptionName (ControlStrings.Comments), "SuppressComments", m_options.CommonOutputScript, true, ControlStrings.CommentsDesc, SqlExamples.SuppressComments, true));
			grCommon.Add (new axBooleanOption (GetOptionName (ControlStrings.PrintStatements), "SuppressPrintStatements", m_options.CommonOutputScript, true, ControlStrings.PrintStatementDesc, SqlExamples.SuppressPrintStatements, true));
			Add (grCommon, 7);

			axGroup grSyncOptions = new axGroup (ControlStrings.SynchronizationOptions);
			grSyncOptions.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
			// Synchronization editors mostly bind to StructureSynchronization; IncludeError below
			// binds to CommonGeneral even though it is shown in this group.
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.AddWithEncryption), "AddWithEncryption", m_options.StructureSynchronization, false, "The WITH ENCRYPTION clause is added to SQL statements in a synchronization script", SqlExamples.AddWithEncryption));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.AddWithValues), "AddWithValues", m_options.StructureSynchronization, false, ControlStrings.AddWithValuesDesc, SqlExamples.AddWithValues));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.CheckForObjectExistence), "CheckForExistence", m_options.StructureSynchronization, false, "The IF EXISTS statement is added to the synchronization script to verify the object existence before the DROP, CREATE or ALTER statements", SqlExamples.CheckForExistence));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.DisableDDLTriggers), "DisableDdlTriggers", m_options.StructureSynchronization, false, "DDL triggers that may cause problems during synchronization are disabled in a destination data source. The option is available only for SQL Server 2005 and up", SqlExamples.DisableDDLTriggers)); 
			// The cast gives the null argument the type string for overload resolution; this
			// option has no SQL example.
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnorePreProcessingScriptFailure), "IgnorePreProcessingScriptFailure", m_options.StructureSynchronization, true, "If this option is checked, in case of pre-processing script execution failure, application will ignore this and automatically continue with synchronization script execution", (string)null));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.IncludeTransactionHandling), "IncludeError", m_options.CommonGeneral, true, "Error handling statements with Rollback/Commit commands depending on the success or failure of the synchronization are added to the synchronization script ", SqlExamples.IncludeError));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.IncludeDependentDatabaseObjects), "IncludeDependentObjects", m_options.StructureSynchronization, true, "Dependent database objects will be included in the synchronization script, even if they were unchecked for the synchronization process", SqlExamples.IncludeDependentObjects));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.ScriptUSEForDatabase), "ScriptUseForDatabase", m_options.StructureSynchronization, true, "The USE statement is added to a synchronization script", SqlExamples.ScriptUseForDatabase));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.UseDropCreateStatement), "UseDropCreateInsteadOfAlter", m_options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a database object (procedure, function, trigger or view) is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlter));
			grSyncOptions.Add (new axBooleanOption (GetOptionName (ControlStrings.UseDropCreateTablesStatement), "UseDropCreateInsteadOfAlterTables", m_options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a table is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlterTable));
			Add (grSyncOptions, 6);

			axGroup grOther = new axGroup (ControlStrings.RenamedColumnDetection);
			// Only this vertical offset goes through HighDpi scaling; the other offsets in Init
			// are raw pixel values.
			grOther.OffsetHeaderAndStartingLocation(new Point(0, 5), new Point(0, HighDpi.GetSizeDpiScaled(-3)));
			// A checkbox paired with a numeric value; AssociateSimilar and DegreeOfSimilarity name
			// the two StructureRenaming properties it edits, and its callback saves and notifies
			// like the ignore options.
			axOption op = new axNumericUpDownOption (GetOptionName (ControlStrings.AssociateColumns), "AssociateSimilar", "DegreeOfSimilarity", m_options.StructureRenaming, false, ControlStrings.SimilarityThreshold, 1, 99, 80, ControlStrings.AssociateColumnsDesc, new OptionsChangedEvent(CompareOptionsChangedCallback));
			grOther.Add (op);
			Add (grOther, 5);

			// Container group: the four ignore groups below are added to it, not to this control,
			// so m_groups holds only this container for them, and load, save and defaults reach
			// them only through it.
			axGroup grMain = new axGroup ("Ignore comparison options");
			grMain.OffsetHeaderAndStartingLocation(new Point(0, -7), new Point(1, -18));

			axGroup grOt = new axGroup (ControlStrings.IgnoredScriptObjects);
			grOt.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
			// Width is read once here; with pnlMain filling a 570-pixel control this gives 570 -
			// 10 = 560, and it is not recomputed when the panel later resizes.
			grOt.Width = pnlMain.Width - 10;
			// Every ignore editor is wired to CompareOptionsChangedCallback, so toggling any of
			// them immediately writes all groups into m_options and raises the options-changed
			// notification.
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreCase), "IgnoreCase", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreCaseDesc, SqlExamples.IgnoreCase, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreComments), "IgnoreComments", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCommentsDesc, SqlExamples.IgnoreComments, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreInvalidObjects), "IgnoreInvalidObjects", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreInvalidObjectTooltipDesc, SqlExamples.IgnoreInvalidObjects, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreWhiteSpace), "IgnoreSpace", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreWhiteSpaceDesc, SqlExamples.IgnoreWhiteSpace, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreWithEncryption), "IgnoreWithEncryption", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreWithEncryptionDesc, SqlExamples.IgnoreWithEncryption, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grMain.Add(grOt);

			// The grOt variable is reused for each sub-group; the previous group is already held
			// by grMain, so reassigning it loses nothing.
			grOt = new axGroup (ControlStrings.IgnoredGeneralAttributes);
			grOt.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
			grOt.Width = pnlMain.Width - 10;
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreAnsiOptions), "IgnoreANSIOptions", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAnsiOptionsDesc, SqlExamples.IgnoreAnsiOptions, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreAuthorization), "IgnoreAuthorization", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAuthorizationDesc, SqlExamples.IgnoreAuthorization, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			// Bound to StructureComparisonIgnoredTables although listed among general attributes,
			// unlike its neighbours, which use StructureComparisonIgnoredOthers.
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreBoundRulesDefaults), "IgnoreBoundDefaultsAndRules", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreBoundRulesDefaultsDesc, SqlExamples.IgnoreBoundRulesDefaults, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreCaseInNames), "IgnoreCaseInNames", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCaseInNamesStructDesc, SqlExamples.IgnoreCaseInNames, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreDatabaseProperties), "IgnoreDatabaseProperties", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreDatabaseExtendedPropertiesDesc, SqlExamples.IgnoreDatabaseExtendedProperties, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreExtendedProps), "IgnoreExtendedProperties", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreExtendedPropsDesc, SqlExamples.IgnoreExtendedProps, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnorePermissions), "IgnorePermissions", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnorePermissionsDesc, SqlExamples.IgnorePermissions, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grMain.Add(grOt);

			// Width is set before the offsets here, unlike the sibling groups; the two calls set
			// separate properties.
			grOt = new axGroup (ControlStrings.IgnoredObjects);
			grOt.Width = pnlMain.Width - 10;
			grOt.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
			// The description is a literal and the SQL example is null, so this option shows no
			// example script.
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreNewObjects), "IgnoreNewObjects", m_options.StructureComparisonIgnoredOthers, false, "Ignore newly added objects from a saved project file during the comparison and synchronization process", null, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreReplicationTriggers), "IgnoreReplicationTriggers", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreReplicationTriggersDesc, SqlExamples.IgnoreReplicationTriggers, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreServerAndDatabaseInSynonyms), "IgnoreServerAndDatabaseInSynonyms", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreServerAndDatabaseInSynonymsDesc, SqlExamples.IgnoreServerAndDatabaseInSynonyms, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreSystemObjects), "IgnoreSystemObjects", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreSystemObjectsDesc, SqlExamples.IgnoreSystemObjects, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreDMLTriggerOrder), "IgnoreDmlTriggersOrder", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreDMLTriggerOrderDesc, SqlExamples.IgnoreDMLTriggerOrder, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grMain.Add(grOt);
			
			// Table-attribute editors bind to StructureComparisonIgnoredTables; this is the
			// longest group and fills most of the scrolled height.
			grOt = new axGroup (ControlStrings.IgnoredTableAttributes);
			grOt.OffsetHeaderAndStartingLocation(new Point(0, 1), new Point(0, -2));
			grOt.Width = pnlMain.Width - 10;
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreAscDescForIndexColumns), "IgnoreIndexSortOrder", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreAscDescForIndexColumnsDesc, SqlExamples.IgnoreAscDescForIndexColumns, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreChecksAndDefaults), "IgnoreChecksAndDefaults", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChecksAndDefaultsDesc, SqlExamples.IgnoreChecksAndDefaults, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreChangeTracking), "IgnoreChangeTracking", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChangeTrackingDesc, SqlExamples.IgnoreChangeTracking, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreCollations), "IgnoreCollations", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreCollationsDesc, SqlExamples.IgnoreCollation, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreColumnOrders), "IgnoreColumnOrders", m_options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreColumnOrdersDesc, SqlExamples.IgnoreColumnOrder, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreConstraintNames), "IgnoreConstraintNames", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreConstraintNamesDesc, SqlExamples.IgnoreConstraintNames, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreDataspaces), "IgnoreFileGroups", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataspacesDesc, SqlExamples.IgnoreDataspaces, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreDataCompression), "IgnoreDataCompression", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataCompressionDesc, SqlExamples.IgnoreDataCompression, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreFillfactor), "IgnoreFillfactor", m_options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreFillfactorDesc, SqlExamples.IgnoreFillFactorAttribute, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreForeignKeysActions), "IgnoreForeignKeysActions", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysActionsDesc, SqlExamples.IgnoreForeignKeyActions, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreForeignKeys), "IgnoreForeignKeys", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysDesc, SqlExamples.IgnoreFKs, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreFullTextIndexes), "IgnoreFullTextIndexes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreFullTextIndexesDesc, SqlExamples.IgnoreFullTextIndexes, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreIdentity), "IgnoreIdentity", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentityDesc, SqlExamples.IgnoreIdentityPropertyOnColumns, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreIdentitySeedAndIncrement), "IgnoreIdentitySeedAndIncrement", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentitySeedAndIncrementDesc, SqlExamples.IgnoreIdentitySeed, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreIndexes), "IgnoreIndexes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesDesc, SqlExamples.IgnoreIndexes, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreIndexesName), "IgnoreIndexesName", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesNameDesc, SqlExamples.IgnoreIndexesName, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreLockEscalation), "IgnoreLockEscalation", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreLockEscalationkDesc, SqlExamples.IgnoreLockEscalationkDesc, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreNextFileGroups), "IgnoreNextFileGroups", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreNextFileGroupsDesc, SqlExamples.IgnoreNextFileGroups, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreNotForReplication), "IgnoreNotForReplication", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreNotForReplicationDesc, SqlExamples.IgnoreNotForReplication, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreIndexLock), "IgnoreIndexLock", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexLockDesc, SqlExamples.IgnoreLockPropertiesOfIndexes, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnorePrimaryKeys), "IgnorePrimaryKeys", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnorePrimaryKeysDesc, SqlExamples.IgnorePK, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreSecondaryAttributes), "IgnoreSecondaryAttributes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreSecondaryAttributesDesc, SqlExamples.IgnoreSecondaryAttributes, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreStatistics), "IgnoreStatistics", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreStatisticsDesc, SqlExamples.IgnoreStat, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreUniques), "IgnoreUniques", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUniquesDesc, SqlExamples.IgnoreUKs, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreUserDefinedDataTypes), "IgnoreUserDefinedDataTypes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUserDefinedDataTypesDesc, SqlExamples.IgnoreUserDefinedDataTypes, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grOt.Add (new axBooleanOption (GetOptionName (ControlStrings.IgnoreWithNoCheck), "IgnoreWithNoCheck", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreWithNoCheckDesc, SqlExamples.IgnoreWithNoCheck, new OptionsChangedEvent(CompareOptionsChangedCallback)));
			grMain.Add(grOt);

			// The container goes in last with the lowest tab order, so it docks at the top of the
			// panel above the renamed-column group.
			Add (grMain, 4);
		}

		/// <summary>
		/// Passes the flag unchanged to each registered group; nested ignore groups are reached
		/// only through the container group.
		/// </summary>
		public void LoadOptions (bool dontChangeDirty)
		{
			// Groups are visited in the order they were added; an empty list, as before Init,
			// makes this a no-op.
			foreach (axGroup gr in m_groups)
				gr.LoadOptions (dontChangeDirty);
		}

		/// <summary>
		/// Reads all options from UI into <code>m_options</code> object
		/// </summary>
		public void SaveOptions ()
		{
			// Writes UI state back into the sections of m_options; also runs on every comparison
			// edit through CompareOptionsChangedCallback.
			foreach (axGroup gr in m_groups)
				gr.SaveOptions ();
		}

		public void SetDefault ()
		{
			// Resets each group's editors; nothing is saved to m_options or announced here, so
			// callers wanting the defaults persisted call SaveOptions afterwards.
			foreach (axGroup gr in m_groups)
				gr.SetDefault ();
		}

		/// <summary>
		/// Removes "&" char from given string
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		protected static string GetOptionName (string name)
		{
			// Strips every ampersand, including doubled ones, so "&Ignore case" becomes "Ignore
			// case"; a null name throws NullReferenceException from Replace.
			return name.Replace ("&", string.Empty);
		}

		#endregion //Public Methods

		#region Internal Methods
        /// <summary>
        /// Validates only the script header editor; before Init the field is null and this throws
        /// NullReferenceException.
        /// </summary>
        internal bool CheckOptions()
		 {
			return m_axScriptHeaderOption.ValidateOptions();
		}
		#endregion

		#region Protected Methods (1)

		/// <summary>
		/// Dynamically adds a group of options in the <code>Control</code> (display) area
		/// </summary>
		protected void Add (axGroup gr, int tabOrder)
		{
			// Registering in m_groups is what makes the group take part in LoadOptions,
			// SaveOptions and SetDefault; a control placed in pnlMain without this call would be
			// shown but never loaded or saved.
			m_groups.Add (gr);
			// Zero padding and margin let docked groups stack with no gaps; spacing comes only
			// from each group's own header and start offsets.
			gr.Padding = new Padding (0);
			gr.Margin = new Padding (0);
			gr.TabIndex = tabOrder;
			// Top docking stretches the group to the panel width and stacks it with the others;
			// pnlMain provides scrolling when their total height exceeds the view.
			gr.Dock = DockStyle.Top;
			pnlMain.Controls.Add (gr);
		}

		/// <summary>
		/// Standard dispose pattern: designer components are released only on an explicit dispose,
		/// and the base class always gets its call.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose (disposing);
		}

		#endregion

		#region WinFormsDesigner code
		/// <summary>
		/// Designer-generated layout: pnlMain fills the whole control, and scaling is DPI-based
		/// against a 96 DPI design baseline, so at 144 DPI the 570 x 483 size scales by 1.5.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new DevExpress.XtraEditors.XtraScrollableControl();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(570, 483);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.TabStop = false;
            // 
            // ProjectOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlMain);
            this.Name = "ProjectOptions";
            this.Size = new System.Drawing.Size(570, 483);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
