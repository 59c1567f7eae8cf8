/*
 * The current project's warnings are shown as a read-only tree with three levels (priority, object
 * name, warning caption), and LoadWarnings builds it from CoreProject.Warnings on each call.
 * LoadWarnings also caches the shown count, a has-warnings flag and the project's maximum warning
 * level. HasWarnings, WarningsCount and MaxLevelImageIndex only read those cached fields, so they
 * keep their old values until LoadWarnings runs again. GetImageIndex and MaxLevelImageIndex map a
 * priority to one of three warning images, and CollapseGroups and ExpandGroups toggle the tree's
 * expansion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Common.Scripting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using SelsaRen.Diff.Shared.Engine;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    public class axWarningGrid : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// These three fields are set only by LoadWarnings. Before the first call they hold 0,
        /// false and 0.
        /// </summary>
        protected int m_maxLevelWarning;
        protected bool m_hasWarnings;
        protected int m_warningsCount;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraTreeList.TreeList tlWarnings;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraLayout.LayoutControl axWarningGridlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem tlWarningsitem;

        /// <summary>
        /// Resolved on every access, so each LoadWarnings call reads whichever project is current
        /// at that moment.
        /// </summary>
        static SelsaRen.Diff.Shared.Engine.CoreProject CoreProject
        {
            get { return Shared.UI.Commons.CurrentProject; }
        }

        public DevExpress.XtraTreeList.TreeList WarningsTreeList 
        {
            get
            {
                return tlWarnings;
            }
        }

        /// <summary>
        /// Unlike GetImageIndex, which returns -1 for an unmatched priority, this maps any level
        /// other than Low, Medium or High to the WarningLow image.
        /// </summary>
        internal int MaxLevelImageIndex
        {
            get
            {
                switch (m_maxLevelWarning)
                {
                    case (int)WarningPriority.Low:
                        return (int)DiffImages.WarningLow;
                    case (int)WarningPriority.Medium:
                        return (int)DiffImages.WarningMedium;
                    case (int)WarningPriority.High:
                        return (int)DiffImages.WarningHigh;
                    default:
                        return (int)DiffImages.WarningLow;
                }
            }
        }

        internal bool HasWarnings
        {
            get { return m_hasWarnings; }
        }

        internal int WarningsCount
        {
            get { return m_warningsCount; }
        }
        /// <summary>
        /// Returns the same tree as WarningsTreeList, under a name that is visible to subclasses.
        /// </summary>
        protected TreeList TreeListWarnings
        {
            get
            {
                return tlWarnings;
            }
        }

        /// <summary>
        /// InitializeComponent assigns this field again and attaches that new instance as the
        /// editor of treeListColumn1.
        /// </summary>
        RepositoryItemMemoEdit riMemoEdit = new RepositoryItemMemoEdit();

        public axWarningGrid()
        {
            InitializeComponent();
			// Set after InitializeComponent. Every node image index used in LoadWarnings refers to
			// this shared 16px list, not to imageList1.
			this.tlWarnings.SelectImageList = ImageHelper.Instance.ImageList16;
        }

        /// <summary>
        /// Rebuilds the whole tree from the project's warnings at or above lowestPriority: a
        /// priority node, then one node per object name, then one leaf per warning caption. Also
        /// refreshes HasWarnings, WarningsCount and the max level, and returns the number of
        /// warnings loaded.
        /// </summary>
        public virtual int LoadWarnings(WarningPriority lowestPriority)
        {
            // This filtered array drives everything below. Its Length is the return value and the
            // cached count, and an empty array leaves the tree with no nodes.
            Warning[] warnings = CoreProject.Warnings.GetWarningList(lowestPriority);            

            // Grouping keeps the order in which warnings first appear; only the priority level is
            // sorted afterwards.
            var warningTree =
                from w in warnings
                group w by w.Priority into sev
                select new
                {
                    Priority = sev.Key,
                    Objects = from o in sev
                              group o by o.ObjectName into obj
                              select new
                              {
                                  Name = obj.Key,
                                  Type = obj.FirstOrDefault().SrcObject,
                                  Captions = from c in obj select c.Caption
                              }
                };

            // Highest priority first, so the most serious group sits at the top of the tree.
            var srtTree = warningTree.OrderByDescending(w => w.Priority);

            // Begin/End unbound load batches the node appends so the tree is not redrawn for every
            // node.
            tlWarnings.BeginUnboundLoad();
            tlWarnings.ClearNodes();
            foreach (var group in srtTree)
            {                
                // The root node's text is the priority name plus a count taken from the filtered
                // array, for example three High warnings give "High (3 items)". A parent of -1
                // makes the node a root.
                var imageIndex = GetImageIndex((int)group.Priority);
                TreeListNode priorityNode = tlWarnings.AppendNode(
                                new object[] { group.Priority + string.Format(" ({0} items)", warnings.Count(w => w.Priority == group.Priority)) },
                                -1,
                                imageIndex,
                                imageIndex,
                                imageIndex);
                foreach (var objType in group.Objects)
                {
                    // -1 shows no icon, which is the case for a null SrcObject on any object other
                    // than "Database".
                    int imageObjectIndex = -1;
                    // The object's icon comes from SrcObject of the first warning in its group
                    // (FirstOrDefault), so later warnings for the same name do not affect it.
                    if (objType.Type == null)
                    {
                        if (("Database" == objType.Name))
                        {
                            imageObjectIndex = 17;
                        }
                    }
                    else
                    {
                        imageObjectIndex = (int)DiffGridHelper.GetImageIndex(objType.Type.ObjectClass);
                    }
                    // The node hangs under the priority node. Its count includes duplicate
                    // captions, so two identical captions for one object show "(2 items)" and
                    // produce two leaves.
                    TreeListNode objTypeNode = tlWarnings.AppendNode(
                                    new object[] { objType.Name + string.Format(" ({0} items)", objType.Captions.Count()) },
                                    priorityNode.Id,
                                    imageObjectIndex,
                                    imageObjectIndex,
                                    imageObjectIndex);

                    foreach (var capt in objType.Captions)
                    {
                        // Leaves show only the caption text and use -1 for all three image
                        // indexes, so they have no icon.
                        tlWarnings.AppendNode(
                                new object[] { capt },
                                objTypeNode.Id,
                                -1,
                                -1,
                                -1);
                    }
                }
            }
            tlWarnings.EndUnboundLoad();

            // These are set only after the tree is filled, so they reflect the list just shown; an
            // empty list gives false and 0.
            m_hasWarnings = warnings.Length != 0;
            m_warningsCount = warnings.Length;
            // The max level comes from the project's full warning list, not from the filtered
            // array, so it can be above lowestPriority.
            m_maxLevelWarning = CoreProject.Warnings.GetMaxLevel();
            // After a reload every level is open, whatever expansion state the user had before.
            tlWarnings.ExpandAll();
            tlWarnings.BestFitColumns();
            return warnings.Length;
        }

        /// <summary>
        /// Gets index for image of warning
        /// </summary>
        /// <param name="priorityInt">Warning priority</param>
        /// <returns>Index of image for showing near the grouping node</returns>
        protected int GetImageIndex(int priorityInt)
        {
            // An int that matches no member still casts without error and falls through to -1,
            // which gives a node with no image.
            WarningPriority enumValue = (WarningPriority)priorityInt;
            switch(enumValue)
            {
                case WarningPriority.Low:
                    return (int)DiffImages.WarningLow;                    
                case WarningPriority.Medium:
                    return (int)DiffImages.WarningMedium;
                case WarningPriority.High:
                    return (int)DiffImages.WarningHigh;
            }
            return -1;
        }

        /// <summary>
        /// Collapses every node, including the object nodes under each priority.
        /// </summary>
        public void CollapseGroups()
        {
            tlWarnings.CollapseAll();
        }

        /// <summary>
        /// Reopens every level, matching the state right after LoadWarnings.
        /// </summary>
        public void ExpandGroups()
        {
            tlWarnings.ExpandAll();
        }


        /// <summary>
        /// Sets the border again at load, on top of the same setting in InitializeComponent.
        /// </summary>
        private void tlWarnings_Load(object sender, EventArgs e)
        {
            tlWarnings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// The designer container owns imageList1, so disposing it releases that list before the
        /// base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places one column with hidden headers inside a borderless LayoutControl that fills the
        /// control. The tree cannot be edited, shows no grid lines or indicator, and prints all
        /// nodes flat, without tree lines or headers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tlWarnings = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.axWarningGridlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tlWarningsitem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWarningGridlayoutControl1ConvertedLayout)).BeginInit();
            this.axWarningGridlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarningsitem)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tlWarnings
            // 
            this.tlWarnings.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tlWarnings.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.tlWarnings.AppearancePrint.Lines.Options.UseTextOptions = true;
            this.tlWarnings.AppearancePrint.Lines.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.tlWarnings.AppearancePrint.Row.Options.UseTextOptions = true;
            this.tlWarnings.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.tlWarnings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlWarnings.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlWarnings.Location = new System.Drawing.Point(2, 2);
            this.tlWarnings.Name = "tlWarnings";
            this.tlWarnings.OptionsBehavior.Editable = false;
            this.tlWarnings.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.tlWarnings.OptionsMenu.EnableColumnMenu = false;
            this.tlWarnings.OptionsPrint.AllowCancelPrintExport = false;
            this.tlWarnings.OptionsPrint.AutoWidth = false;
            this.tlWarnings.OptionsPrint.PrintAllNodes = true;
            this.tlWarnings.OptionsPrint.PrintBandHeader = false;
            this.tlWarnings.OptionsPrint.PrintHorzLines = false;
            this.tlWarnings.OptionsPrint.PrintPageHeader = false;
            this.tlWarnings.OptionsPrint.PrintReportFooter = false;
            this.tlWarnings.OptionsPrint.PrintTree = false;
            this.tlWarnings.OptionsPrint.PrintTreeButtons = false;
            this.tlWarnings.OptionsPrint.PrintVertLines = false;
            this.tlWarnings.OptionsView.AutoWidth = true;
            this.tlWarnings.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlWarnings.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this.tlWarnings.OptionsView.ShowColumns = false;
            this.tlWarnings.OptionsView.ShowHorzLines = false;
            this.tlWarnings.OptionsView.ShowIndicator = false;
            this.tlWarnings.OptionsView.ShowVertLines = false;
            this.tlWarnings.Size = new System.Drawing.Size(530, 294);
            this.tlWarnings.TabIndex = 0;
            this.tlWarnings.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.tlWarnings.Load += new System.EventHandler(this.tlWarnings_Load);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.ColumnEdit = this.riMemoEdit;
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // riMemoEdit
            // 
            this.riMemoEdit.Name = "riMemoEdit";
            // 
            // axWarningGridlayoutControl1ConvertedLayout
            // 
            this.axWarningGridlayoutControl1ConvertedLayout.AllowCustomization = false;
            this.axWarningGridlayoutControl1ConvertedLayout.Controls.Add(this.tlWarnings);
            this.axWarningGridlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWarningGridlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.axWarningGridlayoutControl1ConvertedLayout.Name = "axWarningGridlayoutControl1ConvertedLayout";
            this.axWarningGridlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.axWarningGridlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.axWarningGridlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(534, 298);
            this.axWarningGridlayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tlWarningsitem});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(534, 298);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tlWarningsitem
            // 
            this.tlWarningsitem.Control = this.tlWarnings;
            this.tlWarningsitem.Location = new System.Drawing.Point(0, 0);
            this.tlWarningsitem.Name = "tlWarningsitem";
            this.tlWarningsitem.Size = new System.Drawing.Size(534, 298);
            this.tlWarningsitem.TextSize = new System.Drawing.Size(0, 0);
            this.tlWarningsitem.TextVisible = false;
            // 
            // axWarningGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.axWarningGridlayoutControl1ConvertedLayout);
            this.Name = "axWarningGrid";
            this.Size = new System.Drawing.Size(534, 298);
            ((System.ComponentModel.ISupportInitialize)(this.tlWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWarningGridlayoutControl1ConvertedLayout)).EndInit();
            this.axWarningGridlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarningsitem)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
