using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    public class axDependenciesView : AxDiffUserControl
    {
        #region fields
        private bool m_loaded;
        private object m_storedValue;

        protected List<CatalogObjectWithDependencies> m_catalogObjectsWithDeps = new List<CatalogObjectWithDependencies>();
        private bool m_needRefreshDeps = true;
        #endregion


        public axDependenciesView()
        {
            InitializeComponent();

            SetIcons();
            SetTooltips();
            bmngDependencies.SetPopupContextMenu(tlDependentObjects, pmDependencies);
        }


        [System.ComponentModel.Browsable(false)]
        public bool Loaded
        {
            get { return m_loaded; }
        }

        public bool NeedRefresh
        {
            get
            {
                return m_needRefreshDeps;
            }
            set
            {
                m_needRefreshDeps = value;
            }
        }

        public virtual bool IncludeDependentObjects
        {
            get
            {
                return CO.StructureSynchronization.IncludeDependentObjects;
            }
            set
            {
                CO.StructureSynchronization.IncludeDependentObjects = value;
            }
        }

        private void SetIcons()
        {
            tlDependentObjects.SelectImageList = ImageHelper.Instance.ImageList16;

            cmdCheckAll.ImageOptions.Image = btnCheckAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL];
            cmdUncheckAll.ImageOptions.Image = btnUncheckAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL];
            cmdExpandAll.ImageOptions.Image = btnExpandAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL];
            cmdCollapseAll.ImageOptions.Image = btnCollapseAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL];
            cmdExport.ImageOptions.Image = btnExport.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPORT];
        }

        public void LoadOptions()
        {
            if (DesignMode)
                return;

            if (m_storedValue == null)
                m_storedValue = IncludeDependentObjects;

            chkIncludeDependentObjects.Enabled = true;
            chkIncludeDependentObjects.Checked = IncludeDependentObjects;

            m_loaded = true;
            m_needRefreshDeps = IncludeDependentObjects;
        }

        public void SaveOptions()
        {
            SaveOptions(true);
        }

        private void SaveOptions(bool saveLastUsedValue)
        {
            if (DesignMode)
                return;

            if (m_loaded)
            {
                IncludeDependentObjects = chkIncludeDependentObjects.Checked;

                if (saveLastUsedValue)
                    m_storedValue = IncludeDependentObjects;
            }
        }

        protected virtual bool OnRefreshDeps()
        {
            try
            {
                return Commons.CurrentProject.Structure.InvestigateOrderAndDependencies();
            }
            finally
            {
                Application.DoEvents();
            }
        }

        public bool RefreshDepsIfNeeded()
        {
            return (!m_needRefreshDeps || RefreshDeps());
        }

        private bool RefreshDeps()
        {
            SaveOptions(false);

            if (chkIncludeDependentObjects.Checked)
            {
                ParsingProgressInfo progressInfo = new ParsingProgressInfo();

                using (DiffProgressForm progressForm = new DiffProgressForm(progressInfo, true))
                {
                    progressInfo.ProgressForm = progressForm;
                    progressInfo.Project = TempProject;

                    progressInfo.OnStartWork += new ParsingProgressInfo.DelegateOnStartWork(OnRefreshDeps);

                    m_needRefreshDeps = !(progressForm.ShowDialog(this) == DialogResult.OK);
                }

                progressInfo.Project = null;
            }
            else
            {
                tlDependentObjects.ClearNodes();
                m_catalogObjectsWithDeps.Clear();

                CheckDependentObjects(false);

                return true;
            }

            tlDependentObjects.ClearNodes();

            if (!m_needRefreshDeps)
            {
                FillCatalogObjectsWithDeps();

                LoadDependentTreeList();
            }

            bool hasTreeNodes = (tlDependentObjects.Nodes.Count > 0);
            layoutControlItem1.Visibility = (hasTreeNodes ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never);
            tlDependentObjects.ExpandAll();
            tlDependentObjects.BestFitColumns();

            return !(m_needRefreshDeps);
        }

        protected virtual void FillCatalogObjectsWithDeps()
        {
            m_catalogObjectsWithDeps.Clear();

            foreach (CatalogObject obj in Commons.CurrentProject.Structure.DependentObjects)
            {
                obj.CheckedForSynchronize = true;

                m_catalogObjectsWithDeps.Add(new CatalogObjectWithDependencies(obj));
            }
        }

        protected virtual void CheckDependentObjects(bool check)
        {
            if (Commons.CurrentProject.Structure.DependentObjects != null)
            {
                foreach (CatalogObject obj in Commons.CurrentProject.Structure.DependentObjects)
                {
                    obj.CheckedForSynchronize = check;
                }
            }
        }

        private void LoadDependentTreeList()
        {
            tlDependentObjects.BeginUnboundLoad();

            foreach (CatalogObjectWithDependencies objWithDeps in m_catalogObjectsWithDeps)
            {
                int objIcon = objWithDeps.TypeIcon;
                var parentNode = tlDependentObjects.AppendNode(new object[] { objWithDeps.Name }, -1, objIcon, objIcon, objIcon);
                parentNode.Checked = objWithDeps.CheckedForSynchronize;

                foreach (DependentObject dep in objWithDeps.Dependencies)
                {
                    if (dep.Object != null)
                    {
                        int depIcon = dep.TypeIcon;
                        string depInfo = FormatString(dep);
                        tlDependentObjects.AppendNode(new object[] { depInfo }, parentNode.Id, depIcon, depIcon, depIcon);
                    }
                }
            }

            tlDependentObjects.EndUnboundLoad();
            tlDependentObjects.BestFitColumns();
        }

        private string FormatString(DependentObject dep)
        {
            var firstRowLength = (byte)14;
            char paddingChar = ' ';

            return dep.DependencyType.PadRight(firstRowLength, paddingChar) + " " + dep.Name;
        }

        internal void Free()
        {
            m_catalogObjectsWithDeps.Clear();
        }

        private void tlDependentObjects_CustomDrawNodeCheckBox(object sender, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e)
        {
            if (e.Node.Level != 0)
                e.Handled = true;
        }

        private void tlDependentObjects_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            var obj = m_catalogObjectsWithDeps.FirstOrDefault(o => o.Name == e.Node.GetDisplayText(0));

            if (obj != null)
                obj.CheckedForSynchronize = e.Node.Checked;
        }

        private void chkIncludeDependentObjects_CheckedChanged(object sender, EventArgs e)
        {
            m_needRefreshDeps = true;

            RefreshDeps();
        }

        private void CheckForSynchronizeAllRecords(bool check)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tlDependentObjects.Nodes)
            {
                if (node.Level != 0)
                    return;

                var obj = m_catalogObjectsWithDeps.FirstOrDefault(p => p.Name == node.GetDisplayText(0));
                obj.CheckedForSynchronize = check;
            }
        }

        private void CheckAllNodes()
        {
            tlDependentObjects.CheckAll();
            CheckForSynchronizeAllRecords(true);
        }

        private void UncheckAllNodes()
        {
            tlDependentObjects.UncheckAll();
            CheckForSynchronizeAllRecords(false);
        }

        private void Export()
        {
            DevExpress.XtraTreeList.TreeList currentDependencyTree = null;
            var reportTypes = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
            {
                { ".txt", CreateReport((s) => currentDependencyTree.ExportToText(s))},
                { ".html", CreateReport((s) => currentDependencyTree.ExportToHtml(s))},
                { ".pdf", CreateReport((s) => currentDependencyTree.ExportToPdf(s))},
                { ".csv", CreateReport((s) => currentDependencyTree.ExportToCsv(s))},
                { ".xlsx", CreateReport((s) => currentDependencyTree.ExportToXlsx(s))},
                { ".xml", CreateReport((s) => currentDependencyTree.ExportToXml(s))},
            };

            var saveFileDialog = new DevExpress.XtraEditors.XtraSaveFileDialog
            {
                Filter = "Text file|*.txt|Web page|*.html|PDF|*.pdf|CSV (Comma delimited)|*.csv|Excel workbook|*.xlsx|XML file|*.xml"
            };
            saveFileDialog.FileName = Path.Combine(saveFileDialog.InitialDirectory, "Dependencies_" + DiffCommon.Utils.GetFormattedDateTimeStamp);

            currentDependencyTree = tlDependentObjects;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, String.Format(Diff.Shared.Properties.GuiStrings.FileCreatedSuccessfully, saveFileDialog.FileName));
            }
            else
            {
                return;
            }

            var fileExtension = Path.GetExtension(saveFileDialog.FileName);
            if (!reportTypes.ContainsKey(fileExtension))
                return;
            currentDependencyTree.OptionsPrint.AutoWidth = false;
            bool existingOptionsViewAutoWidth = currentDependencyTree.OptionsView.AutoWidth;
            currentDependencyTree.OptionsView.AutoWidth = false;
            currentDependencyTree.BestFitColumns();
            reportTypes[fileExtension].Invoke(saveFileDialog.FileName);
            currentDependencyTree.OptionsView.AutoWidth = existingOptionsViewAutoWidth;
            currentDependencyTree.BestFitColumns();
        }

        private Action<string> CreateReport(Action<string> action)
        {
            return (string s) =>
            {
                try
                {
                    action.Invoke(s);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("used by another process"))
                    {
                        string message = String.Format(Diff.Shared.Properties.GuiStrings.FileAlreadyOpened, s);
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, message);
                    }
                    else
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, ex.Message);
                    }
                }
            };
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            CheckAllNodes();
        }

        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            UncheckAllNodes();
        }

        private void ExpandAll()
        {
            tlDependentObjects.ExpandAll();
        }

        private void CollapseAll()
        {
            tlDependentObjects.CollapseAll();
        }

        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void btnCollapseAll_Click(object sender, EventArgs e)
        {
            CollapseAll();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void cmdCheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckAllNodes();
        }

        private void cmdUncheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UncheckAllNodes();
        }

        private void cmdExpandAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ExpandAll();
        }

        private void cmdCollapseAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CollapseAll();
        }

        private void cmdExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.FeatureClick("Synchronization_wizard", "Export_dependencies", null);
            Export();
        }

        private void tlDependentObjects_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            cmdExpandAll.Links[0].BeginGroup = true;
            cmdExport.Links[0].BeginGroup = true;
        }

        private void pmDependencies_BeforePopup(object sender, CancelEventArgs e)
        {
            e.Cancel = (m_catalogObjectsWithDeps.Count < 1);
        }

        // Create super tooltip with text
        // Parameters: ToolTip text
        public static DevExpress.Utils.SuperToolTip CreateSuperTipWithText(string text)
        {
            // Create a super tooltip
            DevExpress.Utils.SuperToolTip superToolTip = new DevExpress.Utils.SuperToolTip();

            // Set tooltip items from arguments
            DevExpress.Utils.ToolTipItem toolTipItem = new DevExpress.Utils.ToolTipItem
            {
                Text = text
            };

            // Append items
            superToolTip.Items.Add(toolTipItem);

            // Return tooltip
            return superToolTip;
        }

        // Set tooltips on SimpleButtons
        private void SetTooltips()
        {
            try
            {
                // Set tooltips
                btnCheckAll.SuperTip = CreateSuperTipWithText(btnCheckAll.ToolTip);
                btnUncheckAll.SuperTip = CreateSuperTipWithText(btnUncheckAll.ToolTip);
                btnExpandAll.SuperTip = CreateSuperTipWithText(btnExpandAll.ToolTip);
                btnCollapseAll.SuperTip = CreateSuperTipWithText(btnCollapseAll.ToolTip);
                btnExport.SuperTip = CreateSuperTipWithText(btnExport.ToolTip);
            }
            catch (NullReferenceException exc)
            {
                // Log exception
                SelsaRen.Common.Logging.Logger.Exception(exc);
            }
            catch (ArgumentOutOfRangeException exc)
            {
                // Log exception
                SelsaRen.Common.Logging.Logger.Exception(exc);
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.tlDependentObjects = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.bmngDependencies = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.cmdCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExport = new DevExpress.XtraBars.BarButtonItem();
            this.pmDependencies = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnCheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.AxUserControllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.tlpDependencieControls = new System.Windows.Forms.TableLayoutPanel();
            this.btnUncheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnExpandAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnCollapseAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.chkIncludeDependentObjects = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.chkIncludeDependentObjectsitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.tlDependentObjectsitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)(this.tlDependentObjects)).BeginInit();
            this.tlDependentObjects.SuspendLayout();
            ((ISupportInitialize)(this.bmngDependencies)).BeginInit();
            ((ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((ISupportInitialize)(this.pmDependencies)).BeginInit();
            ((ISupportInitialize)(this.AxUserControllayoutControl1ConvertedLayout)).BeginInit();
            this.AxUserControllayoutControl1ConvertedLayout.SuspendLayout();
            this.tlpDependencieControls.SuspendLayout();
            ((ISupportInitialize)(this.chkIncludeDependentObjects.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.chkIncludeDependentObjectsitem)).BeginInit();
            ((ISupportInitialize)(this.tlDependentObjectsitem)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // tlDependentObjects
            // 
            this.tlDependentObjects.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tlDependentObjects.Appearance.FocusedCell.BackColor = Color.Transparent;
            this.tlDependentObjects.Appearance.FocusedCell.BackColor2 = Color.Transparent;
            this.tlDependentObjects.Appearance.FocusedCell.BorderColor = Color.Transparent;
            this.tlDependentObjects.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tlDependentObjects.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.tlDependentObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlDependentObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2});
            this.tlDependentObjects.Controls.Add(this.barDockControlLeft);
            this.tlDependentObjects.Controls.Add(this.barDockControlRight);
            this.tlDependentObjects.Controls.Add(this.barDockControlBottom);
            this.tlDependentObjects.Controls.Add(this.barDockControlTop);
            this.tlDependentObjects.FixedLineWidth = 1;
            this.tlDependentObjects.HorzScrollStep = 2;
            this.tlDependentObjects.Location = new Point(2, 32);
            this.tlDependentObjects.MinWidth = 16;
            this.tlDependentObjects.Name = "tlDependentObjects";
            this.tlDependentObjects.OptionsBehavior.Editable = false;
            this.tlDependentObjects.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.tlDependentObjects.OptionsMenu.EnableColumnMenu = false;
            this.tlDependentObjects.OptionsMenu.ShowExpandCollapseItems = false;
            this.tlDependentObjects.OptionsPrint.AllowCancelPrintExport = false;
            this.tlDependentObjects.OptionsPrint.AutoWidth = false;
            this.tlDependentObjects.OptionsPrint.PrintAllNodes = true;
            this.tlDependentObjects.OptionsPrint.PrintBandHeader = false;
            this.tlDependentObjects.OptionsPrint.PrintHorzLines = false;
            this.tlDependentObjects.OptionsPrint.PrintPageHeader = false;
            this.tlDependentObjects.OptionsPrint.PrintReportFooter = false;
            this.tlDependentObjects.OptionsPrint.PrintTree = false;
            this.tlDependentObjects.OptionsPrint.PrintTreeButtons = false;
            this.tlDependentObjects.OptionsPrint.PrintVertLines = false;
            this.tlDependentObjects.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            this.tlDependentObjects.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.tlDependentObjects.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlDependentObjects.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this.tlDependentObjects.OptionsView.ShowColumns = false;
            this.tlDependentObjects.OptionsView.ShowHorzLines = false;
            this.tlDependentObjects.OptionsView.ShowIndicator = false;
            this.tlDependentObjects.OptionsView.ShowVertLines = false;
            this.tlDependentObjects.Padding = new Padding(3, 0, 0, 0);
            this.tlDependentObjects.Size = new Size(627, 303);
            this.tlDependentObjects.TabIndex = 0;
            this.tlDependentObjects.TreeLevelWidth = 12;
            this.tlDependentObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlDependentObjects_AfterCheckNode);
            this.tlDependentObjects.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.tlDependentObjects_CustomDrawNodeCheckBox);
            this.tlDependentObjects.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.tlDependentObjects_PopupMenuShowing);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.MinWidth = 19;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 43;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "treeListColumn2";
            this.treeListColumn2.FieldName = "treeListColumn2";
            this.treeListColumn2.MinWidth = 16;
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            this.treeListColumn2.Width = 43;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Manager = this.bmngDependencies;
            this.barDockControlLeft.Size = new Size(0, 303);
            // 
            // bmngDependencies
            // 
            this.bmngDependencies.Controller = this.barAndDockingController1;
            this.bmngDependencies.DockControls.Add(this.barDockControlTop);
            this.bmngDependencies.DockControls.Add(this.barDockControlBottom);
            this.bmngDependencies.DockControls.Add(this.barDockControlLeft);
            this.bmngDependencies.DockControls.Add(this.barDockControlRight);
            this.bmngDependencies.Form = this.tlDependentObjects;
            this.bmngDependencies.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.cmdCheckAll,
            this.cmdUncheckAll,
            this.cmdExpandAll,
            this.cmdCollapseAll,
            this.cmdExport});
            this.bmngDependencies.MaxItemId = 7;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.bmngDependencies;
            this.barDockControlTop.Size = new Size(627, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 303);
            this.barDockControlBottom.Manager = this.bmngDependencies;
            this.barDockControlBottom.Size = new Size(627, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(627, 0);
            this.barDockControlRight.Manager = this.bmngDependencies;
            this.barDockControlRight.Size = new Size(0, 303);
            // 
            // cmdCheckAll
            // 
            this.cmdCheckAll.Caption = "Check all";
            this.cmdCheckAll.Id = 0;
            this.cmdCheckAll.Name = "cmdCheckAll";
            this.cmdCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCheckAll_ItemClick);
            // 
            // cmdUncheckAll
            // 
            this.cmdUncheckAll.Caption = "Uncheck all";
            this.cmdUncheckAll.Id = 2;
            this.cmdUncheckAll.Name = "cmdUncheckAll";
            this.cmdUncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdUncheckAll_ItemClick);
            // 
            // cmdExpandAll
            // 
            this.cmdExpandAll.Caption = "Expand all";
            this.cmdExpandAll.Id = 3;
            this.cmdExpandAll.Name = "cmdExpandAll";
            this.cmdExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExpandAll_ItemClick);
            // 
            // cmdCollapseAll
            // 
            this.cmdCollapseAll.Caption = "Collapse all";
            this.cmdCollapseAll.Id = 4;
            this.cmdCollapseAll.Name = "cmdCollapseAll";
            this.cmdCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCollapseAll_ItemClick);
            // 
            // cmdExport
            // 
            this.cmdExport.Caption = "Export";
            this.cmdExport.Id = 5;
            this.cmdExport.Name = "cmdExport";
            this.cmdExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExport_ItemClick);
            // 
            // pmDependencies
            // 
            this.pmDependencies.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdUncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExpandAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExport)});
            this.pmDependencies.Manager = this.bmngDependencies;
            this.pmDependencies.Name = "pmDependencies";
            this.pmDependencies.BeforePopup += new System.ComponentModel.CancelEventHandler(this.pmDependencies_BeforePopup);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCheckAll.Location = new Point(8, 2);
            this.btnCheckAll.Margin = new Padding(3, 2, 3, 2);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new Size(22, 22);
            this.btnCheckAll.TabIndex = 1;
            this.btnCheckAll.ToolTip = "Check all";
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // AxUserControllayoutControl1ConvertedLayout
            // 
            this.AxUserControllayoutControl1ConvertedLayout.AllowCustomization = false;
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.tlpDependencieControls);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.chkIncludeDependentObjects);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.tlDependentObjects);
            this.AxUserControllayoutControl1ConvertedLayout.Dock = DockStyle.Fill;
            this.AxUserControllayoutControl1ConvertedLayout.Location = new Point(0, 0);
            this.AxUserControllayoutControl1ConvertedLayout.Margin = new Padding(2);
            this.AxUserControllayoutControl1ConvertedLayout.Name = "AxUserControllayoutControl1ConvertedLayout";
            this.AxUserControllayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.AxUserControllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.AxUserControllayoutControl1ConvertedLayout.Size = new Size(637, 337);
            this.AxUserControllayoutControl1ConvertedLayout.TabIndex = 7;
            // 
            // tlpDependencieControls
            // 
            this.tlpDependencieControls.ColumnCount = 5;
            this.tlpDependencieControls.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpDependencieControls.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpDependencieControls.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpDependencieControls.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpDependencieControls.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 33F));
            this.tlpDependencieControls.Controls.Add(this.btnCheckAll, 0, 0);
            this.tlpDependencieControls.Controls.Add(this.btnUncheckAll, 1, 0);
            this.tlpDependencieControls.Controls.Add(this.btnExpandAll, 2, 0);
            this.tlpDependencieControls.Controls.Add(this.btnCollapseAll, 3, 0);
            this.tlpDependencieControls.Controls.Add(this.btnExport, 4, 0);
            this.tlpDependencieControls.Location = new Point(466, 2);
            this.tlpDependencieControls.Margin = new Padding(0);
            this.tlpDependencieControls.Name = "tlpDependencieControls";
            this.tlpDependencieControls.RowCount = 1;
            this.tlpDependencieControls.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpDependencieControls.Size = new Size(165, 26);
            this.tlpDependencieControls.TabIndex = 7;
            // 
            // btnUncheckAll
            // 
            this.btnUncheckAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnUncheckAll.Location = new Point(41, 2);
            this.btnUncheckAll.Margin = new Padding(3, 2, 3, 2);
            this.btnUncheckAll.Name = "btnUncheckAll";
            this.btnUncheckAll.Size = new Size(22, 22);
            this.btnUncheckAll.TabIndex = 2;
            this.btnUncheckAll.ToolTip = "Uncheck all";
            this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnExpandAll.Location = new Point(74, 2);
            this.btnExpandAll.Margin = new Padding(3, 2, 3, 2);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new Size(22, 22);
            this.btnExpandAll.TabIndex = 3;
            this.btnExpandAll.ToolTip = "Expand all";
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCollapseAll.Location = new Point(107, 2);
            this.btnCollapseAll.Margin = new Padding(3, 2, 3, 2);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new Size(22, 22);
            this.btnCollapseAll.TabIndex = 4;
            this.btnCollapseAll.ToolTip = "Collapse all";
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnExport.Location = new Point(140, 2);
            this.btnExport.Margin = new Padding(3, 2, 3, 2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(22, 22);
            this.btnExport.TabIndex = 5;
            this.btnExport.ToolTip = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // chkIncludeDependentObjects
            // 
            this.chkIncludeDependentObjects.EditValue = true;
            this.chkIncludeDependentObjects.Location = new Point(2, 2);
            this.chkIncludeDependentObjects.Name = "chkIncludeDependentObjects";
            this.chkIncludeDependentObjects.Properties.AutoWidth = true;
            this.chkIncludeDependentObjects.Properties.Caption = "Include dependent objects";
            this.chkIncludeDependentObjects.Size = new Size(151, 20);
            this.chkIncludeDependentObjects.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.chkIncludeDependentObjects.TabIndex = 6;
            this.chkIncludeDependentObjects.CheckedChanged += new System.EventHandler(this.chkIncludeDependentObjects_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.chkIncludeDependentObjectsitem,
            this.tlDependentObjectsitem,
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 6;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(637, 337);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // chkIncludeDependentObjectsitem
            // 
            this.chkIncludeDependentObjectsitem.Control = this.chkIncludeDependentObjects;
            this.chkIncludeDependentObjectsitem.Location = new Point(0, 0);
            this.chkIncludeDependentObjectsitem.MaxSize = new Size(0, 30);
            this.chkIncludeDependentObjectsitem.MinSize = new Size(155, 24);
            this.chkIncludeDependentObjectsitem.Name = "chkIncludeDependentObjectsitem";
            this.chkIncludeDependentObjectsitem.Size = new Size(464, 30);
            this.chkIncludeDependentObjectsitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.chkIncludeDependentObjectsitem.TextSize = new Size(0, 0);
            this.chkIncludeDependentObjectsitem.TextVisible = false;
            // 
            // tlDependentObjectsitem
            // 
            this.tlDependentObjectsitem.Control = this.tlDependentObjects;
            this.tlDependentObjectsitem.Location = new Point(0, 30);
            this.tlDependentObjectsitem.Name = "tlDependentObjectsitem";
            this.tlDependentObjectsitem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.tlDependentObjectsitem.Size = new Size(637, 307);
            this.tlDependentObjectsitem.TextSize = new Size(0, 0);
            this.tlDependentObjectsitem.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tlpDependencieControls;
            this.layoutControlItem1.Location = new Point(464, 0);
            this.layoutControlItem1.MaxSize = new Size(169, 0);
            this.layoutControlItem1.MinSize = new Size(104, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(169, 30);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(633, 0);
            this.emptySpaceItem1.MaxSize = new Size(4, 30);
            this.emptySpaceItem1.MinSize = new Size(4, 30);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.emptySpaceItem1.Size = new Size(4, 30);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // axDependenciesView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.AxUserControllayoutControl1ConvertedLayout);
            this.Margin = new Padding(0);
            this.Name = "axDependenciesView";
            this.Size = new Size(637, 337);
            ((ISupportInitialize)(this.tlDependentObjects)).EndInit();
            this.tlDependentObjects.ResumeLayout(false);
            this.tlDependentObjects.PerformLayout();
            ((ISupportInitialize)(this.bmngDependencies)).EndInit();
            ((ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((ISupportInitialize)(this.pmDependencies)).EndInit();
            ((ISupportInitialize)(this.AxUserControllayoutControl1ConvertedLayout)).EndInit();
            this.AxUserControllayoutControl1ConvertedLayout.ResumeLayout(false);
            this.tlpDependencieControls.ResumeLayout(false);
            ((ISupportInitialize)(this.chkIncludeDependentObjects.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.chkIncludeDependentObjectsitem)).EndInit();
            ((ISupportInitialize)(this.tlDependentObjectsitem)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTreeList.TreeList tlDependentObjects;
        private DevExpress.XtraEditors.SimpleButton btnCheckAll;
        private DevExpress.XtraEditors.SimpleButton btnUncheckAll;
        private DevExpress.XtraEditors.SimpleButton btnExpandAll;
        private DevExpress.XtraEditors.SimpleButton btnCollapseAll;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.CheckEdit chkIncludeDependentObjects;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraBars.PopupMenu pmDependencies;
        private DevExpress.XtraBars.BarManager bmngDependencies;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem cmdCheckAll;
        private DevExpress.XtraBars.BarButtonItem cmdUncheckAll;
        private DevExpress.XtraBars.BarButtonItem cmdExpandAll;
        private DevExpress.XtraBars.BarButtonItem cmdCollapseAll;
        private DevExpress.XtraBars.BarButtonItem cmdExport;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraLayout.LayoutControl AxUserControllayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem chkIncludeDependentObjectsitem;
        private DevExpress.XtraLayout.LayoutControlItem tlDependentObjectsitem;
        private TableLayoutPanel tlpDependencieControls;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
