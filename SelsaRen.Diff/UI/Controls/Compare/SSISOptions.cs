/*
 * Lets the user edit an SSIS comparison options object through a scrollable panel of DevExpress
 * check boxes, grouped as mapping options, ignored package details and ignored comparison options,
 * with an embedded script header control at the bottom. The caller assigns Options first. That
 * setter hands the same object to the embedded header control. LoadOptions then copies each option
 * flag into its check box, and SaveOptions copies the boxes back, each finishing by delegating to
 * the header control. SetDefault only resets the boxes, so nothing reaches the options object
 * until SaveOptions runs.
 */
using SelsaRen.Diff.Engine.Options;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    public class SSISOptions : AxDiffUserControl
    {
        /// <summary>
        /// Backing store for Options; it stays null until the setter runs, and LoadOptions or
        /// SaveOptions called before that throws a NullReferenceException on the first Options
        /// access.
        /// </summary>
        SelsaRen.Diff.Engine.Options.SSISOptions s_options;

        public SSISOptions()
        {
            InitializeComponent();
            // init infotip boxes
            InitTooltips();
            // Must follow InitializeComponent, which both creates this control and sets
            // IsSSISReportOptions to false; placed earlier, the field would still be null.
            axScriptHeaderOption.IsSSISReportOptions = true;
        }

        /// <summary>
        /// The options object that LoadOptions reads from and SaveOptions writes to; the getter
        /// returns the stored reference unchanged.
        /// </summary>
        public SelsaRen.Diff.Engine.Options.SSISOptions Options
        {
            get
            {
                return s_options;
            }
            set
            {
                s_options = value;
                // Assigns the same object to the header control's ScriptHeader, so its own
                // SaveOptions and LoadOptions calls at the end of this control's methods see the
                // object assigned here.
                axScriptHeaderOption.ScriptHeader = value;
            }
        }

        public void Init()
        {
        }

        /// <summary>
        /// Attaches a title and a description from the resource strings to each info-tip icon, one
        /// call per check box, grouped as in the layout. It runs from the constructor after
        /// InitializeComponent because the info-tip fields are only created there.
        /// </summary>
        void InitTooltips()
        {
            // "SSIS mapping options" group
            infotipGUID.CreateSuperTip(Properties.ControlStrings.SSISMapPackagesByGuid, Properties.ControlStrings.SSISMapPackagesByGuidDesc);
            infotipCaseInNames.CreateSuperTip(Properties.ControlStrings.SSISIgnoreCaseInNames, Properties.ControlStrings.SSISIgnoreCaseInNamesDesc);

            // "Detail level comparisons"
            // ("Ignore package details" group)
            infotipConfiguration.CreateSuperTip(Properties.ControlStrings.SSISConfiguration, Properties.ControlStrings.SSISConfigurationDesc);
            infotipConnectionManagers.CreateSuperTip(Properties.ControlStrings.SSISConnectionManagers, Properties.ControlStrings.SSISConnectionManagersDesc);
            infotipControlFlow.CreateSuperTip(Properties.ControlStrings.SSISControlFlowDiagrams, Properties.ControlStrings.SSISControlFlowDiagramsDesc);
            infotipDataFlow.CreateSuperTip(Properties.ControlStrings.SSISDataFlow, Properties.ControlStrings.SSISDataFlowDesc);
            infotipEventHandlers.CreateSuperTip(Properties.ControlStrings.SSISEventHandlers, Properties.ControlStrings.SSISEventHandlersDesc);
            infotipExecutables.CreateSuperTip(Properties.ControlStrings.SSISExecutables, Properties.ControlStrings.SSISExecutablesDesc);
            infotipExtProp.CreateSuperTip(Properties.ControlStrings.SSISExtendedProperties, Properties.ControlStrings.SSISExtendedPropertiesDesc);
            infotipLogProviders.CreateSuperTip(Properties.ControlStrings.SSISLogProviders, Properties.ControlStrings.SSISLogProvidersDesc);
            infotipLogEntry.CreateSuperTip(Properties.ControlStrings.SSISLogEntryInformation, Properties.ControlStrings.SSISLogEntryInformationDesc);
            infotipPrecedence.CreateSuperTip(Properties.ControlStrings.SSISPrecedenceConstraints, Properties.ControlStrings.SSISPrecedenceConstraintsDesc);
            infotipProjectParams.CreateSuperTip(Properties.ControlStrings.SSISProjectParameters, Properties.ControlStrings.SSISProjectParametersDesc);
            infotipSysVars.CreateSuperTip(Properties.ControlStrings.SSISSystemVariables, Properties.ControlStrings.SSISSystemVariablesDesc);
            infotipVars.CreateSuperTip(Properties.ControlStrings.SSISVariables, Properties.ControlStrings.SSISVariablesDesc);
            // ("Ignore comparison options" group)
            infotipCase.CreateSuperTip(Properties.ControlStrings.SSISCaseDifferences, Properties.ControlStrings.SSISCaseDifferencesDesc);
            infotipLeadingTrailing.CreateSuperTip(Properties.ControlStrings.SSISLeadingAndTrailingSpaces, Properties.ControlStrings.SSISLeadingAndTrailingSpacesDesc);
            infotipWhiteSpaces.CreateSuperTip(Properties.ControlStrings.SSISWhiteSpaces, Properties.ControlStrings.SSISWhiteSpacesDesc);
        }
		/// <summary>
        /// Saves the options in the engine
        /// </summary>
        public void SaveOptions()
        {
            // Writes the current check box states into Options one flag at a time, each box
            // mapping to exactly one boolean, in the same pairs that LoadOptions uses in reverse.
            Options.MapByGUID = chkMapPakagesByGUID.Checked;
            Options.IgnoreCaseInNamesMapping = chkIgnoreCaseInNamesMapping.Checked;

            Options.IgnoreCase = chkCase.Checked;
            Options.IgnoreLeadingTrailingSpaces = chkLeadingTrailingSpaces.Checked;
            Options.IgnoreWhiteSpaces = chkWhiteSpaces.Checked;

            Options.IgnoreConfiguration = chkConfiguration.Checked;
            Options.IgnoreConnectionManagers = chkConnectionManagers.Checked;
            Options.IgnoreControlFlowDiagrams = chkControlFlowDiagrams.Checked;
            Options.IgnoreDataFlowDiargams = chkDataFlowDiagrams.Checked;
            Options.IgnoreEvenHandlers = chkEventHandlers.Checked;
            Options.IgnoreExecutables = chkExecutables.Checked;
            Options.IgnoreExtendedPropertiesSSIS = chkExtendedProperties.Checked;
            Options.IgnoreLogProviders = chkLogProviders.Checked;
            Options.IgnoreLogEntryInformation = chkLogEntryInformation.Checked;
            Options.IgnorePrecedenceConstraints = chkPrecedenceConstraints.Checked;
            Options.IgnoreProjectParameters = chkProjectParameters.Checked;
            Options.IgnoreSystemVariables = chkSystemVariables.Checked;
            Options.IgnoreVariables = chkVariables.Checked;
            // The header control saves its part last, after every SSIS flag above has been
            // written.
            axScriptHeaderOption.SaveOptions();
        }

        /// <summary>
        /// Loads the options from the engine
        /// </summary>
        public void LoadOptions()
        {
            // Reverses SaveOptions pair for pair, so a save followed by a load leaves every box as
            // it was.
            chkMapPakagesByGUID.Checked = Options.MapByGUID;
            chkIgnoreCaseInNamesMapping.Checked = Options.IgnoreCaseInNamesMapping;

            chkCase.Checked = Options.IgnoreCase;
            chkLeadingTrailingSpaces.Checked = Options.IgnoreLeadingTrailingSpaces;
            chkWhiteSpaces.Checked = Options.IgnoreWhiteSpaces;
            // Unlike SaveOptions, the package-detail flags follow here without a blank line; the
            // pairing with boxes is still one to one.
            chkConfiguration.Checked = Options.IgnoreConfiguration;
            chkConnectionManagers.Checked = Options.IgnoreConnectionManagers;
            chkControlFlowDiagrams.Checked = Options.IgnoreControlFlowDiagrams;
            chkDataFlowDiagrams.Checked = Options.IgnoreDataFlowDiargams;
            chkEventHandlers.Checked = Options.IgnoreEvenHandlers;
            chkExecutables.Checked = Options.IgnoreExecutables;
            chkExtendedProperties.Checked = Options.IgnoreExtendedPropertiesSSIS;
            chkLogProviders.Checked = Options.IgnoreLogProviders;
            chkLogEntryInformation.Checked = Options.IgnoreLogEntryInformation;
            chkPrecedenceConstraints.Checked = Options.IgnorePrecedenceConstraints;
            chkProjectParameters.Checked = Options.IgnoreProjectParameters;
            chkSystemVariables.Checked = Options.IgnoreSystemVariables;
            chkVariables.Checked = Options.IgnoreVariables;
            // The header control refreshes its own fields from the ScriptHeader object it was
            // given in the Options setter.
            axScriptHeaderOption.LoadOptions(false);
        }

        /// <summary>
        /// Restores the box states to the designer defaults without touching Options. A caller that
        /// wants the defaults stored must call SaveOptions afterwards, and a LoadOptions call
        /// before that discards them.
        /// </summary>
        public void SetDefault()
        {
            chkMapPakagesByGUID.Checked = false;
            chkIgnoreCaseInNamesMapping.Checked = false;

            chkCase.Checked = false;
            chkLeadingTrailingSpaces.Checked = false;
            chkWhiteSpaces.Checked = false;

            chkConfiguration.Checked = false;
            chkConnectionManagers.Checked = false;
            chkControlFlowDiagrams.Checked = false;
            chkDataFlowDiagrams.Checked = false;
            chkEventHandlers.Checked = false;
            chkExecutables.Checked = false;
            chkExtendedProperties.Checked = false;
            chkLogProviders.Checked = false;
            chkLogEntryInformation.Checked = false;
            chkPrecedenceConstraints.Checked = false;
            chkProjectParameters.Checked = false;
            // System variables is the one box that defaults to checked, matching the EditValue =
            // true set on it in InitializeComponent; every other box defaults to unchecked.
            chkSystemVariables.Checked = true;
            chkVariables.Checked = false;
            // The header control resets its own fields in the same call, so one SetDefault covers
            // the whole panel.
            axScriptHeaderOption.SetDefault();
        }

        #region "Designer code"

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Creating control
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIgnoreComparisonOptions = new System.Windows.Forms.Label();
            this.lblIgnorePackageDetails = new System.Windows.Forms.Label();
            this.chkWhiteSpaces = new DevExpress.XtraEditors.CheckEdit();
            this.chkLeadingTrailingSpaces = new DevExpress.XtraEditors.CheckEdit();
            this.chkCase = new DevExpress.XtraEditors.CheckEdit();
            this.chkDataFlowDiagrams = new DevExpress.XtraEditors.CheckEdit();
            this.chkVariables = new DevExpress.XtraEditors.CheckEdit();
            this.chkSystemVariables = new DevExpress.XtraEditors.CheckEdit();
            this.chkProjectParameters = new DevExpress.XtraEditors.CheckEdit();
            this.chkPrecedenceConstraints = new DevExpress.XtraEditors.CheckEdit();
            this.chkLogEntryInformation = new DevExpress.XtraEditors.CheckEdit();
            this.chkLogProviders = new DevExpress.XtraEditors.CheckEdit();
            this.chkExtendedProperties = new DevExpress.XtraEditors.CheckEdit();
            this.chkExecutables = new DevExpress.XtraEditors.CheckEdit();
            this.chkEventHandlers = new DevExpress.XtraEditors.CheckEdit();
            this.chkControlFlowDiagrams = new DevExpress.XtraEditors.CheckEdit();
            this.chkConnectionManagers = new DevExpress.XtraEditors.CheckEdit();
            this.chkConfiguration = new DevExpress.XtraEditors.CheckEdit();
            this.chkIgnoreCaseInNamesMapping = new DevExpress.XtraEditors.CheckEdit();
            this.chkMapPakagesByGUID = new DevExpress.XtraEditors.CheckEdit();
            this.lblMappingOptions = new System.Windows.Forms.Label();
            this.pnlMain = new DevExpress.XtraEditors.XtraScrollableControl();
            this.axScriptHeaderOption = new SelsaRen.Diff.UI.Controls.Options.axScriptHeaderOption();
            this.lblOutputElements = new System.Windows.Forms.Label();
            this.infotipWhiteSpaces = new axInfoTip();
            this.infotipLeadingTrailing = new axInfoTip();
            this.infotipCase = new axInfoTip();
            this.infotipVars = new axInfoTip();
            this.infotipSysVars = new axInfoTip();
            this.infotipProjectParams = new axInfoTip();
            this.infotipPrecedence = new axInfoTip();
            this.infotipLogEntry = new axInfoTip();
            this.infotipLogProviders = new axInfoTip();
            this.infotipExtProp = new axInfoTip();
            this.infotipExecutables = new axInfoTip();
            this.infotipEventHandlers = new axInfoTip();
            this.infotipDataFlow = new axInfoTip();
            this.infotipControlFlow = new axInfoTip();
            this.infotipConnectionManagers = new axInfoTip();
            this.infotipConfiguration = new axInfoTip();
            this.infotipCaseInNames = new axInfoTip();
            this.infotipGUID = new axInfoTip();
            ((System.ComponentModel.ISupportInitialize)(this.chkWhiteSpaces.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLeadingTrailingSpaces.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDataFlowDiagrams.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemVariables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrecedenceConstraints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogEntryInformation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogProviders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedProperties.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExecutables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventHandlers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControlFlowDiagrams.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConnectionManagers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConfiguration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCaseInNamesMapping.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMapPakagesByGUID.Properties)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIgnoreComparisonOptions
            // 
            this.lblIgnoreComparisonOptions.AutoSize = true;
            this.lblIgnoreComparisonOptions.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblIgnoreComparisonOptions.Location = new System.Drawing.Point(9, 434);
            this.lblIgnoreComparisonOptions.Name = "lblIgnoreComparisonOptions";
            this.lblIgnoreComparisonOptions.Size = new System.Drawing.Size(197, 21);
            this.lblIgnoreComparisonOptions.TabIndex = 126;
            this.lblIgnoreComparisonOptions.Text = "Ignore comparison options";
            // 
            // lblIgnorePackageDetails
            // 
            this.lblIgnorePackageDetails.AutoSize = true;
            this.lblIgnorePackageDetails.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblIgnorePackageDetails.Location = new System.Drawing.Point(9, 85);
            this.lblIgnorePackageDetails.Name = "lblIgnorePackageDetails";
            this.lblIgnorePackageDetails.Size = new System.Drawing.Size(165, 21);
            this.lblIgnorePackageDetails.TabIndex = 125;
            this.lblIgnorePackageDetails.Text = "Ignore package details";
            // 
            // chkWhiteSpaces
            // 
            this.chkWhiteSpaces.Location = new System.Drawing.Point(32, 513);
            this.chkWhiteSpaces.Name = "chkWhiteSpaces";
            this.chkWhiteSpaces.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkWhiteSpaces.Properties.Appearance.Options.UseBackColor = true;
            this.chkWhiteSpaces.Properties.Caption = "White spaces";
            this.chkWhiteSpaces.Size = new System.Drawing.Size(89, 19);
            this.chkWhiteSpaces.TabIndex = 123;
            // 
            // chkLeadingTrailingSpaces
            // 
            this.chkLeadingTrailingSpaces.Location = new System.Drawing.Point(32, 489);
            this.chkLeadingTrailingSpaces.Name = "chkLeadingTrailingSpaces";
            this.chkLeadingTrailingSpaces.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkLeadingTrailingSpaces.Properties.Appearance.Options.UseBackColor = true;
            this.chkLeadingTrailingSpaces.Properties.Caption = "Leading and trailing spaces";
            this.chkLeadingTrailingSpaces.Size = new System.Drawing.Size(162, 19);
            this.chkLeadingTrailingSpaces.TabIndex = 122;
            // 
            // chkCase
            // 
            this.chkCase.Location = new System.Drawing.Point(32, 465);
            this.chkCase.Name = "chkCase";
            this.chkCase.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkCase.Properties.Appearance.Options.UseBackColor = true;
            this.chkCase.Properties.Caption = "Case";
            this.chkCase.Size = new System.Drawing.Size(45, 19);
            this.chkCase.TabIndex = 121;
            // 
            // chkDataFlowDiagrams
            // 
            this.chkDataFlowDiagrams.Location = new System.Drawing.Point(32, 188);
            this.chkDataFlowDiagrams.Name = "chkDataFlowDiagrams";
            this.chkDataFlowDiagrams.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkDataFlowDiagrams.Properties.Appearance.Options.UseBackColor = true;
            this.chkDataFlowDiagrams.Properties.Caption = "Data flow diagrams";
            this.chkDataFlowDiagrams.Size = new System.Drawing.Size(121, 19);
            this.chkDataFlowDiagrams.TabIndex = 110;
            // 
            // chkVariables
            // 
            this.chkVariables.Location = new System.Drawing.Point(32, 404);
            this.chkVariables.Name = "chkVariables";
            this.chkVariables.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkVariables.Properties.Appearance.Options.UseBackColor = true;
            this.chkVariables.Properties.Caption = "Variables";
            this.chkVariables.Size = new System.Drawing.Size(67, 19);
            this.chkVariables.TabIndex = 119;
            // 
            // chkSystemVariables
            // 
            this.chkSystemVariables.EditValue = true;
            this.chkSystemVariables.Location = new System.Drawing.Point(32, 380);
            this.chkSystemVariables.Name = "chkSystemVariables";
            this.chkSystemVariables.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkSystemVariables.Properties.Appearance.Options.UseBackColor = true;
            this.chkSystemVariables.Properties.Caption = "System variables";
            this.chkSystemVariables.Size = new System.Drawing.Size(104, 19);
            this.chkSystemVariables.TabIndex = 118;
            // 
            // chkProjectParameters
            // 
            this.chkProjectParameters.Location = new System.Drawing.Point(32, 356);
            this.chkProjectParameters.Name = "chkProjectParameters";
            this.chkProjectParameters.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkProjectParameters.Properties.Appearance.Options.UseBackColor = true;
            this.chkProjectParameters.Properties.Caption = "Project parameters";
            this.chkProjectParameters.Size = new System.Drawing.Size(116, 19);
            this.chkProjectParameters.TabIndex = 117;
            // 
            // chkPrecedenceConstraints
            // 
            this.chkPrecedenceConstraints.Location = new System.Drawing.Point(32, 332);
            this.chkPrecedenceConstraints.Name = "chkPrecedenceConstraints";
            this.chkPrecedenceConstraints.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkPrecedenceConstraints.Properties.Appearance.Options.UseBackColor = true;
            this.chkPrecedenceConstraints.Properties.Caption = "Precedence constraints";
            this.chkPrecedenceConstraints.Size = new System.Drawing.Size(139, 19);
            this.chkPrecedenceConstraints.TabIndex = 116;
            // 
            // chkLogEntryInformation
            // 
            this.chkLogEntryInformation.Location = new System.Drawing.Point(32, 308);
            this.chkLogEntryInformation.Name = "chkLogEntryInformation";
            this.chkLogEntryInformation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkLogEntryInformation.Properties.Appearance.Options.UseBackColor = true;
            this.chkLogEntryInformation.Properties.Caption = "Log entry information";
            this.chkLogEntryInformation.Size = new System.Drawing.Size(133, 19);
            this.chkLogEntryInformation.TabIndex = 115;
            // 
            // chkLogProviders
            // 
            this.chkLogProviders.Location = new System.Drawing.Point(32, 284);
            this.chkLogProviders.Name = "chkLogProviders";
            this.chkLogProviders.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkLogProviders.Properties.Appearance.Options.UseBackColor = true;
            this.chkLogProviders.Properties.Caption = "Log providers";
            this.chkLogProviders.Size = new System.Drawing.Size(91, 19);
            this.chkLogProviders.TabIndex = 114;
            // 
            // chkExtendedProperties
            // 
            this.chkExtendedProperties.Location = new System.Drawing.Point(32, 260);
            this.chkExtendedProperties.Name = "chkExtendedProperties";
            this.chkExtendedProperties.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkExtendedProperties.Properties.Appearance.Options.UseBackColor = true;
            this.chkExtendedProperties.Properties.Caption = "Extended properties";
            this.chkExtendedProperties.Size = new System.Drawing.Size(125, 19);
            this.chkExtendedProperties.TabIndex = 113;
            // 
            // chkExecutables
            // 
            this.chkExecutables.Location = new System.Drawing.Point(32, 236);
            this.chkExecutables.Name = "chkExecutables";
            this.chkExecutables.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkExecutables.Properties.Appearance.Options.UseBackColor = true;
            this.chkExecutables.Properties.Caption = "Executables";
            this.chkExecutables.Size = new System.Drawing.Size(81, 19);
            this.chkExecutables.TabIndex = 112;
            // 
            // chkEventHandlers
            // 
            this.chkEventHandlers.Location = new System.Drawing.Point(32, 212);
            this.chkEventHandlers.Name = "chkEventHandlers";
            this.chkEventHandlers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkEventHandlers.Properties.Appearance.Options.UseBackColor = true;
            this.chkEventHandlers.Properties.Caption = "Event handlers";
            this.chkEventHandlers.Size = new System.Drawing.Size(97, 19);
            this.chkEventHandlers.TabIndex = 111;
            // 
            // chkControlFlowDiagrams
            // 
            this.chkControlFlowDiagrams.Location = new System.Drawing.Point(32, 164);
            this.chkControlFlowDiagrams.Name = "chkControlFlowDiagrams";
            this.chkControlFlowDiagrams.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkControlFlowDiagrams.Properties.Appearance.Options.UseBackColor = true;
            this.chkControlFlowDiagrams.Properties.Caption = "Control flow diagrams";
            this.chkControlFlowDiagrams.Size = new System.Drawing.Size(136, 19);
            this.chkControlFlowDiagrams.TabIndex = 109;
            // 
            // chkConnectionManagers
            // 
            this.chkConnectionManagers.Location = new System.Drawing.Point(32, 140);
            this.chkConnectionManagers.Name = "chkConnectionManagers";
            this.chkConnectionManagers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkConnectionManagers.Properties.Appearance.Options.UseBackColor = true;
            this.chkConnectionManagers.Properties.Caption = "Connection managers";
            this.chkConnectionManagers.Size = new System.Drawing.Size(134, 19);
            this.chkConnectionManagers.TabIndex = 108;
            // 
            // chkConfiguration
            // 
            this.chkConfiguration.Location = new System.Drawing.Point(32, 116);
            this.chkConfiguration.Name = "chkConfiguration";
            this.chkConfiguration.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkConfiguration.Properties.Appearance.Options.UseBackColor = true;
            this.chkConfiguration.Properties.Caption = "Configuration";
            this.chkConfiguration.Size = new System.Drawing.Size(94, 19);
            this.chkConfiguration.TabIndex = 107;
            // 
            // chkIgnoreCaseInNamesMapping
            // 
            this.chkIgnoreCaseInNamesMapping.Location = new System.Drawing.Point(32, 55);
            this.chkIgnoreCaseInNamesMapping.Name = "chkIgnoreCaseInNamesMapping";
            this.chkIgnoreCaseInNamesMapping.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkIgnoreCaseInNamesMapping.Properties.Appearance.Options.UseBackColor = true;
            this.chkIgnoreCaseInNamesMapping.Properties.Caption = "Ignore case in names";
            this.chkIgnoreCaseInNamesMapping.Size = new System.Drawing.Size(129, 19);
            this.chkIgnoreCaseInNamesMapping.TabIndex = 6;
            // 
            // chkMapPakagesByGUID
            // 
            this.chkMapPakagesByGUID.Location = new System.Drawing.Point(32, 31);
            this.chkMapPakagesByGUID.Name = "chkMapPakagesByGUID";
            this.chkMapPakagesByGUID.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkMapPakagesByGUID.Properties.Appearance.Options.UseBackColor = true;
            this.chkMapPakagesByGUID.Properties.Caption = "Map packages by GUID";
            this.chkMapPakagesByGUID.Size = new System.Drawing.Size(140, 19);
            this.chkMapPakagesByGUID.TabIndex = 5;
            // 
            // lblMappingOptions
            // 
            this.lblMappingOptions.AutoSize = true;
            this.lblMappingOptions.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblMappingOptions.Location = new System.Drawing.Point(9, 0);
            this.lblMappingOptions.Name = "lblMappingOptions";
            this.lblMappingOptions.Size = new System.Drawing.Size(128, 21);
            this.lblMappingOptions.TabIndex = 124;
            this.lblMappingOptions.Text = "Mapping options";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.axScriptHeaderOption);
            this.pnlMain.Controls.Add(this.lblOutputElements);
            this.pnlMain.Controls.Add(this.infotipWhiteSpaces);
            this.pnlMain.Controls.Add(this.infotipLeadingTrailing);
            this.pnlMain.Controls.Add(this.infotipCase);
            this.pnlMain.Controls.Add(this.infotipVars);
            this.pnlMain.Controls.Add(this.infotipSysVars);
            this.pnlMain.Controls.Add(this.infotipProjectParams);
            this.pnlMain.Controls.Add(this.infotipPrecedence);
            this.pnlMain.Controls.Add(this.infotipLogEntry);
            this.pnlMain.Controls.Add(this.infotipLogProviders);
            this.pnlMain.Controls.Add(this.infotipExtProp);
            this.pnlMain.Controls.Add(this.infotipExecutables);
            this.pnlMain.Controls.Add(this.infotipEventHandlers);
            this.pnlMain.Controls.Add(this.infotipDataFlow);
            this.pnlMain.Controls.Add(this.infotipControlFlow);
            this.pnlMain.Controls.Add(this.infotipConnectionManagers);
            this.pnlMain.Controls.Add(this.infotipConfiguration);
            this.pnlMain.Controls.Add(this.infotipCaseInNames);
            this.pnlMain.Controls.Add(this.infotipGUID);
            this.pnlMain.Controls.Add(this.lblIgnoreComparisonOptions);
            this.pnlMain.Controls.Add(this.lblMappingOptions);
            this.pnlMain.Controls.Add(this.lblIgnorePackageDetails);
            this.pnlMain.Controls.Add(this.chkMapPakagesByGUID);
            this.pnlMain.Controls.Add(this.chkWhiteSpaces);
            this.pnlMain.Controls.Add(this.chkIgnoreCaseInNamesMapping);
            this.pnlMain.Controls.Add(this.chkLeadingTrailingSpaces);
            this.pnlMain.Controls.Add(this.chkConfiguration);
            this.pnlMain.Controls.Add(this.chkCase);
            this.pnlMain.Controls.Add(this.chkConnectionManagers);
            this.pnlMain.Controls.Add(this.chkDataFlowDiagrams);
            this.pnlMain.Controls.Add(this.chkControlFlowDiagrams);
            this.pnlMain.Controls.Add(this.chkVariables);
            this.pnlMain.Controls.Add(this.chkEventHandlers);
            this.pnlMain.Controls.Add(this.chkSystemVariables);
            this.pnlMain.Controls.Add(this.chkExecutables);
            this.pnlMain.Controls.Add(this.chkProjectParameters);
            this.pnlMain.Controls.Add(this.chkExtendedProperties);
            this.pnlMain.Controls.Add(this.chkPrecedenceConstraints);
            this.pnlMain.Controls.Add(this.chkLogProviders);
            this.pnlMain.Controls.Add(this.chkLogEntryInformation);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlMain.Size = new System.Drawing.Size(487, 717);
            this.pnlMain.TabIndex = 1;
            // 
            // axScriptHeaderOption
            // 
            this.axScriptHeaderOption.IsSSISReportOptions = false;
            this.axScriptHeaderOption.Location = new System.Drawing.Point(31, 573);
            this.axScriptHeaderOption.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.axScriptHeaderOption.Name = "axScriptHeaderOption";
            this.axScriptHeaderOption.ScriptHeader = null;
            this.axScriptHeaderOption.Size = new System.Drawing.Size(428, 103);
            this.axScriptHeaderOption.TabIndex = 129;
            // 
            // lblOutputElements
            // 
            this.lblOutputElements.AutoSize = true;
            this.lblOutputElements.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblOutputElements.Location = new System.Drawing.Point(9, 543);
            this.lblOutputElements.Name = "lblOutputElements";
            this.lblOutputElements.Size = new System.Drawing.Size(187, 21);
            this.lblOutputElements.TabIndex = 128;
            this.lblOutputElements.Text = "Optional output elements";
            // 
            // infotipWhiteSpaces
            // 
            this.infotipWhiteSpaces.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipWhiteSpaces.Location = new System.Drawing.Point(124, 518);
            this.infotipWhiteSpaces.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipWhiteSpaces.Name = "infotipWhiteSpaces";
            this.infotipWhiteSpaces.Size = new System.Drawing.Size(16, 16);
            this.infotipWhiteSpaces.TabIndex = 127;
            this.infotipWhiteSpaces.TooltipText = null;
            this.infotipWhiteSpaces.TooltipTitle = null;
            // 
            // infotipLeadingTrailing
            // 
            this.infotipLeadingTrailing.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipLeadingTrailing.Location = new System.Drawing.Point(198, 493);
            this.infotipLeadingTrailing.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipLeadingTrailing.Name = "infotipLeadingTrailing";
            this.infotipLeadingTrailing.Size = new System.Drawing.Size(16, 16);
            this.infotipLeadingTrailing.TabIndex = 127;
            this.infotipLeadingTrailing.TooltipText = null;
            this.infotipLeadingTrailing.TooltipTitle = null;
            // 
            // infotipCase
            // 
            this.infotipCase.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipCase.Location = new System.Drawing.Point(81, 469);
            this.infotipCase.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipCase.Name = "infotipCase";
            this.infotipCase.Size = new System.Drawing.Size(16, 16);
            this.infotipCase.TabIndex = 127;
            this.infotipCase.TooltipText = null;
            this.infotipCase.TooltipTitle = null;
            // 
            // infotipVars
            // 
            this.infotipVars.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipVars.Location = new System.Drawing.Point(104, 408);
            this.infotipVars.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipVars.Name = "infotipVars";
            this.infotipVars.Size = new System.Drawing.Size(16, 16);
            this.infotipVars.TabIndex = 127;
            this.infotipVars.TooltipText = null;
            this.infotipVars.TooltipTitle = null;
            // 
            // infotipSysVars
            // 
            this.infotipSysVars.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipSysVars.Location = new System.Drawing.Point(143, 384);
            this.infotipSysVars.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipSysVars.Name = "infotipSysVars";
            this.infotipSysVars.Size = new System.Drawing.Size(16, 16);
            this.infotipSysVars.TabIndex = 127;
            this.infotipSysVars.TooltipText = null;
            this.infotipSysVars.TooltipTitle = null;
            // 
            // infotipProjectParams
            // 
            this.infotipProjectParams.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipProjectParams.Location = new System.Drawing.Point(155, 360);
            this.infotipProjectParams.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipProjectParams.Name = "infotipProjectParams";
            this.infotipProjectParams.Size = new System.Drawing.Size(16, 16);
            this.infotipProjectParams.TabIndex = 127;
            this.infotipProjectParams.TooltipText = null;
            this.infotipProjectParams.TooltipTitle = null;
            // 
            // infotipPrecedence
            // 
            this.infotipPrecedence.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipPrecedence.Location = new System.Drawing.Point(176, 336);
            this.infotipPrecedence.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipPrecedence.Name = "infotipPrecedence";
            this.infotipPrecedence.Size = new System.Drawing.Size(16, 16);
            this.infotipPrecedence.TabIndex = 127;
            this.infotipPrecedence.TooltipText = null;
            this.infotipPrecedence.TooltipTitle = null;
            // 
            // infotipLogEntry
            // 
            this.infotipLogEntry.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipLogEntry.Location = new System.Drawing.Point(171, 312);
            this.infotipLogEntry.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipLogEntry.Name = "infotipLogEntry";
            this.infotipLogEntry.Size = new System.Drawing.Size(16, 16);
            this.infotipLogEntry.TabIndex = 127;
            this.infotipLogEntry.TooltipText = null;
            this.infotipLogEntry.TooltipTitle = null;
            // 
            // infotipLogProviders
            // 
            this.infotipLogProviders.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipLogProviders.Location = new System.Drawing.Point(127, 288);
            this.infotipLogProviders.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipLogProviders.Name = "infotipLogProviders";
            this.infotipLogProviders.Size = new System.Drawing.Size(16, 16);
            this.infotipLogProviders.TabIndex = 127;
            this.infotipLogProviders.TooltipText = null;
            this.infotipLogProviders.TooltipTitle = null;
            // 
            // infotipExtProp
            // 
            this.infotipExtProp.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipExtProp.Location = new System.Drawing.Point(161, 265);
            this.infotipExtProp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipExtProp.Name = "infotipExtProp";
            this.infotipExtProp.Size = new System.Drawing.Size(16, 16);
            this.infotipExtProp.TabIndex = 127;
            this.infotipExtProp.TooltipText = null;
            this.infotipExtProp.TooltipTitle = null;
            // 
            // infotipExecutables
            // 
            this.infotipExecutables.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipExecutables.Location = new System.Drawing.Point(117, 240);
            this.infotipExecutables.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipExecutables.Name = "infotipExecutables";
            this.infotipExecutables.Size = new System.Drawing.Size(16, 16);
            this.infotipExecutables.TabIndex = 127;
            this.infotipExecutables.TooltipText = null;
            this.infotipExecutables.TooltipTitle = null;
            // 
            // infotipEventHandlers
            // 
            this.infotipEventHandlers.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipEventHandlers.Location = new System.Drawing.Point(134, 216);
            this.infotipEventHandlers.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipEventHandlers.Name = "infotipEventHandlers";
            this.infotipEventHandlers.Size = new System.Drawing.Size(16, 16);
            this.infotipEventHandlers.TabIndex = 127;
            this.infotipEventHandlers.TooltipText = null;
            this.infotipEventHandlers.TooltipTitle = null;
            // 
            // infotipDataFlow
            // 
            this.infotipDataFlow.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipDataFlow.Location = new System.Drawing.Point(158, 193);
            this.infotipDataFlow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipDataFlow.Name = "infotipDataFlow";
            this.infotipDataFlow.Size = new System.Drawing.Size(16, 16);
            this.infotipDataFlow.TabIndex = 127;
            this.infotipDataFlow.TooltipText = null;
            this.infotipDataFlow.TooltipTitle = null;
            // 
            // infotipControlFlow
            // 
            this.infotipControlFlow.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipControlFlow.Location = new System.Drawing.Point(171, 168);
            this.infotipControlFlow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipControlFlow.Name = "infotipControlFlow";
            this.infotipControlFlow.Size = new System.Drawing.Size(16, 16);
            this.infotipControlFlow.TabIndex = 127;
            this.infotipControlFlow.TooltipText = null;
            this.infotipControlFlow.TooltipTitle = null;
            // 
            // infotipConnectionManagers
            // 
            this.infotipConnectionManagers.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipConnectionManagers.Location = new System.Drawing.Point(169, 143);
            this.infotipConnectionManagers.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipConnectionManagers.Name = "infotipConnectionManagers";
            this.infotipConnectionManagers.Size = new System.Drawing.Size(16, 16);
            this.infotipConnectionManagers.TabIndex = 127;
            this.infotipConnectionManagers.TooltipText = null;
            this.infotipConnectionManagers.TooltipTitle = null;
            // 
            // infotipConfiguration
            // 
            this.infotipConfiguration.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipConfiguration.Location = new System.Drawing.Point(128, 119);
            this.infotipConfiguration.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipConfiguration.Name = "infotipConfiguration";
            this.infotipConfiguration.Size = new System.Drawing.Size(16, 16);
            this.infotipConfiguration.TabIndex = 127;
            this.infotipConfiguration.TooltipText = null;
            this.infotipConfiguration.TooltipTitle = null;
            // 
            // infotipCaseInNames
            // 
            this.infotipCaseInNames.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipCaseInNames.Location = new System.Drawing.Point(166, 59);
            this.infotipCaseInNames.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipCaseInNames.Name = "infotipCaseInNames";
            this.infotipCaseInNames.Size = new System.Drawing.Size(16, 16);
            this.infotipCaseInNames.TabIndex = 127;
            this.infotipCaseInNames.TooltipText = null;
            this.infotipCaseInNames.TooltipTitle = null;
            // 
            // infotipGUID
            // 
            this.infotipGUID.Cursor = System.Windows.Forms.Cursors.Default;
            this.infotipGUID.Location = new System.Drawing.Point(178, 34);
            this.infotipGUID.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infotipGUID.Name = "infotipGUID";
            this.infotipGUID.Size = new System.Drawing.Size(16, 16);
            this.infotipGUID.TabIndex = 127;
            this.infotipGUID.TooltipText = null;
            this.infotipGUID.TooltipTitle = null;
            // 
            // SSISOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlMain);
            this.Name = "SSISOptions";
            this.Size = new System.Drawing.Size(487, 717);
            ((System.ComponentModel.ISupportInitialize)(this.chkWhiteSpaces.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLeadingTrailingSpaces.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDataFlowDiagrams.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemVariables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrecedenceConstraints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogEntryInformation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLogProviders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedProperties.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExecutables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventHandlers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControlFlowDiagrams.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConnectionManagers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConfiguration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCaseInNamesMapping.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMapPakagesByGUID.Properties)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        /// <summary>
        /// Each check box below stands for one boolean in the options object and is moved in both
        /// directions by SaveOptions and LoadOptions.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkIgnoreCaseInNamesMapping;
        private DevExpress.XtraEditors.CheckEdit chkMapPakagesByGUID;
        private DevExpress.XtraEditors.CheckEdit chkWhiteSpaces;
        private DevExpress.XtraEditors.CheckEdit chkLeadingTrailingSpaces;
        private DevExpress.XtraEditors.CheckEdit chkCase;
        private DevExpress.XtraEditors.CheckEdit chkDataFlowDiagrams;
        private DevExpress.XtraEditors.CheckEdit chkVariables;
        private DevExpress.XtraEditors.CheckEdit chkSystemVariables;
        private DevExpress.XtraEditors.CheckEdit chkProjectParameters;
        private DevExpress.XtraEditors.CheckEdit chkPrecedenceConstraints;
        private DevExpress.XtraEditors.CheckEdit chkLogEntryInformation;
        private DevExpress.XtraEditors.CheckEdit chkLogProviders;
        private DevExpress.XtraEditors.CheckEdit chkExtendedProperties;
        private DevExpress.XtraEditors.CheckEdit chkExecutables;
        private DevExpress.XtraEditors.CheckEdit chkEventHandlers;
        private DevExpress.XtraEditors.CheckEdit chkControlFlowDiagrams;
        private DevExpress.XtraEditors.CheckEdit chkConnectionManagers;
        private DevExpress.XtraEditors.CheckEdit chkConfiguration;
        /// <summary>
        /// Group headings placed at fixed y positions above their check boxes: mapping at 0,
        /// package details at 85, comparison options at 434.
        /// </summary>
        private System.Windows.Forms.Label lblIgnoreComparisonOptions;
        private System.Windows.Forms.Label lblIgnorePackageDetails;
        private System.Windows.Forms.Label lblMappingOptions;
        /// <summary>
        /// Docked to fill the control; its children reach y = 676, so the panel scrolls when the
        /// control is shorter than the 717-pixel designed height.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl pnlMain;
        /// <summary>
        /// Small 16x16 icons placed just right of their check boxes; their tooltip title and text
        /// start as null in the designer and are only filled by InitTooltips.
        /// </summary>
        private axInfoTip infotipLogProviders;
        private axInfoTip infotipExtProp;
        private axInfoTip infotipExecutables;
        private axInfoTip infotipEventHandlers;
        private axInfoTip infotipDataFlow;
        private axInfoTip infotipControlFlow;
        private axInfoTip infotipConnectionManagers;
        private axInfoTip infotipConfiguration;
        private axInfoTip infotipCaseInNames;
        private axInfoTip infotipGUID;
        private axInfoTip infotipWhiteSpaces;
        private axInfoTip infotipLeadingTrailing;
        private axInfoTip infotipCase;
        private axInfoTip infotipVars;
        private axInfoTip infotipSysVars;
        private axInfoTip infotipProjectParams;
        private axInfoTip infotipPrecedence;
        private axInfoTip infotipLogEntry;
        private Label lblOutputElements;
        /// <summary>
        /// Placed below the "Optional output elements" heading. It receives the options object
        /// through the Options setter and takes part in SaveOptions, LoadOptions and SetDefault.
        /// </summary>
        private SelsaRen.Diff.UI.Controls.Options.axScriptHeaderOption axScriptHeaderOption;
    }
}
