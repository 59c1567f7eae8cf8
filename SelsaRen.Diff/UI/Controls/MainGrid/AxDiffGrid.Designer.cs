namespace SelsaRen.Diff.UI.Controls.MainGrid
{
    partial class AxDiffGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        DevExpress.XtraGrid.GridControl gridControl;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gvCentered = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCenteredObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredSourceSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredSourceObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredStatusImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredDestinationObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredDestinationSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredFilterMatched = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvLeftAligned = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLeftChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftCheckedCheckStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftSourceObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftDestinationName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftFilterMatched = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCentered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLeftAligned)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gvCentered;
            this.gridControl.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(943, 284);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCentered,
            this.gvLeftAligned});
            this.gridControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gexMain_MouseDoubleClick);
            // 
            // gvCentered
            // 
            this.gvCentered.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCenteredObjectType,
            this.gcCenteredSourceSchema,
            this.gcCenteredSourceObject,
            this.gcCenteredChecked,
            this.gcCenteredStatusImage,
            this.gcCenteredDestinationObject,
            this.gcCenteredDestinationSchema,
            this.gcCenteredStatus,
            this.gcCenteredFilterMatched});
            this.gvCentered.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvCentered.GridControl = this.gridControl;
            this.gvCentered.GroupFormat = " [#image]{1}";
            this.gvCentered.Name = "gvCentered";
            this.gvCentered.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvCentered.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvCentered.OptionsLayout.Columns.StoreLayout = true;
            this.gvCentered.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gvCentered.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCentered.OptionsSelection.MultiSelect = true;
            this.gvCentered.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gvCentered.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gvCentered.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvCentered.OptionsView.ShowGroupPanel = false;
            this.gvCentered.OptionsView.ShowIndicator = false;
            this.gvCentered.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            this.gvCentered.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvCentered_FocusedRowChanged);
            // 
            // gcCenteredObjectType
            // 
            this.gcCenteredObjectType.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredObjectType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredObjectType.Caption = "Object type";
            this.gcCenteredObjectType.FieldName = "ObjectType";
            this.gcCenteredObjectType.ImageOptions.Alignment = System.Drawing.StringAlignment.Far;
            this.gcCenteredObjectType.Name = "gcCenteredObjectType";
            this.gcCenteredObjectType.OptionsColumn.AllowEdit = false;
            this.gcCenteredObjectType.Visible = true;
            this.gcCenteredObjectType.VisibleIndex = 0;
            this.gcCenteredObjectType.Width = 288;
            // 
            // gcCenteredSourceSchema
            // 
            this.gcCenteredSourceSchema.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredSourceSchema.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredSourceSchema.Caption = "Source schema";
            this.gcCenteredSourceSchema.FieldName = "SourceSchema";
            this.gcCenteredSourceSchema.Name = "gcCenteredSourceSchema";
            this.gcCenteredSourceSchema.OptionsColumn.AllowEdit = false;
            this.gcCenteredSourceSchema.Visible = true;
            this.gcCenteredSourceSchema.VisibleIndex = 1;
            this.gcCenteredSourceSchema.Width = 107;
            // 
            // gcCenteredSourceObject
            // 
            this.gcCenteredSourceObject.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredSourceObject.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredSourceObject.Caption = "Source object";
            this.gcCenteredSourceObject.FieldName = "SourceObject";
            this.gcCenteredSourceObject.Name = "gcCenteredSourceObject";
            this.gcCenteredSourceObject.OptionsColumn.AllowEdit = false;
            this.gcCenteredSourceObject.Visible = true;
            this.gcCenteredSourceObject.VisibleIndex = 2;
            this.gcCenteredSourceObject.Width = 107;
            // 
            // gcCenteredChecked
            // 
            this.gcCenteredChecked.Caption = " ";
            this.gcCenteredChecked.FieldName = "Checked";
            this.gcCenteredChecked.Name = "gcCenteredChecked";
            this.gcCenteredChecked.OptionsColumn.AllowSize = false;
            this.gcCenteredChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcCenteredChecked.OptionsColumn.FixedWidth = true;
            this.gcCenteredChecked.OptionsColumn.ShowCaption = false;
            this.gcCenteredChecked.OptionsFilter.AllowFilter = false;
            this.gcCenteredChecked.Visible = true;
            this.gcCenteredChecked.VisibleIndex = 3;
            this.gcCenteredChecked.Width = 40;
            // 
            // gcCenteredStatusImage
            // 
            this.gcCenteredStatusImage.Caption = " ";
            this.gcCenteredStatusImage.FieldName = "ActionTypeImage";
            this.gcCenteredStatusImage.Name = "gcCenteredStatusImage";
            this.gcCenteredStatusImage.OptionsColumn.AllowEdit = false;
            this.gcCenteredStatusImage.OptionsColumn.AllowFocus = false;
            this.gcCenteredStatusImage.OptionsColumn.AllowSize = false;
            this.gcCenteredStatusImage.OptionsColumn.FixedWidth = true;
            this.gcCenteredStatusImage.OptionsColumn.ReadOnly = true;
            this.gcCenteredStatusImage.OptionsColumn.ShowCaption = false;
            this.gcCenteredStatusImage.OptionsColumn.TabStop = false;
            this.gcCenteredStatusImage.OptionsFilter.AllowFilter = false;
            this.gcCenteredStatusImage.Visible = true;
            this.gcCenteredStatusImage.VisibleIndex = 4;
            this.gcCenteredStatusImage.Width = 30;
            // 
            // gcCenteredDestinationObject
            // 
            this.gcCenteredDestinationObject.Caption = "Destination object";
            this.gcCenteredDestinationObject.FieldName = "DestinationObject";
            this.gcCenteredDestinationObject.Name = "gcCenteredDestinationObject";
            this.gcCenteredDestinationObject.OptionsColumn.AllowEdit = false;
            this.gcCenteredDestinationObject.Visible = true;
            this.gcCenteredDestinationObject.VisibleIndex = 5;
            this.gcCenteredDestinationObject.Width = 121;
            // 
            // gcCenteredDestinationSchema
            // 
            this.gcCenteredDestinationSchema.Caption = "Destination schema";
            this.gcCenteredDestinationSchema.FieldName = "DestinationSchema";
            this.gcCenteredDestinationSchema.Name = "gcCenteredDestinationSchema";
            this.gcCenteredDestinationSchema.OptionsColumn.AllowEdit = false;
            this.gcCenteredDestinationSchema.Visible = true;
            this.gcCenteredDestinationSchema.VisibleIndex = 6;
            this.gcCenteredDestinationSchema.Width = 121;
            // 
            // gcCenteredStatus
            // 
            this.gcCenteredStatus.Caption = "Status";
            this.gcCenteredStatus.FieldName = "Status";
            this.gcCenteredStatus.Name = "gcCenteredStatus";
            this.gcCenteredStatus.OptionsColumn.AllowEdit = false;
            this.gcCenteredStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gcCenteredStatus.Visible = true;
            this.gcCenteredStatus.VisibleIndex = 7;
            this.gcCenteredStatus.Width = 127;
            // 
            // gcCenteredFilterMatched
            // 
            this.gcCenteredFilterMatched.Caption = "FilterMatched";
            this.gcCenteredFilterMatched.FieldName = "FilterMatched";
            this.gcCenteredFilterMatched.Name = "gcCenteredFilterMatched";
            this.gcCenteredFilterMatched.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gvLeftAligned
            // 
            this.gvLeftAligned.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLeftChecked,
            this.gcLeftCheckedCheckStatus,
            this.gcLeftObjectType,
            this.gcLeftSourceObject,
            this.gcLeftDestinationName,
            this.gcLeftSchema,
            this.gcLeftStatus,
            this.gcLeftFilterMatched});
            this.gvLeftAligned.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvLeftAligned.GridControl = this.gridControl;
            this.gvLeftAligned.GroupFormat = "[#image]{1}";
            this.gvLeftAligned.Name = "gvLeftAligned";
            this.gvLeftAligned.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvLeftAligned.OptionsLayout.Columns.StoreLayout = true;
            this.gvLeftAligned.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLeftAligned.OptionsSelection.MultiSelect = true;
            this.gvLeftAligned.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvLeftAligned.OptionsView.ShowGroupPanel = false;
            this.gvLeftAligned.OptionsView.ShowIndicator = false;
            this.gvLeftAligned.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            this.gvLeftAligned.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvLeftAligned_FocusedRowChanged);
            // 
            // gcLeftChecked
            // 
            this.gcLeftChecked.FieldName = "Checked";
            this.gcLeftChecked.Name = "gcLeftChecked";
            this.gcLeftChecked.OptionsColumn.AllowMove = false;
            this.gcLeftChecked.OptionsColumn.AllowSize = false;
            this.gcLeftChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcLeftChecked.OptionsColumn.FixedWidth = true;
            this.gcLeftChecked.OptionsColumn.ShowCaption = false;
            this.gcLeftChecked.Visible = true;
            this.gcLeftChecked.VisibleIndex = 0;
            this.gcLeftChecked.Width = 40;
            // 
            // gcLeftCheckedCheckStatus
            // 
            this.gcLeftCheckedCheckStatus.Caption = " ";
            this.gcLeftCheckedCheckStatus.FieldName = "ActionTypeImage";
            this.gcLeftCheckedCheckStatus.Name = "gcLeftCheckedCheckStatus";
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowEdit = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowFocus = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowMove = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowSize = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.FixedWidth = true;
            this.gcLeftCheckedCheckStatus.OptionsColumn.ShowCaption = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.TabStop = false;
            this.gcLeftCheckedCheckStatus.Visible = true;
            this.gcLeftCheckedCheckStatus.VisibleIndex = 1;
            this.gcLeftCheckedCheckStatus.Width = 30;
            // 
            // gcLeftObjectType
            // 
            this.gcLeftObjectType.Caption = "Object type";
            this.gcLeftObjectType.FieldName = "ObjectType";
            this.gcLeftObjectType.Name = "gcLeftObjectType";
            this.gcLeftObjectType.OptionsColumn.AllowEdit = false;
            this.gcLeftObjectType.OptionsColumn.AllowMove = false;
            this.gcLeftObjectType.Visible = true;
            this.gcLeftObjectType.VisibleIndex = 2;
            this.gcLeftObjectType.Width = 150;
            // 
            // gcLeftSourceObject
            // 
            this.gcLeftSourceObject.Caption = "Source object";
            this.gcLeftSourceObject.FieldName = "SourceObject";
            this.gcLeftSourceObject.Name = "gcLeftSourceObject";
            this.gcLeftSourceObject.OptionsColumn.AllowEdit = false;
            this.gcLeftSourceObject.OptionsColumn.AllowMove = false;
            this.gcLeftSourceObject.Visible = true;
            this.gcLeftSourceObject.VisibleIndex = 3;
            this.gcLeftSourceObject.Width = 150;
            // 
            // gcLeftDestinationName
            // 
            this.gcLeftDestinationName.Caption = "Destination name";
            this.gcLeftDestinationName.FieldName = "DestinationObject";
            this.gcLeftDestinationName.Name = "gcLeftDestinationName";
            this.gcLeftDestinationName.OptionsColumn.AllowEdit = false;
            this.gcLeftDestinationName.OptionsColumn.AllowMove = false;
            this.gcLeftDestinationName.Visible = true;
            this.gcLeftDestinationName.VisibleIndex = 4;
            this.gcLeftDestinationName.Width = 150;
            // 
            // gcLeftSchema
            // 
            this.gcLeftSchema.Caption = "Schema";
            this.gcLeftSchema.FieldName = "Schema";
            this.gcLeftSchema.Name = "gcLeftSchema";
            this.gcLeftSchema.OptionsColumn.AllowEdit = false;
            this.gcLeftSchema.OptionsColumn.AllowMove = false;
            this.gcLeftSchema.Visible = true;
            this.gcLeftSchema.VisibleIndex = 5;
            this.gcLeftSchema.Width = 150;
            // 
            // gcLeftStatus
            // 
            this.gcLeftStatus.Caption = "Status";
            this.gcLeftStatus.FieldName = "Status";
            this.gcLeftStatus.Name = "gcLeftStatus";
            this.gcLeftStatus.OptionsColumn.AllowEdit = false;
            this.gcLeftStatus.OptionsColumn.AllowMove = false;
            this.gcLeftStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gcLeftStatus.Visible = true;
            this.gcLeftStatus.VisibleIndex = 6;
            this.gcLeftStatus.Width = 150;
            // 
            // gcLeftFilterMatched
            // 
            this.gcLeftFilterMatched.Caption = "FilterMatched";
            this.gcLeftFilterMatched.FieldName = "FilterMatched";
            this.gcLeftFilterMatched.Name = "gcLeftFilterMatched";
            this.gcLeftFilterMatched.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // AxDiffGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gridControl);
            this.Name = "AxDiffGrid";
            this.Size = new System.Drawing.Size(943, 284);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCentered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLeftAligned)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView gvCentered;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredObjectType;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredSourceSchema;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredSourceObject;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredChecked;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredDestinationObject;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredDestinationSchema;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLeftAligned;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftChecked;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftObjectType;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftSourceObject;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftDestinationName;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftSchema;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredFilterMatched;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftFilterMatched;
        private DevExpress.XtraGrid.Columns.GridColumn gcCenteredStatusImage;
        private DevExpress.XtraGrid.Columns.GridColumn gcLeftCheckedCheckStatus;
    }
}
