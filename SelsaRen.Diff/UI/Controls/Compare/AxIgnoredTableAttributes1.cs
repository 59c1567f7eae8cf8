/*
 * Binds a page of 22 checkboxes to the ignored-table-attribute flags in
 * TO.StructureComparisonIgnoredTables. LoadOptions copies the flags into the boxes, and
 * SaveOptions copies the boxes back. LoadDefaultOptions sets only the boxes to a fixed pattern and
 * leaves the options object alone, so those defaults reach the flags only through a later
 * SaveOptions. All three methods return at once in design mode. Every box is wired to one
 * CheckedChanged handler that calls SetDirty. ApplyUILanguage replaces the designer's English
 * captions and descriptions with ControlStrings text, and attaches a SqlExamples sample to each
 * box through axDescription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using Janus.Windows.EditControls;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Options;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    /// Between a load and a save, the page keeps its whole state in the checkboxes' Checked values
    /// and has no separate fields mirroring the options.
    /// </summary>
    internal class AxIgnoredTableAttributes1 : AxDiffUserControl
    {
        #region Fields

        /// <summary>
        /// Docked to fill gbxPage, it holds all 22 checkboxes in two columns. The left column sits
        /// at x 16 and is 355 wide, the right at x 377 and 314 wide, and rows start at y 18 and
        /// step by 18 px, so the eleventh row is at y 198.
        /// </summary>
        private UIGroupBox gbxIgnoredTableAttributes;
        private UICheckBox chkIgnoreStat;
        private UICheckBox chkIgnoreSecondaryAttributes;
        /// <summary>
        /// This single box stands for two option flags, IgnoreChecks and IgnoreDefaults, and is the
        /// only box that is not one-to-one with a flag.
        /// </summary>
        private UICheckBox chkIgnoreChecksDefault;
        private UICheckBox chkIgnoreIndexesName;
        private UICheckBox chkIgnoreColumnOrder;
        private UICheckBox chkIgnoreCollation;
        private UICheckBox chkIgnoreUDDT;
        private UICheckBox chkIgnorePK;
        private UICheckBox chkIgnoreFKs;
        private UICheckBox chkIgnoreUKs;
        private UICheckBox chkIgnoreIndexes;
        private UICheckBox chkIgnoreFullTextIndexes;        
        private UICheckBox chkIgnoreConstraintNames;
        /// <summary>
        /// The outer panel docked to fill the control, with 10 px padding at top and right. It
        /// contains gbxIgnoredTableAttributes and axDescription, which is docked to the bottom and
        /// takes 321 of the 554 px height.
        /// </summary>
        private UIGroupBox gbxPage;
        private UICheckBox chkIgnoreDataspaces;
        /// <summary>
        /// Holds per-control description, title and example text, keyed by the checkbox passed to
        /// SetDescription, SetTitle and SetExample.
        /// </summary>
        private AxDescription axDescription;        
        private System.ComponentModel.Container components = null;
        private UICheckBox chkIgnoreFillFactorAttribute;
        private UICheckBox chkIgnoreLockPropertiesOfIndexes;
        private UICheckBox chkIgnoreAscDescForIndexColumns;
        private UICheckBox chkIgnoreForeignKeyActions;
        private UICheckBox chkIgnoreWithNoCheck;
        private UICheckBox chkIgnoreNotForReplication;
        private UICheckBox chkIgnoreIdentityPropertyOnColumns;
        private UICheckBox chkIgnoreIdentitySeed;         
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the background style.
        /// </summary>
        /// <value>The background style.</value>
        [Category("SelsaRen")]
        public BackgroundStyle BackgroundStyle
        {
            // Forwards to gbxPage, so callers restyle the whole page background; the designer
            // starts it at BackgroundStyle.Panel.
            get { return gbxPage.BackgroundStyle; }
            set { gbxPage.BackgroundStyle = value; }
        }

        #endregion       

        #region Constructors

        /// <summary>
        /// Starts with ColumnOrder, Dataspaces and FillFactor checked, as set in
        /// InitializeComponent, and all other boxes unchecked.
        /// </summary>
        public AxIgnoredTableAttributes1()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region Load Options

        /// <summary>
        /// Loads the user preferences.
        /// </summary>
        public void LoadOptions()
        {
            // In the designer the method returns before reading TO, so the form can be edited
            // without the options being available.
            if (DesignMode)
            {
                return;
            }
            OptionsStructureComparisonIgnoredTables options = TO.StructureComparisonIgnoredTables;

            // Each assignment copies one flag into one box, in no required order, since the boxes
            // do not depend on each other.
            this.chkIgnoreCollation.Checked = options.IgnoreCollations;
            this.chkIgnoreColumnOrder.Checked = options.IgnoreColumnOrders;
            // The page has one checkbox for both checks and defaults, so it shows as checked if
            // either setting is on. Both flags are read from options, where SaveOptions writes
            // them.
            this.chkIgnoreChecksDefault.Checked = options.IgnoreChecks || options.IgnoreDefaults;
            this.chkIgnoreConstraintNames.Checked = options.IgnoreConstraintNames;
            // The Dataspaces box is backed by the IgnoreFileGroups flag, and SaveOptions maps it
            // back the same way.
            this.chkIgnoreDataspaces.Checked = options.IgnoreFileGroups;
            this.chkIgnoreFKs.Checked = options.IgnoreForeignKeys;
            this.chkIgnoreFullTextIndexes.Checked = options.IgnoreFullTextIndexes;
            this.chkIgnoreIndexesName.Checked = options.IgnoreIndexesName;
            this.chkIgnoreIndexes.Checked = options.IgnoreIndexes;
            this.chkIgnorePK.Checked = options.IgnorePrimaryKeys;
            this.chkIgnoreSecondaryAttributes.Checked = options.IgnoreSecondaryAttributes;
            this.chkIgnoreStat.Checked = options.IgnoreStatistics;
            this.chkIgnoreUKs.Checked = options.IgnoreUniques;
            this.chkIgnoreUDDT.Checked = options.IgnoreUserDefinedDataTypes;
            // The ASC/DESC box maps to IgnoreIndexSortOrder.
            this.chkIgnoreAscDescForIndexColumns.Checked = options.IgnoreIndexSortOrder;
            this.chkIgnoreForeignKeyActions.Checked = options.IgnoreForeignKeysActions;
            // Seed/increment and the identity property itself are separate flags with separate
            // boxes, so either can be ignored alone.
            this.chkIgnoreIdentitySeed.Checked = options.IgnoreIdentitySeedAndIncrement;
            // The identity-attribute box maps to IgnoreIdentity, not to the seed flag above.
            this.chkIgnoreIdentityPropertyOnColumns.Checked = options.IgnoreIdentity;
            this.chkIgnoreFillFactorAttribute.Checked = options.IgnoreFillfactor;
            this.chkIgnoreLockPropertiesOfIndexes.Checked = options.IgnoreIndexLock;
            this.chkIgnoreNotForReplication.Checked = options.IgnoreNotForReplication;
            this.chkIgnoreWithNoCheck.Checked = options.IgnoreWithNoCheck;
        }

        /// <summary>
        /// Loads the default options.
        /// </summary>
        public void LoadDefaultOptions()
        {
            // Same design-mode guard as LoadOptions, so the designer's initial check states stay
            // as set in InitializeComponent.
            if (DesignMode)
            {
                return;
            }
            // Every checkbox is set false here, or true in the next loop.
            foreach (System.Windows.Forms.Control control in new UICheckBox[]
                {
                    chkIgnoreChecksDefault,
                    chkIgnoreFKs,
                    chkIgnoreIndexesName,
                    chkIgnoreIndexes,
                    chkIgnorePK,
                    chkIgnoreUKs,
                    chkIgnoreAscDescForIndexColumns,
                    chkIgnoreForeignKeyActions,
                    chkIgnoreIdentitySeed,
                    chkIgnoreIdentityPropertyOnColumns,
                    chkIgnoreCollation,
                    chkIgnoreConstraintNames,
                    chkIgnoreFullTextIndexes,
                    chkIgnoreWithNoCheck,
                    chkIgnoreLockPropertiesOfIndexes,
                    chkIgnoreNotForReplication,
                    chkIgnoreSecondaryAttributes,
                    chkIgnoreStat,
                    chkIgnoreUDDT
            })
            {
                (control as UICheckBox).Checked = false;
            }
            // These are the same three boxes InitializeComponent pre-checks, so defaults match a
            // freshly built page. Traced through SaveOptions, defaults give IgnoreColumnOrders,
            // IgnoreFileGroups and IgnoreFillfactor true, and every other flag false, including
            // both IgnoreChecks and IgnoreDefaults.
            foreach (System.Windows.Forms.Control control in new UICheckBox[]
                {
                chkIgnoreColumnOrder,
                    chkIgnoreDataspaces,                    
                    chkIgnoreFillFactorAttribute
            })
            {
                (control as UICheckBox).Checked = true;
            }     
        }

        #endregion
        
        #region Save Options

        /// <summary>
        /// Saves the user preferences.
        /// </summary>
        public void SaveOptions()
        {
            // Skipped in design mode so the designer never writes into the options object.
            if (DesignMode)
            {
                return;
            }
            // The flags are written straight onto this options object; this method does no
            // persisting beyond these assignments.
            OptionsStructureComparisonIgnoredTables options = TO.StructureComparisonIgnoredTables;

            options.IgnoreCollations = chkIgnoreCollation.Checked;
            options.IgnoreColumnOrders = chkIgnoreColumnOrder.Checked;
            // Both flags take the same value from one box. For example, if IgnoreChecks was true
            // and IgnoreDefaults false, LoadOptions checks the box and this save then sets both to
            // true.
            options.IgnoreChecks = chkIgnoreChecksDefault.Checked;
            options.IgnoreDefaults = chkIgnoreChecksDefault.Checked;
            options.IgnoreConstraintNames = chkIgnoreConstraintNames.Checked;
            // Written to IgnoreFileGroups, which mirrors how LoadOptions reads the Dataspaces box.
            options.IgnoreFileGroups = chkIgnoreDataspaces.Checked;
            options.IgnoreForeignKeys = chkIgnoreFKs.Checked;
            options.IgnoreFullTextIndexes = chkIgnoreFullTextIndexes.Checked;
            options.IgnoreIndexesName = chkIgnoreIndexesName.Checked;
            options.IgnoreIndexes = chkIgnoreIndexes.Checked;
            options.IgnorePrimaryKeys = chkIgnorePK.Checked;
            options.IgnoreSecondaryAttributes = chkIgnoreSecondaryAttributes.Checked;
            options.IgnoreStatistics = chkIgnoreStat.Checked;
            options.IgnoreUniques = chkIgnoreUKs.Checked;
            options.IgnoreUserDefinedDataTypes = chkIgnoreUDDT.Checked;
            options.IgnoreIndexSortOrder = chkIgnoreAscDescForIndexColumns.Checked;
            options.IgnoreForeignKeysActions = chkIgnoreForeignKeyActions.Checked;
            // The seed/increment and identity boxes map to different flags,
            // IgnoreIdentitySeedAndIncrement and IgnoreIdentity.
            options.IgnoreIdentitySeedAndIncrement = chkIgnoreIdentitySeed.Checked;
            options.IgnoreIdentity = chkIgnoreIdentityPropertyOnColumns.Checked;
            options.IgnoreFillfactor = chkIgnoreFillFactorAttribute.Checked;
            options.IgnoreIndexLock = chkIgnoreLockPropertiesOfIndexes.Checked;
            options.IgnoreNotForReplication = chkIgnoreNotForReplication.Checked;
            options.IgnoreWithNoCheck = chkIgnoreWithNoCheck.Checked;
        }

        #endregion
        
        #region Properties Event Handlers

        /// <summary>
        /// Handles the CheckedChanged event of the chk controls.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all 22 checkboxes through InitializeComponent. Any toggle, by the user or
            // by the load methods, that raises CheckedChanged reaches the inherited SetDirty.
            SetDirty();
        }

        #endregion

        #region Language Support

        #region SetText
        /// <summary>
        /// Set the control's text to the given <paramref name="text"/> and set its description to the <paramref name="desc"/>.
        /// </summary>
        /// <param name="chk">The base input control</param>
        /// <param name="text">The new text to display</param>
        /// <param name="desc">The new text of the description</param>
        private void SetText(Control chk, string text, string desc)
        {
            // Overwrites the English caption set in InitializeComponent; the Tag strings set there
            // are not changed by this method.
            chk.Text = text;
            // Replaces the description the designer registered for the same control in
            // axDescription.
            axDescription.SetDescription(chk, desc);
        }
        #endregion

        /// <summary>
        /// Apply language to user control
        /// </summary>
        protected override void ApplyUILanguage()
        {
            // Only the inner group box gets a caption; gbxPage has no text of its own.
            this.gbxIgnoredTableAttributes.Text = ControlStrings.IgnoredTableAttributes;

            //Collation
            this.SetText(this.chkIgnoreCollation, ControlStrings.IgnoreCollations, ControlStrings.IgnoreCollationsDesc);
            // Each box gets a caption, description and SQL example in the same three-step pattern;
            // a new checkbox needs all three here to show localized help.
            this.axDescription.SetExample(this.chkIgnoreCollation, SqlExamples.IgnoreCollation);

            //Column Order
            this.SetText(this.chkIgnoreColumnOrder, ControlStrings.IgnoreColumnOrders, ControlStrings.IgnoreColumnOrdersDesc);
            this.axDescription.SetExample(this.chkIgnoreColumnOrder, SqlExamples.IgnoreColumnOrder);

            //Checks & Def.
            this.SetText(this.chkIgnoreChecksDefault, ControlStrings.IgnoreChecksAndDefaults, ControlStrings.IgnoreChecksAndDefaultsDesc);
            // One example serves both the check and default flags, because one box controls both.
            this.axDescription.SetExample(this.chkIgnoreChecksDefault, SqlExamples.IgnoreChecksAndDefaults);

            //Constraint Names
            this.SetText(this.chkIgnoreConstraintNames, ControlStrings.IgnoreConstraintNames, ControlStrings.IgnoreConstraintNamesDesc);
            this.axDescription.SetExample(this.chkIgnoreConstraintNames, SqlExamples.IgnoreConstraintNames);

            //Dataspaces
            this.SetText(this.chkIgnoreDataspaces, ControlStrings.IgnoreDataspaces, ControlStrings.IgnoreDataspacesDesc);
            this.axDescription.SetExample(this.chkIgnoreDataspaces, SqlExamples.IgnoreDataspaces);

            //Foreign Keys
            this.SetText(this.chkIgnoreFKs, ControlStrings.IgnoreForeignKeys, ControlStrings.IgnoreForeignKeysDesc);
            this.axDescription.SetExample(this.chkIgnoreFKs, SqlExamples.IgnoreFKs);

            //Full Text Indexes
            this.SetText(this.chkIgnoreFullTextIndexes, ControlStrings.IgnoreFullTextIndexes, ControlStrings.IgnoreFullTextIndexesDesc);
            this.axDescription.SetExample(this.chkIgnoreFullTextIndexes, SqlExamples.IgnoreFullTextIndexes);

            //Indexes Name
            this.SetText(this.chkIgnoreIndexesName, ControlStrings.IgnoreIndexesName, ControlStrings.IgnoreIndexesNameDesc);
            this.axDescription.SetExample(this.chkIgnoreIndexesName, SqlExamples.IgnoreIndexesName);

            //Indexes
            this.SetText(this.chkIgnoreIndexes, ControlStrings.IgnoreIndexes, ControlStrings.IgnoreIndexesDesc);
            this.axDescription.SetExample(this.chkIgnoreIndexes, SqlExamples.IgnoreIndexes);

            //Primary Keys
            this.SetText(this.chkIgnorePK, ControlStrings.IgnorePrimaryKeys, ControlStrings.IgnorePrimaryKeysDesc);
            // Primary keys have their own text and example, separate from unique constraints and
            // foreign keys further down.
            this.axDescription.SetExample(this.chkIgnorePK, SqlExamples.IgnorePK);

            //Secondary Attributes
            this.SetText(this.chkIgnoreSecondaryAttributes, ControlStrings.IgnoreSecondaryAttributes, ControlStrings.IgnoreSecondaryAttributesDesc);
            this.axDescription.SetExample(this.chkIgnoreSecondaryAttributes, SqlExamples.IgnoreSecondaryAttributes);

            //Statistics
            this.SetText(this.chkIgnoreStat, ControlStrings.IgnoreStatistics, ControlStrings.IgnoreStatisticsDesc);
            this.axDescription.SetExample(this.chkIgnoreStat, SqlExamples.IgnoreStat);

            //Unique Keys
            this.SetText(this.chkIgnoreUKs, ControlStrings.IgnoreUniques, ControlStrings.IgnoreUniquesDesc);
            this.axDescription.SetExample(this.chkIgnoreUKs, SqlExamples.IgnoreUKs);

            //User Defined Data Types
            this.SetText(this.chkIgnoreUDDT, ControlStrings.IgnoreUserDefinedDataTypes, ControlStrings.IgnoreUserDefinedDataTypesDesc);
            this.axDescription.SetExample(this.chkIgnoreUDDT, SqlExamples.IgnoreUserDefinedDataTypes);
            
            //ASC/DESC for Index Columns
            this.SetText(this.chkIgnoreAscDescForIndexColumns, ControlStrings.IgnoreAscDescForIndexColumns, ControlStrings.IgnoreAscDescForIndexColumnsDesc);
            this.axDescription.SetExample(this.chkIgnoreAscDescForIndexColumns, SqlExamples.IgnoreAscDescForIndexColumns);
            
            //Foreign Key Actions
            this.SetText(this.chkIgnoreForeignKeyActions, ControlStrings.IgnoreForeignKeysActions, ControlStrings.IgnoreForeignKeysActionsDesc);
            this.axDescription.SetExample(this.chkIgnoreForeignKeyActions, SqlExamples.IgnoreForeignKeyActions);

            //Identity Seed and Increment
            this.SetText(this.chkIgnoreIdentitySeed, ControlStrings.IgnoreIdentitySeedAndIncrement, ControlStrings.IgnoreIdentitySeedAndIncrementDesc);
            // The seed/increment box and the identity-attribute box below each get their own text
            // and example, matching their separate flags.
            this.axDescription.SetExample(this.chkIgnoreIdentitySeed, SqlExamples.IgnoreIdentitySeed);

            //Identity Property on Columns
            this.SetText(this.chkIgnoreIdentityPropertyOnColumns, ControlStrings.IgnoreIdentity, ControlStrings.IgnoreIdentityDesc);
            this.axDescription.SetExample(this.chkIgnoreIdentityPropertyOnColumns, SqlExamples.IgnoreIdentityPropertyOnColumns);

            //Fill Factor Attribute
            this.SetText(this.chkIgnoreFillFactorAttribute, ControlStrings.IgnoreFillfactor, ControlStrings.IgnoreFillfactorDesc);
            this.axDescription.SetExample(this.chkIgnoreFillFactorAttribute, SqlExamples.IgnoreFillFactorAttribute);

            //Lock Properties Of Indexes
            this.SetText(this.chkIgnoreLockPropertiesOfIndexes, ControlStrings.IgnoreIndexLock, ControlStrings.IgnoreIndexLockDesc);
            this.axDescription.SetExample(this.chkIgnoreLockPropertiesOfIndexes, SqlExamples.IgnoreLockPropertiesOfIndexes);

            //Not For Replication
            this.SetText(this.chkIgnoreNotForReplication, ControlStrings.IgnoreNotForReplication, ControlStrings.IgnoreNotForReplicationDesc);
            this.axDescription.SetExample(this.chkIgnoreNotForReplication, SqlExamples.IgnoreNotForReplication);

            //With No Check
            this.SetText(this.chkIgnoreWithNoCheck, ControlStrings.IgnoreWithNoCheck, ControlStrings.IgnoreWithNoCheckDesc);
            // This is the last box; after it, all 22 checkboxes from the field list have had text
            // set here.
            this.axDescription.SetExample(this.chkIgnoreWithNoCheck, SqlExamples.IgnoreWithNoCheck);
        }
        #endregion
        
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, when disposing is true, because
            // during finalization other managed objects may already be collected.
            if (disposing)
            {
                // components starts as null, so the null check keeps Dispose from throwing when
                // nothing was ever assigned to it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases, so the base class does its own cleanup of child
            // controls and handles.
            base.Dispose(disposing);
        }

        #endregion

        #endregion
        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxIgnoredTableAttributes1));
            this.gbxIgnoredTableAttributes = new Janus.Windows.EditControls.UIGroupBox();
            this.chkIgnoreFullTextIndexes = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreStat = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreSecondaryAttributes = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreChecksDefault = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreConstraintNames = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreIndexesName = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreColumnOrder = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreCollation = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreUDDT = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnorePK = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreIdentityPropertyOnColumns = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreForeignKeyActions = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreIdentitySeed = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreWithNoCheck = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreLockPropertiesOfIndexes = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreNotForReplication = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreAscDescForIndexColumns = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreFillFactorAttribute = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreFKs = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreDataspaces = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreUKs = new Janus.Windows.EditControls.UICheckBox();
            this.chkIgnoreIndexes = new Janus.Windows.EditControls.UICheckBox();
            this.gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            this.axDescription = new SelsaRen.Diff.UI.Controls.AxDescription();
            ((System.ComponentModel.ISupportInitialize)(this.gbxIgnoredTableAttributes)).BeginInit();
            this.gbxIgnoredTableAttributes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxIgnoredTableAttributes
            // 
            this.gbxIgnoredTableAttributes.BackColor = System.Drawing.Color.Transparent;
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreFullTextIndexes);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreStat);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreSecondaryAttributes);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreChecksDefault);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreConstraintNames);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreIndexesName);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreColumnOrder);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreCollation);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreUDDT);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnorePK);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreIdentityPropertyOnColumns);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreForeignKeyActions);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreIdentitySeed);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreWithNoCheck);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreLockPropertiesOfIndexes);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreNotForReplication);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreAscDescForIndexColumns);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreFillFactorAttribute);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreFKs);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreDataspaces);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreUKs);
            this.gbxIgnoredTableAttributes.Controls.Add(this.chkIgnoreIndexes);
            this.gbxIgnoredTableAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxIgnoredTableAttributes.ForeColor = System.Drawing.Color.Navy;
            this.gbxIgnoredTableAttributes.FormatStyle.ForeColor = System.Drawing.Color.Navy;
            this.gbxIgnoredTableAttributes.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            this.gbxIgnoredTableAttributes.Location = new System.Drawing.Point(0, 10);
            this.gbxIgnoredTableAttributes.Name = "gbxIgnoredTableAttributes";
            this.gbxIgnoredTableAttributes.Size = new System.Drawing.Size(694, 223);
            this.gbxIgnoredTableAttributes.TabIndex = 1;
            this.gbxIgnoredTableAttributes.Text = "Ignored Table Attributes";
            // 
            // chkIgnoreFullTextIndexes
            // 
            this.chkIgnoreFullTextIndexes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));            
            this.axDescription.SetDescription(this.chkIgnoreFullTextIndexes, "Fulltext Indexes present on tables will not be considered  in comparisons.");
            this.chkIgnoreFullTextIndexes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreFullTextIndexes.Location = new System.Drawing.Point(16, 180);
            this.chkIgnoreFullTextIndexes.Name = "chkIgnoreFullTextIndexes";
            this.chkIgnoreFullTextIndexes.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreFullTextIndexes.TabIndex = 9;
            this.chkIgnoreFullTextIndexes.Tag = "Fulltext Indexes present on tables will not be considered  in comparisons.";
            this.chkIgnoreFullTextIndexes.Text = "Fulltext Indexes";            
            this.axDescription.SetTitle(this.chkIgnoreFullTextIndexes, "");
            this.chkIgnoreFullTextIndexes.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreStat
            // 
            this.chkIgnoreStat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreStat, "Statistical analysis settings for tables is not considered in comparisons.");
            this.chkIgnoreStat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreStat.Location = new System.Drawing.Point(377, 162);
            this.chkIgnoreStat.Name = "chkIgnoreStat";
            this.chkIgnoreStat.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreStat.TabIndex = 19;
            this.chkIgnoreStat.Tag = "Statistical analysis settings for tables is not considered in comparisons";
            this.chkIgnoreStat.Text = "Statistics";            
            this.axDescription.SetTitle(this.chkIgnoreStat, "");
            this.chkIgnoreStat.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreSecondaryAttributes
            // 
            this.chkIgnoreSecondaryAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreSecondaryAttributes, "Ignores PAD_INDEX, IGNORE_DUP_KEY, STATISTICS_NORECOMPUTE properties of indexes");
            this.chkIgnoreSecondaryAttributes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreSecondaryAttributes.Location = new System.Drawing.Point(377, 144);
            this.chkIgnoreSecondaryAttributes.Name = "chkIgnoreSecondaryAttributes";
            this.chkIgnoreSecondaryAttributes.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreSecondaryAttributes.TabIndex = 18;
            this.chkIgnoreSecondaryAttributes.Tag = "";
            this.chkIgnoreSecondaryAttributes.Text = "Secondary Index Attributes";            
            this.axDescription.SetTitle(this.chkIgnoreSecondaryAttributes, "");
            this.chkIgnoreSecondaryAttributes.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreChecksDefault
            // 
            this.chkIgnoreChecksDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreChecksDefault, "Ignore check/default constraints – Column-level data check constraints and default" +
                    " values are not considered in comparisons.");
            this.chkIgnoreChecksDefault.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreChecksDefault.Location = new System.Drawing.Point(16, 36);
            this.chkIgnoreChecksDefault.Name = "chkIgnoreChecksDefault";
            this.chkIgnoreChecksDefault.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreChecksDefault.TabIndex = 1;
            this.chkIgnoreChecksDefault.Tag = "Ignore check/default constraints – Column-level data check constraints and defaul" +
                "t values are not considered in comparisons.";
            this.chkIgnoreChecksDefault.Text = "Check/Default Constraints";            
            this.axDescription.SetTitle(this.chkIgnoreChecksDefault, "");
            this.chkIgnoreChecksDefault.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreConstraintNames
            // 
            this.chkIgnoreConstraintNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreConstraintNames, "Ignore Constraint Names – Constraint name differences are not considered in comparisons." +
            "");
            this.chkIgnoreConstraintNames.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreConstraintNames.Location = new System.Drawing.Point(16, 90);
            this.chkIgnoreConstraintNames.Name = "chkIgnoreConstraintNames";
            this.chkIgnoreConstraintNames.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreConstraintNames.TabIndex = 4;
            this.chkIgnoreConstraintNames.Tag = "Ignore Constraint Names – Constraint name differences are not considered in compa" +
                "risons.";
            this.chkIgnoreConstraintNames.Text = "Constraint Names";            
            this.axDescription.SetTitle(this.chkIgnoreConstraintNames, "");
            this.chkIgnoreConstraintNames.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreIndexesName
            // 
            this.chkIgnoreIndexesName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreIndexesName, "Names of the indexes present on tables will not be considered in comparisons (othe" +
                    "r index properties will be considered, unless otherwise selected).");
            this.chkIgnoreIndexesName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreIndexesName.Location = new System.Drawing.Point(377, 72);
            this.chkIgnoreIndexesName.Name = "chkIgnoreIndexesName";
            this.chkIgnoreIndexesName.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreIndexesName.TabIndex = 14;
            this.chkIgnoreIndexesName.Tag = "Names of the indexes present on tables will not be considered in comparisons (oth" +
                "er index properties will be considered, unless otherwise selected).";
            this.chkIgnoreIndexesName.Text = "Indexes Names";            
            this.axDescription.SetTitle(this.chkIgnoreIndexesName, "");
            this.chkIgnoreIndexesName.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreColumnOrder
            // 
            this.chkIgnoreColumnOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreColumnOrder.Checked = true;
            this.chkIgnoreColumnOrder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.axDescription.SetDescription(this.chkIgnoreColumnOrder, "Specific column order between tables is disregarded.  Other column differences are" +
                    " still considered, but their ordinal position is not factored in.");
            this.chkIgnoreColumnOrder.ForeColor = System.Drawing.Color.Navy;
            this.chkIgnoreColumnOrder.Location = new System.Drawing.Point(16, 72);
            this.chkIgnoreColumnOrder.Name = "chkIgnoreColumnOrder";
            this.chkIgnoreColumnOrder.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreColumnOrder.TabIndex = 3;
            this.chkIgnoreColumnOrder.Tag = "Specific column order between tables is disregarded.  Other column differences ar" +
                "e still considered, but their ordinal position is not factored in.";
            this.chkIgnoreColumnOrder.Text = "Column Order";           
            this.axDescription.SetTitle(this.chkIgnoreColumnOrder, "");
            this.chkIgnoreColumnOrder.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreCollation
            // 
            this.chkIgnoreCollation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreCollation, "Ignore server-level collation differences between tables.  This applies only to s" +
                    "tructure, and not to collation-caused differences in actual underlying table da" +
                    "ta in data comparisons.");
            this.chkIgnoreCollation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreCollation.Location = new System.Drawing.Point(16, 54);
            this.chkIgnoreCollation.Name = "chkIgnoreCollation";
            this.chkIgnoreCollation.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreCollation.TabIndex = 2;
            this.chkIgnoreCollation.Tag = "Ignore server-level collation differences between tables.  This applies only to s" +
                "tructure, and not to collation-caused differences in actual underlying table da" +
                "ta in data comparisons.";
            this.chkIgnoreCollation.Text = "Collations";            
            this.axDescription.SetTitle(this.chkIgnoreCollation, "");
            this.chkIgnoreCollation.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreUDDT
            // 
            this.chkIgnoreUDDT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreUDDT, "Differences in all facets of UDTs (name, composition, properties) will not be cons" +
                    "idered.  This does not affect the overall column comparison and checks for colum" +
                    "n name, order, and other properties.");
            this.chkIgnoreUDDT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreUDDT.Location = new System.Drawing.Point(377, 198);
            this.chkIgnoreUDDT.Name = "chkIgnoreUDDT";
            this.chkIgnoreUDDT.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreUDDT.TabIndex = 21;
            this.chkIgnoreUDDT.Tag = "";
            this.chkIgnoreUDDT.Text = "User Defined data types";            
            this.axDescription.SetTitle(this.chkIgnoreUDDT, "");
            this.chkIgnoreUDDT.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnorePK
            // 
            this.chkIgnorePK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnorePK, "Primary Key constraints and all PK properties (name, composition) present on table" +
                    "s will not be considered in comparisons.");
            this.chkIgnorePK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnorePK.Location = new System.Drawing.Point(377, 126);
            this.chkIgnorePK.Name = "chkIgnorePK";
            this.chkIgnorePK.Size = new System.Drawing.Size(314, 18);
            this.chkIgnorePK.TabIndex = 17;
            this.chkIgnorePK.Tag = "Primary Key constraints and all PK properties (name, composition) present on table" +
                "s will not be considered in comparisons.";
            this.chkIgnorePK.Text = "Primary Keys";            
            this.axDescription.SetTitle(this.chkIgnorePK, "");
            this.chkIgnorePK.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreIdentityPropertyOnColumns
            // 
            this.chkIgnoreIdentityPropertyOnColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreIdentityPropertyOnColumns, "Ignores the identity property on columns. Option used only when comparing tables. Properties will not be ignored in script preview window and in synchronization script.");
            this.chkIgnoreIdentityPropertyOnColumns.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreIdentityPropertyOnColumns.Location = new System.Drawing.Point(377, 18);
            this.chkIgnoreIdentityPropertyOnColumns.Name = "chkIgnoreIdentityPropertyOnColumns";
            this.chkIgnoreIdentityPropertyOnColumns.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreIdentityPropertyOnColumns.TabIndex = 11;
            this.chkIgnoreIdentityPropertyOnColumns.Tag = "";
            this.chkIgnoreIdentityPropertyOnColumns.Text = "Identity Attribute of Columns";            
            this.axDescription.SetTitle(this.chkIgnoreIdentityPropertyOnColumns, "");
            this.chkIgnoreIdentityPropertyOnColumns.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreForeignKeyActions
            // 
            this.chkIgnoreForeignKeyActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreForeignKeyActions, "Ignores ON DELETE and ON UPDATE actions defined on foreign keys");
            this.chkIgnoreForeignKeyActions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreForeignKeyActions.Location = new System.Drawing.Point(16, 144);
            this.chkIgnoreForeignKeyActions.Name = "chkIgnoreForeignKeyActions";
            this.chkIgnoreForeignKeyActions.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreForeignKeyActions.TabIndex = 7;
            this.chkIgnoreForeignKeyActions.Tag = "";
            this.chkIgnoreForeignKeyActions.Text = "Foreign Key Actions for ON DELETE/ON UPDATE";            
            this.axDescription.SetTitle(this.chkIgnoreForeignKeyActions, "");
            this.chkIgnoreForeignKeyActions.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreIdentitySeed
            // 
            this.chkIgnoreIdentitySeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreIdentitySeed, resources.GetString("chkIgnoreIdentitySeed.Description"));
            this.chkIgnoreIdentitySeed.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreIdentitySeed.Location = new System.Drawing.Point(377, 36);
            this.chkIgnoreIdentitySeed.Name = "chkIgnoreIdentitySeed";
            this.chkIgnoreIdentitySeed.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreIdentitySeed.TabIndex = 12;
            this.chkIgnoreIdentitySeed.Tag = "";
            this.chkIgnoreIdentitySeed.Text = "Identity Seed and Increment";            
            this.axDescription.SetTitle(this.chkIgnoreIdentitySeed, "");
            this.chkIgnoreIdentitySeed.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreWithNoCheck
            // 
            this.chkIgnoreWithNoCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreWithNoCheck, "Ignores the WITH NOCHECK attribute on foreign key and check constraints.\r\n\r\nDisabled" +
                    " foreign keys or check constraints are not ignored.");
            this.chkIgnoreWithNoCheck.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreWithNoCheck.Location = new System.Drawing.Point(16, 198);
            this.chkIgnoreWithNoCheck.Name = "chkIgnoreWithNoCheck";
            this.chkIgnoreWithNoCheck.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreWithNoCheck.TabIndex = 10;
            this.chkIgnoreWithNoCheck.Tag = "";
            this.chkIgnoreWithNoCheck.Text = "WITH NOCHECK property of constraints";            
            this.axDescription.SetTitle(this.chkIgnoreWithNoCheck, "");
            this.chkIgnoreWithNoCheck.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreLockPropertiesOfIndexes
            // 
            this.chkIgnoreLockPropertiesOfIndexes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreLockPropertiesOfIndexes, "Ignores PAGE LOCK and ROW LOCK attributes of indexes. Option used in comparison an" +
                    "d synchronizing databases");
            this.chkIgnoreLockPropertiesOfIndexes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreLockPropertiesOfIndexes.Location = new System.Drawing.Point(377, 108);
            this.chkIgnoreLockPropertiesOfIndexes.Name = "chkIgnoreLockPropertiesOfIndexes";
            this.chkIgnoreLockPropertiesOfIndexes.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreLockPropertiesOfIndexes.TabIndex = 16;
            this.chkIgnoreLockPropertiesOfIndexes.Tag = "";
            this.chkIgnoreLockPropertiesOfIndexes.Text = "PAGE LOCK and ROW LOCK properties of indexes";            
            this.axDescription.SetTitle(this.chkIgnoreLockPropertiesOfIndexes, "");
            this.chkIgnoreLockPropertiesOfIndexes.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreNotForReplication
            // 
            this.chkIgnoreNotForReplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreNotForReplication, "Ignores NOT FOR REPLICATION argument on constraints");
            this.chkIgnoreNotForReplication.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreNotForReplication.Location = new System.Drawing.Point(377, 90);
            this.chkIgnoreNotForReplication.Name = "chkIgnoreNotForReplication";
            this.chkIgnoreNotForReplication.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreNotForReplication.TabIndex = 15;
            this.chkIgnoreNotForReplication.Tag = "";
            this.chkIgnoreNotForReplication.Text = "NOT FOR REPLICATION Attribute of Constraints";            
            this.axDescription.SetTitle(this.chkIgnoreNotForReplication, "");
            this.chkIgnoreNotForReplication.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreAscDescForIndexColumns
            // 
            this.chkIgnoreAscDescForIndexColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreAscDescForIndexColumns, "Ignores sort order of index columns");
            this.chkIgnoreAscDescForIndexColumns.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreAscDescForIndexColumns.Location = new System.Drawing.Point(16, 18);
            this.chkIgnoreAscDescForIndexColumns.Name = "chkIgnoreAscDescForIndexColumns";
            this.chkIgnoreAscDescForIndexColumns.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreAscDescForIndexColumns.TabIndex = 0;
            this.chkIgnoreAscDescForIndexColumns.Tag = "";
            this.chkIgnoreAscDescForIndexColumns.Text = "ASC/DESC for Index Columns";            
            this.axDescription.SetTitle(this.chkIgnoreAscDescForIndexColumns, "");
            this.chkIgnoreAscDescForIndexColumns.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreFillFactorAttribute
            // 
            this.chkIgnoreFillFactorAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreFillFactorAttribute.Checked = true;
            this.chkIgnoreFillFactorAttribute.CheckState = System.Windows.Forms.CheckState.Checked;
            this.axDescription.SetDescription(this.chkIgnoreFillFactorAttribute, "Ignores FILLFACTOR property of indexes, primary keys and unique constraints");
            this.chkIgnoreFillFactorAttribute.ForeColor = System.Drawing.Color.Navy;
            this.chkIgnoreFillFactorAttribute.Location = new System.Drawing.Point(16, 126);
            this.chkIgnoreFillFactorAttribute.Name = "chkIgnoreFillFactorAttribute";
            this.chkIgnoreFillFactorAttribute.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreFillFactorAttribute.TabIndex = 6;
            this.chkIgnoreFillFactorAttribute.Tag = "";
            this.chkIgnoreFillFactorAttribute.Text = "FILLFACTOR Attribute";            
            this.axDescription.SetTitle(this.chkIgnoreFillFactorAttribute, "");
            this.chkIgnoreFillFactorAttribute.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreFKs
            // 
            this.chkIgnoreFKs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreFKs, "All facets of a foreign key – name, composition, and properties – are not consider" +
                "ed when comparing tables.");
            this.chkIgnoreFKs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreFKs.Location = new System.Drawing.Point(16, 162);
            this.chkIgnoreFKs.Name = "chkIgnoreFKs";
            this.chkIgnoreFKs.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreFKs.TabIndex = 8;
            this.chkIgnoreFKs.Tag = "All facets of a foreign key – name, composition, and properties – are not considere" +
                "d when comparing tables.";
            this.chkIgnoreFKs.Text = "Foreign Keys";            
            this.axDescription.SetTitle(this.chkIgnoreFKs, "");
            this.chkIgnoreFKs.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreDataspaces
            // 
            this.chkIgnoreDataspaces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreDataspaces.Checked = true;
            this.chkIgnoreDataspaces.CheckState = System.Windows.Forms.CheckState.Checked;
            this.axDescription.SetDescription(this.chkIgnoreDataspaces, "Server-level Filegroups (SQL 2000) and Dataspaces (SQL 2005) referenced in table s" +
                    "tructures are not considered in comparisons.");
            this.chkIgnoreDataspaces.ForeColor = System.Drawing.Color.Navy;
            this.chkIgnoreDataspaces.Location = new System.Drawing.Point(16, 108);
            this.chkIgnoreDataspaces.Name = "chkIgnoreDataspaces";
            this.chkIgnoreDataspaces.Size = new System.Drawing.Size(355, 18);
            this.chkIgnoreDataspaces.TabIndex = 5;
            this.chkIgnoreDataspaces.Tag = "Server-level Filegroups (SQL 2000) and Dataspaces (SQL 2005) referenced in table " +
                "structures are not considered in comparisons.";
            this.chkIgnoreDataspaces.Text = "Dataspaces";            
            this.axDescription.SetTitle(this.chkIgnoreDataspaces, "");
            this.chkIgnoreDataspaces.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreUKs
            // 
            this.chkIgnoreUKs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreUKs, "Differences in column-level UNIQUE constraints will not be considered.  All other" +
                    " constraint differences are considered, unless otherwise specified.");
            this.chkIgnoreUKs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreUKs.Location = new System.Drawing.Point(377, 180);
            this.chkIgnoreUKs.Name = "chkIgnoreUKs";
            this.chkIgnoreUKs.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreUKs.TabIndex = 20;
            this.chkIgnoreUKs.Tag = "Differences in column-level UNIQUE constraints will not be considered.  All other" +
                " constraint differences are considered, unless otherwise specified.";
            this.chkIgnoreUKs.Text = "Unique Constraints";            
            this.axDescription.SetTitle(this.chkIgnoreUKs, "");
            this.chkIgnoreUKs.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkIgnoreIndexes
            // 
            this.chkIgnoreIndexes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.axDescription.SetDescription(this.chkIgnoreIndexes, "Indexes and all index properties will not be considered in comparisons.");
            this.chkIgnoreIndexes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIgnoreIndexes.Location = new System.Drawing.Point(377, 54);
            this.chkIgnoreIndexes.Name = "chkIgnoreIndexes";
            this.chkIgnoreIndexes.Size = new System.Drawing.Size(314, 18);
            this.chkIgnoreIndexes.TabIndex = 13;
            this.chkIgnoreIndexes.Tag = "Indexes and all index properties will not be considered in comparisons.";
            this.chkIgnoreIndexes.Text = "Indexes";            
            this.axDescription.SetTitle(this.chkIgnoreIndexes, "");
            this.chkIgnoreIndexes.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // gbxPage
            // 
            this.gbxPage.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.gbxPage.Controls.Add(this.gbxIgnoredTableAttributes);
            this.gbxPage.Controls.Add(this.axDescription);
            this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.gbxPage.Location = new System.Drawing.Point(0, 0);
            this.gbxPage.Name = "gbxPage";            
            this.gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.gbxPage.Size = new System.Drawing.Size(704, 554);
            this.gbxPage.TabIndex = 2;
            // 
            // axDescription
            // 
            this.axDescription.BackColor = System.Drawing.Color.Transparent;
            this.axDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.axDescription.Location = new System.Drawing.Point(0, 233);
            this.axDescription.Margin = new System.Windows.Forms.Padding(4);
            this.axDescription.Name = "axDescription";            
            this.axDescription.ShowTabs = true;
            this.axDescription.Size = new System.Drawing.Size(694, 321);
            this.axDescription.TabIndex = 2;
            this.axDescription.TabStop = false;
            // 
            // AxIgnoredTableAttributes
            // 
            this.Controls.Add(this.gbxPage);
            this.Name = "AxIgnoredTableAttributes";
            this.Size = new System.Drawing.Size(704, 554);
            ((System.ComponentModel.ISupportInitialize)(this.gbxIgnoredTableAttributes)).EndInit();
            this.gbxIgnoredTableAttributes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
