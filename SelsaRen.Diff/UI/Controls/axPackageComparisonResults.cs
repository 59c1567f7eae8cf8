/*
 * Shows the result of comparing packages: a tree of packages and their elements, a grid with the
 * focused element's properties, a filter panel docked on the left and a text difference viewer
 * docked at the bottom. FillControl flattens the results into a list, and the tree regroups that
 * list by its key and parent fields. It then runs a filter pass that writes a FilterMatched flag
 * on every element and property, and both views show only flagged rows. Focusing a node loads its
 * properties and, when the node lies in another package than last time, compares the two package
 * sources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Diff.Sessions;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Engine;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SelsaRen.Diff.Core;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Classes.Images;
using SelsaRen.Diff.UI.Controls.FilterTables;
using SelsaRen.Diff.UI.Forms;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// Control that is used to represent the results of the comparison in a 
    /// treelist and gridview (for properties), with a difference viewer panel.
    /// </summary>
    public class axPackageComparisonResults : UserControl
    {
        /// <summary>
        /// Contains information about the clicked node from the treelist.
        /// </summary>
        private PackageComparisonResult m_currentObject;

        /// <summary>
        /// Owns designer-created components such as the dock manager, and is released in Dispose.
        /// </summary>
        private IContainer components;
        private DockManager dockManager;
        private DockPanel pnlFilter;
        private ControlContainer dockPanel2_Container;
        private DockPanel pnlDifferenceView;
        private ControlContainer dockPanel1_Container;
        private DevExpress.XtraEditors.SplitContainerControl splitGrids;
        private TreeList treeListPackages;
        private DevExpress.XtraGrid.GridControl gridProperties;
        private GridView gridView1;
        private TreeListColumn cSourceName;
        private TreeListColumn cStatus;
        private TreeListColumn cDestinationName;
        private DevExpress.XtraGrid.Columns.GridColumn cNameProperties;
        private DevExpress.XtraGrid.Columns.GridColumn cLeftValueProperties;
        private DevExpress.XtraGrid.Columns.GridColumn cStatusProperties;
        private DevExpress.XtraGrid.Columns.GridColumn cRightValueProperties;
        private AxObjectFilterSSIS axObjectFilterSSIS1;
        /// <summary>
        /// Hosted in the bottom dock panel, it shows the two package sources side by side. Its
        /// MergedSessionUI1 is handed to Elements.Initialize in the constructor.
        /// </summary>
        private MergeDiffTool mergeDiffTool;
        private TreeListColumn cFilterMatched;
        private DevExpress.XtraGrid.Columns.GridColumn cFilterMatchedProperties;
        /// <summary>
        /// Null until FillControl stores it. ApplyFilter walks its ComparedPackages.
        /// </summary>
        private PackageProject m_packageProject;

        public axPackageComparisonResults()
        {
            // Must run first, because every statement below uses the columns, grids and dock
            // manager created there.
            InitializeComponent();            

            // The tree's status column shows an icon per ComparisonStatus instead of the enum
            // text. Each item maps a status value to an index in ImageHelper's 16-pixel image
            // list.
            RepositoryItemImageComboBox riicTreeList = new RepositoryItemImageComboBox();
            riicTreeList.SmallImages = ImageHelper.Instance.ImageList16;
            ((DevExpress.XtraEditors.Container.EditorContainer)this.treeListPackages).RepositoryItems.Add(riicTreeList);            
            riicTreeList.Items.Add(new ImageComboBoxItem(ComparisonStatus.DestinationOnly.ToString(), ComparisonStatus.DestinationOnly, 95));            
            riicTreeList.Items.Add(new ImageComboBoxItem(ComparisonStatus.SourceOnly.ToString(), ComparisonStatus.SourceOnly, 96));            
            riicTreeList.Items.Add(new ImageComboBoxItem(ComparisonStatus.Different.ToString(), ComparisonStatus.Different, 26));            
            riicTreeList.Items.Add(new ImageComboBoxItem(ComparisonStatus.Identical.ToString(), ComparisonStatus.Identical, 23));            
            riicTreeList.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            // Removing the editor buttons leaves only the centred glyph, so the cell shows a
            // status icon rather than a drop-down.
            riicTreeList.Buttons.Clear();
            this.cStatus.ColumnEdit = riicTreeList;

            // One text editor serves both name columns. Its package icon is only the default, and
            // treeListPackages_CustomDrawNodeCell swaps it per row for element rows.
            RepositoryItemTextEdit riteTreeList = new RepositoryItemTextEdit();
            ((DevExpress.XtraEditors.Container.EditorContainer)this.treeListPackages).RepositoryItems.Add(riteTreeList);
            riteTreeList.ContextImage = Icons.SsisPackage.Small(BackColorType.Default);            
            this.cSourceName.ColumnEdit = riteTreeList;

            this.cDestinationName.ColumnEdit = riteTreeList;

            // These highlighter settings are static, so they switch both sides to SQL for every
            // viewer that uses SyntaxHighlighter, not only this control's viewer.
            SelsaRen.Common.MergeDiff.UI.Classes.SyntaxHighlighter.LeftLanguage = SelsaRen.Common.MergeDiff.UI.Classes.Enums.SyntaxHighlighLanguage.SQL;
            SelsaRen.Common.MergeDiff.UI.Classes.SyntaxHighlighter.RightLanguage = SelsaRen.Common.MergeDiff.UI.Classes.Enums.SyntaxHighlighLanguage.SQL;
            // Existing viewers are re-highlighted only when Elements was already initialized, that
            // is, before the Initialize call further down has run for this control.
            if (SelsaRen.Common.MergeDiff.UI.Classes.Elements.IsInitialized)
            {
                SelsaRen.Common.MergeDiff.UI.Classes.SyntaxHighlighter.SyntaxHighlightAllTextViewers();
            }

            // Same status icon setup as the tree. It is registered separately in the grid's
            // repository, so each editor is owned by the control that uses it.
            RepositoryItemImageComboBox riicGridProperties = new RepositoryItemImageComboBox();
            riicGridProperties.SmallImages = ImageHelper.Instance.ImageList16;
            ((DevExpress.XtraEditors.Container.EditorContainer)this.gridProperties).RepositoryItems.Add(riicGridProperties);            
            riicGridProperties.Items.Add(new ImageComboBoxItem(ComparisonStatus.DestinationOnly.ToString(), ComparisonStatus.DestinationOnly, 95));            
            riicGridProperties.Items.Add(new ImageComboBoxItem(ComparisonStatus.SourceOnly.ToString(), ComparisonStatus.SourceOnly, 96));            
            riicGridProperties.Items.Add(new ImageComboBoxItem(ComparisonStatus.Different.ToString(), ComparisonStatus.Different, 26));            
            riicGridProperties.Items.Add(new ImageComboBoxItem(ComparisonStatus.Identical.ToString(), ComparisonStatus.Identical, 23));            
            riicGridProperties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            riicGridProperties.Buttons.Clear();
            this.cStatusProperties.ColumnEdit = riicGridProperties;

            // The property name column carries the property icon. Unlike the tree, no per-row
            // override changes it.
            RepositoryItemTextEdit riteGridProperties = new RepositoryItemTextEdit();
            ((DevExpress.XtraEditors.Container.EditorContainer)this.gridProperties).RepositoryItems.Add(riteGridProperties);
            riteGridProperties.ContextImage = Icons.SsisProperty.Small(BackColorType.Default);            
            this.cNameProperties.ColumnEdit = riteGridProperties;            

            // Binds the shared merge/diff elements to this control's viewer before any comparison
            // is shown.
            Elements.Initialize(mergeDiffTool.MergedSessionUI1);
            // Edits in the filter panel rerun ApplyFilter through this handler.
            axObjectFilterSSIS1.ChangeData += this.AxObjectFilterSSIS1_ChangeData;

            // Used to keep the filter panel from being dragged narrower than a fixed limit.
            dockManager.Sizing += DockManager_Sizing;
        }

        /// <summary>
        /// Prevents the filter panel from being sized narrower than 230 pixels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DockManager_Sizing(object sender, SizingEventArgs e)
        {
            // Only the filter panel is limited. The arguments are cast to the dock panel event
            // types to reach the panel and the Cancel flag.
            if (((DockPanelEventArgs)e).Panel == pnlFilter)
            {
                // Example: dragging the panel from 237 to 229 pixels wide is cancelled and it
                // stays at 237; a width of 230 is accepted.
                if (e.NewSize.Width < 230)
                {
                    ((DockPanelCancelEventArgs)e).Cancel = true;
                }
            }
        }

        /// <summary>
        /// Resizes the treelist columns based on the contents.
        /// </summary>
        public void Autosize()
        {
            // With auto width off, BestFitColumns gives each column its content width, so the
            // views scroll horizontally instead of squeezing columns.
            this.treeListPackages.OptionsView.AutoWidth = false;
            this.treeListPackages.BestFitColumns();            
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.BestFitColumns();
        }

        /// <summary>
        /// Fits columns to the visible width: with auto width on, the columns are stretched or
        /// shrunk to the view's width. Afterwards only the tree goes back to fixed widths, and the
        /// grid keeps auto width on.
        /// </summary>
        public void FitToScreen()
        {
            treeListPackages.OptionsView.AutoWidth = true;
            treeListPackages.BestFitColumns();

            gridView1.OptionsView.ColumnAutoWidth = true;
            gridView1.BestFitColumns();

            //revert to non-autowidth
            treeListPackages.OptionsView.AutoWidth = false;
        }

        /// <summary>
        /// When moving the splitter leaves the name or source value column below its best width,
        /// auto width is turned off. The columns then keep their widths and the grid scrolls.
        /// </summary>
        private void SplitGrids_SplitterPositionChanged(object sender, EventArgs e)
        {
            if (cNameProperties.VisibleWidth < cNameProperties.GetBestWidth() ||
                cLeftValueProperties.VisibleWidth < cLeftValueProperties.GetBestWidth() ||
                cLeftValueProperties.VisibleWidth < cLeftValueProperties.GetBestWidth())
            {
                gridView1.OptionsView.ColumnAutoWidth = false;
            }
        }

        /// <summary>
        /// Shows the form for sorting the treelist nodes.
        /// </summary>
        public void SortBy()
        {
            // Opens the sort dialog for the tree, owned by the form that hosts this control.
            Forms.SortForm.Show(this.treeListPackages, this.ParentForm);
        }

        /// <summary>
        /// Shows or hides the filter panel.
        /// </summary>
        [DefaultValue(true), DisplayName("Object filter visible"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Description("Gets or sets whether the object filter panel is visible")]
        public bool ObjectFilterVisible
        {
            get
            {
                // Any state other than Hidden, such as auto-hidden, counts as visible.
                return (pnlFilter.Visibility != DockVisibility.Hidden);
            }
            set
            {
                // Only Visible or Hidden is ever set. The panel's VisibilityChanged handler below
                // raises OnUpdatePanels.
                if (value == true)
                {
                    pnlFilter.Visibility = DockVisibility.Visible;
                }
                else
                {
                    pnlFilter.Visibility = DockVisibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Shows or hides the difference viewer panel.
        /// </summary>
        [DefaultValue(true), DisplayName("Script differnce viewer visible"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Description("Gets or sets whether the script differnce viewer panel is visible")]
        public bool ScriptDifferenceViewerVisible
        {
            get
            {
                // Same rule as ObjectFilterVisible: an auto-hidden panel still reads as visible.
                return (pnlDifferenceView.Visibility != DockVisibility.Hidden);
            }
            set
            {
                if (value == true)
                {
                    pnlDifferenceView.Visibility = DockVisibility.Visible;
                }
                else
                {
                    pnlDifferenceView.Visibility = DockVisibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the compared objects and fills the treelist.
        /// </summary>
        /// <param name="package">Package project object</param>
        public void FillControl(PackageProject package)
        {
            // Stored before ApplyFilter runs, because ApplyFilter reads it.
            m_packageProject = package;

            // The tree builds its hierarchy from the flat list below. Each row's value of the
            // property named KeyFieldName identifies it, and its ParentFieldName value points at
            // its parent row.
            treeListPackages.KeyFieldName = "KeyFieldName";
            treeListPackages.ParentFieldName = "ParentFieldName";

            // Example: a package P holding element A, which has child A1, and element B yields the
            // list P, A, A1, B. The tree regroups these rows by key and parent, not by list order.
            List<PackageElementComparisonResult> elements = new List<PackageElementComparisonResult>();
            foreach (PackageComparisonResult packageComparison in package.ComparedPackages)
            {
                UpdateElementsList(packageComparison, elements);
            }
            
            treeListPackages.DataSource = elements;

            // Starts with an empty typed property list, so the grid shows nothing until a node is
            // focused.
            gridProperties.DataSource = new List<SelsaRen.Diff.Engine.SSIS.PackagePropertyComparisonResult>();

            // Runs after both data sources are bound, so the tree and grid filter on the freshly
            // written FilterMatched flags.
            ApplyFilter();
            // Pending window messages are processed before the viewer update, which reads the
            // focused node to find the current package.
            Application.DoEvents();
            UpdateViewDifferencesInner();
        }

        /// <summary>
        /// Clears all UI filling objects
        /// </summary>
        internal void Clear()
        {
            // Unbinds both views and compares two empty strings, so the viewer shows nothing.
            treeListPackages.DataSource = null;
            gridProperties.DataSource = null;
            mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Calls the method for the best fit of columns for tree list and grid view.
        /// </summary>
        public void BestFitGrids()
        {
            // Unlike Autosize, this leaves the auto width settings as they are. It then pins both
            // status columns back to 50 pixels, their designer width and minimum.
            treeListPackages.BestFitColumns();
            gridView1.BestFitColumns();
            cStatus.Width = 50;
            cStatusProperties.Width = 50;
        }

        /// <summary>
        /// Creates a flat list of the comparison result objects.
        /// </summary>
        /// <param name="element">Package element comparison result</param>
        /// <param name="elements">List of package element comparison results</param>
        private void UpdateElementsList(PackageElementComparisonResult element, List<PackageElementComparisonResult> elements)
        {
            // The element is added before its children are visited, so the list is in depth-first
            // pre-order with every parent ahead of its children.
            elements.Add(element);
            foreach (PackageElementComparisonResult subElement in element.Elements)
            {
                UpdateElementsList(subElement, elements);
            }
        }

        /// <summary>
        /// Fills the objects' properties grid when the objects are selected in the tree list.
        /// </summary>
        /// <param name="element">Package element comparison result</param>
        public void FillPropertyGrid(PackageElementComparisonResult element)
        {
            // Binds the element's own property list directly. The grid therefore shows the
            // FilterMatched flags written by the last filter pass, and its [FilterMatched] filter
            // hides the rest.
            gridProperties.DataSource = element.Properties;
            gridProperties.Refresh();
        }

        /// <summary>
        /// Represents current package in treeListPackages
        /// </summary>
        private PackageComparisonResult CurrentPackage
        {
            get
            {
                // Null when no node is focused, when the row is not a comparison element, or when
                // the top of its Parent chain is not a PackageComparisonResult.
                if (treeListPackages.FocusedNode != null)
                {
                    object focusedRow = treeListPackages.GetRow(treeListPackages.FocusedNode.Id);
                    PackageElementComparisonResult currentElement = focusedRow as PackageElementComparisonResult;
                    if (currentElement != null)
                    {
                        // Walks the Parent links up to the top-level object, so any element row
                        // maps to the package that contains it.
                        while (currentElement.Parent != null)
                        {
                            currentElement = currentElement.Parent;
                        }
                        return (currentElement as PackageComparisonResult);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Has the shape of a DoWork handler but reads neither argument; UpdateViewDifferencesInner
        /// calls it directly with nulls.
        /// </summary>
        private void ShowTextDifferences(object sender, DoWorkEventArgs e)
        {
            PackageComparisonResult package = CurrentPackage;

            // m_currentObject holds the package last sent to the viewer. Moving focus between
            // elements of the same package therefore skips the comparison.
            if (m_currentObject != package)
            {
                // With no current package, the captions and both texts are emptied.
                if (package == null)
                {
                    mergeDiffTool.SetCaption(string.Empty, string.Empty);
                    mergeDiffTool.CompareScripts(string.Empty, string.Empty, false);
                }
                else
                {
                    mergeDiffTool.SetCaption(package.SourceName, package.DestinationName);
                    // The whole source of each package is compared, not just the focused element.
                    // The third argument passes IgnoreWhiteSpaces, where Clear passes false.
                    mergeDiffTool.CompareScripts(package.Package1.Source, package.Package2.Source, Common.SsisCompareEngine.ComparisonOperator.IgnoreWhiteSpaces);
                }

                // Updated after either branch, so a null package is cached too, and focusing
                // nothing again does no work.
                m_currentObject = package;
            }
        }

        /// <summary>
        /// Single entry point used by FillControl, the Load handler and focus changes.
        /// </summary>
        private void UpdateViewDifferencesInner()
        {
            ShowTextDifferences(null, null);
        }

        /// <summary>
        /// Shows difference text viewer
        /// </summary>
        private void axPackageComparisonResults_Load(object sender, EventArgs e)
        {
            // At load, when nothing is focused, both the current package and m_currentObject are
            // null, so no comparison runs.
            UpdateViewDifferencesInner();

            //remove the borders of the textboxes around the next/prev arrow buttons
            mergeDiffTool.RemoveBordersFromNextPrev();
        }

        /// <summary>
        /// Rebuilds the filter conditions and applies them to the tree list and the properties grid.
        /// </summary>
        private void ApplyFilter()
        {
            // Both filter strings are dropped while the flags are rewritten in place, then set
            // afresh at the end so the views evaluate the new values.
            gridView1.ActiveFilterString = string.Empty;
            treeListPackages.ActiveFilterString = string.Empty;

            // Rebuilds the filter panel's conditions before any CheckObject call reads them.
            axObjectFilterSSIS1.ObjectTypes.BuildFilterConditions();
            // Requires m_packageProject, which FillControl sets; the ChangeData handler skips
            // events raised before that.
            foreach (PackageElementComparisonResult elementItem in m_packageProject.ComparedPackages)
            {
                ApplyFilterConditions(elementItem);
            }

            // The FilterMatched columns are bound but not visible in either view. They exist so
            // these filter strings can refer to the flag.
            gridView1.ActiveFilterString = "[FilterMatched] = true";
            treeListPackages.ActiveFilterString = "[FilterMatched] = true";
        }

        /// <summary>
        /// Marks the element, its properties and its subelements as matching the filter or not.
        /// </summary>
        /// <param name="element">Comparison result object</param>
        /// <returns>True if the element or any of its subelements matches the filter, false otherwise.</returns>
        private bool ApplyFilterConditions(PackageElementComparisonResult element)
        {
            // filter for status            
            element.FilterMatched = true;
            // An element whose status kind is unticked in the filter panel is marked unmatched.
            // Example: with DiffIdentical off, an Identical element gets false here.
            if (element.Status == ComparisonStatus.Different && !axObjectFilterSSIS1.ObjectTypes.DiffDifferent)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.Identical && !axObjectFilterSSIS1.ObjectTypes.DiffIdentical)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.SourceOnly && !axObjectFilterSSIS1.ObjectTypes.DiffSourceOnly)
            {
                element.FilterMatched = false;
            }
            else if (element.Status == ComparisonStatus.DestinationOnly && !axObjectFilterSSIS1.ObjectTypes.DiffDestinationOnly)
            {
                element.FilterMatched = false;
            }

            // Package rows are judged by status alone. Any other element must also pass
            // CheckObject and, if it belongs to a named collection, that collection's entry must
            // be ticked.
            if (element.FilterMatched && !(element is PackageComparisonResult))
            {
                element.FilterMatched = axObjectFilterSSIS1.ObjectTypes.CheckObject(element);
                if (element.FilterMatched && element.CollectionName.Length > 0)
                {
                    ObjectFilterItemSSIS itemElement;
                    // A collection name that is missing from ElementItems leaves itemElement null,
                    // so the element stays matched.
                    axObjectFilterSSIS1.ObjectTypes.ElementItems.TryGetValue(element.CollectionName, out itemElement);
                    if (itemElement != null && !itemElement.Check)
                    {
                        element.FilterMatched = false;
                    }
                }
            }

            // Properties get the same status rule plus the CheckObject test. Their flags do not
            // decide whether the owning element is shown.
            foreach (PackagePropertyComparisonResult property in element.Properties)
            {
                property.FilterMatched = true;
                if (property.Status == ComparisonStatus.Different && !axObjectFilterSSIS1.ObjectTypes.DiffDifferent)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.Identical && !axObjectFilterSSIS1.ObjectTypes.DiffIdentical)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.SourceOnly && !axObjectFilterSSIS1.ObjectTypes.DiffSourceOnly)
                {
                    property.FilterMatched = false;
                }
                else if (property.Status == ComparisonStatus.DestinationOnly && !axObjectFilterSSIS1.ObjectTypes.DiffDestinationOnly)
                {
                    property.FilterMatched = false;
                }

                if (property.FilterMatched)
                {
                    // filter for name
                    property.FilterMatched = axObjectFilterSSIS1.ObjectTypes.CheckObject(property);
                }
            }

            // Every child is visited even after one has matched, because |= does not short-circuit
            // and each child's flags must be rewritten.
            bool filterIsSet = false;
            foreach (PackageElementComparisonResult e in element.Elements)
            {
                filterIsSet |= ApplyFilterConditions(e);
            }

            // A matching descendant forces its ancestor visible, so the tree keeps a path down to
            // it. Example: with DiffIdentical off, an Identical package is unmatched at first; a
            // Different task inside it that passes the checks returns true, so the package is set
            // back to true and shown.
            if (filterIsSet)
            {
                element.FilterMatched = true;
            }

            // After the step above this equals element.FilterMatched. ApplyFilter ignores it; the
            // recursive call above collects it.
            return (element.FilterMatched | filterIsSet);
        }

        /// <summary>
        /// Opens difference viewer/merge form for double clicked row.
        /// </summary>
        internal void ViewDifferencesForCurrentRow()
        {
            // A negative row handle means no data row is focused, so nothing opens.
            if (gridView1.FocusedRowHandle >= 0)
            {
                PackagePropertyComparisonResult obj = gridView1.GetRow(gridView1.FocusedRowHandle) as PackagePropertyComparisonResult;
                if (obj != null)
                {
                    ViewDifferences(obj);
                }
            }
        }

        /// <summary>
        /// Writes both property values to the two script file paths from CmdLines. It then starts
        /// the external diff program set in GuiOptions with those files, using the property name as
        /// both captions.
        /// </summary>
        internal static void ViewDifferences(PackagePropertyComparisonResult obj)
        {
            if (obj == null)
            {
                return;
            }

            string source = CmdLines.ScriptFileName1;
            string destination = CmdLines.ScriptFileName2;

            Structure.WriteScript(source, obj.SourceValue);
            Structure.WriteScript(destination, obj.DestinationValue);

            //check if external viewer is defined and exist
            if (string.IsNullOrEmpty(GuiOptions.Instance.DiffViewerExecutable) || !(File.Exists(GuiOptions.Instance.DiffViewerExecutable)))
            {
                // The script files are already written at this point; only the launch is skipped,
                // and the user is told the viewer cannot be found.
                SelsaRen.Common.UI.Forms.MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
                return;
            }

            string arguments = CmdLines.GetDiffViewerArguments(source, destination, obj.Name, obj.Name);
            // The IgnoreWhiteSpaces value is appended to the viewer arguments after a space.
            Structure.ViewDifferences(GuiOptions.Instance.DiffViewerExecutable, string.Format("{0} {1}", arguments, Common.SsisCompareEngine.ComparisonOperator.IgnoreWhiteSpaces));
        }

        /// <summary>
        /// Opens the difference viewer for the focused row when double clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">e like event</param>
        private void gexProperties_DoubleClick(object sender, EventArgs e)
        {
            // Same path as the View differences item in the grid's context menu.
            ViewDifferencesForCurrentRow();
        }

        private void treeListPackages_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only text-edit cells in the two name columns are touched; other cells keep their
            // default drawing.
            TextEditViewInfo teInfo = e.EditViewInfo as TextEditViewInfo;
            if (teInfo != null)
            {
                if (e.Column == cDestinationName || e.Column == cSourceName)
                {
                    PackageElementComparisonResult obj = treeListPackages.GetRow(e.Node.Id) as PackageElementComparisonResult;
                    if (obj != null)
                    {
                        // Package rows keep the package icon, and every other element row gets the
                        // element icon. This overrides the shared editor's default for this paint
                        // only.
                        if (obj is PackageComparisonResult)
                        {
                            teInfo.ContextImage = Icons.SsisPackage.Small(BackColorType.Default);
                        }
                        else
                        {
                            teInfo.ContextImage = Icons.SsisElement.Small(BackColorType.Default);
                        }
                    }
                }
            }
        }

        private void treeListPackages_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                // Every focus change reloads the property grid. The viewer recompares only when
                // the node belongs to a different package than before.
                PackageElementComparisonResult obj = treeListPackages.GetRow(e.Node.Id) as PackageElementComparisonResult;
                if (obj != null)
                {
                    FillPropertyGrid(obj);
                    UpdateViewDifferencesInner();
                }
            }
        }

        private void pnlFilter_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // Both panels raise the same event, so subscribers learn only that one of the two
            // changed.
            if (OnUpdatePanels != null)
            {
                OnUpdatePanels();
            }
        }

        private void pnlDifferenceView_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (OnUpdatePanels != null)
            {
                OnUpdatePanels();
            }
        }

        /// <summary>
        /// Prepares the context menu to show on right-clicking the properties grid
        /// </summary>
        /// <param name="sender">The object that triggered this event</param>
        /// <param name="e">Event args for the popup menu showing event</param>
        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
            {
                return;
            }

            // With no rows the handler returns without adding items, leaving whatever menu the
            // event already offers.
            if (gridView.RowCount == 0)
            {
                return;
            }

            //in-row menu
            if (e.HitInfo.InRow)
            {
                //set the context row handle
                gridView.FocusedRowHandle = e.HitInfo.RowHandle;
                // The clicked row was focused just above, so View differences acts on it, because
                // ViewDifferencesForCurrentRow reads the focused row.
                PreparePropertiesGridMenuItems(gridView).ForEach(x => ((DXSubMenuItem)e.Menu).Items.Add(x));
            }
            else //in-empty area menu
            {
                // Outside a row, a new grid menu is built, filled and assigned to e.Menu in place
                // of the one the event offered.
                GridViewMenu gvMenu = new GridViewMenu(gridView);
                PreparePropertiesGridMenuItems(gridView).ForEach(x => ((DXSubMenuItem)gvMenu).Items.Add(x));

                e.Menu = gvMenu;
            }
        }

        /// <summary>
        /// Prepares the menu items for the properties grid control
        /// </summary>
        /// <returns>A list of DXMenuItem objects</returns>
        private List<DXMenuItem> PreparePropertiesGridMenuItems(GridView gridView)
        {
            // Grid overload: refresh, edit project, view differences and the property filter
            // editor. Every item except the first starts a new group.
            List<DXMenuItem> menuItems = new List<DXMenuItem>();

            //Run / Refresh
            menuItems.Add(new DXMenuItem(GuiStrings.RunRefresh, btnRunRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH])
            { Shortcut = Shortcut.F5 });

            //Edit project
            menuItems.Add(new DXMenuItem(GuiStrings.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT])
            { BeginGroup = true, Shortcut = Shortcut.CtrlE });

            //View differences
            menuItems.Add(new DXMenuItem(GuiStrings.ViewDifferences, btnViewDifferences_Click, DXMenuItemPriority.Normal) { BeginGroup = true });

            //Edit filter 
            menuItems.Add(new DXMenuItem(ControlStrings.EditFilterForProps, btnEditFilterProp_Click, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT])
            { BeginGroup = true });

            return menuItems;
        }

        /// <summary>
        /// Prepares the context menu to show on right-clicking the treeListPackages control
        /// </summary>
        /// <param name="sender">The object that triggered this event</param>
        /// <param name="e">Event args for the popup menu showing event</param>
        private void treeListPackages_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            // Nodes holds only the root nodes, so an empty tree gets no extra items.
            if (treeListPackages.Nodes.Count == 0)
            {
                return;
            }

            //prepare the menu items
            PreparePropertiesGridMenuItems(treeListPackages).ForEach(x => ((DXSubMenuItem)e.Menu).Items.Add(x));
        }

        /// <summary>
        /// Prepares the menu items for the packages tree
        /// </summary>
        /// <returns>A list of DXMenuItem objects</returns>
        private List<DXMenuItem> PreparePropertiesGridMenuItems(TreeList tree)
        {
            // Tree overload: the same refresh and edit project items, then an expand/collapse
            // submenu and the element filter editor instead of View differences.
            List<DXMenuItem> menuItems = new List<DXMenuItem>();

            //Run / Refresh
            menuItems.Add(new DXMenuItem(GuiStrings.RunRefresh, btnRunRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH])
            { Shortcut = Shortcut.F5 });

            //Edit project
            menuItems.Add(new DXMenuItem(GuiStrings.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT])
            { BeginGroup = true, Shortcut = Shortcut.CtrlE });

            //expand / collapse
            DXSubMenuItem expandCollapseMenuItem = new DXSubMenuItem(GuiStrings.ExpandCollapse) { BeginGroup = true };
            expandCollapseMenuItem.Items.Add(new DXMenuItem(GuiStrings.ExpandTree, btnExpand_Click, ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL]));
            expandCollapseMenuItem.Items.Add(new DXMenuItem(GuiStrings.CollapseTree, btnCollapse_Click, ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL]));
            menuItems.Add(expandCollapseMenuItem);

            //Edit filter 
            menuItems.Add(new DXMenuItem(ControlStrings.EditFilterForElements, btnEditFilterEl_Click, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT])
            { BeginGroup = true });

            return menuItems;
        }

        /// <summary>
        /// Executes compare
        /// </summary>
        /// <param name="sender">The object that triggered this event</param>
        /// <param name="e">Event arguments</param>
        private void btnRunRefresh_Click(object sender, EventArgs e)
        {
            // The refresh runs through the main form's singleton instance rather than through this
            // control.
            SelsaRen.Diff.UI.Forms.MainForm.Instance.DoRefresh(false);
        }

        public void Expand()
        {
            treeListPackages.ExpandAll();
        }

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
            SelsaRen.Diff.UI.Forms.MainForm.Instance.DoProjectEdit();
        }
        private void btnViewDifferences_Click(object sender, EventArgs e)
        {
            ViewDifferencesForCurrentRow();
        }

        private void btnEditFilterProp_Click(object sender, EventArgs e)
        {
            // Opens the filter panel's editor on its property list. The handler below does the
            // same for the element list.
            axObjectFilterSSIS1.EditFilter(axObjectFilterSSIS1.ObjectTypes.ObjectProperties);
        }

        private void btnEditFilterEl_Click(object sender, EventArgs e)
        {
            axObjectFilterSSIS1.EditFilter(axObjectFilterSSIS1.ObjectTypes.ObjectElements);
        }

        private void AxObjectFilterSSIS1_ChangeData(object sender, EventArgs e)
        {
            if (m_packageProject == null)
            {
                return;
            }

            ApplyFilter();
        }

        internal void ShowHideFindPanel(bool isChecked)
        {
            // Both views follow one switch, but only the grid's find panel is also pinned through
            // AlwaysVisible.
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

        /// <summary>
        /// Raised when pnlFilter or pnlDifferenceView visibility is changed
        /// </summary>
        public event SimpleEvent OnUpdatePanels;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null if InitializeComponent never ran. Designer components are
            // released only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs in either case and releases the child controls.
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
            this.mergeDiffTool = new SelsaRen.Diff.UI.Controls.MergeDiffTool();
            this.pnlFilter = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.axObjectFilterSSIS1 = new SelsaRen.Diff.UI.Controls.AxObjectFilterSSIS();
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
            this.mergeDiffTool.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            this.treeListPackages.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.Click;
            this.treeListPackages.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListPackages.OptionsView.AutoWidth = false;
            this.treeListPackages.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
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
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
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
    }
}
