/*
 * Exposes a panel of per-object-type check boxes, split into a common group and an other group, as
 * an object-type selection that can be loaded from and saved to the temporary project's options
 * and structure catalog. Every control from both groups is indexed by its SqlObjClass in m_checks,
 * and LoadOptions and SaveOptions walk that index to move each Checked and UseFilter pair in and
 * out. After any change, CheckInterface syncs each group's check-all and filter-all boxes, and
 * MakeBitwiseSet sums both groups' BitwiseSet values into a number. Comparing that number with a
 * saved baseline tells callers whether the selection changed since the last load or save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;


namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    [SuppressMessage("Microsoft.Design", "CA1014:MarkAssembliesWithClsCompliant")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    internal partial class AxDbObjects : AxDiffUserControl, IDbObjects
    {
        /// <summary>
        /// Set while CheckInterface writes the master boxes, so the check-all handlers ignore those
        /// writes instead of pushing them back onto every child control.
        /// </summary>
        private bool checkingOperation;
        /// <summary>
        /// Consumed by a single LoadOptions call, which resets it to false in its finally block.
        /// </summary>
        private bool m_skipLoadingCheckPairs;

        private LayoutControl layoutControl1;
        private Label lblBitwiseSet;
        private TextEdit edtBitwiseSet;
        private CheckEdit chkCheckAllFilter2005;
        private axInfoTip axInfoTipBitwiseSet;
        private CheckEdit chkCheckAll2005;
        private DbObjectTypeGroup objectTypeGroupOther;
        private CheckEdit chkCheckAllFilter2000;
        private CheckEdit chkCheckAll2000;
        private DbObjectTypeGroup objectTypeGroupCommon;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;

        /// <summary>
        /// Maps each object type to one control. It is sorted by type, so loading and saving visit
        /// types in key order.
        /// </summary>
        private SortedDictionary<SqlObjClass, IObjectType> m_checks = new SortedDictionary<SqlObjClass, IObjectType>();

        private bool isSql2005Compatible = true;
        /// <summary>
        /// Baseline captured at load or save. Until then it stays -1, so IsSetChangedFromLastSave
        /// reports a change unless the sum happens to be -1.
        /// </summary>
        private decimal oldBitwiseSet = -1;
        private decimal newBitwiseSet = -1;

        public AxDbObjects()
        {
            InitializeComponent();

            // The group callbacks are wired first, so later check changes in either group
            // recompute the master boxes and the bitwise value.
            objectTypeGroupCommon.CheckedChanged = chk_CheckedChanged;
            objectTypeGroupOther.CheckedChanged = chk_CheckedChanged;

            UpdateChecks();
            // Initializes newBitwiseSet and the text box from the designer's initial check states.
            MakeBitwiseSet();

            axInfoTipBitwiseSet.CreateSuperTip(GuiStrings.BitwiseSet, GuiStrings.BitwiseSetDesc);
        }

        internal bool SkipLoadingCheckPairs
        {
            get
            {
                return m_skipLoadingCheckPairs;
            }
            set
            {
                m_skipLoadingCheckPairs = value;
            }
        }

        [Category("SelsaRen")]
        public bool IsNotEmpty
        {
            get
            {
                // Counts every registered control, including hidden ones. This differs from
                // GetChecked, which also requires the type to be visible.
                foreach (IObjectType chk in m_checks.Values)
                {
                    if (chk.Checked)
                        return true;
                }
                return false;
            }
        }

        public bool IsSetChangedFromLastSave
        {
            get
            {
                return oldBitwiseSet != newBitwiseSet;
            }

            set
            {
                // Setting true moves the baseline one below the current value, for example current
                // 60 gives baseline 59, so the getter then returns true. Setting false makes the
                // two equal.
                oldBitwiseSet = newBitwiseSet - (value ? 1 : 0);
            }
        }

        private static IStructureCatalog SC
        {
            get
            {
                // Read on each access, so it always reflects the project's current structure
                // catalog.
                return Commons.TemporaryProject.Structure;
            }
        }

        public bool GetChecked(SqlObjClass cls)
        {
            // An unknown type, or a type missing from both groups' CurrentObjectTypes, reads as
            // unchecked.
            if (m_checks.TryGetValue(cls, out IObjectType chk))
                return ObjectTypeVisible(cls) && chk.Checked;
            else
                return false;
        }

        public void SetChecked(SqlObjClass cls, bool value)
        {
            if (m_checks.TryGetValue(cls, out IObjectType chk))
            {
                chk.Checked = value;
                // Any explicit set also switches the type to filtered comparison.
                chk.UseFilter = true;
            }
        }

        public void SetCheckedForCommonType(bool value)
        {
            foreach (IObjectType item in objectTypeGroupCommon.ObjectTypeControls.Values)
            {
                // Looks up by type, so if a type also exists in the other group, the control
                // registered first (the common one) is the one changed.
                m_checks[item.Type].Checked = value;
            }
        }

        public void SetCheckedForOtherType(bool value)
        {
            foreach (IObjectType item in objectTypeGroupOther.ObjectTypeControls.Values)
            {
                m_checks[item.Type].Checked = value;
            }
        }

        public void SetCheckedForAllTypes(bool value)
        {
            SetCheckedForCommonType(value);
            SetCheckedForOtherType(value);
        }

        public void LoadDefaultOptions()
        {
            // Checking comes before the filter reset because SetCheckUseFilterAll only touches
            // checked controls.
            SetCheckStateForAll(true, objectTypeGroupCommon.ObjectTypeControls.Values);
            SetCheckStateForAll(true, objectTypeGroupOther.ObjectTypeControls.Values);
            SetCheckUseFilterAll(false ,objectTypeGroupCommon.ObjectTypeControls.Values);
            SetCheckUseFilterAll(false, objectTypeGroupOther.ObjectTypeControls.Values);
        }

        public void LoadOptions(bool import)
        {
            if (DesignMode)
                return;

            try
            {
                if (!m_skipLoadingCheckPairs)
                {
                    // Each pair takes Checked from the saved load options and UseFilter from
                    // whether its catalog collection compares all objects.
                    foreach (SqlObjClass k in m_checks.Keys)
                    {
                        LoadPair(k, m_checks[k]);
                    }
                }

                if (import && !Commons.TemporaryProject.IsSql2005Compatible) //Handle production where SQL2000 connection is used v5.1
                {
                    // On import, when the project is not IsSql2005Compatible, every control in the
                    // other group is unchecked after the pairs are loaded.
                    SetCheckStateForAll(false, objectTypeGroupOther.ObjectTypeControls.Values);
                }
            }
            finally
            {
                // Runs even if loading throws, so the master boxes, the bitwise value and the
                // baseline always match whatever state the controls reached.
                CheckInterface();
                MakeBitwiseSet();
                oldBitwiseSet = newBitwiseSet;
                m_skipLoadingCheckPairs = false;
            }
        }

        public void SaveOptions()
        {
            if (DesignMode)
                return;

            foreach (SqlObjClass k in m_checks.Keys)
            {
                SavePair(k, m_checks[k]);
            }
            oldBitwiseSet = newBitwiseSet;

            // Saving always leaves the list in include mode.
            Commons.TemporaryProject.Options.CommonGeneral.TreatListAsExclude = false;
        }

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();
        }

        private static void LoadPair(SqlObjClass type, IObjectType chk)
        {
            chk.Checked = TempProjectOptions.Load[type];
            chk.UseFilter = !SC.CollectionByType(type).CompareAll;
        }

        private void SavePair(SqlObjClass type, IObjectType chk)
        {
            // A hidden type is saved as not loaded even if its box is checked.
            TempProjectOptions.Load[type] = ObjectTypeVisible(type) && chk.Checked;
            IMatchedObjectsCollection c = SC.CollectionByType(type);
            // When the collection is loaded, CompareAll follows its item counts. For example, 10
            // items with 10 checked for comparison gives true, and 9 checked gives false.
            // Otherwise it is the inverse of the control's UseFilter.
            if (c.Loaded)
                c.CompareAll = c.Count == c.CountCheckedForComparison;
            else
                c.CompareAll = !chk.UseFilter;

            // Both flags can only be true in the loaded case where all items are counted, so
            // SetCheck(true) is then applied to the collection.
            if (c.CompareAll && chk.UseFilter)//Handle 2005 "filter" change without forcing SC to load
                c.SetCheck(true);
        }

        private void MakeBitwiseSet()
        {
            // Adds the two groups' values, for example 12 + 48 = 60. The invariant culture keeps
            // the displayed text free of locale formatting.
            newBitwiseSet = Convert.ToDecimal(objectTypeGroupCommon.BitwiseSet + objectTypeGroupOther.BitwiseSet);
            edtBitwiseSet.Text = (objectTypeGroupCommon.BitwiseSet + objectTypeGroupOther.BitwiseSet).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void ObjectSetChanged()
        {
            CheckInterface();
            MakeBitwiseSet();
        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            ObjectSetChanged();
        }

        private static void SetCheckAllStates(CheckEdit chkCheckAll, CheckEdit chkCheckAllFilter, IEnumerable<IObjectType> objectTypeControls)
        {
            bool allChecked = true;
            bool anyChecked = false;
            bool allUseFilter = true;
            bool anyUseFilter = false;
            foreach (IObjectType chk in objectTypeControls)
            {
                // A filter box is enabled only while its type is checked.
                chk.UseFilterEnabled = chk.Checked;
                allChecked &= chk.Checked;
                anyChecked |= chk.Checked;
                allUseFilter &= chk.UseFilter;
                anyUseFilter |= chk.UseFilter;
            }

            // For an empty group, the check-all box ends checked and the filter-all box ends
            // checked but disabled, because no child is checked.
            chkCheckAll.Checked = allChecked;
            chkCheckAllFilter.Checked = allUseFilter;
            chkCheckAllFilter.Enabled = anyChecked;
        }

        private void CheckInterface()
        {
            checkingOperation = true;
            try
            {
                SetCheckAllStates(chkCheckAll2000, chkCheckAllFilter2000, objectTypeGroupCommon.ObjectTypeControls.Values);
                SetCheckAllStates(chkCheckAll2005, chkCheckAllFilter2005, objectTypeGroupOther.ObjectTypeControls.Values);
            }
            finally
            {
                checkingOperation = false;
            }
        }


        private void SetCheckStateForAll(bool isChecked, IEnumerable<IObjectType> objectTypeControls)
        {
            foreach (IObjectType chk in objectTypeControls)
            {
                chk.Checked = isChecked;
            }
            ObjectSetChanged();
        }

        private void SetCheckUseFilterAll(bool useFilter, IEnumerable<IObjectType> objectTypeControls)
        {
            foreach (IObjectType chk in objectTypeControls)
            {
                if (chk.Checked)
                    chk.UseFilter = useFilter;
            }
            ObjectSetChanged();
        }

        private void chkCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Any sender other than chkCheckAll2000 is treated as the 2005 box and acts on the
            // other group.
            if (!checkingOperation)
                SetCheckStateForAll(sender == chkCheckAll2000 ? chkCheckAll2000.Checked : chkCheckAll2005.Checked, sender == chkCheckAll2000 ? objectTypeGroupCommon.ObjectTypeControls.Values : objectTypeGroupOther.ObjectTypeControls.Values);
        }

        private void chkCheckAllFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkingOperation)
                SetCheckUseFilterAll(sender == chkCheckAllFilter2000 ? chkCheckAllFilter2000.Checked : chkCheckAllFilter2005.Checked, sender == chkCheckAllFilter2000 ? objectTypeGroupCommon.ObjectTypeControls.Values : objectTypeGroupOther.ObjectTypeControls.Values);
        }

        private bool ObjectTypeVisible(SqlObjClass cls)
        {
            // A type counts as visible when it appears in either group's CurrentObjectTypes.
            return (Array.IndexOf(objectTypeGroupCommon.CurrentObjectTypes, cls) >= 0) ||
                (!(Array.IndexOf(objectTypeGroupOther.CurrentObjectTypes, cls) < 0));
        }

        private void UpdateChecks()
        {
            m_checks = new SortedDictionary<SqlObjClass, IObjectType>();
            foreach (IObjectType chk in objectTypeGroupCommon.ObjectTypeControls.Values)
            {
                // The first control for a type wins, so the common group takes precedence over the
                // other group for duplicate types.
                if (!m_checks.ContainsKey(chk.Type))
                    m_checks.Add(chk.Type, chk);
            }
            foreach (IObjectType chk in objectTypeGroupOther.ObjectTypeControls.Values)
            {
                if (!m_checks.ContainsKey(chk.Type))
                    m_checks.Add(chk.Type, chk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on explicit disposal, then lets the base
            // control release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
