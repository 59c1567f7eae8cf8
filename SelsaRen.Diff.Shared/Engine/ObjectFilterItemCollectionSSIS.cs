/*
 * Holds the object filter for SSIS package comparison results as a tree of ObjectFilterItemSSIS
 * entries. It has four status items (Different, Missing, Added, Equal), an "All objects" root
 * whose children are the Elements and Properties items, and thirteen element-kind items listed
 * under Elements. The live items are edited directly and can be written out with Export and read
 * back with Import. BuildFilterConditions takes a snapshot of them, and CheckObject tests each
 * comparison result against that snapshot only, so BuildFilterConditions must run before the first
 * CheckObject and again after any edit. Name conditions are evaluated through a one-column
 * DataTable shared by both EvaluateCatalogObject overloads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml;
using SelsaRen.Diff.Shared.Engine.Helper;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Engine
{
    internal class ObjectFilterItemCollectionSSIS : IDisposable
    {
        /// <summary>
        /// Root item; its Items list is the same list object as objectItems, so both views stay in
        /// step.
        /// </summary>
        private ObjectFilterItemSSIS allObjectsItem;
        private List<ObjectFilterItemSSIS> statusItems = new List<ObjectFilterItemSSIS>();
        private List<ObjectFilterItemSSIS> objectItems = new List<ObjectFilterItemSSIS>();
        /// <summary>
        /// Keyed by package element kind; the Name of each value is the display text that Export
        /// writes and Import matches, not the key.
        /// </summary>
        private Dictionary<string, ObjectFilterItemSSIS> m_elementItems;
        /// <summary>
        /// Status items; their names set the status flags in the ObjectFilterItemSSIS constructor,
        /// so a different name would leave an item with no status role.
        /// </summary>
        private readonly ObjectFilterItemSSIS diffDifferent = new ObjectFilterItemSSIS(true, "Different", ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL]);
        private readonly ObjectFilterItemSSIS diffSourceOnly = new ObjectFilterItemSSIS(true, "Missing", ImageHelper.Instance[ImageHelper.Png16.QUESTION]);
        private readonly ObjectFilterItemSSIS diffDestinationOnly = new ObjectFilterItemSSIS(true, "Added", ImageHelper.Instance[ImageHelper.Png16.PLUS_GREY]);
        private readonly ObjectFilterItemSSIS diffIdentical = new ObjectFilterItemSSIS(true, "Equal", ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL]);
        private readonly ObjectFilterItemSSIS objectElements = new ObjectFilterItemSSIS(true, "Elements", ImageHelper.Instance[ImageHelper.Png16.PACKAGE_ELEMENT]);
        private readonly ObjectFilterItemSSIS objectProperties = new ObjectFilterItemSSIS(true, "Properties", ImageHelper.Instance[ImageHelper.Png16.PACKAGE_PROPERTY]);
        /// <summary>
        /// Scratch table with a single "Name" column; each evaluation clears it and adds exactly
        /// one row.
        /// </summary>
        private DataTable fTable;
        private ExpressionEvaluator fEvaluator;
        /// <summary>
        /// Snapshot built by BuildFilterConditions; CheckObject reads only these copies, so changes
        /// to the live items are ignored until the next rebuild.
        /// </summary>
        private List<ObjectFilterItemSSIS> appliedObjectFilter = new List<ObjectFilterItemSSIS>();
        /// <summary>
        /// Snapshot of the "All objects" item; it is assigned only in BuildFilterConditions and
        /// stays null until then.
        /// </summary>
        private ObjectFilterItemSSIS appliedAllObjectsItem;

        public ObjectFilterItemCollectionSSIS()
        {
            // Fill appends to lists created at declaration, so it runs once here; a second call
            // would append the status and object items again.
            Fill(true);
            fTable = new DataTable();
            fTable.Columns.Add("Name", typeof(string));
        }

        private void Fill(bool showStatus)
        {
            allObjectsItem = new ObjectFilterItemSSIS(true, "All objects", null);
            // Shares the list reference, so Elements and Properties, added below, also become the
            // children of All objects.
            allObjectsItem.Items = objectItems;

            if (showStatus)
            {
                statusItems.Add(diffDifferent);
                statusItems.Add(diffSourceOnly);
                statusItems.Add(diffDestinationOnly);
                statusItems.Add(diffIdentical);
            }
            objectItems.Add(objectElements);
            m_elementItems = new Dictionary<string, ObjectFilterItemSSIS>();
            m_elementItems.Add("Configurations", new ObjectFilterItemSSIS(true, "Configuration", null));
            m_elementItems.Add("ConnectionManager", new ObjectFilterItemSSIS(true, "Connection managers", null));
            m_elementItems.Add("ControlFlowDiagrams", new ObjectFilterItemSSIS(true, "Control flow diagrams", null));
            m_elementItems.Add("DataFlowDiagrams", new ObjectFilterItemSSIS(true, "Data flow diagrams", null));
            m_elementItems.Add("EventInfos", new ObjectFilterItemSSIS(true, "Event handlers", null));
            m_elementItems.Add("Executables", new ObjectFilterItemSSIS(true, "Executables", null));
            m_elementItems.Add("ExtendedProperties", new ObjectFilterItemSSIS(true, "Extended properties", null));
            m_elementItems.Add("LogProvider", new ObjectFilterItemSSIS(true, "Log providers", null));
            m_elementItems.Add("LogEntryInfos", new ObjectFilterItemSSIS(true, "Log entry information", null));
            m_elementItems.Add("PrecedenceConstraint", new ObjectFilterItemSSIS(true, "Precedence constraints", null));
            m_elementItems.Add("Parameters", new ObjectFilterItemSSIS(true, "Project parameters", null));
            m_elementItems.Add("SystemVariables", new ObjectFilterItemSSIS(true, "System variables", null));
            m_elementItems.Add("Variables", new ObjectFilterItemSSIS(true, "Variables", null));
            // Copies the dictionary values into a new list, so entries added to m_elementItems
            // later would not appear under Elements.
            objectElements.Items = new List<ObjectFilterItemSSIS>(m_elementItems.Values);
            objectItems.Add(objectProperties);
        }

        public ObjectFilterItemSSIS AllObjectsItem
        {
            get
            {
                return (allObjectsItem);
            }
        }

        public List<ObjectFilterItemSSIS> StatusItems
        {
            get
            {
                return (statusItems);
            }
        }

        public List<ObjectFilterItemSSIS> ObjectItems
        {
            get
            {
                return (objectItems);
            }
        }

        /// <summary>
        /// Builds a new list on each call: the four status items first, then Elements and
        /// Properties. All objects and the thirteen element-kind items are not included.
        /// </summary>
        public List<ObjectFilterItemSSIS> Items
        {
            get
            {
                var result = new List<ObjectFilterItemSSIS>(statusItems);
                result.AddRange(objectItems);
                return (result);
            }
        }

        public Dictionary<string, ObjectFilterItemSSIS> ElementItems
        {
            get
            {
                return m_elementItems;
            }
        }

        /// <summary>
        /// Reads and writes the Check flag of the "Equal" status item.
        /// </summary>
        public bool DiffIdentical
        {
            get
            {
                return (diffIdentical.Check);
            }
            set
            {
                diffIdentical.Check = value;
            }
        }

        /// <summary>
        /// Reads and writes the Check flag of the "Missing" status item.
        /// </summary>
        public bool DiffSourceOnly
        {
            get
            {
                return (diffSourceOnly.Check);
            }
            set
            {
                diffSourceOnly.Check = value;
            }
        }

        /// <summary>
        /// Reads and writes the Check flag of the "Different" status item.
        /// </summary>
        public bool DiffDifferent
        {
            get
            {
                return (diffDifferent.Check);
            }
            set
            {
                diffDifferent.Check = value;
            }
        }

        /// <summary>
        /// Reads and writes the Check flag of the "Added" status item.
        /// </summary>
        public bool DiffDestinationOnly
        {
            get
            {
                return (diffDestinationOnly.Check);
            }
            set
            {
                diffDestinationOnly.Check = value;
            }
        }

        public bool DiffElements
        {
            get
            {
                return objectElements.Check;
            }
            set
            {
                objectElements.Check = value;
            }
        }

        public bool DiffProperties
        {
            get { return objectProperties.Check; }
            set { objectProperties.Check = value; }
        }

        public ObjectFilterItemSSIS ObjectElements
        {
            get { return objectElements; }
        }

        public ObjectFilterItemSSIS ObjectProperties
        {
            get { return objectProperties; }
        }

        /// <summary>
        /// Writes All objects, then the four status items, Elements and Properties, then the
        /// thirteen element-kind items: twenty ObjectFilter entries inside one ObjectsFilter root.
        /// </summary>
        public string Export()
        {
            string result = "<ObjectsFilter>\r\n";
            result += AllObjectsItem.AsXml;

            foreach (ObjectFilterItemSSIS item in Items)
            {
                result += item.AsXml;
            }
            
            foreach (ObjectFilterItemSSIS item in ElementItems.Values)
            {
                result += item.AsXml;
            }
            
            result += "\r\n</ObjectsFilter>";
            return result;
        }

        /// <summary>
        /// With XmlResolver set to null, no external resources are resolved while loading. Each
        /// ObjectFilter node is matched by its Type attribute against item names, ignoring case. A
        /// node matching All objects is applied there and skips the other lists. Nodes with no Type
        /// or an unknown one are ignored, and items absent from the file keep their current Check
        /// and condition. A file whose root is not ObjectsFilter matches nothing.
        /// </summary>
        public void Import(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);

            XmlNodeList list = doc.SelectNodes("ObjectsFilter/ObjectFilter");
            foreach (XmlNode n in list)
            {
                if (n.Attributes["Type"] != null && String.Compare(n.Attributes["Type"].Value, AllObjectsItem.Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    AllObjectsItem.FromXml(n);
                    continue;
                }

                foreach (ObjectFilterItemSSIS item in Items)
                {
                    if (n.Attributes["Type"] != null && String.Compare(n.Attributes["Type"].Value, item.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        item.FromXml(n);
                }
                
                foreach (ObjectFilterItemSSIS item in ElementItems.Values)
                {
                    if (n.Attributes["Type"] != null && String.Compare(n.Attributes["Type"].Value, item.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        item.FromXml(n);
                }
            }
        }

        /// <summary>
        /// Checks run in order: a null item gives the default, an unchecked item gives false
        /// whatever the default, and an empty condition gives the default. Only then is the
        /// condition evaluated against SourceName in the Name column. For example, condition [Name]
        /// = 'Pkg1' with SourceName 'Pkg1' yields true, replacing the default.
        /// </summary>
        public bool EvaluateCatalogObject(ObjectFilterItemSSIS filterItem, PackageElementComparisonResult co, bool defaultFilterMatch)
        {
            if (filterItem == null)
                return defaultFilterMatch;
            if (!filterItem.Check)
                return false;
            if (String.IsNullOrEmpty(filterItem.FilterCondition))
                return defaultFilterMatch;

            fTable.Rows.Clear();
            fTable.Rows.Add(new object[] { co.SourceName });

            OperandValue[] operands;
            // The condition is parsed again on every call; the operand values returned by Parse
            // are not used.
            fEvaluator = new ExpressionEvaluator(((ITypedList)fTable.DefaultView).GetItemProperties(null), CriteriaOperator.Parse(filterItem.FilterCondition, out operands), false);
            return fEvaluator.Fit(fTable.DefaultView[0]);
        }

        /// <summary>
        /// Same steps as the element overload, but the row holds the property result's Name.
        /// </summary>
        public bool EvaluateCatalogObject(ObjectFilterItemSSIS filterItem, PackagePropertyComparisonResult co, bool defaultFilterMatch)
        {
            if (filterItem == null)
                return defaultFilterMatch;
            if (!filterItem.Check)
                return false;
            if (String.IsNullOrEmpty(filterItem.FilterCondition))
                return defaultFilterMatch;

            fTable.Rows.Clear();
            fTable.Rows.Add(new object[] { co.Name });

            OperandValue[] operands;
            fEvaluator = new ExpressionEvaluator(((ITypedList)fTable.DefaultView).GetItemProperties(null), CriteriaOperator.Parse(filterItem.FilterCondition, out operands), false);
            return fEvaluator.Fit(fTable.DefaultView[0]);
        }

        public bool CheckObject(PackagePropertyComparisonResult pe)
        {
            bool match = false;
            // A result already marked as not matching is rejected before any filter item is
            // consulted.
            if (pe == null || !pe.FilterMatched)
                return false;
            ObjectFilterItemSSIS elementFilterItem = null;

            foreach (ObjectFilterItemSSIS item in appliedObjectFilter)
            {
                bool filterMatch = true;

                // Both constructors set IsStatusFilterItem to true, so this block runs for every
                // applied item. For Elements and Properties none of the four status flags is set,
                // so filterMatch stays true.
                if (item.IsStatusFilterItem)
                {
                    if (item.IsStatusNotEqualFilterItem && pe.Status == ComparisonStatus.NotEqual)
                    {
                        filterMatch = item.Check;

                    }
                    else if (item.IsStatusEqualFilterItem && pe.Status == ComparisonStatus.Equal)
                    {
                        filterMatch = item.Check;
                    }
                    else if (item.IsStatusMissingFilterItem && pe.Status == ComparisonStatus.Missing)
                    {

                        filterMatch = item.Check;
                    }
                    else if (item.IsStatusAddedFilterItem && pe.Status == ComparisonStatus.NotInSource)
                    {
                        filterMatch = item.Check;
                    }

                    // Example: a NotEqual result meets the Different copy; if Different was
                    // unchecked it returns false here, and if checked the loop goes on with match
                    // true.
                    match = filterMatch;

                    if (!match)
                        return false;
                }

                // Keeps the Properties copy for the final condition check after the loop.
                if (item.Name.Equals("Properties"))
                    elementFilterItem = item;
            }
            // Forces All objects to checked so its condition applies even when the user unchecked
            // it, then restores the flag.
            bool check = appliedAllObjectsItem.Check;
            appliedAllObjectsItem.Check = true;
            match = EvaluateCatalogObject(appliedAllObjectsItem, pe, match);
            appliedAllObjectsItem.Check = check;

            // An unchecked Properties copy makes the result false; otherwise its condition, if
            // any, decides, with the previous match as default.
            if (elementFilterItem != null)
            {
                match = EvaluateCatalogObject(elementFilterItem, pe, match);
            }

            return match;
        }

        /// <summary>
        /// Same steps as the property overload, but the final check uses the Elements copy and the
        /// result's SourceName.
        /// </summary>
        public bool CheckObject(PackageElementComparisonResult pe)
        {
            bool match = false;
            if (pe == null || !pe.FilterMatched)
                return false;
            ObjectFilterItemSSIS elementFilterItem = null;

            foreach (ObjectFilterItemSSIS item in appliedObjectFilter)
            {
                bool filterMatch = true;

                if (item.IsStatusFilterItem)
                {
                    if (item.IsStatusNotEqualFilterItem && pe.Status == ComparisonStatus.NotEqual)
                    {
                        filterMatch = item.Check;

                    }
                    else if (item.IsStatusEqualFilterItem && pe.Status == ComparisonStatus.Equal)
                    {
                        filterMatch = item.Check;
                    }
                    else if (item.IsStatusMissingFilterItem && pe.Status == ComparisonStatus.Missing)
                    {

                        filterMatch = item.Check;
                    }
                    else if (item.IsStatusAddedFilterItem && pe.Status == ComparisonStatus.NotInSource)
                    {
                        filterMatch = item.Check;
                    }

                    match = filterMatch;

                    if (!match)
                        return false;
                }

                // Only the Elements copy is kept; the thirteen element-kind items are not in the
                // snapshot and are never consulted here.
                if (item.Name.Equals("Elements"))
                    elementFilterItem = item;
            }

            bool check = appliedAllObjectsItem.Check;
            appliedAllObjectsItem.Check = true;
            match = EvaluateCatalogObject(appliedAllObjectsItem, pe, match);
            appliedAllObjectsItem.Check = check;

            if (elementFilterItem != null)
            {
                match = EvaluateCatalogObject(elementFilterItem, pe, match);
            }
            return match;
        }

        /// <summary>
        /// saveAppliedFilter is always true, so the block always runs. Clearing first keeps
        /// repeated calls from accumulating copies. Each copy takes Check, Name, Image and
        /// FilterCondition but not the child Items lists, and its status flags are derived again
        /// from the name by the constructor.
        /// </summary>
        public void BuildFilterConditions()
        {
            bool saveAppliedFilter = true;
            if (saveAppliedFilter)
            {
                appliedObjectFilter.Clear();
                appliedAllObjectsItem = new ObjectFilterItemSSIS(allObjectsItem.Check, allObjectsItem.Name, null);
                appliedAllObjectsItem.FilterCondition = allObjectsItem.FilterCondition;

                foreach (ObjectFilterItemSSIS item in this.Items)
                {
                    ObjectFilterItemSSIS i = new ObjectFilterItemSSIS(item.Check, item.Name, item.Image);
                    i.FilterCondition = item.FilterCondition;
                    appliedObjectFilter.Add(i);
                }
            }
        }

        /// <summary>
        /// The table is nulled after disposal, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (fTable != null)
            {
                fTable.Dispose();
                fTable = null;
            }
        }
    }
}
