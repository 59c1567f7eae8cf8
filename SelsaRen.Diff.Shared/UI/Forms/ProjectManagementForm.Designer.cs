namespace SelsaRen.Diff.Shared.UI.Forms
{
    partial class ProjectManagementForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRunNow = new DevExpress.XtraEditors.SimpleButton();
            this.chkShowOnStartup = new DevExpress.XtraEditors.CheckEdit();
            this.btnNew = new DevExpress.XtraEditors.DropDownButton();
            this.cmsNew = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dropDownNewDatabaseButton = new System.Windows.Forms.ToolStripMenuItem();
            this.dropDownNewSsisButton = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.lblLookInFolder = new DevExpress.XtraEditors.LabelControl();
            this.gridFiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFilePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUpdated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPinned = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.tlpDates = new System.Windows.Forms.TableLayoutPanel();
            this.lblCreated = new DevExpress.XtraEditors.LabelControl();
            this.lblCreatedDate = new DevExpress.XtraEditors.LabelControl();
            this.lblUpdated = new DevExpress.XtraEditors.LabelControl();
            this.lblUpdatedDate = new DevExpress.XtraEditors.LabelControl();
            this.lblCompared = new DevExpress.XtraEditors.LabelControl();
            this.lblComparedDate = new DevExpress.XtraEditors.LabelControl();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.tlpSourceDestinationName = new System.Windows.Forms.TableLayoutPanel();
            this.lblSourceTypeDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblSourceRealName = new DevExpress.XtraEditors.LabelControl();
            this.imgSourceType = new DevExpress.XtraEditors.PictureEdit();
            this.imgDestinationType = new DevExpress.XtraEditors.PictureEdit();
            this.lblDestinationRealName = new DevExpress.XtraEditors.LabelControl();
            this.lblDestinationTypeDescription = new DevExpress.XtraEditors.LabelControl();
            this.tlpDescription = new System.Windows.Forms.TableLayoutPanel();
            this.hypEditDescription = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblProjectFileName = new DevExpress.XtraEditors.LabelControl();
            this.imgProject = new DevExpress.XtraEditors.PictureEdit();
            this.tlpTopContent = new System.Windows.Forms.TableLayoutPanel();
            this.imgcmbRecentFolders = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnBrowse = new SelsaRen.Diff.Shared.UI.Controls.MetroButton();
            this.btnRemoveFolder = new SelsaRen.Diff.Shared.UI.Controls.MetroButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpInformation = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnStartup.Properties)).BeginInit();
            this.cmsNew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.tlpDates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            this.tlpSourceDestinationName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSourceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDestinationType.Properties)).BeginInit();
            this.tlpDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject.Properties)).BeginInit();
            this.tlpTopContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgcmbRecentFolders.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tlpInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(656, 3);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 7, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            // 
            // btnRunNow
            // 
            this.btnRunNow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnRunNow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRunNow.Location = new System.Drawing.Point(554, 3);
            this.btnRunNow.Margin = new System.Windows.Forms.Padding(0, 3, 10, 10);
            this.btnRunNow.Name = "btnRunNow";
            this.btnRunNow.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnRunNow.Size = new System.Drawing.Size(92, 25);
            this.btnRunNow.TabIndex = 8;
            this.btnRunNow.Text = "Compare now";
            this.btnRunNow.Click += new System.EventHandler(this.btnRunNow_Click);
            // 
            // chkShowOnStartup
            // 
            this.chkShowOnStartup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowOnStartup.Location = new System.Drawing.Point(8, 9);
            this.chkShowOnStartup.Margin = new System.Windows.Forms.Padding(8, 3, 3, 9);
            this.chkShowOnStartup.Name = "chkShowOnStartup";
            this.chkShowOnStartup.Properties.AutoWidth = true;
            this.chkShowOnStartup.Properties.Caption = "Show on startup";
            this.chkShowOnStartup.Size = new System.Drawing.Size(102, 20);
            this.chkShowOnStartup.TabIndex = 5;
            this.chkShowOnStartup.CheckedChanged += new System.EventHandler(this.chkShowOnStartup_CheckedChanged);
            // 
            // btnNew
            // 
            this.btnNew.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.btnNew.Location = new System.Drawing.Point(384, 3);
            this.btnNew.Margin = new System.Windows.Forms.Padding(0, 3, 10, 10);
            this.btnNew.Name = "btnNew";
            this.btnNew.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnNew.Size = new System.Drawing.Size(75, 25);
            this.btnNew.TabIndex = 6;
            this.btnNew.Text = "New...";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // cmsNew
            // 
            this.cmsNew.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.cmsNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownNewDatabaseButton,
            this.dropDownNewSsisButton});
            this.cmsNew.Name = "cmsNew";
            this.cmsNew.Size = new System.Drawing.Size(123, 48);
            // 
            // dropDownNewDatabaseButton
            // 
            this.dropDownNewDatabaseButton.Name = "dropDownNewDatabaseButton";
            this.dropDownNewDatabaseButton.Size = new System.Drawing.Size(122, 22);
            this.dropDownNewDatabaseButton.Text = "Database";
            // 
            // dropDownNewSsisButton
            // 
            this.dropDownNewSsisButton.Name = "dropDownNewSsisButton";
            this.dropDownNewSsisButton.Size = new System.Drawing.Size(122, 22);
            this.dropDownNewSsisButton.Text = "SSIS";
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnEdit.Location = new System.Drawing.Point(469, 3);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(0, 3, 10, 10);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnEdit.Size = new System.Drawing.Size(75, 25);
            this.btnEdit.TabIndex = 7;
            this.btnEdit.Text = "Open...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lblLookInFolder
            // 
            this.lblLookInFolder.Location = new System.Drawing.Point(3, 13);
            this.lblLookInFolder.Margin = new System.Windows.Forms.Padding(3, 13, 3, 0);
            this.lblLookInFolder.Name = "lblLookInFolder";
            this.lblLookInFolder.Size = new System.Drawing.Size(68, 13);
            this.lblLookInFolder.TabIndex = 0;
            this.lblLookInFolder.Text = "Look in folder:";
            // 
            // gridFiles
            // 
            this.gridFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFiles.Location = new System.Drawing.Point(7, 172);
            this.gridFiles.MainView = this.gridViewFiles;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.gridFiles.Size = new System.Drawing.Size(724, 219);
            this.gridFiles.TabIndex = 4;
            this.gridFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFiles});
            // 
            // gridViewFiles
            // 
            this.gridViewFiles.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
            this.gridViewFiles.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
            this.gridViewFiles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridViewFiles.ColumnPanelRowHeight = 0;
            this.gridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType1,
            this.colName1,
            this.colType2,
            this.colName2,
            this.colDescription,
            this.colFilePath,
            this.colFileName,
            this.colCreated,
            this.colUpdated,
            this.colPinned});
            this.gridViewFiles.DetailHeight = 200;
            this.gridViewFiles.FixedLineWidth = 1;
            this.gridViewFiles.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewFiles.FooterPanelHeight = 0;
            this.gridViewFiles.GridControl = this.gridFiles;
            this.gridViewFiles.GroupRowHeight = 0;
            this.gridViewFiles.LevelIndent = 0;
            this.gridViewFiles.Name = "gridViewFiles";
            this.gridViewFiles.OptionsBehavior.Editable = false;
            this.gridViewFiles.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewFiles.OptionsFilter.AllowFilterEditor = false;
            this.gridViewFiles.OptionsMenu.DialogFormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
            this.gridViewFiles.OptionsMenu.EnableColumnMenu = false;
            this.gridViewFiles.OptionsMenu.EnableFooterMenu = false;
            this.gridViewFiles.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewFiles.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewFiles.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewFiles.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewFiles.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewFiles.OptionsMenu.ShowSplitItem = false;
            this.gridViewFiles.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewFiles.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewFiles.OptionsView.BestFitMode = DevExpress.XtraGrid.Views.Grid.GridBestFitMode.Fast;
            this.gridViewFiles.OptionsView.ColumnAutoWidth = false;
            this.gridViewFiles.OptionsView.ShowGroupPanel = false;
            this.gridViewFiles.OptionsView.ShowIndicator = false;
            this.gridViewFiles.PreviewIndent = 0;
            this.gridViewFiles.RowHeight = 0;
            this.gridViewFiles.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colUpdated, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridViewFiles.ViewCaptionHeight = 0;
            // 
            // colType1
            // 
            this.colType1.Caption = "Type1";
            this.colType1.FieldName = "Type1";
            this.colType1.MinWidth = 11;
            this.colType1.Name = "colType1";
            this.colType1.Width = 43;
            // 
            // colName1
            // 
            this.colName1.Caption = "Source";
            this.colName1.FieldName = "Name1";
            this.colName1.MinWidth = 11;
            this.colName1.Name = "colName1";
            this.colName1.OptionsColumn.AllowMove = false;
            this.colName1.OptionsColumn.AllowShowHide = false;
            this.colName1.OptionsFilter.AllowFilter = false;
            this.colName1.Visible = true;
            this.colName1.VisibleIndex = 0;
            this.colName1.Width = 43;
            // 
            // colType2
            // 
            this.colType2.Caption = "Type2";
            this.colType2.FieldName = "Type2";
            this.colType2.MinWidth = 11;
            this.colType2.Name = "colType2";
            this.colType2.Width = 43;
            // 
            // colName2
            // 
            this.colName2.Caption = "Destination";
            this.colName2.FieldName = "Name2";
            this.colName2.MinWidth = 11;
            this.colName2.Name = "colName2";
            this.colName2.OptionsColumn.AllowMove = false;
            this.colName2.OptionsColumn.AllowShowHide = false;
            this.colName2.OptionsFilter.AllowFilter = false;
            this.colName2.Visible = true;
            this.colName2.VisibleIndex = 1;
            this.colName2.Width = 43;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.MinWidth = 11;
            this.colDescription.Name = "colDescription";
            this.colDescription.Width = 43;
            // 
            // colFilePath
            // 
            this.colFilePath.Caption = "File path";
            this.colFilePath.FieldName = "FilePath";
            this.colFilePath.MinWidth = 11;
            this.colFilePath.Name = "colFilePath";
            this.colFilePath.Width = 43;
            // 
            // colFileName
            // 
            this.colFileName.Caption = "Project file";
            this.colFileName.FieldName = "ProjectFile";
            this.colFileName.MinWidth = 11;
            this.colFileName.Name = "colFileName";
            this.colFileName.OptionsColumn.AllowMove = false;
            this.colFileName.OptionsColumn.AllowShowHide = false;
            this.colFileName.OptionsFilter.AllowFilter = false;
            this.colFileName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colFileName.Visible = true;
            this.colFileName.VisibleIndex = 2;
            this.colFileName.Width = 43;
            // 
            // colCreated
            // 
            this.colCreated.Caption = "Created";
            this.colCreated.FieldName = "Created";
            this.colCreated.MinWidth = 11;
            this.colCreated.Name = "colCreated";
            this.colCreated.Width = 43;
            // 
            // colUpdated
            // 
            this.colUpdated.Caption = "Updated";
            this.colUpdated.DisplayFormat.FormatString = "g";
            this.colUpdated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colUpdated.FieldName = "Updated";
            this.colUpdated.MinWidth = 11;
            this.colUpdated.Name = "colUpdated";
            this.colUpdated.OptionsColumn.AllowMove = false;
            this.colUpdated.OptionsColumn.AllowShowHide = false;
            this.colUpdated.OptionsFilter.AllowFilter = false;
            this.colUpdated.Visible = true;
            this.colUpdated.VisibleIndex = 3;
            this.colUpdated.Width = 43;
            // 
            // colPinned
            // 
            this.colPinned.FieldName = "Pinned";
            this.colPinned.MinWidth = 11;
            this.colPinned.Name = "colPinned";
            this.colPinned.Width = 43;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // tlpDates
            // 
            this.tlpDates.BackColor = System.Drawing.Color.Transparent;
            this.tlpDates.ColumnCount = 7;
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.88742F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.88742F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.27778F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.05556F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 159F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tlpDates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 162F));
            this.tlpDates.Controls.Add(this.lblCreated, 1, 0);
            this.tlpDates.Controls.Add(this.lblCreatedDate, 2, 0);
            this.tlpDates.Controls.Add(this.lblUpdated, 3, 0);
            this.tlpDates.Controls.Add(this.lblUpdatedDate, 4, 0);
            this.tlpDates.Controls.Add(this.lblCompared, 5, 0);
            this.tlpDates.Controls.Add(this.lblComparedDate, 6, 0);
            this.tlpDates.Location = new System.Drawing.Point(7, 474);
            this.tlpDates.Name = "tlpDates";
            this.tlpDates.RowCount = 1;
            this.tlpDates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDates.Size = new System.Drawing.Size(718, 24);
            this.tlpDates.TabIndex = 13;
            // 
            // lblCreated
            // 
            this.lblCreated.Location = new System.Drawing.Point(51, 3);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new System.Drawing.Size(43, 13);
            this.lblCreated.TabIndex = 3;
            this.lblCreated.Text = "Created:";
            // 
            // lblCreatedDate
            // 
            this.lblCreatedDate.Appearance.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.lblCreatedDate.Appearance.Options.UseForeColor = true;
            this.lblCreatedDate.Location = new System.Drawing.Point(99, 3);
            this.lblCreatedDate.Name = "lblCreatedDate";
            this.lblCreatedDate.Size = new System.Drawing.Size(63, 13);
            this.lblCreatedDate.TabIndex = 8;
            this.lblCreatedDate.Text = "labelControl3";
            // 
            // lblUpdated
            // 
            this.lblUpdated.Location = new System.Drawing.Point(287, 3);
            this.lblUpdated.Name = "lblUpdated";
            this.lblUpdated.Size = new System.Drawing.Size(45, 13);
            this.lblUpdated.TabIndex = 7;
            this.lblUpdated.Text = "Updated:";
            // 
            // lblUpdatedDate
            // 
            this.lblUpdatedDate.Appearance.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.lblUpdatedDate.Appearance.Options.UseForeColor = true;
            this.lblUpdatedDate.Location = new System.Drawing.Point(339, 3);
            this.lblUpdatedDate.Name = "lblUpdatedDate";
            this.lblUpdatedDate.Size = new System.Drawing.Size(63, 13);
            this.lblUpdatedDate.TabIndex = 6;
            this.lblUpdatedDate.Text = "labelControl2";
            // 
            // lblCompared
            // 
            this.lblCompared.Location = new System.Drawing.Point(498, 3);
            this.lblCompared.Name = "lblCompared";
            this.lblCompared.Size = new System.Drawing.Size(53, 13);
            this.lblCompared.TabIndex = 5;
            this.lblCompared.Text = "Compared:";
            // 
            // lblComparedDate
            // 
            this.lblComparedDate.Appearance.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.lblComparedDate.Appearance.Options.UseForeColor = true;
            this.lblComparedDate.Location = new System.Drawing.Point(556, 3);
            this.lblComparedDate.Name = "lblComparedDate";
            this.lblComparedDate.Size = new System.Drawing.Size(63, 13);
            this.lblComparedDate.TabIndex = 4;
            this.lblComparedDate.Text = "labelControl1";
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.Location = new System.Drawing.Point(66, 3);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtDescription.Properties.ReadOnly = true;
            this.txtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tlpDescription.SetRowSpan(this.txtDescription, 2);
            this.txtDescription.Size = new System.Drawing.Size(780, 65);
            this.txtDescription.TabIndex = 14;
            // 
            // tlpSourceDestinationName
            // 
            this.tlpSourceDestinationName.AutoSize = true;
            this.tlpSourceDestinationName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpSourceDestinationName.ColumnCount = 4;
            this.tlpInformation.SetColumnSpan(this.tlpSourceDestinationName, 3);
            this.tlpSourceDestinationName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSourceDestinationName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSourceDestinationName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSourceDestinationName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSourceDestinationName.Controls.Add(this.lblSourceTypeDescription, 0, 0);
            this.tlpSourceDestinationName.Controls.Add(this.lblSourceRealName, 0, 1);
            this.tlpSourceDestinationName.Controls.Add(this.imgSourceType, 1, 0);
            this.tlpSourceDestinationName.Controls.Add(this.imgDestinationType, 2, 0);
            this.tlpSourceDestinationName.Controls.Add(this.lblDestinationRealName, 3, 1);
            this.tlpSourceDestinationName.Controls.Add(this.lblDestinationTypeDescription, 3, 0);
            this.tlpSourceDestinationName.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpSourceDestinationName.Location = new System.Drawing.Point(0, 25);
            this.tlpSourceDestinationName.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tlpSourceDestinationName.Name = "tlpSourceDestinationName";
            this.tlpSourceDestinationName.RowCount = 2;
            this.tlpSourceDestinationName.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSourceDestinationName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpSourceDestinationName.Size = new System.Drawing.Size(721, 96);
            this.tlpSourceDestinationName.TabIndex = 11;
            // 
            // lblSourceTypeDescription
            // 
            this.lblSourceTypeDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.lblSourceTypeDescription.Appearance.Options.UseFont = true;
            this.lblSourceTypeDescription.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSourceTypeDescription.Location = new System.Drawing.Point(198, 3);
            this.lblSourceTypeDescription.Name = "lblSourceTypeDescription";
            this.lblSourceTypeDescription.Size = new System.Drawing.Size(113, 13);
            this.lblSourceTypeDescription.TabIndex = 2;
            this.lblSourceTypeDescription.Text = "Source type description";
            // 
            // lblSourceRealName
            // 
            this.lblSourceRealName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblSourceRealName.Appearance.Options.UseFont = true;
            this.lblSourceRealName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSourceRealName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSourceRealName.Location = new System.Drawing.Point(3, 29);
            this.lblSourceRealName.Name = "lblSourceRealName";
            this.lblSourceRealName.Size = new System.Drawing.Size(308, 64);
            this.lblSourceRealName.TabIndex = 4;
            this.lblSourceRealName.Text = "DEVBOX-PC\\DEVBOX2012.AdventureWorks2014Master";
            // 
            // imgSourceType
            // 
            this.imgSourceType.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgSourceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgSourceType.Location = new System.Drawing.Point(317, 3);
            this.imgSourceType.Name = "imgSourceType";
            this.imgSourceType.Properties.AllowFocused = false;
            this.imgSourceType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.imgSourceType.Properties.Appearance.Options.UseBackColor = true;
            this.imgSourceType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.imgSourceType.Properties.NullText = " ";
            this.imgSourceType.Properties.ShowMenu = false;
            this.imgSourceType.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.tlpSourceDestinationName.SetRowSpan(this.imgSourceType, 2);
            this.imgSourceType.Size = new System.Drawing.Size(40, 90);
            this.imgSourceType.TabIndex = 6;
            // 
            // imgDestinationType
            // 
            this.imgDestinationType.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgDestinationType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgDestinationType.Location = new System.Drawing.Point(363, 3);
            this.imgDestinationType.Name = "imgDestinationType";
            this.imgDestinationType.Properties.AllowFocused = false;
            this.imgDestinationType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.imgDestinationType.Properties.Appearance.Options.UseBackColor = true;
            this.imgDestinationType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.imgDestinationType.Properties.NullText = " ";
            this.imgDestinationType.Properties.ShowMenu = false;
            this.imgDestinationType.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.tlpSourceDestinationName.SetRowSpan(this.imgDestinationType, 2);
            this.imgDestinationType.Size = new System.Drawing.Size(41, 90);
            this.imgDestinationType.TabIndex = 7;
            // 
            // lblDestinationRealName
            // 
            this.lblDestinationRealName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblDestinationRealName.Appearance.Options.UseFont = true;
            this.lblDestinationRealName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDestinationRealName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDestinationRealName.Location = new System.Drawing.Point(410, 29);
            this.lblDestinationRealName.Name = "lblDestinationRealName";
            this.lblDestinationRealName.Size = new System.Drawing.Size(308, 64);
            this.lblDestinationRealName.TabIndex = 5;
            this.lblDestinationRealName.Text = "DEVBOX-PC\\DEVBOX2012.bb";
            // 
            // lblDestinationTypeDescription
            // 
            this.lblDestinationTypeDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.lblDestinationTypeDescription.Appearance.Options.UseFont = true;
            this.lblDestinationTypeDescription.Location = new System.Drawing.Point(410, 3);
            this.lblDestinationTypeDescription.Name = "lblDestinationTypeDescription";
            this.lblDestinationTypeDescription.Size = new System.Drawing.Size(134, 13);
            this.lblDestinationTypeDescription.TabIndex = 3;
            this.lblDestinationTypeDescription.Text = "Destination type description";
            // 
            // tlpDescription
            // 
            this.tlpDescription.AutoSize = true;
            this.tlpDescription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpDescription.ColumnCount = 3;
            this.tlpDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDescription.Controls.Add(this.hypEditDescription, 0, 1);
            this.tlpDescription.Controls.Add(this.lblDescription, 0, 0);
            this.tlpDescription.Controls.Add(this.txtDescription, 2, 0);
            this.tlpDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDescription.Location = new System.Drawing.Point(7, 397);
            this.tlpDescription.Name = "tlpDescription";
            this.tlpDescription.RowCount = 2;
            this.tlpDescription.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDescription.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDescription.Size = new System.Drawing.Size(724, 71);
            this.tlpDescription.TabIndex = 8;
            // 
            // hypEditDescription
            // 
            this.tlpDescription.SetColumnSpan(this.hypEditDescription, 2);
            this.hypEditDescription.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hypEditDescription.Dock = System.Windows.Forms.DockStyle.Right;
            this.hypEditDescription.Location = new System.Drawing.Point(42, 22);
            this.hypEditDescription.Name = "hypEditDescription";
            this.hypEditDescription.Size = new System.Drawing.Size(18, 13);
            this.hypEditDescription.TabIndex = 9;
            this.hypEditDescription.Text = "Edit";
            this.hypEditDescription.Click += new System.EventHandler(this.hypEditDescription_Click);
            // 
            // lblDescription
            // 
            this.tlpDescription.SetColumnSpan(this.lblDescription, 2);
            this.lblDescription.Location = new System.Drawing.Point(3, 3);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(57, 13);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "Description:";
            // 
            // lblProjectFileName
            // 
            this.lblProjectFileName.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblProjectFileName.Appearance.Options.UseFont = true;
            this.tlpInformation.SetColumnSpan(this.lblProjectFileName, 2);
            this.lblProjectFileName.Location = new System.Drawing.Point(25, 3);
            this.lblProjectFileName.Name = "lblProjectFileName";
            this.lblProjectFileName.Size = new System.Drawing.Size(92, 14);
            this.lblProjectFileName.TabIndex = 1;
            this.lblProjectFileName.Text = "Project file name";
            // 
            // imgProject
            // 
            this.imgProject.Cursor = System.Windows.Forms.Cursors.Default;
            this.imgProject.Location = new System.Drawing.Point(3, 3);
            this.imgProject.Name = "imgProject";
            this.imgProject.Properties.AllowFocused = false;
            this.imgProject.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.imgProject.Properties.Appearance.Options.UseBackColor = true;
            this.imgProject.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.imgProject.Properties.NullText = " ";
            this.imgProject.Properties.ShowMenu = false;
            this.imgProject.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.imgProject.Size = new System.Drawing.Size(16, 16);
            this.imgProject.TabIndex = 0;
            // 
            // tlpTopContent
            // 
            this.tlpTopContent.ColumnCount = 4;
            this.tlpTopContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTopContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTopContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTopContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTopContent.Controls.Add(this.lblLookInFolder, 0, 0);
            this.tlpTopContent.Controls.Add(this.imgcmbRecentFolders, 1, 0);
            this.tlpTopContent.Controls.Add(this.btnBrowse, 3, 0);
            this.tlpTopContent.Controls.Add(this.btnRemoveFolder, 2, 0);
            this.tlpTopContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTopContent.Location = new System.Drawing.Point(7, 3);
            this.tlpTopContent.Name = "tlpTopContent";
            this.tlpTopContent.RowCount = 1;
            this.tlpTopContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTopContent.Size = new System.Drawing.Size(724, 32);
            this.tlpTopContent.TabIndex = 1;
            // 
            // imgcmbRecentFolders
            // 
            this.imgcmbRecentFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgcmbRecentFolders.Location = new System.Drawing.Point(77, 10);
            this.imgcmbRecentFolders.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.imgcmbRecentFolders.Name = "imgcmbRecentFolders";
            this.imgcmbRecentFolders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imgcmbRecentFolders.Size = new System.Drawing.Size(574, 20);
            this.imgcmbRecentFolders.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBrowse.Caption = "";
            this.btnBrowse.Checked = false;
            this.btnBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBrowse.Image = null;
            this.btnBrowse.Location = new System.Drawing.Point(689, 2);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(35, 30);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Tag = "TSQL";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.AutoSize = true;
            this.btnRemoveFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveFolder.Caption = "";
            this.btnRemoveFolder.Checked = false;
            this.btnRemoveFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveFolder.Image = null;
            this.btnRemoveFolder.Location = new System.Drawing.Point(654, 2);
            this.btnRemoveFolder.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Size = new System.Drawing.Size(35, 30);
            this.btnRemoveFolder.TabIndex = 4;
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chkShowOnStartup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNew, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnRunNow, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 504);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 1, 1, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(738, 35);
            this.tableLayoutPanel1.TabIndex = 20;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpTopContent, 0, 0);
            this.tlpMain.Controls.Add(this.tlpInformation, 0, 1);
            this.tlpMain.Controls.Add(this.gridFiles, 0, 2);
            this.tlpMain.Controls.Add(this.tlpDescription, 0, 3);
            this.tlpMain.Controls.Add(this.tlpDates, 0, 4);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(3, 3);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(738, 501);
            this.tlpMain.TabIndex = 14;
            // 
            // tlpInformation
            // 
            this.tlpInformation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpInformation.ColumnCount = 3;
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInformation.Controls.Add(this.imgProject, 0, 0);
            this.tlpInformation.Controls.Add(this.tlpSourceDestinationName, 0, 1);
            this.tlpInformation.Controls.Add(this.lblProjectFileName, 1, 0);
            this.tlpInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpInformation.Location = new System.Drawing.Point(7, 41);
            this.tlpInformation.Name = "tlpInformation";
            this.tlpInformation.RowCount = 2;
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpInformation.Size = new System.Drawing.Size(724, 125);
            this.tlpInformation.TabIndex = 15;
            // 
            // ProjectManagementForm
            // 
            this.AcceptButton = this.btnRunNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(744, 542);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.tableLayoutPanel1);
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(746, 574);
            this.Name = "ProjectManagementForm";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Project management";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ProjectManagementForm_HelpButtonClicked);
            this.ResizeBegin += new System.EventHandler(this.ProjectManagementForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.ProjectManagementForm_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.ProjectManagementForm_SizeChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ProjectManagementForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnStartup.Properties)).EndInit();
            this.cmsNew.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.tlpDates.ResumeLayout(false);
            this.tlpDates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            this.tlpSourceDestinationName.ResumeLayout(false);
            this.tlpSourceDestinationName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSourceType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgDestinationType.Properties)).EndInit();
            this.tlpDescription.ResumeLayout(false);
            this.tlpDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgProject.Properties)).EndInit();
            this.tlpTopContent.ResumeLayout(false);
            this.tlpTopContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgcmbRecentFolders.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpInformation.ResumeLayout(false);
            this.tlpInformation.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRunNow;
        private DevExpress.XtraEditors.DropDownButton btnNew;
        private System.Windows.Forms.ToolStripMenuItem dropDownNewDatabaseButton;
        private System.Windows.Forms.ToolStripMenuItem dropDownNewSsisButton;
        private System.Windows.Forms.ContextMenuStrip cmsNew;
        private DevExpress.XtraEditors.CheckEdit chkShowOnStartup;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.LabelControl lblLookInFolder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tlpDates;
        private DevExpress.XtraGrid.GridControl gridFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFiles;
        private System.Windows.Forms.TableLayoutPanel tlpSourceDestinationName;
        private DevExpress.XtraEditors.LabelControl lblSourceTypeDescription;
        private DevExpress.XtraEditors.LabelControl lblSourceRealName;
        private DevExpress.XtraEditors.PictureEdit imgSourceType;
        private DevExpress.XtraEditors.PictureEdit imgDestinationType;
        private DevExpress.XtraEditors.LabelControl lblDestinationRealName;
        private DevExpress.XtraEditors.LabelControl lblDestinationTypeDescription;
        private DevExpress.XtraEditors.HyperlinkLabelControl hypEditDescription;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.LabelControl lblProjectFileName;
        private DevExpress.XtraEditors.PictureEdit imgProject;
        private DevExpress.XtraGrid.Columns.GridColumn colType1;
        private DevExpress.XtraGrid.Columns.GridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colType2;
        private DevExpress.XtraGrid.Columns.GridColumn colName2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colFilePath;
        private DevExpress.XtraGrid.Columns.GridColumn colFileName;
        private DevExpress.XtraGrid.Columns.GridColumn colCreated;
        private DevExpress.XtraGrid.Columns.GridColumn colUpdated;
        private DevExpress.XtraGrid.Columns.GridColumn colPinned;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.ImageComboBoxEdit imgcmbRecentFolders;
        private System.Windows.Forms.TableLayoutPanel tlpTopContent;
        private System.Windows.Forms.TableLayoutPanel tlpInformation;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private UI.Controls.MetroButton btnBrowse;
        private UI.Controls.MetroButton btnRemoveFolder;
        private DevExpress.XtraEditors.LabelControl lblCreated;
        private DevExpress.XtraEditors.LabelControl lblComparedDate;
        private DevExpress.XtraEditors.LabelControl lblCompared;
        private DevExpress.XtraEditors.LabelControl lblUpdatedDate;
        private DevExpress.XtraEditors.LabelControl lblUpdated;
        private DevExpress.XtraEditors.LabelControl lblCreatedDate;
        private System.Windows.Forms.TableLayoutPanel tlpDescription;
    }
}
