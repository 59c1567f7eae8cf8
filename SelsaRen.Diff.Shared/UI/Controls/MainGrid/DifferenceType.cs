/*
 * Shows, for one compared catalog object, a headerless two-column grid with a row per difference
 * code: a flag drawn as an icon and a description. The constructor must run InitializeComponent
 * before swapping in the image check editor, and RefreshProperties rebuilds the rows whenever the
 * selected object changes.
 */
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// Diff difference types grid control
    /// </summary>
    public partial class DifferenceType : XtraUserControl
    {
        #region Constructor
        /// <summary>
        /// Initializing differences grid control
        /// </summary>
        public DifferenceType()
        {
            InitializeComponent();

            // Checked rows show the not-equal diff icon and unchecked rows show an empty icon.
            var rpRepositoryItemCheckEdit = gridControl.RepositoryItems.Add("CheckEdit") as DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit;
            rpRepositoryItemCheckEdit.PictureChecked = ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL];
            rpRepositoryItemCheckEdit.PictureUnchecked = ImageHelper.Instance[ImageHelper.Png16.EMPTY];
            rpRepositoryItemCheckEdit.CheckStyle = CheckStyles.UserDefined;
            // The column is found by its field name, which matches SqlDifference.Checked.
            gridView1.Columns[gcChecked.FieldName].ColumnEdit = rpRepositoryItemCheckEdit;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Refreshing the difference types grid based on the selected object for comparison
        /// </summary>
        /// <param name="obj">Selected object for comparison</param>
        public void RefreshProperties(CatalogObject obj)
        {
            // Null clears the grid so rows from the previous object do not linger.
            if (obj == null)
            {
                gridControl.DataSource = null;
                return;
            }

            List<SqlDifference> list = new List<SqlDifference>();

            DiffCode[] diffCodes = obj.DifferencesList;
            if (diffCodes.Length != 0)
            {
                foreach (DiffCode code in diffCodes)
                {
                    // The flag comes from obj.Diff for the same code, and the description fills
                    // the Name column.
                    list.Add(new SqlDifference(DiffItem.GetDescription(code), obj.Diff.Get(code)));
                }
            }

            // An empty list is still bound, so an object with no difference codes shows an empty
            // grid.
            gridControl.DataSource = list;
        }
        #endregion
    }
}
