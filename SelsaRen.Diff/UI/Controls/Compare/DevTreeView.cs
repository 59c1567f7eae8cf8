/*
 * Makes the tree list skip laying out a node's select image when the view has a select image size
 * but the node has no select image (index -1). CustomTreeList swaps in the custom view info, whose
 * override of CalcSelectImageBounds applies this rule.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace SelsaRen.Diff.UI.Controls.Compare
{
    public class CustomTreeList : TreeList
    {
        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {
            return new CustomTreeListViewInfo(this);
        }
    }

    public class CustomTreeListViewInfo : DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo
    {
        public CustomTreeListViewInfo(CustomTreeList tree)
          : base(tree)
        {
        }

        protected override void CalcSelectImageBounds(RowInfo rInfo, Rectangle indentBounds)
        {
            // Returning early leaves such nodes without select-image bounds, so no space is laid
            // out for an image the node lacks; every other node goes through the base calculation.
            if (System.Drawing.Size.Empty != this.RC.SelectImageSize && -1 == rInfo.Node.SelectImageIndex)
                return;
            base.CalcSelectImageBounds(rInfo, indentBounds);
        }
    }
}
