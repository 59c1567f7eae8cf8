/*
 * Shows the objects that depend on the items picked for synchronization and lets the user choose
 * which of them take part. LoadOptions reads the include-dependents option into the checkbox.
 * RefreshDepsIfNeeded or a checkbox toggle then calls RefreshDeps, which either runs the project's
 * dependency investigation behind a modal progress dialog or clears everything. After a successful
 * run, each dependent object of the current project is wrapped into m_catalogObjectsWithDeps and
 * drawn as a root node with its dependencies beneath. Check changes flow back to each object's
 * CheckedForSynchronize by matching the root's display text, and the tree can be exported to six
 * file formats.
 */
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Engine;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    /// <summary>
    /// Panel listing the objects that depend on the items chosen for synchronization, one root node
    /// per object with its dependencies as children. The root check state is mirrored into
    /// CheckedForSynchronize.
    /// </summary>
    public class axDependenciesView : AxDiffUserControl
    {

        #region Fields

        /// <summary>
        /// Rebuilt from the project's DependentObjects after each successful refresh. It is the
        /// only source for the tree's root rows and for mapping a root's check state back to its
        /// object by name.
        /// </summary>
        private List<CatalogObjectWithDependencies> m_catalogObjectsWithDeps =
            new List<CatalogObjectWithDependencies>();


        /// <summary>
        /// Set only by LoadOptions. Until then SaveOptions writes nothing, so the checkbox's
        /// designer default of true is never stored before the real option has been read.
        /// </summary>
        private bool m_loaded = false;
        /// <summary>
        /// Boxed bool, null until the first LoadOptions. Nothing in this class reads it back.
        /// </summary>
        private object m_storedValue;
        /// <summary>
        /// Starts true, so the first RefreshDepsIfNeeded performs a full refresh.
        /// </summary>
        private bool m_needRefreshDeps = true;
        #endregion

        #region Public

        /// <summary>
        /// InitializeComponent must run first, because SetIcons and the popup binding both use
        /// controls it creates.
        /// </summary>
        public axDependenciesView()
        {
            // Builds the tree, buttons, bar manager, popup menu and layout, and wires their
            // events.
            InitializeComponent();

            SetIcons();

            // Makes right-clicking the tree open pmDependencies. Its BeforePopup handler still
            // cancels the menu while the list is empty.
            bmngDependencies.SetPopupContextMenu(tlDependentObjects, pmDependencies);
        }

        /// <summary>
        /// Hidden from the designer property grid; it is runtime state only.
        /// </summary>
        [Browsable(false)]
        public bool Loaded => m_loaded;

        /// <summary>
        /// Lets a caller force the next RefreshDepsIfNeeded to rebuild, or skip it by clearing the
        /// flag.
        /// </summary>
        public bool NeedRefresh
        {
            get => m_needRefreshDeps;
            set => m_needRefreshDeps = value;
        }

        #endregion

        #region Private

        /// <summary>
        /// The tree uses the shared 16-pixel image list, so the indices returned by
        /// GridSource.GetTypeIcon pick icons from it. Each popup command and its matching side
        /// button get the same image in one chained assignment.
        /// </summary>
        private void SetIcons()
        {
            tlDependentObjects.SelectImageList = ImageHelper.Instance.ImageList16;

            cmdCheckAll.ImageOptions.Image = btnCheckAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL];
            cmdUncheckAll.ImageOptions.Image = btnUncheckAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL];
            cmdExpandAll.ImageOptions.Image = btnExpandAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL];
            cmdCollapseAll.ImageOptions.Image = btnCollapseAll.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL];
            cmdExport.ImageOptions.Image = btnExport.ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.EXPORT];
        }

        /// <summary>
        /// Setting Checked below raises CheckedChanged when the value actually changes. That runs
        /// RefreshDeps before m_loaded is set, so that run's SaveOptions writes nothing back, and
        /// the flag is then overwritten at the end of this method.
        /// </summary>
        public void LoadOptions()
        {
            // Nothing is loaded from or written to the option store while the control is on the
            // design surface.
            if (DesignMode)
            {
                return;
            }

            // The current option value is read once and used for the stored value, the checkbox
            // and the refresh flag.
            var includeDependents = CO.StructureSynchronization.IncludeDependentObjects;

            // m_storedValue is set only on the first load and later only by the public
            // SaveOptions; reloading never overwrites it.
            if (m_storedValue == null)
            {
                m_storedValue = includeDependents;
            }

            // The checkbox is re-enabled on every load, whatever state it was left in.
            chkIncludeDependentObjects.Enabled = true;
            chkIncludeDependentObjects.Checked = includeDependents;
            m_loaded = true;
            // A refresh is pending only when dependents are included; with them excluded there is
            // nothing to investigate.
            m_needRefreshDeps = includeDependents;
        }

        /// <summary>
        /// Public entry point that both writes the option and records it as the last used value.
        /// </summary>
        public void SaveOptions()
        {
            SaveOptions(true);
        }

        /// <summary>
        /// The flag separates a plain write of the checkbox state from one that also updates
        /// m_storedValue.
        /// </summary>
        private void SaveOptions(bool saveLastUsedValue)
        {
            if (DesignMode)
            {
                return;
            }

            if (m_loaded)
            {
                // The option store always receives the checkbox state, even when no refresh has
                // followed the toggle.
                CO.StructureSynchronization.IncludeDependentObjects = chkIncludeDependentObjects.Checked;

                if (saveLastUsedValue)
                {
                    // Only the public overload records the value as last used.
                    m_storedValue = CO.StructureSynchronization.IncludeDependentObjects;
                }
            }
        }

        /// <summary>
        /// DoEvents runs in finally, so queued UI messages are pumped after the investigation even
        /// when it throws.
        /// </summary>
        static bool OnRefreshDeps()
        {
            try
            {
                // The investigation's boolean result is handed back to whatever raised
                // OnStartWork.
                return Commons.CurrentProject.Structure.InvestigateOrderAndDependencies();
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Call after LoadOptions. Otherwise the flag is still at its initial true, and the
        /// checkbox may not reflect the stored option.
        /// </summary>
        public bool RefreshDepsIfNeeded()
        {
            // Returns true when no refresh is pending, so callers can treat true as the list being
            // current.
            if (!m_needRefreshDeps)
            {
                return true;
            }
            return RefreshDeps();
        }

        /// <summary>
        /// Returns true when the tree is current. That is the case when dependents are excluded
        /// (trivially) or when the progress dialog closed with OK. It returns false when the
        /// investigation must be retried.
        /// </summary>
        bool RefreshDeps()
        {
            // Writes the checkbox into the option store without touching m_storedValue, so the
            // value captured on first load survives a refresh.
            SaveOptions(false);

            if (chkIncludeDependentObjects.Checked)
            {
                // The progress info carries the dialog, the temporary project and the work
                // callback. The dialog starts the work through OnStartWork once it is shown.
                var parsingProgressInfo = new ParsingProgressInfo();
                using (var progressForm = new DiffProgressForm(parsingProgressInfo, true))
                {
                    parsingProgressInfo.ProgressForm = progressForm;
                    parsingProgressInfo.Project = TempProject;
                    // The handler is static, so this subscription does not capture this control.
                    parsingProgressInfo.OnStartWork += OnRefreshDeps;

                    // The flag stays true unless the progress dialog closes with OK, so a
                    // cancelled or failed investigation leaves the refresh pending.
                    m_needRefreshDeps = DialogResult.OK != progressForm.ShowDialog(this);
                }
                // The references are dropped after the dialog has been disposed by the using
                // block.
                parsingProgressInfo.Project = null;
                parsingProgressInfo = null;
            }
            else
            {
                // Excluding dependents clears the view and unchecks every known dependent, so none
                // of them is synchronized. A null DependentObjects is treated as an empty set.
                tlDependentObjects.ClearNodes();
                m_catalogObjectsWithDeps.Clear();
                if (Commons.CurrentProject.Structure.DependentObjects != null)
                {
                    foreach (CatalogObject dependent in Commons.CurrentProject.Structure.DependentObjects)
                    {
                        dependent.CheckedForSynchronize = false;
                    }
                }
                return true;
            }

            // The old nodes are removed on both outcomes of the dialog.
            tlDependentObjects.ClearNodes();
            // When the dialog did not return OK, the tree is left empty and the cached list is
            // left as it was. The flag then stays set, so RefreshDepsIfNeeded retries on its
            // next call.
            if (!m_needRefreshDeps)
            {
                m_catalogObjectsWithDeps.Clear();

                // Every dependent is reset to checked here, so a rebuild discards any unchecks the
                // user made before.
                foreach (CatalogObject o in Commons.CurrentProject.Structure.DependentObjects)
                {
                    // dependent objects are initially checked for synchronization
                    o.CheckedForSynchronize = true;
                    // Each wrapper keeps the object and its Dependencies list, which
                    // LoadDependentTreeList turns into rows.
                    m_catalogObjectsWithDeps.Add(new CatalogObjectWithDependencies(o));
                }
                // Runs only after the list has been refilled, so the tree never shows entries from
                // a previous run.
                LoadDependentTreeList();
            }

            // Command buttons are shown only when at least one root node was loaded.
            bool objectsFound = tlDependentObjects.Nodes.Count > 0;

            // One chained assignment gives all five button layout items the same visibility. For
            // example, zero roots hides Check all, Uncheck all, Expand all, Collapse all and
            // Export together.
            btnUncheckAllitem.Visibility =
                btnExpandAllitem.Visibility =
                btnCollapseAllitem.Visibility =
                btnCheckAllitem.Visibility =
                btnExportitem.Visibility = objectsFound ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;


            // Expanding before BestFitColumns matters because the designer sets BestFitNodes to
            // Visible, so only rows that are showing are measured for column width.
            tlDependentObjects.ExpandAll();
            tlDependentObjects.BestFitColumns();

            // The inverse of the pending flag: true only after an OK from the dialog.
            return !m_needRefreshDeps;
        }

        /// <summary>
        /// Appends to whatever the tree already holds, so callers clear it first, as RefreshDeps
        /// does.
        /// </summary>
        void LoadDependentTreeList()
        {
            TreeListNode node;
            int typeIndex;

            // Unbound load batches the appends so the tree is not redrawn per node.
            tlDependentObjects.BeginUnboundLoad();

            foreach (CatalogObjectWithDependencies obj in m_catalogObjectsWithDeps)
            {
                // One type index serves as the node's image, selected image and state image.
                typeIndex = GridSource.GetTypeIcon(obj.Object.ObjectClass);
                // Parent id -1 makes a root node; its check state is the only one tied to an
                // object.
                node = tlDependentObjects.AppendNode(
                    new object[] { obj.Name }, -1, typeIndex, typeIndex, typeIndex);
                // The root starts with the model's flag, so an object unchecked elsewhere appears
                // unchecked.
                node.Checked = obj.Object.CheckedForSynchronize;
                foreach (DependentObject dep in obj.Dependencies)
                {
                    // Dependencies whose Object is null get no child row.
                    if (dep.Object != null)
                    {
                        typeIndex = GridSource.GetTypeIcon(dep.Object.ObjectClass);
                        string sValue = FormatString(dep);
                        // Children hang under the root through node.Id; their checkboxes are not
                        // drawn, see CustomDrawNodeCheckBox.
                        tlDependentObjects.AppendNode(
                            new object[] { sValue }, node.Id, typeIndex, typeIndex, typeIndex);
                    }
                }
            }

            tlDependentObjects.EndUnboundLoad();
            tlDependentObjects.BestFitColumns();
        }

        string FormatString(DependentObject dep)
        {
            // Pads the dependency type to 14 characters so names line up in a fixed-width view.
            // For example, "View" becomes "View" plus 10 spaces, then one separator space, then
            // the name, so the name starts at column 16.
            const int strLen = 14;
            // PadRight never truncates. A 16-character type stays 16 characters and pushes the
            // name two columns further right.
            return dep.DependencyType.PadRight(strLen, ' ') + " " + dep.Name;
        }

        /// <summary>
        /// Empties only the cached list, not the tree. Afterwards AfterCheckNode finds no match and
        /// the popup menu is cancelled.
        /// </summary>
        internal void Free()
        {
            m_catalogObjectsWithDeps.Clear();
        }

        #region Events

        /// <summary>
        /// The tree has ShowCheckBoxes on for every row, and this handler hides the boxes for rows
        /// below the root level.
        /// </summary>
        private void tlDependentObjects_CustomDrawNodeCheckBox(object sender, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e)
        {
            // Marking the event handled suppresses the checkbox for every non-root node, so only
            // root rows can be checked.
            if (e.Node.Level != 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The node's display text in column 0 is the wrapper's Name, because LoadDependentTreeList
        /// writes exactly that into root rows.
        /// </summary>
        private void tlDependentObjects_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Objects are matched by display text; if two roots share a name, the first entry in
            // the list receives the state.
            CatalogObjectWithDependencies ct = m_catalogObjectsWithDeps.FirstOrDefault(o => o.Name == e.Node.GetDisplayText(0));
            if (ct != null)
            {
                // Writes straight to the object, so the next synchronization picks up the user's
                // choice without a refresh.
                ct.Object.CheckedForSynchronize = e.Node.Checked;
            }
        }

        /// <summary>
        /// Runs for user toggles and for the programmatic change in LoadOptions alike.
        /// </summary>
        private void chkIncludeDependentObjects_CheckedChanged(object sender, EventArgs e)
        {
            // Forces the flag so the tree is rebuilt or cleared whichever way the box was toggled.
            m_needRefreshDeps = true;
            RefreshDeps();
        }
        #endregion

        /// <summary>
        /// Pushes one check state into the model for each root row, matching entries by display
        /// text the same way AfterCheckNode does.
        /// </summary>
        private void CheckForSynchronizeAllRecords(bool check)
        {
            // TreeList.Nodes enumerates the top-level nodes.
            foreach (TreeListNode node in tlDependentObjects.Nodes)
            {
                if (node.Level != 0)
                {
                    return;
                }
                var ct = m_catalogObjectsWithDeps.FirstOrDefault(p => p.Name == node.GetDisplayText(0));
                ct.Object.CheckedForSynchronize = check;
            }
        }

        /// <summary>
        /// The tree and the model are updated separately, so both end up consistent without relying
        /// on per-node check events.
        /// </summary>
        private void CheckAllNodes()
        {
            tlDependentObjects.CheckAll();
            // The tree is checked first, then the same state is pushed into the model objects.
            CheckForSynchronizeAllRecords(true);
        }

        /// <summary>
        /// Mirror of CheckAllNodes: the tree is unchecked, then every matched object's
        /// CheckedForSynchronize is set to false.
        /// </summary>
        private void UncheckAllNodes()
        {
            tlDependentObjects.UncheckAll();
            CheckForSynchronizeAllRecords(false);
        }

        /// <summary>
        /// Builds one export action per extension, asks for a file name, then runs the action
        /// matching the chosen extension against the dependencies tree.
        /// </summary>
        private void Export()
        {
            // The lambdas capture the variable rather than its value, so list must be assigned
            // before any export action is invoked.
            TreeList list = null;
            // The comparer is case-insensitive, so a name ending in ".PDF" or ".Xml" still finds
            // its action.
            Dictionary<string, Action<string>> exportActions = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase)
            {
                {".txt", CreateReport(s => list.ExportToText(s))},
                {".html", CreateReport(s => list.ExportToHtml(s))},
                {".pdf", CreateReport(s => list.ExportToPdf(s))},
                {".csv", CreateReport(s => list.ExportToCsv(s))},
                {".xlsx", CreateReport(s => list.ExportToXlsx(s))},
                {".xml", CreateReport(s => list.ExportToXml(s))},
            };

            // The filter lists the same six extensions as the dictionary, in the same order.
            var sfd = new DevExpress.XtraEditors.XtraSaveFileDialog();
            sfd.Filter =
                "Text file|*.txt|Web page|*.html|PDF|*.pdf|CSV (Comma delimited)|*.csv|Excel workbook|*.xlsx|XML file|*.xml";
            // The file name gets a timestamp so repeated exports do not reuse the same name.
            sfd.FileName = Path.Combine(sfd.InitialDirectory, "Dependencies_" + Utils.GetFormattedDateTimeStamp);

            // From here on the lambdas above see the tree instead of null.
            list = tlDependentObjects;

            // A cancelled dialog ends the export with nothing written.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, string.Format(GuiStrings.FileCreatedSuccessfully, sfd.FileName));
            }
            else
            {
                return;
            }

            // Only the six extensions in the dictionary have an action. Any other extension
            // exports nothing.
            var ext = Path.GetExtension(sfd.FileName);
            Action<string> exportAction;
            // TryGetValue returns false for any extension typed by hand that is not in the
            // dictionary.
            if (!exportActions.TryGetValue(ext, out exportAction))
            {
                return;
            }

            // View auto-width is turned off so best-fit widths, not the panel width, go into the
            // file. The prior setting is restored afterwards.
            list.OptionsPrint.AutoWidth = false;
            var autoWidth = list.OptionsView.AutoWidth;
            list.OptionsView.AutoWidth = false;
            list.BestFitColumns();

            // Exceptions are turned into message boxes inside the wrapper, so the width settings
            // below are restored even when writing the file fails.
            exportAction(sfd.FileName);

            list.OptionsView.AutoWidth = autoWidth;
            list.BestFitColumns();
        }

        /// <summary>
        /// Wraps an export so that any exception becomes a message box instead of propagating out
        /// of the click handler.
        /// </summary>
        private Action<string> CreateReport(Action<string> action)
        {
            // The returned closure captures this, so its message boxes are owned by this control.
            return s =>
            {
                try
                {
                    // The file name chosen in Export is passed through as s.
                    action(s);
                }
                catch (Exception e)
                {
                    // A file held open elsewhere is recognised only by this English text in the
                    // exception message; every other error shows its own message.
                    if (e.Message.Contains("used by another process"))
                    {
                        string exist = string.Format(GuiStrings.FileAlreadyOpened, s);
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, exist);
                    }
                    else
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage.Info(this, e.Message);
                    }
                }
            };
        }

        #region User actions

        /// <summary>
        /// The side buttons and the popup commands route to the same private helpers, so both paths
        /// behave alike.
        /// </summary>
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
            Export();
        }
        #endregion

        /// <summary>
        /// BeginGroup is set on the first link of each command, which separates Check/Uncheck,
        /// Expand/Collapse and Export into three groups.
        /// </summary>
        private void tlDependentObjects_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            // Starts separators before the expand and export groups each time the menu opens.
            cmdExpandAll.Links[0].BeginGroup = true;
            cmdExport.Links[0].BeginGroup = true;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the bar manager, docking
        /// controller and popup menu, before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Tests the cached list rather than the tree's nodes.
        /// </summary>
        private void pmDependencies_BeforePopup(object sender, CancelEventArgs e)
        {
            // The context menu is not shown while no dependent objects are loaded.
            e.Cancel = m_catalogObjectsWithDeps.Count < 1;
        }

        /// <summary>
        /// The tree fills the left area under the include checkbox. A 164-pixel column on the right
        /// stacks Check all and Uncheck all, then Expand all and Collapse all, then Export,
        /// separated by fixed empty spaces. The checkbox starts with EditValue true until
        /// LoadOptions sets it.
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
            this.chkIncludeDependentObjects = new DevExpress.XtraEditors.CheckEdit();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnCollapseAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnExpandAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnUncheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.chkIncludeDependentObjectsitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnExportitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnCollapseAllitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnExpandAllitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnUncheckAllitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnCheckAllitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.tlDependentObjectsitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.tlDependentObjects)).BeginInit();
            this.tlDependentObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmngDependencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmDependencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxUserControllayoutControl1ConvertedLayout)).BeginInit();
            this.AxUserControllayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDependentObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDependentObjectsitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCollapseAllitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExpandAllitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUncheckAllitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCheckAllitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlDependentObjectsitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // tlDependentObjects
            // 
            this.tlDependentObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlDependentObjects.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
            this.tlDependentObjects.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
            this.tlDependentObjects.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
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
            this.tlDependentObjects.Location = new System.Drawing.Point(2, 44);
            this.tlDependentObjects.Margin = new System.Windows.Forms.Padding(5);
            this.tlDependentObjects.Name = "tlDependentObjects";
            this.tlDependentObjects.OptionsBehavior.Editable = false;
            this.tlDependentObjects.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.tlDependentObjects.OptionsMenu.EnableColumnMenu = false;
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
            this.tlDependentObjects.OptionsView.AutoWidth = true;
            this.tlDependentObjects.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.Visible;
            this.tlDependentObjects.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlDependentObjects.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.True;
            this.tlDependentObjects.OptionsView.ShowCheckBoxes = true;
            this.tlDependentObjects.OptionsView.ShowColumns = false;
            this.tlDependentObjects.OptionsView.ShowHorzLines = false;
            this.tlDependentObjects.OptionsView.ShowIndicator = false;
            this.tlDependentObjects.OptionsView.ShowVertLines = false;
            this.tlDependentObjects.Size = new System.Drawing.Size(946, 544);
            this.tlDependentObjects.TabIndex = 0;
            this.tlDependentObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlDependentObjects_AfterCheckNode);
            this.tlDependentObjects.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.tlDependentObjects_CustomDrawNodeCheckBox);
            this.tlDependentObjects.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.tlDependentObjects_PopupMenuShowing);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.MinWidth = 34;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "treeListColumn2";
            this.treeListColumn2.FieldName = "treeListColumn2";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmngDependencies;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(5);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 544);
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
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmngDependencies;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(5);
            this.barDockControlTop.Size = new System.Drawing.Size(946, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 544);
            this.barDockControlBottom.Manager = this.bmngDependencies;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(5);
            this.barDockControlBottom.Size = new System.Drawing.Size(946, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(946, 0);
            this.barDockControlRight.Manager = this.bmngDependencies;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(5);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 544);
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
            this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckAll.Location = new System.Drawing.Point(952, 44);
            this.btnCheckAll.Margin = new System.Windows.Forms.Padding(5, 5, 11, 5);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(160, 47);
            this.btnCheckAll.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.btnCheckAll.TabIndex = 1;
            this.btnCheckAll.Text = "Check all";
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // AxUserControllayoutControl1ConvertedLayout
            // 
            this.AxUserControllayoutControl1ConvertedLayout.AllowCustomization = false;
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.chkIncludeDependentObjects);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.btnExport);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.btnCollapseAll);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.btnExpandAll);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.btnUncheckAll);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.btnCheckAll);
            this.AxUserControllayoutControl1ConvertedLayout.Controls.Add(this.tlDependentObjects);
            this.AxUserControllayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxUserControllayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.AxUserControllayoutControl1ConvertedLayout.Margin = new System.Windows.Forms.Padding(4);
            this.AxUserControllayoutControl1ConvertedLayout.Name = "AxUserControllayoutControl1ConvertedLayout";
            this.AxUserControllayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.AxUserControllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.AxUserControllayoutControl1ConvertedLayout.Size = new System.Drawing.Size(1114, 590);
            this.AxUserControllayoutControl1ConvertedLayout.TabIndex = 7;
            // 
            // chkIncludeDependentObjects
            // 
            this.chkIncludeDependentObjects.EditValue = true;
            this.chkIncludeDependentObjects.Location = new System.Drawing.Point(2, 2);
            this.chkIncludeDependentObjects.Margin = new System.Windows.Forms.Padding(5);
            this.chkIncludeDependentObjects.Name = "chkIncludeDependentObjects";
            this.chkIncludeDependentObjects.Properties.AutoWidth = true;
            this.chkIncludeDependentObjects.Properties.Caption = "Include dependent objects";
            this.chkIncludeDependentObjects.Size = new System.Drawing.Size(262, 34);
            this.chkIncludeDependentObjects.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.chkIncludeDependentObjects.TabIndex = 6;
            this.chkIncludeDependentObjects.CheckedChanged += new System.EventHandler(this.chkIncludeDependentObjects_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(952, 310);
            this.btnExport.Margin = new System.Windows.Forms.Padding(5, 5, 11, 5);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(160, 47);
            this.btnExport.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCollapseAll.Location = new System.Drawing.Point(952, 229);
            this.btnCollapseAll.Margin = new System.Windows.Forms.Padding(5, 5, 11, 5);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(160, 47);
            this.btnCollapseAll.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.btnCollapseAll.TabIndex = 4;
            this.btnCollapseAll.Text = "Collapse all";
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpandAll.Location = new System.Drawing.Point(952, 178);
            this.btnExpandAll.Margin = new System.Windows.Forms.Padding(5, 5, 11, 5);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(160, 47);
            this.btnExpandAll.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.btnExpandAll.TabIndex = 3;
            this.btnExpandAll.Text = "Expand all";
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnUncheckAll
            // 
            this.btnUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUncheckAll.Location = new System.Drawing.Point(952, 95);
            this.btnUncheckAll.Margin = new System.Windows.Forms.Padding(5, 5, 11, 5);
            this.btnUncheckAll.Name = "btnUncheckAll";
            this.btnUncheckAll.Size = new System.Drawing.Size(160, 47);
            this.btnUncheckAll.StyleController = this.AxUserControllayoutControl1ConvertedLayout;
            this.btnUncheckAll.TabIndex = 2;
            this.btnUncheckAll.Text = "Uncheck all";
            this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.chkIncludeDependentObjectsitem,
            this.btnExportitem,
            this.btnCollapseAllitem,
            this.btnExpandAllitem,
            this.btnUncheckAllitem,
            this.btnCheckAllitem,
            this.tlDependentObjectsitem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 6;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1114, 590);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // chkIncludeDependentObjectsitem
            // 
            this.chkIncludeDependentObjectsitem.Control = this.chkIncludeDependentObjects;
            this.chkIncludeDependentObjectsitem.Location = new System.Drawing.Point(0, 0);
            this.chkIncludeDependentObjectsitem.Name = "chkIncludeDependentObjectsitem";
            this.chkIncludeDependentObjectsitem.Size = new System.Drawing.Size(950, 42);
            this.chkIncludeDependentObjectsitem.TextSize = new System.Drawing.Size(0, 0);
            this.chkIncludeDependentObjectsitem.TextVisible = false;
            // 
            // btnExportitem
            // 
            this.btnExportitem.Control = this.btnExport;
            this.btnExportitem.Location = new System.Drawing.Point(950, 308);
            this.btnExportitem.MaxSize = new System.Drawing.Size(164, 51);
            this.btnExportitem.MinSize = new System.Drawing.Size(164, 51);
            this.btnExportitem.Name = "btnExportitem";
            this.btnExportitem.Size = new System.Drawing.Size(164, 51);
            this.btnExportitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.btnExportitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnExportitem.TextVisible = false;
            // 
            // btnCollapseAllitem
            // 
            this.btnCollapseAllitem.Control = this.btnCollapseAll;
            this.btnCollapseAllitem.Location = new System.Drawing.Point(950, 227);
            this.btnCollapseAllitem.MaxSize = new System.Drawing.Size(0, 51);
            this.btnCollapseAllitem.MinSize = new System.Drawing.Size(116, 51);
            this.btnCollapseAllitem.Name = "btnCollapseAllitem";
            this.btnCollapseAllitem.Size = new System.Drawing.Size(164, 51);
            this.btnCollapseAllitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.btnCollapseAllitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCollapseAllitem.TextVisible = false;
            // 
            // btnExpandAllitem
            // 
            this.btnExpandAllitem.Control = this.btnExpandAll;
            this.btnExpandAllitem.Location = new System.Drawing.Point(950, 176);
            this.btnExpandAllitem.MaxSize = new System.Drawing.Size(164, 51);
            this.btnExpandAllitem.MinSize = new System.Drawing.Size(164, 51);
            this.btnExpandAllitem.Name = "btnExpandAllitem";
            this.btnExpandAllitem.Size = new System.Drawing.Size(164, 51);
            this.btnExpandAllitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.btnExpandAllitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnExpandAllitem.TextVisible = false;
            // 
            // btnUncheckAllitem
            // 
            this.btnUncheckAllitem.Control = this.btnUncheckAll;
            this.btnUncheckAllitem.Location = new System.Drawing.Point(950, 93);
            this.btnUncheckAllitem.MaxSize = new System.Drawing.Size(164, 51);
            this.btnUncheckAllitem.MinSize = new System.Drawing.Size(164, 51);
            this.btnUncheckAllitem.Name = "btnUncheckAllitem";
            this.btnUncheckAllitem.Size = new System.Drawing.Size(164, 51);
            this.btnUncheckAllitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.btnUncheckAllitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnUncheckAllitem.TextVisible = false;
            // 
            // btnCheckAllitem
            // 
            this.btnCheckAllitem.Control = this.btnCheckAll;
            this.btnCheckAllitem.Location = new System.Drawing.Point(950, 42);
            this.btnCheckAllitem.MaxSize = new System.Drawing.Size(164, 51);
            this.btnCheckAllitem.MinSize = new System.Drawing.Size(164, 51);
            this.btnCheckAllitem.Name = "btnCheckAllitem";
            this.btnCheckAllitem.Size = new System.Drawing.Size(164, 51);
            this.btnCheckAllitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.btnCheckAllitem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCheckAllitem.TextVisible = false;
            // 
            // tlDependentObjectsitem
            // 
            this.tlDependentObjectsitem.Control = this.tlDependentObjects;
            this.tlDependentObjectsitem.Location = new System.Drawing.Point(0, 42);
            this.tlDependentObjectsitem.Name = "tlDependentObjectsitem";
            this.tlDependentObjectsitem.Size = new System.Drawing.Size(950, 548);
            this.tlDependentObjectsitem.TextSize = new System.Drawing.Size(0, 0);
            this.tlDependentObjectsitem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(950, 359);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(164, 231);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(950, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(164, 42);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(164, 42);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(164, 42);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(950, 144);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(164, 32);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(164, 32);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(164, 32);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(950, 278);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(164, 30);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(164, 30);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(164, 30);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // axDependenciesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(168F, 168F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.AxUserControllayoutControl1ConvertedLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "axDependenciesView";
            this.Size = new System.Drawing.Size(1114, 590);
            ((System.ComponentModel.ISupportInitialize)(this.tlDependentObjects)).EndInit();
            this.tlDependentObjects.ResumeLayout(false);
            this.tlDependentObjects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmngDependencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmDependencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AxUserControllayoutControl1ConvertedLayout)).EndInit();
            this.AxUserControllayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDependentObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDependentObjectsitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCollapseAllitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExpandAllitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUncheckAllitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCheckAllitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlDependentObjectsitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Its nodes come only from LoadDependentTreeList. Column 0 holds the name or the formatted
        /// dependency text.
        /// </summary>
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
        /// <summary>
        /// Its Form is the tree, so the five commands and the popup menu are bound to that control.
        /// </summary>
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
        private DevExpress.XtraLayout.LayoutControlItem btnExportitem;
        private DevExpress.XtraLayout.LayoutControlItem btnCollapseAllitem;
        private DevExpress.XtraLayout.LayoutControlItem btnExpandAllitem;
        private DevExpress.XtraLayout.LayoutControlItem btnUncheckAllitem;
        private DevExpress.XtraLayout.LayoutControlItem btnCheckAllitem;
        private DevExpress.XtraLayout.LayoutControlItem tlDependentObjectsitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    }
}
