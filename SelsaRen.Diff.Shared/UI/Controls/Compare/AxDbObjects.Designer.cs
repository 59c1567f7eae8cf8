using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    internal partial class AxDbObjects
    {
        #region Component Designer generated code
        /// <summary>
        /// Builds the page: the object types of SQL Server 2000 (common) and of the later versions
        /// (other), each group with its select-all and filter-all boxes, and the bitwise set code.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            lblBitwiseSet = new Label();
            edtBitwiseSet = new TextEdit();
            axInfoTipBitwiseSet = new axInfoTip();
            chkCheckAll2000 = new CheckEdit();
            chkCheckAllFilter2000 = new CheckEdit();
            chkCheckAll2005 = new CheckEdit();
            chkCheckAllFilter2005 = new CheckEdit();
            objectTypeGroupCommon = new DbObjectTypeGroup();
            objectTypeGroupOther = new DbObjectTypeGroup();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            layoutControlItem6 = new LayoutControlItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            emptySpaceItem4 = new EmptySpaceItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem6 = new EmptySpaceItem();
            emptySpaceItem7 = new EmptySpaceItem();
            emptySpaceItem8 = new EmptySpaceItem();
            layoutControl1.SuspendLayout();
            SuspendLayout();

            // The common group holds the SQL Server 2000 types, the other group the later ones.
            objectTypeGroupCommon.Name = "objectTypeGroupCommon";
            objectTypeGroupCommon.SupportedObjectTypes = DiffBaseClass.SQL2000Classes;
            List<SqlObjClass> later = new List<SqlObjClass>(DiffBaseClass.SQL2005Classes);
            later.AddRange(DiffBaseClass.SQL2008Classes);
            later.AddRange(DiffBaseClass.SQL2012Classes);
            later.AddRange(DiffBaseClass.SQL2016Classes);
            objectTypeGroupOther.Name = "objectTypeGroupOther";
            objectTypeGroupOther.SupportedObjectTypes = later.ToArray();

            chkCheckAll2000.Name = "chkCheckAll2000";
            chkCheckAll2000.Properties.Caption = "Select all";
            chkCheckAll2000.CheckedChanged += chkCheckAll_CheckedChanged;
            chkCheckAllFilter2000.Name = "chkCheckAllFilter2000";
            chkCheckAllFilter2000.Properties.Caption = "Use filter for all";
            chkCheckAllFilter2000.CheckedChanged += chkCheckAllFilter_CheckedChanged;
            chkCheckAll2005.Name = "chkCheckAll2005";
            chkCheckAll2005.Properties.Caption = "Select all";
            chkCheckAll2005.CheckedChanged += chkCheckAll_CheckedChanged;
            chkCheckAllFilter2005.Name = "chkCheckAllFilter2005";
            chkCheckAllFilter2005.Properties.Caption = "Use filter for all";
            chkCheckAllFilter2005.CheckedChanged += chkCheckAllFilter_CheckedChanged;

            lblBitwiseSet.AutoSize = true;
            lblBitwiseSet.Name = "lblBitwiseSet";
            lblBitwiseSet.Text = "Bitwise set:";
            edtBitwiseSet.Name = "edtBitwiseSet";
            edtBitwiseSet.Properties.ReadOnly = true;
            axInfoTipBitwiseSet.Name = "axInfoTipBitwiseSet";
            axInfoTipBitwiseSet.Size = new Size(16, 16);

            layoutControl1.Controls.Add(chkCheckAll2000);
            layoutControlItem1.Control = chkCheckAll2000;
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.TextVisible = false;
            layoutControl1.Controls.Add(chkCheckAllFilter2000);
            layoutControlItem2.Control = chkCheckAllFilter2000;
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.TextVisible = false;
            layoutControl1.Controls.Add(objectTypeGroupCommon);
            layoutControlItem3.Control = objectTypeGroupCommon;
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.TextVisible = false;
            layoutControl1.Controls.Add(chkCheckAll2005);
            layoutControlItem4.Control = chkCheckAll2005;
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.TextVisible = false;
            layoutControl1.Controls.Add(chkCheckAllFilter2005);
            layoutControlItem5.Control = chkCheckAllFilter2005;
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.TextVisible = false;
            layoutControl1.Controls.Add(objectTypeGroupOther);
            layoutControlItem6.Control = objectTypeGroupOther;
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.TextVisible = false;
            layoutControl1.Controls.Add(lblBitwiseSet);
            layoutControlItem7.Control = lblBitwiseSet;
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.TextVisible = false;
            layoutControl1.Controls.Add(edtBitwiseSet);
            layoutControlItem8.Control = edtBitwiseSet;
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.TextVisible = false;
            layoutControl1.Controls.Add(axInfoTipBitwiseSet);
            layoutControlItem9.Control = axInfoTipBitwiseSet;
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.TextVisible = false;
            foreach (EmptySpaceItem space in new[] { emptySpaceItem1, emptySpaceItem2, emptySpaceItem3, emptySpaceItem4,
                emptySpaceItem5, emptySpaceItem6, emptySpaceItem7, emptySpaceItem8 })
            {
                space.AllowHotTrack = false;
            }
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem1, layoutControlItem2, emptySpaceItem1, layoutControlItem3, emptySpaceItem2,
                layoutControlItem4, layoutControlItem5, emptySpaceItem3, layoutControlItem6, emptySpaceItem4,
                layoutControlItem7, layoutControlItem8, layoutControlItem9, emptySpaceItem5, emptySpaceItem6,
                emptySpaceItem7, emptySpaceItem8 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.TextVisible = false;
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;

            Controls.Add(layoutControl1);
            Name = "AxDbObjects";
            Size = new Size(640, 420);
            layoutControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
