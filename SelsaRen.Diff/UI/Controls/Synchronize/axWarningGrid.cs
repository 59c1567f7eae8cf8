/*
 * Builds a three-level tree of the current project's warnings: priority, then object name, then
 * one leaf per warning caption. LoadWarnings reads the warnings, rebuilds the tree inside an
 * unbound load and stores the warning count, whether any exist and the project's maximum warning
 * level. HasWarnings, WarningsCount and MaxLevelImageIndex only report those stored values, so
 * they reflect the most recent LoadWarnings call. The two GetImageIndex overloads choose the icons
 * for priority nodes and object nodes.
 */
using System;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    internal partial class axWarningGrid : XtraUserControl
    {
        #region Private members

        /// <summary>
        /// Holds the raw value from GetMaxLevel and is compared against WarningMaxLevel members
        /// cast to int; it keeps its default until LoadWarnings runs.
        /// </summary>
        private int m_maxLevelWarning;
        private bool m_hasWarnings;
        private int m_warningsCount;
        private static CoreProject CoreProject
        {
            get { return Commons.CurrentProject; }
        }

        #endregion
        
        #region Public Properties

        public DevExpress.XtraTreeList.TreeList WarningsTreeList
        {
            get { return tlWarnings; }
        }

        /// <summary>
        /// Any stored level other than Medium or Alert, including None, maps to the green
        /// informational image.
        /// </summary>
        internal int MaxLevelImageIndex
        {
            get
            {
                switch (m_maxLevelWarning)
                {
                    case (int)WarningMaxLevel.None:
                        return (int)TreeListImages.InformationalGreenImage;
                    case (int)WarningMaxLevel.Medium:
                        return (int)TreeListImages.WarningOrangeImage;
                    case (int)WarningMaxLevel.Alert:
                        return (int)TreeListImages.WarningRedImage;
                    default:
                        return (int)TreeListImages.InformationalGreenImage;
                }
            }
        }

        internal bool HasWarnings
        {
            get
            {
                return m_hasWarnings;
            }
        }
        internal int WarningsCount
        {
            get
            {
                return m_warningsCount;
            }
        }

        #endregion Public Properties

        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit riMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();

        #region Constructor

        public axWarningGrid()
        {
            this.InitializeComponent();
            // Set after InitializeComponent so that the image indexes given to AppendNode refer to
            // the shared 16-pixel list.
            tlWarnings.SelectImageList = ImageHelper.Instance.ImageList16;
        }

        #endregion Constructor

        #region Public Methods

        public Warning[] LoadWarnings(WarningPriority lowestPriority)
        {
            var warnings = CoreProject.Warnings.GetWarningList(lowestPriority);
            // Warnings are grouped by Priority, then by ObjectName; each object keeps the
            // SrcObject of its first warning. For example, two High warnings on X and one Low
            // warning on "Database" give a "High (2 items)" node with child "X (2 items)" and two
            // caption leaves, plus a Low node. Priority groups are ordered by descending enum
            // value.
            var groups = warnings.GroupBy(w => w.Priority).
                                 Select(w => new { Priority = w.Key, Objects = w.GroupBy(x => x.ObjectName).Select(x => new { Name = x.Key, SqlObject = x.FirstOrDefault().SrcObject, Captions = x.Select(y => y.Caption) }) }).OrderByDescending(w => w.Priority);
            // The old nodes are cleared inside the unbound load, so removal and re-adding happen
            // as one batch.
            tlWarnings.BeginUnboundLoad();
            tlWarnings.ClearNodes();

            foreach (var group in groups)
            {
                int priorityImageIndex = GetImageIndex(group.Priority);

                // The count is recomputed over all warnings of this priority, so it equals the sum
                // of its objects' caption counts.
                var parentNode = tlWarnings.AppendNode(new object[] { group.Priority + string.Format(" ({0} items)", warnings.Count(w => w.Priority == group.Priority)) },
                    -1, priorityImageIndex, priorityImageIndex, priorityImageIndex);
                foreach (var item in group.Objects)
                {
                    int imageIndex = this.GetImageIndex(item.Name, item.SqlObject);
                    var secondParent = tlWarnings.AppendNode(new object[] { item.Name + string.Format(" ({0} items)", item.Captions.Count()) }, parentNode.Id, imageIndex, imageIndex, imageIndex);
                    foreach (var caption in item.Captions)
                        tlWarnings.AppendNode(new object[] { caption }, secondParent.Id, -1, -1, -1);
                }
            }

            tlWarnings.EndUnboundLoad();

            m_hasWarnings = warnings.Length != 0;
            m_warningsCount = warnings.Length;
            m_maxLevelWarning = CoreProject.Warnings.GetMaxLevel();

            // Expanding and best-fitting happen after EndUnboundLoad, when every node exists.
            tlWarnings.ExpandAll();
            tlWarnings.BestFitColumns();

            return warnings;
        }

        /// <summary>
        /// Returns -1, meaning no icon, when there is no SqlObject and the name is not exactly
        /// "Database"; the comparison is case-sensitive.
        /// </summary>
        private int GetImageIndex(string objectName, SqlObject sqlObject)
        {
            int iIndex = -1;
            if (sqlObject == null)
            {
                if ("Database" == objectName)
                {
                    iIndex = (int)SideBySideTreeListImages.DatabaseImage;
                }
            }
            else
            {
                iIndex = (int)DiffGridHelper.GetImageIndex(sqlObject.ObjectClass);
            }
            return iIndex;
        }

        private int GetImageIndex(WarningPriority priority)
        {
            switch (priority)
            {
                case WarningPriority.Low:
                    return (int)TreeListImages.InformationalGreenImage;
                case WarningPriority.Medium:
                    return (int)TreeListImages.WarningOrangeImage;
                case WarningPriority.High:
                    return (int)TreeListImages.WarningRedImage;
                default:
                    // Priorities other than Low, Medium and High get no icon.
                    return -1;
            }
        }

        public void CollapseGroups()
        {
            tlWarnings.CollapseAll();
        }

        public void ExpandGroups()
        {
            tlWarnings.ExpandAll();
        }

        #endregion Public Methods

        #region Events

        private void tlWarnings_Load(object sender, EventArgs e)
        {
            tlWarnings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        #endregion Events
    }
}
