/*
 * Owns the full set of filter entries for comparison results: four status entries, one entry per
 * SQL object class, and an all-objects entry whose condition applies to every object. Callers
 * toggle entries through the boolean properties or the item lists, and can export and import them
 * as XML. Calling BuildFilterConditions snapshots the current settings into appliedObjectFilter,
 * and CheckCatalogObject reads only that snapshot. It first rejects objects whose status entry is
 * unchecked, then applies the all-objects condition and the condition of any entry matching the
 * object's type. Conditions are DevExpress criteria strings, evaluated against a one-row DataTable
 * that holds the object's names and schemas.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;

namespace SelsaRen.Diff.Shared.Engine
{
    public class ObjectFilterItemCollection : IDisposable
    {
        /// <summary>
        /// Category labels are read once from the strings resources and passed to each object
        /// entry's constructor.
        /// </summary>
        internal static readonly string General = strings.ObjectFilterCategoryGeneral;
        internal static readonly string Programmability = strings.ObjectFilterCategoryProgrammability;
        internal static readonly string Storage = strings.ObjectFilterCategoryStorage;
        internal static readonly string Security = strings.ObjectFilterCategorySecurity;
        internal static readonly string ServiceBroker = strings.ObjectFilterCategoryServiceBroker;
        /// <summary>
        /// A one-row table reused by every EvaluateCatalogObject call. Its column names are the
        /// fields a filter condition can refer to.
        /// </summary>
        private DataTable fTable;
        /// <summary>
        /// Replaced on each evaluation, so it holds the evaluator for the last condition tested.
        /// </summary>
        private ExpressionEvaluator fEvaluator;
        private List<ObjectFilterItem> statusItems = new List<ObjectFilterItem>();
        private List<ObjectFilterItem> objectItems = new List<ObjectFilterItem>();
        /// <summary>
        /// The live all-objects entry, edited through AllObjectsItem or Import.
        /// appliedAllObjectsItem is the copy made by BuildFilterConditions and stays null until
        /// that runs.
        /// </summary>
        private ObjectFilterItem allObjectsItem;
        private ObjectFilterItem appliedAllObjectsItem;
        /// <summary>
        /// Each object entry is a single instance that backs one property below and is added to
        /// objectItems by Fill, so a change made through either path is seen by the other. All of
        /// them start checked.
        /// </summary>
        private readonly ObjectFilterItem objectDataFilterItem = new ObjectFilterItem(true, SqlObjClass.SqlUserDefinedDataType, Programmability);
        private readonly ObjectFilterItem objectDefault = new ObjectFilterItem(true, SqlObjClass.SqlDefault, Programmability);
        private readonly ObjectFilterItem objectFulltextCatalog = new ObjectFilterItem(true, SqlObjClass.SqlFulltextCatalog, Storage);
        private readonly ObjectFilterItem objectFunction = new ObjectFilterItem(true, SqlObjClass.SqlScalarFunction, Programmability);
        private readonly ObjectFilterItem objectProcedure = new ObjectFilterItem(true, SqlObjClass.SqlStoredProcedure, Programmability);
        private readonly ObjectFilterItem objectRole = new ObjectFilterItem(true, SqlObjClass.SqlRole, Security);
        private readonly ObjectFilterItem objectRule = new ObjectFilterItem(true, SqlObjClass.SqlRule, Programmability);
        private readonly ObjectFilterItem objectTable = new ObjectFilterItem(true, SqlObjClass.SqlUserTable, General);
        private readonly ObjectFilterItem objectTrigger = new ObjectFilterItem(true, SqlObjClass.SqlTrigger, Programmability);
        private readonly ObjectFilterItem objectUser = new ObjectFilterItem(true, SqlObjClass.SqlUser, Security);
        private readonly ObjectFilterItem objectView = new ObjectFilterItem(true, SqlObjClass.SqlView, General);
        /* 2005 */
        private readonly ObjectFilterItem objectAssembly = new ObjectFilterItem(true, SqlObjClass.SqlAssembly, Programmability);
        private readonly ObjectFilterItem objectContract = new ObjectFilterItem(true, SqlObjClass.SqlServiceBrokerContract, ServiceBroker);
        private readonly ObjectFilterItem objectCredential = new ObjectFilterItem(true, SqlObjClass.SqlCredential, Security);
        private readonly ObjectFilterItem objectDDLTrigger = new ObjectFilterItem(true, SqlObjClass.SqlDDLTrigger, Programmability);
        private readonly ObjectFilterItem objectEventNotification = new ObjectFilterItem(true, SqlObjClass.SqlEventNotification, ServiceBroker);
        private readonly ObjectFilterItem objectExternalDataSource = new ObjectFilterItem(true, SqlObjClass.SqlExternalDataSource, General);
        private readonly ObjectFilterItem objectExternalFileFormat = new ObjectFilterItem(true, SqlObjClass.SqlExternalFileFormat, General);
        private readonly ObjectFilterItem objectFulltextStoplist = new ObjectFilterItem(true, SqlObjClass.SqlFulltextStoplist, Storage);
        private readonly ObjectFilterItem objectMessageFilterItem = new ObjectFilterItem(true, SqlObjClass.SqlServiceBrokerMessageType, ServiceBroker);
        private readonly ObjectFilterItem objectPartitionFunction = new ObjectFilterItem(true, SqlObjClass.SqlPartitionFunction, Storage);
        private readonly ObjectFilterItem objectPartitionScheme = new ObjectFilterItem(true, SqlObjClass.SqlPartitionScheme, Storage);
        private readonly ObjectFilterItem objectQueue = new ObjectFilterItem(true, SqlObjClass.SqlServiceBrokerQueue, ServiceBroker);
        private readonly ObjectFilterItem objectRemoteServiceBinding = new ObjectFilterItem(true, SqlObjClass.SqlRemoteServiceBinding, ServiceBroker);
        private readonly ObjectFilterItem objectRoute = new ObjectFilterItem(true, SqlObjClass.SqlRoute, ServiceBroker);
        private readonly ObjectFilterItem objectSchema = new ObjectFilterItem(true, SqlObjClass.SqlSchema, Security);
        private readonly ObjectFilterItem objectSearchPropertyList = new ObjectFilterItem(true, SqlObjClass.SqlSearchPropertyList, Programmability);
        private readonly ObjectFilterItem objectSequence = new ObjectFilterItem(true, SqlObjClass.SqlSequence, Programmability);
        private readonly ObjectFilterItem objectService = new ObjectFilterItem(true, SqlObjClass.SqlServiceBrokerService, ServiceBroker);
        private readonly ObjectFilterItem objectSynonym = new ObjectFilterItem(true, SqlObjClass.SqlSynonym, General);
        private readonly ObjectFilterItem objectXmlSchemaCollection = new ObjectFilterItem(true, SqlObjClass.SqlXmlSchemaCollection, Programmability);
        /* status */
        private readonly ObjectFilterItem diffDifferent = new ObjectFilterItem(true, "Different", ImageHelper.Instance[ImageHelper.Png16.DIFF_NO_EQUAL]);
        /// <summary>
        /// These status entries and the Different one above pass their names to the string
        /// constructor. That constructor maps the names to the status flags CheckCatalogObject
        /// tests.
        /// </summary>
        private readonly ObjectFilterItem diffSourceOnly = new ObjectFilterItem(true, "Missing", ImageHelper.Instance[ImageHelper.Png16.QUESTION]);
        private readonly ObjectFilterItem diffDestinationOnly = new ObjectFilterItem(true, "Additional", ImageHelper.Instance[ImageHelper.Png16.PLUS_GREY]);
        private readonly ObjectFilterItem diffIdentical = new ObjectFilterItem(true, "Equal", ImageHelper.Instance[ImageHelper.Png16.DIFF_EQUAL]);
        
        /// <summary>
        /// The snapshot of every entry, built by BuildFilterConditions. CheckCatalogObject reads
        /// this list and never the live entries, so edits take effect only after a rebuild.
        /// </summary>
        private List<ObjectFilterItem> appliedObjectFilter = new List<ObjectFilterItem>();

        /// <summary>
        /// object filtered value
        /// </summary>
        public ObjectFilterItem AllObjectsItem
        {
            // Its Items list is the same list object that ObjectItems returns, because Fill
            // assigns it directly.
            get { return allObjectsItem; }
        }

        /// <summary>
        /// status names - items
        /// </summary>
        public List<ObjectFilterItem> StatusItems
        {
            get { return statusItems; }
        }

        /// <summary>
        /// object names - items
        /// </summary>
        public List<ObjectFilterItem> ObjectItems
        {
            // Fill adds to this list, and the all-objects entry exposes the same list through its
            // Items property.
            get { return objectItems; }
        }

        /// <summary>
        /// Allitems
        /// </summary>
        public List<ObjectFilterItem> Items
        {
            get
            {
                // Builds a new list on each read, status entries first and object entries after.
                // The entries themselves are shared, so changing one changes the collection, but
                // adding to or removing from the returned list does not.
                List<ObjectFilterItem> res = new List<ObjectFilterItem>(statusItems);
                res.AddRange(objectItems);
                return res;
            }
        }

        /// <summary>
        /// Diff Identical
        /// </summary>
        public bool DiffIdentical
        {
            // Reads and writes the Check flag of the Equal status entry. Each property below does
            // the same for one fixed entry.
            get { return diffIdentical.Check; }
            set { diffIdentical.Check = value; }
        }

        /// <summary>
        /// Diff Source Only
        /// </summary>
        public bool DiffSourceOnly
        {
            get { return diffSourceOnly.Check; }
            set { diffSourceOnly.Check = value; }
        }

        /// <summary>
        /// Diff - Different
        /// </summary>
        public bool DiffDifferent
        {
            get { return diffDifferent.Check; }
            set { diffDifferent.Check = value; }
        }

        /// <summary>
        /// Diff destination
        /// </summary>
        public bool DiffDestinationOnly
        {
            get { return diffDestinationOnly.Check; }
            set { diffDestinationOnly.Check = value; }
        }

        /// <summary>
        /// Object - Assembly
        /// </summary>
        public bool ObjectAssembly
        {
            get { return objectAssembly.Check; }
            set { objectAssembly.Check = value; }
        }

        /// <summary>
        /// Object contract
        /// </summary>
        public bool ObjectContract
        {
            get { return objectContract.Check; }
            set { objectContract.Check = value; }
        }

        /// <summary>
        /// Object - Credential
        /// </summary>
        public bool ObjectCredential
        {
            get { return objectCredential.Check; }
            set { objectCredential.Check = value; }
        }

        /// <summary>
        /// Object - Data type
        /// </summary>
        public bool ObjectDataType
        {
            // Backs the SqlUserDefinedDataType entry, which is stored in objectDataFilterItem.
            get { return objectDataFilterItem.Check; }
            set { objectDataFilterItem.Check = value; }
        }

        /// <summary>
        /// Object - ddl trigger 
        /// </summary>
        public bool ObjectDDLTrigger
        {
            get { return objectDDLTrigger.Check; }
            set { objectDDLTrigger.Check = value; }
        }

        /// <summary>
        /// Object - Default
        /// </summary>
        public bool ObjectDefault
        {
            get { return objectDefault.Check; }
            set { objectDefault.Check = value; }
        }

        /// <summary>
        /// Object - Event notification
        /// </summary>
        public bool ObjectEventNotification
        {
            get { return objectEventNotification.Check; }
            set { objectEventNotification.Check = value; }
        }

        /// <summary>
        /// Object - Fulltext catalog
        /// </summary>
        public bool ObjectFulltextCatalog
        {
            get { return objectFulltextCatalog.Check; }
            set { objectFulltextCatalog.Check = value; }
        }

        /// <summary>
        /// Object - Function
        /// </summary>
        public bool ObjectFunction
        {
            get { return objectFunction.Check; }
            set { objectFunction.Check = value; }
        }

        /// <summary>
        /// Object - message
        /// </summary>
        public bool ObjectMessageType
        {
            // Backs the SqlServiceBrokerMessageType entry, which is stored in
            // objectMessageFilterItem.
            get { return objectMessageFilterItem.Check; }
            set { objectMessageFilterItem.Check = value; }
        }

        /// <summary>
        /// Object Partition function
        /// </summary>
        public bool ObjectPartitionFunction
        {
            get { return objectPartitionFunction.Check; }
            set { objectPartitionFunction.Check = value; }
        }

        /// <summary>
        /// Object - Partition scheme
        /// </summary>
        public bool ObjectPartitionScheme
        {
            get { return objectPartitionScheme.Check; }
            set { objectPartitionScheme.Check = value; }
        }

        /// <summary>
        /// Object - Procedure
        /// </summary>
        public bool ObjectProcedure
        {
            get { return objectProcedure.Check; }
            set { objectProcedure.Check = value; }
        }

        /// <summary>
        /// Object - Queue
        /// </summary>
        public bool ObjectQueue
        {
            get { return objectQueue.Check; }
            set { objectQueue.Check = value; }
        }

        /// <summary>
        /// Object Remote service binding
        /// </summary>
        public bool ObjectRemoteServiceBinding
        {
            get { return objectRemoteServiceBinding.Check; }
            set { objectRemoteServiceBinding.Check = value; }
        }

        /// <summary>
        /// Object - Role
        /// </summary>
        public bool ObjectRole
        {
            get { return objectRole.Check; }
            set { objectRole.Check = value; }
        }

        /// <summary>
        /// Object - Route
        /// </summary>
        public bool ObjectRoute
        {
            get { return objectRoute.Check; }
            set { objectRoute.Check = value; }
        }

        /// <summary>
        /// Object - Rule
        /// </summary>
        public bool ObjectRule
        {
            get { return objectRule.Check; }
            set { objectRule.Check = value; }
        }

        /// <summary>
        /// Object - Schema
        /// </summary>
        public bool ObjectSchema
        {
            get { return objectSchema.Check; }
            set { objectSchema.Check = value; }
        }

        /// <summary>
        /// Object - Service
        /// </summary>
        public bool ObjectService
        {
            get { return objectService.Check; }
            set { objectService.Check = value; }
        }

        /// <summary>
        /// Object - Synonym
        /// </summary>
        public bool ObjectSynonym
        {
            get { return objectSynonym.Check; }
            set { objectSynonym.Check = value; }
        }

        /// <summary>
        /// Object - Table
        /// </summary>
        public bool ObjectTable
        {
            get { return objectTable.Check; }
            set { objectTable.Check = value; }
        }

        /// <summary>
        /// Object - Trigger
        /// </summary>
        public bool ObjectTrigger
        {
            get { return objectTrigger.Check; }
            set { objectTrigger.Check = value; }
        }

        /// <summary>
        /// Object - user
        /// </summary>
        public bool ObjectUser
        {
            get { return objectUser.Check; }
            set { objectUser.Check = value; }
        }

        /// <summary>
        /// Object - View
        /// </summary>
        public bool ObjectView
        {
            get { return objectView.Check; }
            set { objectView.Check = value; }
        }

        /// <summary>
        /// Object. XML shcema collection
        /// </summary>
        public bool ObjectXmlSchemaCollection
        {
            get { return objectXmlSchemaCollection.Check; }
            set { objectXmlSchemaCollection.Check = value; }
        }

        /// <summary>
        /// The entry behind this property has the Type "FulltextStoplist" rather than its enum
        /// name, because of the special case in the ObjectFilterItem constructor.
        /// </summary>
        public bool ObjectFulltextStoplist
        {
            get { return objectFulltextStoplist.Check; }
            set { objectFulltextStoplist.Check = value; }
        }

        public bool ObjectSearchPropertyList
        {
            get { return objectSearchPropertyList.Check; }
            set { objectSearchPropertyList.Check = value; }
        }

        public bool ObjectSequence
        {
            get { return objectSequence.Check; }
            set { objectSequence.Check = value; }
        }

        public bool ObjectExternalDataSource
        {
            get { return objectExternalDataSource.Check; }
            set { objectExternalDataSource.Check = value; }
        }

        public bool ObjectExternalFileFormat
        {
            get { return objectExternalFileFormat.Check; }
            set { objectExternalFileFormat.Check = value; }
        }

        public ObjectFilterItemCollection()
        {
            // Status entries are always included here because Fill is given true.
            Fill(true);
            fTable = new DataTable();
            // The column order must match the order of values in the Rows.Add call in
            // EvaluateCatalogObject.
            fTable.Columns.Add("SourceObject", typeof(string));
            fTable.Columns.Add("DestinationObject", typeof(string));
            fTable.Columns.Add("SourceSchema", typeof(string));
            fTable.Columns.Add("DestinationSchema", typeof(string));
            fTable.Columns.Add("Schema", typeof(string));
        }

        /// <summary>
        /// Fill engine filter
        /// </summary>
        private void Fill(bool showStatus)
        {
            // The all-objects entry uses SqlNone. Its Type is that enum's name, its version group
            // is Sql2005, and Enabled only needs a non-empty catalog.
            allObjectsItem = new ObjectFilterItem(true, SqlObjClass.SqlNone, "All objects");
            // This shares the objectItems list itself, not a copy, so later additions show up in
            // both.
            allObjectsItem.Items = objectItems;

            // Fill only appends, so calling it twice would add each entry again. The constructor
            // calls it exactly once.
            if (showStatus)
            {
                statusItems.Add(diffDifferent);
                statusItems.Add(diffSourceOnly);
                statusItems.Add(diffDestinationOnly);
                statusItems.Add(diffIdentical);
            }

            // 2005 version
            objectItems.Add(objectDataFilterItem);
            // The order of these calls sets the order of ObjectItems, Items, the Export output and
            // the applied snapshot.
            objectItems.Add(objectDefault);
            objectItems.Add(objectFulltextCatalog);
            objectItems.Add(objectFunction);
            objectItems.Add(objectProcedure);
            objectItems.Add(objectRole);
            objectItems.Add(objectRule);
            objectItems.Add(objectTable);
            objectItems.Add(objectTrigger);
            objectItems.Add(objectUser);
            objectItems.Add(objectView);
            objectItems.Add(objectAssembly);
            objectItems.Add(objectContract);
            objectItems.Add(objectCredential);
            objectItems.Add(objectDDLTrigger);
            objectItems.Add(objectEventNotification);
            objectItems.Add(objectExternalDataSource);
            objectItems.Add(objectExternalFileFormat);
            objectItems.Add(objectFulltextStoplist);
            objectItems.Add(objectMessageFilterItem);
            objectItems.Add(objectPartitionFunction);
            objectItems.Add(objectPartitionScheme);
            objectItems.Add(objectQueue);
            objectItems.Add(objectRemoteServiceBinding);
            objectItems.Add(objectRoute);
            objectItems.Add(objectSchema);
            objectItems.Add(objectService);
            objectItems.Add(objectSearchPropertyList);
            objectItems.Add(objectSequence);
            objectItems.Add(objectSynonym);
            objectItems.Add(objectXmlSchemaCollection);
        }

        /// <summary>
        /// Export
        /// </summary>
        /// <returns>Filter in xml format</returns>
        public string Export()
        {
            // Writes the all-objects entry first, then every status and object entry. Each one is
            // an ObjectFilter element that Import can match by Type.
            string res = "<ObjectsFilter>\r\n";
            res += AllObjectsItem.AsXml;
            foreach (ObjectFilterItem fi in Items)
            {
                res += fi.AsXml;
            }
            res += "\r\n</ObjectsFilter>";
            return res;
        }

        /// <summary>
        /// Import filter
        /// </summary>
        /// <param name="filename">Filename</param>
        public void Import(string filename)
        {
            XmlDocument xd = new XmlDocument();
            // With no resolver, loading does not fetch DTDs or entities that the file references.
            xd.XmlResolver = null;
            xd.Load(filename);

            // Only ObjectFilter elements directly under a root ObjectsFilter element are read.
            // Entries absent from the file keep their current settings.
            XmlNodeList nl = xd.SelectNodes("ObjectsFilter/ObjectFilter");
            foreach (XmlNode n in nl)
            {
                // The all-objects entry is matched first by its Type, ignoring case, and then
                // skips the item loop. Elements without a Type attribute are ignored.
                if (n.Attributes["Type"] != null && string.Compare(n.Attributes["Type"].Value, AllObjectsItem.Type, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    AllObjectsItem.FromXml(n);
                    continue;
                }

                foreach (ObjectFilterItem fi in Items)
                {
                    // Every entry whose Type matches is updated, and elements that match no entry
                    // are ignored.
                    if (n.Attributes["Type"] != null && string.Compare(n.Attributes["Type"].Value, fi.Type, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        fi.FromXml(n);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for an unchecked entry, even when the caller's running result is true. A
        /// checked entry with no condition returns that running result. Otherwise it returns
        /// whether the object fits the parsed condition, whatever defaultFilterMatch was.
        /// </summary>
        public bool EvaluateCatalogObject(ObjectFilterItem filterItem, CatalogObject co, bool defaultFilterMatch)
        {
            if (filterItem.Check == false)
            {
                return false;
            }
            if (string.IsNullOrEmpty(filterItem.FilterCondition))
            {
                return defaultFilterMatch;
            }

            // Clearing the table first ensures row 0 is always the current object.
            fTable.Rows.Clear();
            // For a side the object lacks, the other side's value is used. Example: an object only
            // in the destination, named Orders with owner dbo, gives SourceObject =
            // DestinationObject = Orders and SourceSchema = DestinationSchema = dbo, so a
            // condition on either side still sees a name.
            fTable.Rows.Add(new object[] { co.InDestinationOnly ? co.NameDestination : co.NameSource, // SourceObject
                                           co.InSourceOnly ? co.NameSource : co.NameDestination, // DestinationObject
                                           co.InDestinationOnly ? co.OwnerDestination : co.OwnerSource, // SourceSchema
                                           co.InSourceOnly ? co.OwnerSource : co.OwnerDestination, // DestinationSchema
                                           co.Schema 
                                      });

            OperandValue[] paramsValues;
            // The condition string is parsed on every call. The columns of the table's view are
            // the properties the evaluator can resolve.
            var filterCondition = CriteriaOperator.Parse(filterItem.FilterCondition, out paramsValues);
            fEvaluator = new ExpressionEvaluator(((ITypedList)fTable.DefaultView).GetItemProperties(null), filterCondition, false);
            // Fit tests the single row through the default view, so the condition sees the five
            // string columns.
            return fEvaluator.Fit(fTable.DefaultView[0]);
        }

        public bool CheckCatalogObject(CatalogObject co)
        {
            // Starts false and is raised only by the status pass. With no status entries in the
            // snapshot, only a non-empty condition that the object fits can make the result true.
            bool check = false;

            // Objects that did not match the earlier filter, or were not compared, are rejected
            // before any entry is consulted.
            if (co == null || !co.FilterMatched || !co.Compared)
            {
                return false;
            }

            foreach (ObjectFilterItem filterItem in appliedObjectFilter)
            {
                bool checkItem = true;
                // Non-status entries are skipped in this pass. A status entry that does not match
                // the object's status leaves checkItem true, while a matching one contributes its
                // own Check, and an unchecked match rejects the object at once. Example: a
                // Different object with the Different entry unchecked returns false here.
                if (filterItem.IsStatusFilterItem)
                {
                    if (filterItem.IsStatusNotEqualFilterItem && co.Different)
                    {
                        checkItem = filterItem.Check;
                    }
                    else if (filterItem.IsStatusEqualFilterItem && co.Equal)
                    {
                        checkItem = filterItem.Check;
                    }
                    else if (filterItem.IsStatusMissingFilterItem && co.InSourceOnly)
                    {
                        checkItem = filterItem.Check;
                    }
                    else if (filterItem.IsStatusAddedFilterItem && co.InDestinationOnly)
                    {
                        checkItem = filterItem.Check;
                    }

                    check = checkItem;
                    if (check == false)
                    {
                        return false; // status with check not true
                    }
                }
            }

            // all objects first
            check = EvaluateCatalogObject(appliedAllObjectsItem, co, check);

            // The all-objects step just above must come first, and BuildFilterConditions must have
            // run, since appliedAllObjectsItem is set only there. Only entries whose Type equals
            // the object's ObjectType, ignoring case, are evaluated, and each receives the running
            // result as its default.
            foreach (ObjectFilterItem filterItem in appliedObjectFilter)
            {
                if (string.Compare(filterItem.Type, co.ObjectType, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    check = EvaluateCatalogObject(filterItem, co, check);
                }

                // The loop ends after the first iteration that leaves check false, so no later
                // entry can turn the result back to true.
                if (check == false)
                {
                    break;
                }
            }

            return check;
        }

        public void BuildFilterConditions()
        {
            // The flag is always true, so every call rebuilds the snapshot from scratch.
            var fillObjectFilter = true;

            if (fillObjectFilter)
            {
                appliedObjectFilter.Clear();
                // The copies take Check and FilterCondition as they are at this moment. Later
                // edits to the live entries do not reach CheckCatalogObject until the next call.
                appliedAllObjectsItem = new ObjectFilterItem(allObjectsItem.Check, ((SqlObjClass)allObjectsItem.ObjType), allObjectsItem.Category);
                appliedAllObjectsItem.FilterCondition = allObjectsItem.FilterCondition;
                foreach (var filterItem in this.Items)
                {
                    ObjectFilterItem applFilterItem;
                    // Object entries are rebuilt from their class and status entries from their
                    // name and image. This rebuild re-derives their type strings, categories and
                    // status flags instead of copying them.
                    if (filterItem.HasObjectType)
                    {
                        applFilterItem = new ObjectFilterItem(filterItem.Check, ((SqlObjClass)filterItem.ObjType), filterItem.Category);
                    } else
                    {
                        applFilterItem = new ObjectFilterItem(filterItem.Check, filterItem.Type, filterItem.Image);
                    }
                    applFilterItem.FilterCondition = filterItem.FilterCondition;
                    appliedObjectFilter.Add(applFilterItem);
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Setting the field to null makes a repeated Dispose do nothing.
            if (fTable != null)
            {
                fTable.Dispose();
                fTable = null;
            }
        }
    }
}
