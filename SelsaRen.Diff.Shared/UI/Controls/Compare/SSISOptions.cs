/*
 * Presents SSIS comparison options as check boxes on a scrollable panel and moves their state to
 * and from an Engine.Options.SSISOptions object. The caller assigns Options, which also hands the
 * object to the embedded script header sub-control. LoadOptions then fills the boxes from the
 * object, SaveOptions writes the boxes back, and SetDefault resets only the boxes. Each of those
 * three methods also calls the matching method on the header sub-control, so both parts move
 * together. The constructor builds the controls and fills the tooltips before any of this can run.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// SSIS options user control
    /// </summary>
    public class SSISOptions : AxDiffUserControl
    {
        #region Fields

        /// <summary>
        /// Backing store for Options. It starts unset, so LoadOptions and SaveOptions depend on
        /// Options being assigned first because they read and write through it.
        /// </summary>
        private Engine.Options.SSISOptions s_options;

        #region Controls

        /// <summary>
        /// The first two boxes form the mapping group at the top of the panel. The next twelve,
        /// from Configuration down to Variables, sit under the package details heading. Case,
        /// leading and trailing spaces and white spaces sit under the comparison heading.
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
        private System.Windows.Forms.Label lblIgnoreComparisonOptions;
        private System.Windows.Forms.Label lblIgnorePackageDetails;
        private System.Windows.Forms.Label lblMappingOptions;
        /// <summary>
        /// Fills the whole control and holds every other child, so the long column of options
        /// scrolls here instead of growing the control.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl pnlMain;

        /// <summary>
        /// Each info tip sits just right of one check box. The designer leaves its title and text
        /// null; InitTooltips gives it content.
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
        /// Embedded sub-control for the optional output section. It receives the same options value
        /// through ScriptHeader and is driven by SaveOptions, LoadOptions and SetDefault.
        /// </summary>
        private axScriptHeaderOption axScriptHeaderOption;

        #endregion //Controls

        #endregion //Fields

        #region Constructor, Properties

        /// <summary>
        /// Ctor
        /// </summary>
        public SSISOptions()
        {
            // Creates every child control, so the two steps below must stay after it or they would
            // touch null fields.
            InitializeComponent();
            // The tooltips can only get text once InitializeComponent has created the info tip
            // controls.
            InitTooltips();
            // The designer sets this flag to false, so this assignment must follow
            // InitializeComponent for the true value to stick.
            axScriptHeaderOption.IsSSISReportOptions = true;
        }

        /// <summary>
        /// SSIS options
        /// </summary>
        public Engine.Options.SSISOptions Options
        {
            get { return s_options; }
            // Assigning a new value does not refresh the check boxes; call LoadOptions afterwards
            // to show it.
            set 
            { 
                s_options = value;
                // Passes the same value to the header sub-control, so its own save and load act on
                // this options object as well.
                axScriptHeaderOption.ScriptHeader = value;
            }
        }

        #endregion //Constructor, Properties

        #region Methods

        /// <summary>
        /// inits the control options
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Init tooltips
        /// </summary>
        private void InitTooltips()
        {
            // Each call pairs a title resource with its matching description resource. The order
            // does not matter because each tip is independent.
            infotipGUID.CreateSuperTip(Properties.ControlStrings.SSISMapPackagesByGuid, Properties.ControlStrings.SSISMapPackagesByGuidDesc);
            infotipCaseInNames.CreateSuperTip(Properties.ControlStrings.SSISIgnoreCaseInNames, Properties.ControlStrings.SSISIgnoreCaseInNamesDesc);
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
            infotipCase.CreateSuperTip(Properties.ControlStrings.SSISCaseDifferences, Properties.ControlStrings.SSISCaseDifferencesDesc);
            infotipLeadingTrailing.CreateSuperTip(Properties.ControlStrings.SSISLeadingAndTrailingSpaces, Properties.ControlStrings.SSISLeadingAndTrailingSpacesDesc);
            infotipWhiteSpaces.CreateSuperTip(Properties.ControlStrings.SSISWhiteSpaces, Properties.ControlStrings.SSISWhiteSpacesDesc);

        }

        /// <summary>
        /// Saves the options
        /// </summary>
        public void SaveOptions()
        {
            // Copies the state of every box into Options in one pass. Nothing is validated, and
            // any unchecked box stores false.
            Options.MapByGUID = chkMapPakagesByGUID.Checked;
            Options.IgnoreCaseInNamesMapping = chkIgnoreCaseInNamesMapping.Checked;
            Options.IgnoreCase = chkCase.Checked;
            Options.IgnoreLeadingTrailingSpaces = chkLeadingTrailingSpaces.Checked;
            Options.IgnoreWhiteSpaces = chkWhiteSpaces.Checked;
            Options.IgnoreConfiguration = chkConfiguration.Checked;
            Options.IgnoreConnectionManagers = chkConnectionManagers.Checked;
            Options.IgnoreControlFlowDiagrams = chkControlFlowDiagrams.Checked;
            // The property name is used exactly as the options type declares it.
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
            // The header sub-control saves its part last. It writes into the object that the
            // Options setter passed to it.
            axScriptHeaderOption.SaveOptions();
        }

        /// <summary>
        /// Loads the options
        /// </summary>
        public void LoadOptions()
        {
            // Mirror of SaveOptions. Each box is set from the property that SaveOptions writes, so
            // a save followed by a load returns the same check states.
            chkMapPakagesByGUID.Checked = Options.MapByGUID;
            chkIgnoreCaseInNamesMapping.Checked = Options.IgnoreCaseInNamesMapping;
            chkCase.Checked = Options.IgnoreCase;
            chkLeadingTrailingSpaces.Checked = Options.IgnoreLeadingTrailingSpaces;
            chkWhiteSpaces.Checked = Options.IgnoreWhiteSpaces;
            chkConfiguration.Checked = Options.IgnoreConfiguration;
            chkConnectionManagers.Checked = Options.IgnoreConnectionManagers;
            chkControlFlowDiagrams.Checked = Options.IgnoreControlFlowDiagrams;
            chkDataFlowDiagrams.Checked = Options.IgnoreDataFlowDiargams;
            // Reads the property under the same name that SaveOptions writes, so the two
            // directions stay paired.
            chkEventHandlers.Checked = Options.IgnoreEvenHandlers;
            chkExecutables.Checked = Options.IgnoreExecutables;
            chkExtendedProperties.Checked = Options.IgnoreExtendedPropertiesSSIS;
            chkLogProviders.Checked = Options.IgnoreLogProviders;
            chkLogEntryInformation.Checked = Options.IgnoreLogEntryInformation;
            chkPrecedenceConstraints.Checked = Options.IgnorePrecedenceConstraints;
            chkProjectParameters.Checked = Options.IgnoreProjectParameters;
            chkSystemVariables.Checked = Options.IgnoreSystemVariables;
            chkVariables.Checked = Options.IgnoreVariables;
            // The header sub-control fills its own fields from the shared options object. The
            // meaning of the false argument is defined in that sub-control.
            axScriptHeaderOption.LoadOptions(false);
        }

        /// <summary>
        /// Sets the SSIS diff report options to default
        /// </summary>
        public void SetDefault()
        {
            // Changes only what the boxes show. Options keeps its values until SaveOptions is
            // called.
            chkMapPakagesByGUID.Checked=false;
            chkIgnoreCaseInNamesMapping.Checked=false;
            chkCase.Checked=false;
            chkLeadingTrailingSpaces.Checked=false;
            chkWhiteSpaces.Checked=false;
            chkConfiguration.Checked=false;
            chkConnectionManagers.Checked=false;
            chkControlFlowDiagrams.Checked=false;
            chkDataFlowDiagrams.Checked=false;
            chkEventHandlers.Checked=false;
            chkExecutables.Checked=false;
            chkExtendedProperties.Checked=false;
            chkLogProviders.Checked=false;
            chkLogEntryInformation.Checked=false;
            chkPrecedenceConstraints.Checked=false;
            chkProjectParameters.Checked=false;
            // System variables is the only box checked by default, matching the designer, which
            // starts this box with EditValue true. The other seventeen boxes are cleared.
            chkSystemVariables.Checked=true;
            chkVariables.Checked=false;
            // Resets the header sub-control as well, so the whole page returns to its defaults
            // together.
            axScriptHeaderOption.SetDefault();
        }

        #endregion //Methods

        #region Component Designer generated code



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblIgnoreComparisonOptions = new System.Windows.Forms.Label();
            lblIgnorePackageDetails = new System.Windows.Forms.Label();
            chkWhiteSpaces = new DevExpress.XtraEditors.CheckEdit();
            chkLeadingTrailingSpaces = new DevExpress.XtraEditors.CheckEdit();
            chkCase = new DevExpress.XtraEditors.CheckEdit();
            chkDataFlowDiagrams = new DevExpress.XtraEditors.CheckEdit();
            chkVariables = new DevExpress.XtraEditors.CheckEdit();
            chkSystemVariables = new DevExpress.XtraEditors.CheckEdit();
            chkProjectParameters = new DevExpress.XtraEditors.CheckEdit();
            chkPrecedenceConstraints = new DevExpress.XtraEditors.CheckEdit();
            chkLogEntryInformation = new DevExpress.XtraEditors.CheckEdit();
            chkLogProviders = new DevExpress.XtraEditors.CheckEdit();
            chkExtendedProperties = new DevExpress.XtraEditors.CheckEdit();
            chkExecutables = new DevExpress.XtraEditors.CheckEdit();
            chkEventHandlers = new DevExpress.XtraEditors.CheckEdit();
            chkControlFlowDiagrams = new DevExpress.XtraEditors.CheckEdit();
            chkConnectionManagers = new DevExpress.XtraEditors.CheckEdit();
            chkConfiguration = new DevExpress.XtraEditors.CheckEdit();
            chkIgnoreCaseInNamesMapping = new DevExpress.XtraEditors.CheckEdit();
            chkMapPakagesByGUID = new DevExpress.XtraEditors.CheckEdit();
            lblMappingOptions = new System.Windows.Forms.Label();
            pnlMain = new DevExpress.XtraEditors.XtraScrollableControl();
            this.axScriptHeaderOption = new axScriptHeaderOption();
            lblOutputElements = new System.Windows.Forms.Label();
            infotipWhiteSpaces = new axInfoTip();
            infotipLeadingTrailing = new axInfoTip();
            infotipCase = new axInfoTip();
            infotipVars = new axInfoTip();
            infotipSysVars = new axInfoTip();
            infotipProjectParams = new axInfoTip();
            infotipPrecedence = new axInfoTip();
            infotipLogEntry = new axInfoTip();
            infotipLogProviders = new axInfoTip();
            infotipExtProp = new axInfoTip();
            infotipExecutables = new axInfoTip();
            infotipEventHandlers = new axInfoTip();
            infotipDataFlow = new axInfoTip();
            infotipControlFlow = new axInfoTip();
            infotipConnectionManagers = new axInfoTip();
            infotipConfiguration = new axInfoTip();
            infotipCaseInNames = new axInfoTip();
            infotipGUID = new axInfoTip();
            ((System.ComponentModel.ISupportInitialize)chkWhiteSpaces.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkLeadingTrailingSpaces.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkCase.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkDataFlowDiagrams.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkVariables.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkSystemVariables.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkProjectParameters.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkPrecedenceConstraints.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkLogEntryInformation.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkLogProviders.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExtendedProperties.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExecutables.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkEventHandlers.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkControlFlowDiagrams.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkConnectionManagers.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkConfiguration.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkIgnoreCaseInNamesMapping.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkMapPakagesByGUID.Properties).BeginInit();
            ((System.Windows.Forms.Control)pnlMain).SuspendLayout();
            base.SuspendLayout();
            // 
            // lblIgnoreComparisonOptions
            // 
            lblIgnoreComparisonOptions.AutoSize = true;
            lblIgnoreComparisonOptions.Font = new System.Drawing.Font("Segoe UI", 12f);
            lblIgnoreComparisonOptions.Location = new System.Drawing.Point(9, 434);
            lblIgnoreComparisonOptions.Name = "lblIgnoreComparisonOptions";
            lblIgnoreComparisonOptions.Size = new System.Drawing.Size(197, 21);
            lblIgnoreComparisonOptions.TabIndex = 126;
            lblIgnoreComparisonOptions.Text = "Ignore comparison options";
            // 
            // lblIgnorePackageDetails
            // 
            lblIgnorePackageDetails.AutoSize = true;
            lblIgnorePackageDetails.Font = new System.Drawing.Font("Segoe UI", 12f);
            lblIgnorePackageDetails.Location = new System.Drawing.Point(9, 85);
            lblIgnorePackageDetails.Name = "lblIgnorePackageDetails";
            lblIgnorePackageDetails.Size = new System.Drawing.Size(165, 21);
            lblIgnorePackageDetails.TabIndex = 125;
            lblIgnorePackageDetails.Text = "Ignore package details";
            // 
            // chkWhiteSpaces
            // 
            ((System.Windows.Forms.Control)chkWhiteSpaces).Location = new System.Drawing.Point(32, 513);
            ((System.Windows.Forms.Control)chkWhiteSpaces).Name = "chkWhiteSpaces";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkWhiteSpaces.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkWhiteSpaces.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkWhiteSpaces.Properties).Caption = "White spaces";
            ((System.Windows.Forms.Control)chkWhiteSpaces).Size = new System.Drawing.Size(89, 19);
            ((System.Windows.Forms.Control)chkWhiteSpaces).TabIndex = 123;
            // 
            // chkLeadingTrailingSpaces
            // 
            ((System.Windows.Forms.Control)chkLeadingTrailingSpaces).Location = new System.Drawing.Point(32, 489);
            ((System.Windows.Forms.Control)chkLeadingTrailingSpaces).Name = "chkLeadingTrailingSpaces";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLeadingTrailingSpaces.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLeadingTrailingSpaces.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkLeadingTrailingSpaces.Properties).Caption = "Leading and trailing spaces";
            ((System.Windows.Forms.Control)chkLeadingTrailingSpaces).Size = new System.Drawing.Size(162, 19);
            ((System.Windows.Forms.Control)chkLeadingTrailingSpaces).TabIndex = 122;
            // 
            // chkCase
            // 
            ((System.Windows.Forms.Control)chkCase).Location = new System.Drawing.Point(32, 465);
            ((System.Windows.Forms.Control)chkCase).Name = "chkCase";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkCase.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkCase.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkCase.Properties).Caption = "Case";
            ((System.Windows.Forms.Control)chkCase).Size = new System.Drawing.Size(45, 19);
            ((System.Windows.Forms.Control)chkCase).TabIndex = 121;
            // 
            // chkDataFlowDiagrams
            // 
            ((System.Windows.Forms.Control)chkDataFlowDiagrams).Location = new System.Drawing.Point(32, 188);
            ((System.Windows.Forms.Control)chkDataFlowDiagrams).Name = "chkDataFlowDiagrams";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkDataFlowDiagrams.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkDataFlowDiagrams.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkDataFlowDiagrams.Properties).Caption = "Data flow diagrams";
            ((System.Windows.Forms.Control)chkDataFlowDiagrams).Size = new System.Drawing.Size(121, 19);
            ((System.Windows.Forms.Control)chkDataFlowDiagrams).TabIndex = 110;
            // 
            // chkVariables
            // 
            ((System.Windows.Forms.Control)chkVariables).Location = new System.Drawing.Point(32, 404);
            ((System.Windows.Forms.Control)chkVariables).Name = "chkVariables";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkVariables.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkVariables.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkVariables.Properties).Caption = "Variables";
            ((System.Windows.Forms.Control)chkVariables).Size = new System.Drawing.Size(67, 19);
            ((System.Windows.Forms.Control)chkVariables).TabIndex = 119;
            // 
            // chkSystemVariables
            // 
            ((DevExpress.XtraEditors.BaseEdit)chkSystemVariables).EditValue = true;
            ((System.Windows.Forms.Control)chkSystemVariables).Location = new System.Drawing.Point(32, 380);
            ((System.Windows.Forms.Control)chkSystemVariables).Name = "chkSystemVariables";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkSystemVariables.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkSystemVariables.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkSystemVariables.Properties).Caption = "System variables";
            ((System.Windows.Forms.Control)chkSystemVariables).Size = new System.Drawing.Size(104, 19);
            ((System.Windows.Forms.Control)chkSystemVariables).TabIndex = 118;
            // 
            // chkProjectParameters
            // 
            ((System.Windows.Forms.Control)chkProjectParameters).Location = new System.Drawing.Point(32, 356);
            ((System.Windows.Forms.Control)chkProjectParameters).Name = "chkProjectParameters";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkProjectParameters.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkProjectParameters.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkProjectParameters.Properties).Caption = "Project parameters";
            ((System.Windows.Forms.Control)chkProjectParameters).Size = new System.Drawing.Size(116, 19);
            ((System.Windows.Forms.Control)chkProjectParameters).TabIndex = 117;
            // 
            // chkPrecedenceConstraints
            // 
            ((System.Windows.Forms.Control)chkPrecedenceConstraints).Location = new System.Drawing.Point(32, 332);
            ((System.Windows.Forms.Control)chkPrecedenceConstraints).Name = "chkPrecedenceConstraints";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkPrecedenceConstraints.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkPrecedenceConstraints.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkPrecedenceConstraints.Properties).Caption = "Precedence constraints";
            ((System.Windows.Forms.Control)chkPrecedenceConstraints).Size = new System.Drawing.Size(139, 19);
            ((System.Windows.Forms.Control)chkPrecedenceConstraints).TabIndex = 116;
            // 
            // chkLogEntryInformation
            // 
            ((System.Windows.Forms.Control)chkLogEntryInformation).Location = new System.Drawing.Point(32, 308);
            ((System.Windows.Forms.Control)chkLogEntryInformation).Name = "chkLogEntryInformation";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLogEntryInformation.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLogEntryInformation.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkLogEntryInformation.Properties).Caption = "Log entry information";
            ((System.Windows.Forms.Control)chkLogEntryInformation).Size = new System.Drawing.Size(133, 19);
            ((System.Windows.Forms.Control)chkLogEntryInformation).TabIndex = 115;
            // 
            // chkLogProviders
            // 
            ((System.Windows.Forms.Control)chkLogProviders).Location = new System.Drawing.Point(32, 284);
            ((System.Windows.Forms.Control)chkLogProviders).Name = "chkLogProviders";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLogProviders.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkLogProviders.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkLogProviders.Properties).Caption = "Log providers";
            ((System.Windows.Forms.Control)chkLogProviders).Size = new System.Drawing.Size(91, 19);
            ((System.Windows.Forms.Control)chkLogProviders).TabIndex = 114;
            // 
            // chkExtendedProperties
            // 
            ((System.Windows.Forms.Control)chkExtendedProperties).Location = new System.Drawing.Point(32, 260);
            ((System.Windows.Forms.Control)chkExtendedProperties).Name = "chkExtendedProperties";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkExtendedProperties.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkExtendedProperties.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkExtendedProperties.Properties).Caption = "Extended properties";
            ((System.Windows.Forms.Control)chkExtendedProperties).Size = new System.Drawing.Size(125, 19);
            ((System.Windows.Forms.Control)chkExtendedProperties).TabIndex = 113;
            // 
            // chkExecutables
            // 
            ((System.Windows.Forms.Control)chkExecutables).Location = new System.Drawing.Point(32, 236);
            ((System.Windows.Forms.Control)chkExecutables).Name = "chkExecutables";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkExecutables.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkExecutables.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkExecutables.Properties).Caption = "Executables";
            ((System.Windows.Forms.Control)chkExecutables).Size = new System.Drawing.Size(81, 19);
            ((System.Windows.Forms.Control)chkExecutables).TabIndex = 112;
            // 
            // chkEventHandlers
            // 
            ((System.Windows.Forms.Control)chkEventHandlers).Location = new System.Drawing.Point(32, 212);
            ((System.Windows.Forms.Control)chkEventHandlers).Name = "chkEventHandlers";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkEventHandlers.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkEventHandlers.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkEventHandlers.Properties).Caption = "Event handlers";
            ((System.Windows.Forms.Control)chkEventHandlers).Size = new System.Drawing.Size(97, 19);
            ((System.Windows.Forms.Control)chkEventHandlers).TabIndex = 111;
            // 
            // chkControlFlowDiagrams
            // 
            ((System.Windows.Forms.Control)chkControlFlowDiagrams).Location = new System.Drawing.Point(32, 164);
            ((System.Windows.Forms.Control)chkControlFlowDiagrams).Name = "chkControlFlowDiagrams";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkControlFlowDiagrams.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkControlFlowDiagrams.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkControlFlowDiagrams.Properties).Caption = "Control flow diagrams";
            ((System.Windows.Forms.Control)chkControlFlowDiagrams).Size = new System.Drawing.Size(136, 19);
            ((System.Windows.Forms.Control)chkControlFlowDiagrams).TabIndex = 109;
            // 
            // chkConnectionManagers
            // 
            ((System.Windows.Forms.Control)chkConnectionManagers).Location = new System.Drawing.Point(32, 140);
            ((System.Windows.Forms.Control)chkConnectionManagers).Name = "chkConnectionManagers";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkConnectionManagers.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkConnectionManagers.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkConnectionManagers.Properties).Caption = "Connection managers";
            ((System.Windows.Forms.Control)chkConnectionManagers).Size = new System.Drawing.Size(134, 19);
            ((System.Windows.Forms.Control)chkConnectionManagers).TabIndex = 108;
            // 
            // chkConfiguration
            // 
            ((System.Windows.Forms.Control)chkConfiguration).Location = new System.Drawing.Point(32, 116);
            ((System.Windows.Forms.Control)chkConfiguration).Name = "chkConfiguration";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkConfiguration.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkConfiguration.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkConfiguration.Properties).Caption = "Configuration";
            ((System.Windows.Forms.Control)chkConfiguration).Size = new System.Drawing.Size(94, 19);
            ((System.Windows.Forms.Control)chkConfiguration).TabIndex = 107;
            // 
            // chkIgnoreCaseInNamesMapping
            // 
            ((System.Windows.Forms.Control)chkIgnoreCaseInNamesMapping).Location = new System.Drawing.Point(32, 55);
            ((System.Windows.Forms.Control)chkIgnoreCaseInNamesMapping).Name = "chkIgnoreCaseInNamesMapping";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkIgnoreCaseInNamesMapping.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkIgnoreCaseInNamesMapping.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkIgnoreCaseInNamesMapping.Properties).Caption = "Ignore case in names";
            ((System.Windows.Forms.Control)chkIgnoreCaseInNamesMapping).Size = new System.Drawing.Size(129, 19);
            ((System.Windows.Forms.Control)chkIgnoreCaseInNamesMapping).TabIndex = 6;
            // 
            // chkMapPakagesByGUID
            // 
            ((System.Windows.Forms.Control)chkMapPakagesByGUID).Location = new System.Drawing.Point(32, 31);
            ((System.Windows.Forms.Control)chkMapPakagesByGUID).Name = "chkMapPakagesByGUID";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkMapPakagesByGUID.Properties).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)chkMapPakagesByGUID.Properties).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)chkMapPakagesByGUID.Properties).Caption = "Map packages by GUID";
            ((System.Windows.Forms.Control)chkMapPakagesByGUID).Size = new System.Drawing.Size(140, 19);
            ((System.Windows.Forms.Control)chkMapPakagesByGUID).TabIndex = 5;
            // 
            // lblMappingOptions
            // 
            lblMappingOptions.AutoSize = true;
            lblMappingOptions.Font = new System.Drawing.Font("Segoe UI", 12f);
            lblMappingOptions.Location = new System.Drawing.Point(9, 0);
            lblMappingOptions.Name = "lblMappingOptions";
            lblMappingOptions.Size = new System.Drawing.Size(128, 21);
            lblMappingOptions.TabIndex = 124;
            lblMappingOptions.Text = "Mapping options";
            // 
            // pnlMain
            // 
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)this.axScriptHeaderOption);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)lblOutputElements);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipWhiteSpaces);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipLeadingTrailing);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipCase);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipVars);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipSysVars);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipProjectParams);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipPrecedence);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipLogEntry);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipLogProviders);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipExtProp);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipExecutables);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipEventHandlers);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipDataFlow);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipControlFlow);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipConnectionManagers);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipConfiguration);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipCaseInNames);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)infotipGUID);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)lblIgnoreComparisonOptions);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)lblMappingOptions);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)lblIgnorePackageDetails);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkMapPakagesByGUID);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkWhiteSpaces);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkIgnoreCaseInNamesMapping);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkLeadingTrailingSpaces);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkConfiguration);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkCase);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkConnectionManagers);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkDataFlowDiagrams);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkControlFlowDiagrams);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkVariables);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkEventHandlers);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkSystemVariables);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkExecutables);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkProjectParameters);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkExtendedProperties);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkPrecedenceConstraints);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkLogProviders);
            ((System.Windows.Forms.Control)pnlMain).Controls.Add((System.Windows.Forms.Control)chkLogEntryInformation);
            ((System.Windows.Forms.Control)pnlMain).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)pnlMain).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)pnlMain).Name = "pnlMain";
            ((System.Windows.Forms.Control)pnlMain).Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            ((System.Windows.Forms.Control)pnlMain).Size = new System.Drawing.Size(487, 717);
            ((System.Windows.Forms.Control)pnlMain).TabIndex = 1;
            // 
            // axScriptHeaderOption
            // 
            this.axScriptHeaderOption.IsSSISReportOptions = false;
            ((System.Windows.Forms.Control)this.axScriptHeaderOption).Location = new System.Drawing.Point(31, 573);
            ((System.Windows.Forms.Control)this.axScriptHeaderOption).Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            ((System.Windows.Forms.Control)this.axScriptHeaderOption).Name = "axScriptHeaderOption";
            this.axScriptHeaderOption.ScriptHeader = null;
            ((System.Windows.Forms.Control)this.axScriptHeaderOption).Size = new System.Drawing.Size(428, 103);
            ((System.Windows.Forms.Control)this.axScriptHeaderOption).TabIndex = 129;
            // 
            // lblOutputElements
            // 
            lblOutputElements.AutoSize = true;
            lblOutputElements.Font = new System.Drawing.Font("Segoe UI", 12f);
            lblOutputElements.Location = new System.Drawing.Point(9, 543);
            lblOutputElements.Name = "lblOutputElements";
            lblOutputElements.Size = new System.Drawing.Size(187, 21);
            lblOutputElements.TabIndex = 128;
            lblOutputElements.Text = "Optional output elements";
            // 
            // infotipWhiteSpaces
            // 
            infotipWhiteSpaces.Cursor = System.Windows.Forms.Cursors.Default;
            infotipWhiteSpaces.Location = new System.Drawing.Point(124, 518);
            infotipWhiteSpaces.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipWhiteSpaces.Name = "infotipWhiteSpaces";
            infotipWhiteSpaces.Size = new System.Drawing.Size(16, 16);
            infotipWhiteSpaces.TabIndex = 127;
            infotipWhiteSpaces.TooltipText = null;
            infotipWhiteSpaces.TooltipTitle = null;
            // 
            // infotipLeadingTrailing
            // 
            infotipLeadingTrailing.Cursor = System.Windows.Forms.Cursors.Default;
            infotipLeadingTrailing.Location = new System.Drawing.Point(198, 493);
            infotipLeadingTrailing.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipLeadingTrailing.Name = "infotipLeadingTrailing";
            infotipLeadingTrailing.Size = new System.Drawing.Size(16, 16);
            infotipLeadingTrailing.TabIndex = 127;
            infotipLeadingTrailing.TooltipText = null;
            infotipLeadingTrailing.TooltipTitle = null;
            // 
            // infotipCase
            // 
            infotipCase.Cursor = System.Windows.Forms.Cursors.Default;
            infotipCase.Location = new System.Drawing.Point(81, 469);
            infotipCase.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipCase.Name = "infotipCase";
            infotipCase.Size = new System.Drawing.Size(16, 16);
            infotipCase.TabIndex = 127;
            infotipCase.TooltipText = null;
            infotipCase.TooltipTitle = null;
            // 
            // infotipVars
            // 
            infotipVars.Cursor = System.Windows.Forms.Cursors.Default;
            infotipVars.Location = new System.Drawing.Point(104, 408);
            infotipVars.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipVars.Name = "infotipVars";
            infotipVars.Size = new System.Drawing.Size(16, 16);
            infotipVars.TabIndex = 127;
            infotipVars.TooltipText = null;
            infotipVars.TooltipTitle = null;
            // 
            // infotipSysVars
            // 
            infotipSysVars.Cursor = System.Windows.Forms.Cursors.Default;
            infotipSysVars.Location = new System.Drawing.Point(143, 384);
            infotipSysVars.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipSysVars.Name = "infotipSysVars";
            infotipSysVars.Size = new System.Drawing.Size(16, 16);
            infotipSysVars.TabIndex = 127;
            infotipSysVars.TooltipText = null;
            infotipSysVars.TooltipTitle = null;
            // 
            // infotipProjectParams
            // 
            infotipProjectParams.Cursor = System.Windows.Forms.Cursors.Default;
            infotipProjectParams.Location = new System.Drawing.Point(155, 360);
            infotipProjectParams.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipProjectParams.Name = "infotipProjectParams";
            infotipProjectParams.Size = new System.Drawing.Size(16, 16);
            infotipProjectParams.TabIndex = 127;
            infotipProjectParams.TooltipText = null;
            infotipProjectParams.TooltipTitle = null;
            // 
            // infotipPrecedence
            // 
            infotipPrecedence.Cursor = System.Windows.Forms.Cursors.Default;
            infotipPrecedence.Location = new System.Drawing.Point(176, 336);
            infotipPrecedence.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipPrecedence.Name = "infotipPrecedence";
            infotipPrecedence.Size = new System.Drawing.Size(16, 16);
            infotipPrecedence.TabIndex = 127;
            infotipPrecedence.TooltipText = null;
            infotipPrecedence.TooltipTitle = null;
            // 
            // infotipLogEntry
            // 
            infotipLogEntry.Cursor = System.Windows.Forms.Cursors.Default;
            infotipLogEntry.Location = new System.Drawing.Point(171, 312);
            infotipLogEntry.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipLogEntry.Name = "infotipLogEntry";
            infotipLogEntry.Size = new System.Drawing.Size(16, 16);
            infotipLogEntry.TabIndex = 127;
            infotipLogEntry.TooltipText = null;
            infotipLogEntry.TooltipTitle = null;
            // 
            // infotipLogProviders
            // 
            infotipLogProviders.Cursor = System.Windows.Forms.Cursors.Default;
            infotipLogProviders.Location = new System.Drawing.Point(127, 288);
            infotipLogProviders.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipLogProviders.Name = "infotipLogProviders";
            infotipLogProviders.Size = new System.Drawing.Size(16, 16);
            infotipLogProviders.TabIndex = 127;
            infotipLogProviders.TooltipText = null;
            infotipLogProviders.TooltipTitle = null;
            // 
            // infotipExtProp
            // 
            infotipExtProp.Cursor = System.Windows.Forms.Cursors.Default;
            infotipExtProp.Location = new System.Drawing.Point(161, 265);
            infotipExtProp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipExtProp.Name = "infotipExtProp";
            infotipExtProp.Size = new System.Drawing.Size(16, 16);
            infotipExtProp.TabIndex = 127;
            infotipExtProp.TooltipText = null;
            infotipExtProp.TooltipTitle = null;
            // 
            // infotipExecutables
            // 
            infotipExecutables.Cursor = System.Windows.Forms.Cursors.Default;
            infotipExecutables.Location = new System.Drawing.Point(117, 240);
            infotipExecutables.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipExecutables.Name = "infotipExecutables";
            infotipExecutables.Size = new System.Drawing.Size(16, 16);
            infotipExecutables.TabIndex = 127;
            infotipExecutables.TooltipText = null;
            infotipExecutables.TooltipTitle = null;
            // 
            // infotipEventHandlers
            // 
            infotipEventHandlers.Cursor = System.Windows.Forms.Cursors.Default;
            infotipEventHandlers.Location = new System.Drawing.Point(134, 216);
            infotipEventHandlers.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipEventHandlers.Name = "infotipEventHandlers";
            infotipEventHandlers.Size = new System.Drawing.Size(16, 16);
            infotipEventHandlers.TabIndex = 127;
            infotipEventHandlers.TooltipText = null;
            infotipEventHandlers.TooltipTitle = null;
            // 
            // infotipDataFlow
            // 
            infotipDataFlow.Cursor = System.Windows.Forms.Cursors.Default;
            infotipDataFlow.Location = new System.Drawing.Point(158, 193);
            infotipDataFlow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipDataFlow.Name = "infotipDataFlow";
            infotipDataFlow.Size = new System.Drawing.Size(16, 16);
            infotipDataFlow.TabIndex = 127;
            infotipDataFlow.TooltipText = null;
            infotipDataFlow.TooltipTitle = null;
            // 
            // infotipControlFlow
            // 
            infotipControlFlow.Cursor = System.Windows.Forms.Cursors.Default;
            infotipControlFlow.Location = new System.Drawing.Point(171, 168);
            infotipControlFlow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipControlFlow.Name = "infotipControlFlow";
            infotipControlFlow.Size = new System.Drawing.Size(16, 16);
            infotipControlFlow.TabIndex = 127;
            infotipControlFlow.TooltipText = null;
            infotipControlFlow.TooltipTitle = null;
            // 
            // infotipConnectionManagers
            // 
            infotipConnectionManagers.Cursor = System.Windows.Forms.Cursors.Default;
            infotipConnectionManagers.Location = new System.Drawing.Point(169, 143);
            infotipConnectionManagers.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipConnectionManagers.Name = "infotipConnectionManagers";
            infotipConnectionManagers.Size = new System.Drawing.Size(16, 16);
            infotipConnectionManagers.TabIndex = 127;
            infotipConnectionManagers.TooltipText = null;
            infotipConnectionManagers.TooltipTitle = null;
            // 
            // infotipConfiguration
            // 
            infotipConfiguration.Cursor = System.Windows.Forms.Cursors.Default;
            infotipConfiguration.Location = new System.Drawing.Point(128, 119);
            infotipConfiguration.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipConfiguration.Name = "infotipConfiguration";
            infotipConfiguration.Size = new System.Drawing.Size(16, 16);
            infotipConfiguration.TabIndex = 127;
            infotipConfiguration.TooltipText = null;
            infotipConfiguration.TooltipTitle = null;
            // 
            // infotipCaseInNames
            // 
            infotipCaseInNames.Cursor = System.Windows.Forms.Cursors.Default;
            infotipCaseInNames.Location = new System.Drawing.Point(166, 59);
            infotipCaseInNames.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipCaseInNames.Name = "infotipCaseInNames";
            infotipCaseInNames.Size = new System.Drawing.Size(16, 16);
            infotipCaseInNames.TabIndex = 127;
            infotipCaseInNames.TooltipText = null;
            infotipCaseInNames.TooltipTitle = null;
            // 
            // infotipGUID
            // 
            infotipGUID.Cursor = System.Windows.Forms.Cursors.Default;
            infotipGUID.Location = new System.Drawing.Point(178, 34);
            infotipGUID.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            infotipGUID.Name = "infotipGUID";
            infotipGUID.Size = new System.Drawing.Size(16, 16);
            infotipGUID.TabIndex = 127;
            infotipGUID.TooltipText = null;
            infotipGUID.TooltipTitle = null;
            // 
            // SSISOptions
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            base.Controls.Add((System.Windows.Forms.Control)pnlMain);
            base.Name = "SSISOptions";
            base.Size = new System.Drawing.Size(487, 717);
            ((System.ComponentModel.ISupportInitialize)chkWhiteSpaces.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkLeadingTrailingSpaces.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkCase.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkDataFlowDiagrams.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkVariables.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkSystemVariables.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkProjectParameters.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkPrecedenceConstraints.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkLogEntryInformation.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkLogProviders.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExtendedProperties.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExecutables.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkEventHandlers.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkControlFlowDiagrams.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkConnectionManagers.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkConfiguration.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkIgnoreCaseInNamesMapping.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkMapPakagesByGUID.Properties).EndInit();
            ((System.Windows.Forms.Control)pnlMain).ResumeLayout(false);
            ((System.Windows.Forms.Control)pnlMain).PerformLayout();
            base.ResumeLayout(false);
        }

        #endregion //Component Designer generated code
    }
}
