/*
 * Shows the result of comparing SSIS packages: a tree of package elements on the left, a property
 * grid for the focused element on the right, a filter panel docked to the left and a text
 * difference view docked at the bottom. FillControl flattens the package hierarchy into one list,
 * which the tree rebuilds through its key and parent fields, then ApplyFilter sets a FilterMatched
 * flag on every element and property and restricts both views to rows where it is true. Moving the
 * focus in the tree fills the property grid and refreshes the text diff, which holds the whole
 * source of the focused node's root package. m_currentObject caches the package shown in the diff,
 * so the diff is rebuilt only when the root package changes. Changes in the filter panel re-run
 * ApplyFilter, and the context menus hand refresh and project editing to MainForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;

using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.SSIS;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// Control for comparing packages from SSIS projects and SQL Server
    /// </summary>
    public class axPackageComparisonResults : UserControl
    {
        /// <summary>
        /// Current object
        /// </summary>
        PackageComparisonResult m_currentObject = null;

        /// <summary>
        /// Project package
        /// </summary>
        PackageProject m_packageProject = null;
        
        /// <summary>
        /// required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Dock manager for the panels
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        
        /// <summary>
        /// dxDockPanel for package filter
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel pnlFilter;
        /// <summary>
        /// Holds the SSIS filter control inside pnlFilter.
        /// </summary>
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        
        /// <summary>
        /// dxDockPanel for text comparing
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel pnlDifferenceView;
        /// <summary>
        /// Holds mergeDiffTool inside pnlDifferenceView.
        /// </summary>
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        
        /// <summary>
        /// Split grids container
        /// </summary>
        private SplitContainerControl splitGrids;
        
        /// <summary>
        /// Tree list for packages
        /// </summary>
        private TreeList treeListPackages;
        
        /// <summary>
        /// Grid for properties
        /// </summary>
        private GridControl gridProperties;
        /// <summary>
        /// Main view of gridProperties; its columns bind to the Name, SourceValue, Status,
        /// DestinationValue and FilterMatched fields of each property result.
        /// </summary>
        private GridView gridView1;
        /// <summary>
        /// The tree's Source name, Status and Destination name columns are visible; cFilterMatched
        /// is never made visible and carries the FilterMatched field that ApplyFilter's filter
        /// strings test.
        /// </summary>
        private TreeListColumn cSourceName;
        private TreeListColumn cStatus;
        private TreeListColumn cDestinationName;
        private GridColumn cNameProperties;
        private GridColumn cLeftValueProperties;
        private GridColumn cStatusProperties;
        private GridColumn cRightValueProperties;
        /// <summary>
        /// Supplies the status flags, object checks and collection items that ApplyFilterConditions
        /// reads, and raises ChangeData whenever the user edits the filter.
        /// </summary>
        private AxObjectFilterSSIS axObjectFilterSSIS1;
        /// <summary>
        /// Shows the side-by-side text of the root package that contains the focused tree node.
        /// </summary>
        private MergeDiffTool mergeDiffTool;
        private TreeListColumn cFilterMatched;
        private GridColumn cFilterMatchedProperties;

        /// <summary>
        /// Event raised when something occured
        /// </summary>
        public event SimpleEvent OnUpdatePanels;

        /// <summary>
        /// Creates the designer controls first, because every following step configures fields that
        /// InitializeComponent creates.
        /// </summary>
        public axPackageComparisonResults()
        {
            InitializeComponent();

            // The Status column gets an image combo that maps each ComparisonStatus value to an
            // icon index in ImageHelper's 16-pixel image list; it is registered in the tree's
            // RepositoryItems before being used as a ColumnEdit.
            RepositoryItemImageComboBox lookupValues = new RepositoryItemImageComboBox();
            lookupValues.SmallImages = ImageHelper.Instance.ImageList16;
            treeListPackages.RepositoryItems.Add(lookupValues);

            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.DestinationOnly.ToString(),
                ComparisonStatus.DestinationOnly, 95));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.SourceOnly.ToString(),
                ComparisonStatus.SourceOnly, 96));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.Different.ToString(),
                ComparisonStatus.Different, 26));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.Identical.ToString(),
                ComparisonStatus.Identical, 23));

            // The glyph is centered and the drop-down button removed, so the cell shows the status
            // icon without a button; the tree is read-only, so no editing takes place.
            lookupValues.GlyphAlignment = HorzAlignment.Center;
            lookupValues.Buttons.Clear();
            
            cStatus.ColumnEdit = lookupValues;

            // Both name columns share one text editor whose context image is the package icon;
            // CustomDrawNodeCell later replaces that image on each cell depending on the node
            // type.
            RepositoryItemTextEdit itemTextEdit = new RepositoryItemTextEdit();
            treeListPackages.RepositoryItems.Add(itemTextEdit);
            itemTextEdit.ContextImage = GridHelper.PACKAGE.Small();

            cSourceName.ColumnEdit = itemTextEdit;
            cDestinationName.ColumnEdit = itemTextEdit;

            // Both diff panes use XML highlighting; existing viewers are re-highlighted only when
            // Elements is already initialized, which for this control happens later in this
            // constructor.
            SyntaxHighlighter.LeftLanguage = SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage.XML;
            SyntaxHighlighter.RightLanguage = SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage.XML;
            if (Elements.IsInitialized)
            {
                SyntaxHighlighter.SyntaxHighlightAllTextViewers();
            }

            // A separate combo with the same four status icons is built for the property grid,
            // because each control keeps its own RepositoryItems collection.
            lookupValues = new RepositoryItemImageComboBox();
            lookupValues.SmallImages = ImageHelper.Instance.ImageList16;
            gridProperties.RepositoryItems.Add(lookupValues);

            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.DestinationOnly.ToString(),
                ComparisonStatus.DestinationOnly, 95));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.SourceOnly.ToString(),
                ComparisonStatus.SourceOnly, 96));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.Different.ToString(),
                ComparisonStatus.Different, 26));
            lookupValues.Items.Add(new ImageComboBoxItem(
                ComparisonStatus.Identical.ToString(),
                ComparisonStatus.Identical, 23));
            lookupValues.GlyphAlignment = HorzAlignment.Center;
            lookupValues.Buttons.Clear();

            cStatusProperties.ColumnEdit = lookupValues;

            // Property names get a text editor with the property icon as context image.
            itemTextEdit = new RepositoryItemTextEdit();
            gridProperties.RepositoryItems.Add(itemTextEdit);
            itemTextEdit.ContextImage = GridHelper.PROPERTY.Small();

            cNameProperties.ColumnEdit = itemTextEdit;

            // Initializes Elements with the merge tool's session UI after the highlighting setup
            // above.
            Elements.Initialize(mergeDiffTool.MergedSessionUI1);

            //filter
            axObjectFilterSSIS1.ChangeData += new EventHandler(this.AxObjectFilterSSIS1_ChangeData);

            // Lets DockManager_Sizing restrict how narrow the filter panel can be dragged.
            dockManager.Sizing += DockManager_Sizing;
        }
        #region Init GUI
        /// <summary>
        /// Cancels any resize that would make the filter panel narrower than 230 pixels scaled by
        /// HighDpi for the current DPI; resizing of other panels is never cancelled.
        /// </summary>
        private void DockManager_Sizing(object sender, DevExpress.XtraBars.Docking.SizingEventArgs e)
        {
            var panel = e.Panel as DevExpress.XtraBars.Docking.DockPanel;

            if (panel == this.pnlFilter)
            {
                if (e.NewSize.Width < HighDpi.GetSizeDpiScaled(230))
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies auto width
        /// </summary>
        public void Autosize()
        {
            // Turns auto width off before fitting, so columns take the width of their content and
            // can extend past the view, which then scrolls horizontally.
            treeListPackages.OptionsView.AutoWidth = false;
            treeListPackages.BestFitColumns();

            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.BestFitColumns();
        }

        /// <summary>
        /// Full size to the screen, apply autosize
        /// </summary>
        public void FitToScreen()
        {
            // Fits both views with auto width on, so the columns are stretched to fill the view,
            // then returns only the tree to manual widths; the property grid stays in auto width
            // mode.
            treeListPackages.OptionsView.AutoWidth = true;
            treeListPackages.BestFitColumns();

            gridView1.OptionsView.ColumnAutoWidth = true;
            gridView1.BestFitColumns();

            treeListPackages.OptionsView.AutoWidth = false;
        }

        /// <summary>
        /// When the splitter leaves any of the three value columns narrower than its best width,
        /// the grid leaves auto width mode so columns keep their widths and can scroll rather than
        /// being squeezed.
        /// </summary>
        void SplitGrids_SplitterPositionChanged(object sender, EventArgs e)
        {
            if (cNameProperties.VisibleWidth < cNameProperties.GetBestWidth() ||
                cLeftValueProperties.VisibleWidth < cLeftValueProperties.GetBestWidth() ||
                cRightValueProperties.VisibleWidth < cRightValueProperties.GetBestWidth())
            {
                gridView1.OptionsView.ColumnAutoWidth = false;
            }
        }

        /// <summary>
        /// Sort package name
        /// </summary>
        public void SortBy()
        {
            // Opens the sort dialog for the package tree, owned by the form that hosts this
            // control.
            SortForm.Show(treeListPackages, this.ParentForm);
        }
        #endregion

        #region Panels properties
        /// <summary>
        /// Object filter visible
        /// </summary>
        public bool ObjectFilterVisible
        {
            get
            {
                // Any state other than Hidden, for example an auto-hidden panel, counts as
                // visible.
                return pnlFilter.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
            set
            {
                if (value)
                {
                    pnlFilter.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
                else
                {
                    pnlFilter.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Script difference viewer visible
        /// </summary>
        public bool ScriptDifferenceViewerVisible
        {
            get
            {
                // As with the filter panel, only Hidden counts as not visible.
                return pnlDifferenceView.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
            set
            {
                if (value)
                {
                    pnlDifferenceView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                }
                else
                {
                    pnlDifferenceView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                }
            }
        }
        #endregion

        #region Filling grids
        /// <summary>
        /// Fills control with comparison results
        /// </summary>
        /// <param name="package">Packages</param>
        public void FillControl(PackageProject package)
        {
            // Kept for ApplyFilter, which walks the compared packages again whenever the filter
            // changes.
            m_packageProject = package;
            
            // The tree builds its hierarchy from the flat list by matching each row's
            // ParentFieldName value with another row's KeyFieldName value.
            treeListPackages.KeyFieldName = "KeyFieldName";
            treeListPackages.ParentFieldName = "ParentFieldName";

            // Every package and all of its descendants go into one flat list, each parent before
            // its children.
            List<PackageElementComparisonResult> elements = new List<PackageElementComparisonResult>();
            foreach (PackageComparisonResult package1 in package.ComparedPackages)
            {
                UpdateElementsList(package1, elements);
            }

            //Refresh Treelist
            treeListPackages.DataSource = elements;

            //Refresh Grid
            gridProperties.DataSource = new List<PackagePropertyComparisonResult>();
            
            // Flags are computed after binding, so the filter strings apply to the new rows.
            ApplyFilter();

            // Processes queued window messages, such as those caused by rebinding, before the diff
            // view is refreshed.
            Application.DoEvents();

            // Rebuilds the diff only if the focused node's root package differs from the cached
            // one.
            UpdateViewDifferencesInner();
        }

        /// <summary>
        /// Unbinds both views and empties the diff panes; m_packageProject and m_currentObject keep
        /// their values.
        /// </summary>
        internal void Clear()
        {
            treeListPackages.DataSource = null;
            gridProperties.DataSource = null;
            mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Fits all columns to content, then sets both Status columns back to 50, equal to their
        /// minimum width.
        /// </summary>
        public void BestFitGrids()
        {
            treeListPackages.BestFitColumns();

            gridView1.BestFitColumns();

            cStatus.Width = 50;
            cStatusProperties.Width = 50;
        }

        /// <summary>
        /// Updates the elements list to show the elements structure
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="elements">Elements list</param>
        private void UpdateElementsList(PackageElementComparisonResult element, List<PackageElementComparisonResult> elements)
        {
            // Pre-order walk: the element is added before its children, and the recursion depth
            // equals the depth of the hierarchy.
            elements.Add(element);
            foreach (PackageElementComparisonResult element1 in element.Elements)
            {
                UpdateElementsList(element1, elements);
            }
        }
        #endregion

        #region Grid and tree list events
        /// <summary>
        /// Fills the property grid
        /// </summary>
        /// <param name="element">Element</param>
        public void FillPropertyGrid(PackageElementComparisonResult element)
        {
            // Binds the element's own property list; the grid's FilterMatched filter string stays
            // active, so properties flagged false remain hidden.
            gridProperties.DataSource = element.Properties;
            gridProperties.Refresh();
        }

        /// <summary>
        /// Current package
        /// </summary>
        private PackageComparisonResult CurrentPackage
        {
            // Follows Parent links from the focused row up to the top element; returns null when
            // nothing is focused, the row is not an element, or the top element is not a
            // PackageComparisonResult.
            get
            {
                if (treeListPackages.FocusedNode != null)
                {
                    object obj = treeListPackages.GetRow(treeListPackages.FocusedNode.Id);
                    PackageElementComparisonResult currentElement = obj as PackageElementComparisonResult;
                    if (currentElement != null)
                    {
                        while (currentElement.Parent != null)
                        {
                            currentElement = currentElement.Parent;
                        }
                        return currentElement as PackageComparisonResult;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Show differences
        /// <summary>
        /// Shows text differences.
        /// </summary>
        private void ShowTextDifferences(object sender, DoWorkEventArgs e)
        {
            // Called directly with null arguments; sender and e are not read.
            PackageComparisonResult currentObject = this.CurrentPackage;

            //stop re-showing the same data
            if (m_currentObject != currentObject)
            {
                if (currentObject == null)
                {
                    // With no package, captions and both panes are cleared.
                    mergeDiffTool.SetCaption(string.Empty, string.Empty);
                    mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
                }
                else
                {
                    mergeDiffTool.SetCaption(currentObject.SourceName, currentObject.DestinationName);
                    // Compares the full source of both package versions, ignoring whitespace
                    // differences.
                    mergeDiffTool.CompareScripts(currentObject.Package1.Source, currentObject.Package2.Source, ComparisonOperator.IgnoreWhiteSpaces);
                }

                // The cache is updated only after the diff has been rebuilt.
                m_currentObject = currentObject;
            }
        }

        /// <summary>
        /// Shortcut to ShowTextDifferences for callers that have no worker arguments.
        /// </summary>
        private void UpdateViewDifferencesInner()
        {
            ShowTextDifferences(null, null);
        }

        /// <summary>
        /// Shows the diff for the current focus once the control has loaded, then removes the
        /// borders of the merge tool's next and previous buttons.
        /// </summary>
        private void axPackageComparisonResults_Load(object sender, EventArgs e)
        {
            UpdateViewDifferencesInner();

            //removing the borders after initialization
            mergeDiffTool.RemoveBordersFromNextPrev();
        }
        #endregion

        #region Filter tab methods
        /// <summary>
        /// Applies the filter
        /// </summary>
        private void ApplyFilter()
        {
            // Both view filters are cleared before the flags are recomputed, and set again at the
            // end so each view takes up the new flag values.
            gridView1.ActiveFilterString = string.Empty;
            treeListPackages.ActiveFilterString = string.Empty;

            // Rebuilds the filter's conditions before the walk below, which calls CheckObject on
            // the same ObjectTypes.
            this.axObjectFilterSSIS1.ObjectTypes.BuildFilterConditions();

            // Needs m_packageProject, which is assigned only in FillControl. Before the first
            // fill there is nothing to flag, so the loop is skipped.
            if (m_packageProject != null)
            {
                // Only top-level packages are passed in; ApplyFilterConditions recurses into all
                // their descendants.
                foreach (PackageElementComparisonResult element in m_packageProject.ComparedPackages)
                {
                    ApplyFilterConditions(element);
                }
            }
            // From here on, both views show only rows whose FilterMatched is true.
            gridView1.ActiveFilterString = "[FilterMatched] = true";
            treeListPackages.ActiveFilterString = "[FilterMatched] = true";
        }

        /// <summary>
        /// Applies filter conditions
        /// </summary>
        /// <param name="element">Element</param>
        private bool ApplyFilterConditions(PackageElementComparisonResult element)
        {
            // Status gate: an element is excluded when the filter flag for its status is off; a
            // status outside these four leaves it matched.
            element.FilterMatched = true;
            if (element.Status == ComparisonStatus.Different &&
                !this.axObjectFilterSSIS1.ObjectTypes.DiffDifferent)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.Identical &&
                !this.axObjectFilterSSIS1.ObjectTypes.DiffIdentical)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.SourceOnly &&
                !this.axObjectFilterSSIS1.ObjectTypes.DiffSourceOnly)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.DestinationOnly &&
                !this.axObjectFilterSSIS1.ObjectTypes.DiffDestinationOnly)
            {
                element.FilterMatched = false;
            }

            // Packages themselves are decided by status alone; every other element must also pass
            // CheckObject and, when it belongs to a named collection, that collection's checkbox.
            if (element.FilterMatched && !(element is PackageComparisonResult))
            {
                element.FilterMatched = this.axObjectFilterSSIS1.ObjectTypes.CheckObject(element);

                if (element.FilterMatched && element.CollectionName.Length > 0)
                {
                    ObjectFilterItemSSIS filterItem;
                    // A collection name with no filter item leaves the result unchanged; only an
                    // item found and unchecked excludes the element.
                    this.axObjectFilterSSIS1.ObjectTypes.ElementItems.TryGetValue(element.CollectionName, out filterItem);
                    if (filterItem != null)
                    {
                        if (!filterItem.Check)
                        {
                            element.FilterMatched = false;
                        }
                    }
                }
            }

            // Each property is flagged independently of its element's result, using the same
            // status gate followed by CheckObject, so the grid is already correct whenever its
            // element is bound.
            foreach (PackagePropertyComparisonResult property in element.Properties)
            {
                property.FilterMatched = true;
          
                if (property.Status == ComparisonStatus.Different &&
                    !this.axObjectFilterSSIS1.ObjectTypes.DiffDifferent)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.Identical &&
                    !this.axObjectFilterSSIS1.ObjectTypes.DiffIdentical)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.SourceOnly &&
                    !this.axObjectFilterSSIS1.ObjectTypes.DiffSourceOnly)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.DestinationOnly &&
                    !this.axObjectFilterSSIS1.ObjectTypes.DiffDestinationOnly)
                {
                    property.FilterMatched = false;
                }

                if (property.FilterMatched)
                {
                    property.FilterMatched = this.axObjectFilterSSIS1.ObjectTypes.CheckObject(property);
                }
            }

            // The compound assignment always evaluates its right side, so every child is visited
            // and flagged even after one has matched.
            bool childElementVisible = false;

            foreach (PackageElementComparisonResult childElement in element.Elements)
            {
                childElementVisible |= ApplyFilterConditions(childElement);
            }

            // A matching descendant forces its ancestors to match so the path to it stays visible;
            // for example an Identical package with the Identical flag off but a Different child
            // with the Different flag on ends up matched.
            if (childElementVisible)
            {
                element.FilterMatched = true;
            }
            // Equals element.FilterMatched here, since a visible child has already set it to true.
            return element.FilterMatched || childElementVisible;
        }
        #endregion

        #region Grid functions
        /// <summary>
        /// View differences for the current property in the grid
        /// </summary>
        internal void ViewDifferencesForCurrentRow()
        {
            // A negative handle means no data row is focused, so nothing is opened.
            if (gridView1.FocusedRowHandle >= 0)
            {
                PackagePropertyComparisonResult property = gridView1.GetRow(gridView1.FocusedRowHandle) as PackagePropertyComparisonResult;
                if (property != null)
                {
                    ViewDifferences(property);
                }
            }
        }

        /// <summary>
        /// Writes the property values to script files and opens them in the external diff viewer
        /// </summary>
        internal static void ViewDifferences(PackagePropertyComparisonResult obj)
        {
            // Both values are written to the two script files named by CmdLines before the viewer
            // check, so the files are written even when the viewer is missing and only a message
            // is shown.
            if (obj == null)
            {
                return;
            }
            string textFile1 = CmdLines.ScriptFileName1;
            string textFile2 = CmdLines.ScriptFileName2;
            Structure.WriteScript(textFile1, obj.SourceValue);
            Structure.WriteScript(textFile2, obj.DestinationValue);

            if (string.IsNullOrEmpty(GuiOptions.Instance.DiffViewerExecutable) || !File.Exists(GuiOptions.Instance.DiffViewerExecutable))
            {
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
                return;
            }

            // Uses the property name as the caption for both sides and plain-text highlighting,
            // then appends the whitespace-ignoring operator after one space.
            string cmdLineSwitches = CmdLines.GetDiffViewerArguments(textFile1, textFile2, obj.Name, obj.Name, SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage.Text);
            Structure.ViewDifferences(GuiOptions.Instance.DiffViewerExecutable, string.Format("{0} {1}", cmdLineSwitches, ComparisonOperator.IgnoreWhiteSpaces));
        }
        #endregion

        #region Grid properties events
        /// <summary>
        /// A double click opens the external diff for the focused property row.
        /// </summary>
        private void gexProperties_DoubleClick(object sender, EventArgs e)
        {
            ViewDifferencesForCurrentRow();
        }

        private void treeListPackages_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only text-edit cells in the two name columns are changed: package nodes get the
            // package icon and every other element gets the task icon.
            TextEditViewInfo viewInfo = e.EditViewInfo as TextEditViewInfo;
            if (viewInfo != null)
            {
                if (e.Column == cDestinationName ||
                    e.Column == cSourceName)
                {
                    PackageElementComparisonResult obj = treeListPackages.GetRow(e.Node.Id) as PackageElementComparisonResult;
                    if (obj != null)
                    {
                        //add adequate image depending on node type
                        if (obj is PackageComparisonResult)
                        {
                            viewInfo.ContextImage = GridHelper.PACKAGE.Small();
                        }
                        else
                        {
                            viewInfo.ContextImage = GridHelper.SSIS_TASK.Small();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the property grid first, then refreshes the diff, which changes only if the new
        /// node belongs to another package.
        /// </summary>
        private void treeListPackages_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                PackageElementComparisonResult obj = treeListPackages.GetRow(e.Node.Id) as PackageElementComparisonResult;
                if (obj != null)
                {
                    FillPropertyGrid(obj);
                    UpdateViewDifferencesInner();
                }
            }
        }

        /// <summary>
        /// Forwards panel visibility changes, without arguments, to OnUpdatePanels subscribers.
        /// </summary>
        private void pnlFilter_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            if (OnUpdatePanels != null)
            {
                OnUpdatePanels();
            }
        }

        private void pnlDifferenceView_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            if (OnUpdatePanels != null)
            {
                OnUpdatePanels();
            }
        }
        #endregion

        #region Context menu event handlers

        /// <summary>
        /// Ignores empty grids; a click on a row focuses that row first, so View differences acts
        /// on it, and adds the items to the view's row menu, while a click elsewhere replaces the
        /// menu with a new GridViewMenu holding only these items.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (!(sender is GridView gridView)) return;
            if (gridView.RowCount == 0) return;
            
            if (e.HitInfo.InRow)
            {
                gridView.FocusedRowHandle = e.HitInfo.RowHandle;
                PreparePropertiesGridMenuItems(gridView).ForEach(x => e.Menu.Items.Add(x));
                return;
            }

            var gvMenu = new GridViewMenu(gridView);
            PreparePropertiesGridMenuItems(gridView).ForEach(x => gvMenu.Items.Add(x));
            e.Menu = gvMenu;
        }

        /// <summary>
        /// Builds the property grid's menu: refresh, edit project, view differences and edit
        /// property filter, each after a separator except the first.
        /// </summary>
        private List<DXMenuItem> PreparePropertiesGridMenuItems(GridView gridView)
        {
            List<DXMenuItem> menuItems = new List<DXMenuItem>();

            //Refresh
            menuItems.Add(new DXMenuItem(GuiStrings.RunRefresh, btnRunRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH]) { Shortcut = Shortcut.F5 });

            //Edit project
            menuItems.Add(new DXMenuItem(GuiStrings.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT])
            {
                BeginGroup = true,
                Shortcut = Shortcut.CtrlE
            });
            
            //Differences
            menuItems.Add(new DXMenuItem(GuiStrings.ViewDifferences, btnViewDifferences_Click)
            {
                BeginGroup = true
            });
            
            menuItems.Add(new DXMenuItem(ControlStrings.EditFilterForProps, btnEditFilterProp_Click, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT])
            {
                BeginGroup = true
            });
            return menuItems;
        }

        /// <summary>
        /// With no nodes the tree's own menu is left unchanged; otherwise the tree items are
        /// appended to it.
        /// </summary>
        private void treeListPackages_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            if (treeListPackages.Nodes.Count == 0)
            {
                return;
            }

            PreparePropertiesGridMenuItems(treeListPackages).ForEach(x=> e.Menu.Items.Add(x));
        }

        /// <summary>
        /// Tree overload, chosen by argument type: the same refresh and edit project items, then an
        /// expand and collapse submenu and the element filter editor.
        /// </summary>
        private List<DXMenuItem> PreparePropertiesGridMenuItems(TreeList tree)
        {
            List<DXMenuItem> menuItems = new List<DXMenuItem>();
            //Refresh
            menuItems.Add(new DXMenuItem(GuiStrings.RunRefresh, btnRunRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH]){ Shortcut = Shortcut.F5 });

            //Edit project
            menuItems.Add(new DXMenuItem(GuiStrings.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT])
            {
                BeginGroup = true,
                Shortcut = Shortcut.CtrlE
            });

            //Expand/Collapse
            DXSubMenuItem itemExpandCollapse = new DXSubMenuItem(GuiStrings.ExpandCollapse) { BeginGroup=true };
            itemExpandCollapse.Items.Add(new DXMenuItem(GuiStrings.ExpandTree, btnExpand_Click, ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL]));
            itemExpandCollapse.Items.Add(new DXMenuItem(GuiStrings.CollapseTree, btnCollapse_Click, ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL]));
            menuItems.Add(itemExpandCollapse);

            menuItems.Add(new DXMenuItem(ControlStrings.EditFilterForElements, btnEditFilterEl_Click, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]){BeginGroup = true});
            return menuItems;
        }

        /// <summary>
        /// Asks the main form to refresh, passing false.
        /// </summary>
        private void btnRunRefresh_Click(object sender, EventArgs e)
        {
            MainForm.Instance.DoRefresh(false);
        }

        /// <summary>
        /// Expands all nodes
        /// </summary>
        public void Expand()
        {
            treeListPackages.ExpandAll();
        }

        /// <summary>
        /// Collapse all nodes
        /// </summary>
        public void Collapse()
        {
            treeListPackages.CollapseAll();
        }
        
        private void btnExpand_Click(object sender, EventArgs e)
        {
            Expand();
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            Collapse();
        }

        private void btnEditProject_Click(object sender, EventArgs e)
        {
            MainForm.Instance.DoProjectEdit();
        }

        private void btnViewDifferences_Click(object sender, EventArgs e)
        {
            ViewDifferencesForCurrentRow();
        }

        private void btnEditFilterProp_Click(object sender, EventArgs e)
        {
            // Opens the filter editor on the property filter set.
            this.axObjectFilterSSIS1.EditFilter(this.axObjectFilterSSIS1.ObjectTypes.ObjectProperties);
        }

        private void btnEditFilterEl_Click(object sender, EventArgs e)
        {
            // Opens the filter editor on the element filter set.
            this.axObjectFilterSSIS1.EditFilter(this.axObjectFilterSSIS1.ObjectTypes.ObjectElements);
        }
        
        /// <summary>
        /// Recomputes all flags and reapplies the view filters after any filter edit.
        /// </summary>
        private void AxObjectFilterSSIS1_ChangeData(object sender, EventArgs e)
        {
            ApplyFilter();
        }
        #endregion

        /// <summary>
        /// Check if needed to show panel with finding
        /// </summary>
        /// <param name="isChecked"></param>
        internal void ShowHideFindPanel(bool isChecked)
        {
            // Shows or hides the find panel in both views; AlwaysVisible is then set on the grid
            // view alone to match the flag.
            if (isChecked)
            {
                gridView1.ShowFindPanel();
                treeListPackages.ShowFindPanel();
            }
            else
            {
                gridView1.HideFindPanel();
                treeListPackages.HideFindPanel();
            }
            gridView1.OptionsFind.AlwaysVisible = isChecked;
        }

        #region Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container, which owns the dock manager, then lets the base
            // class dispose the child controls.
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
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.pnlDifferenceView = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.mergeDiffTool = new global::SelsaRen.Diff.Shared.UI.Controls.MainGrid.MergeDiffTool();
            this.pnlFilter = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.axObjectFilterSSIS1 = new global::SelsaRen.Diff.Shared.UI.Controls.MainGrid.AxObjectFilterSSIS();
            this.splitGrids = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeListPackages = new DevExpress.XtraTreeList.TreeList();
            this.cSourceName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cDestinationName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cFilterMatched = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gridProperties = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cNameProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cLeftValueProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cStatusProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cRightValueProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cFilterMatchedProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.pnlDifferenceView.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitGrids)).BeginInit();
            this.splitGrids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListPackages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.pnlDifferenceView,
            this.pnlFilter});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            // 
            // pnlDifferenceView
            // 
            this.pnlDifferenceView.Controls.Add(this.dockPanel1_Container);
            this.pnlDifferenceView.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.pnlDifferenceView.ID = new System.Guid("a95fbf64-6ffd-4b05-8241-aca6ae41df0d");
            this.pnlDifferenceView.Location = new System.Drawing.Point(0, 411);
            this.pnlDifferenceView.Name = "pnlDifferenceView";
            this.pnlDifferenceView.OriginalSize = new System.Drawing.Size(200, 200);
            this.pnlDifferenceView.SavedSizeFactor = 0D;
            this.pnlDifferenceView.Size = new System.Drawing.Size(1503, 200);
            this.pnlDifferenceView.Text = "Difference view";
            this.pnlDifferenceView.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.pnlDifferenceView_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.mergeDiffTool);
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 24);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(1495, 172);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // mergeDiffTool
            // 
            this.mergeDiffTool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mergeDiffTool.Location = new System.Drawing.Point(0, 0);
            this.mergeDiffTool.Margin = new System.Windows.Forms.Padding(4, 0, 4, 5);
            this.mergeDiffTool.Name = "mergeDiffTool";
            this.mergeDiffTool.OptionsFilePath = null;
            this.mergeDiffTool.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.mergeDiffTool.Size = new System.Drawing.Size(1495, 168);
            this.mergeDiffTool.TabIndex = 0;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.dockPanel2_Container);
            this.pnlFilter.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.pnlFilter.ID = new System.Guid("64ea42a7-ba93-47ef-94c5-c22a24bf1985");
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.OriginalSize = new System.Drawing.Size(237, 200);
            this.pnlFilter.SavedSizeFactor = 0D;
            this.pnlFilter.Size = new System.Drawing.Size(237, 411);
            this.pnlFilter.Text = "Package details filter";
            this.pnlFilter.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.pnlFilter_VisibilityChanged);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.axObjectFilterSSIS1);
            this.dockPanel2_Container.Location = new System.Drawing.Point(4, 23);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(228, 384);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // axObjectFilterSSIS1
            // 
            this.axObjectFilterSSIS1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axObjectFilterSSIS1.Location = new System.Drawing.Point(0, 0);
            this.axObjectFilterSSIS1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.axObjectFilterSSIS1.Name = "axObjectFilterSSIS1";
            this.axObjectFilterSSIS1.ShowStatus = true;
            this.axObjectFilterSSIS1.Size = new System.Drawing.Size(228, 384);
            this.axObjectFilterSSIS1.TabIndex = 0;
            // 
            // splitGrids
            // 
            this.splitGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGrids.Location = new System.Drawing.Point(237, 0);
            this.splitGrids.Name = "splitGrids";
            // 
            // splitGrids.Panel1
            // 
            this.splitGrids.Panel1.Controls.Add(this.treeListPackages);
            this.splitGrids.Panel1.Text = "Panel1";
            // 
            // splitGrids.Panel2
            // 
            this.splitGrids.Panel2.Controls.Add(this.gridProperties);
            this.splitGrids.Panel2.Text = "Panel2";
            this.splitGrids.Size = new System.Drawing.Size(1266, 411);
            this.splitGrids.SplitterPosition = 568;
            this.splitGrids.TabIndex = 1;
            this.splitGrids.Text = "splitContainerControl1";
            // 
            // treeListPackages
            // 
            this.treeListPackages.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.cSourceName,
            this.cStatus,
            this.cDestinationName,
            this.cFilterMatched});
            this.treeListPackages.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListPackages.Location = new System.Drawing.Point(0, 0);
            this.treeListPackages.Name = "treeListPackages";
            this.treeListPackages.OptionsBehavior.Editable = false;
            this.treeListPackages.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
            this.treeListPackages.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListPackages.OptionsView.AutoWidth = false;
            this.treeListPackages.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
            this.treeListPackages.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.treeListPackages.OptionsView.ShowIndicator = false;
            this.treeListPackages.Size = new System.Drawing.Size(568, 411);
            this.treeListPackages.TabIndex = 0;
            this.treeListPackages.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListPackages_FocusedNodeChanged);
            this.treeListPackages.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListPackages_CustomDrawNodeCell);
            this.treeListPackages.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeListPackages_PopupMenuShowing);
            // 
            // cSourceName
            // 
            this.cSourceName.Caption = "Source name";
            this.cSourceName.FieldName = "SourceName";
            this.cSourceName.Name = "cSourceName";
            this.cSourceName.OptionsColumn.AllowMove = false;
            this.cSourceName.Visible = true;
            this.cSourceName.VisibleIndex = 0;
            this.cSourceName.Width = 181;
            // 
            // cStatus
            // 
            this.cStatus.Caption = "Status";
            this.cStatus.FieldName = "Status";
            this.cStatus.MinWidth = 50;
            this.cStatus.Name = "cStatus";
            this.cStatus.OptionsColumn.AllowMove = false;
            this.cStatus.Visible = true;
            this.cStatus.VisibleIndex = 1;
            this.cStatus.Width = 50;
            // 
            // cDestinationName
            // 
            this.cDestinationName.Caption = "Destination name";
            this.cDestinationName.FieldName = "DestinationName";
            this.cDestinationName.Name = "cDestinationName";
            this.cDestinationName.OptionsColumn.AllowMove = false;
            this.cDestinationName.Visible = true;
            this.cDestinationName.VisibleIndex = 2;
            this.cDestinationName.Width = 300;
            // 
            // cFilterMatched
            // 
            this.cFilterMatched.Caption = "FilterMatched";
            this.cFilterMatched.FieldName = "FilterMatched";
            this.cFilterMatched.Name = "cFilterMatched";
            // 
            // gridProperties
            // 
            this.gridProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProperties.Location = new System.Drawing.Point(0, 0);
            this.gridProperties.MainView = this.gridView1;
            this.gridProperties.Name = "gridProperties";
            this.gridProperties.Size = new System.Drawing.Size(693, 411);
            this.gridProperties.TabIndex = 0;
            this.gridProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cNameProperties,
            this.cLeftValueProperties,
            this.cStatusProperties,
            this.cRightValueProperties,
            this.cFilterMatchedProperties});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.gridProperties;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            // 
            // cNameProperties
            // 
            this.cNameProperties.Caption = "Name";
            this.cNameProperties.FieldName = "Name";
            this.cNameProperties.Name = "cNameProperties";
            this.cNameProperties.Visible = true;
            this.cNameProperties.VisibleIndex = 0;
            this.cNameProperties.Width = 169;
            // 
            // cLeftValueProperties
            // 
            this.cLeftValueProperties.Caption = "Source value";
            this.cLeftValueProperties.FieldName = "SourceValue";
            this.cLeftValueProperties.Name = "cLeftValueProperties";
            this.cLeftValueProperties.Visible = true;
            this.cLeftValueProperties.VisibleIndex = 1;
            this.cLeftValueProperties.Width = 194;
            // 
            // cStatusProperties
            // 
            this.cStatusProperties.Caption = "Status";
            this.cStatusProperties.FieldName = "Status";
            this.cStatusProperties.MinWidth = 50;
            this.cStatusProperties.Name = "cStatusProperties";
            this.cStatusProperties.Visible = true;
            this.cStatusProperties.VisibleIndex = 2;
            this.cStatusProperties.Width = 50;
            // 
            // cRightValueProperties
            // 
            this.cRightValueProperties.Caption = "Destination value";
            this.cRightValueProperties.FieldName = "DestinationValue";
            this.cRightValueProperties.Name = "cRightValueProperties";
            this.cRightValueProperties.Visible = true;
            this.cRightValueProperties.VisibleIndex = 3;
            this.cRightValueProperties.Width = 258;
            // 
            // cFilterMatchedProperties
            // 
            this.cFilterMatchedProperties.Caption = "FilterMatched";
            this.cFilterMatchedProperties.FieldName = "FilterMatched";
            this.cFilterMatchedProperties.Name = "cFilterMatchedProperties";
            // 
            // axPackageComparisonResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitGrids);
            this.Controls.Add(this.pnlFilter);
            this.Controls.Add(this.pnlDifferenceView);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "axPackageComparisonResults";
            this.Size = new System.Drawing.Size(1503, 611);
            this.Load += new System.EventHandler(this.axPackageComparisonResults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.pnlDifferenceView.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.pnlFilter.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitGrids)).EndInit();
            this.splitGrids.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListPackages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
