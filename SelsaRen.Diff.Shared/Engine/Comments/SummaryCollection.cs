/*
 * Collects script summaries, either plain strings or Summary objects, in insertion order, and
 * drops duplicates using a text key built from the caption and the object keys. Entries live in a
 * SortedList keyed by a running counter, so enumeration, the list getters and GetSummaries return
 * them in the order they were added. GetObjectOrder gives objects without a positive Order a
 * per-class band plus a running counter, and negates it for drop-like actions. Sorting by TopOrder
 * therefore puts drops before creates, and SaveSummariesToFile writes the summaries in that sorted
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    public class SummaryCollection : ISummaryCollection
    {
        public SummaryCollection()
        {
        }

        internal SortedList Summaries
        {
            get 
            { 
                return summaryCollection; 
            }
        }

        /// <summary>
        /// Keyed by maxSummary, a counter starting at 1, so key order equals insertion order; each
        /// value is either a Summary or a plain string.
        /// </summary>
        private SortedList summaryCollection = new SortedList();

        /// <summary>
        /// Key of the last entry added; Clear resets it to 0.
        /// </summary>
        private int maxSummary = 0;
        /// <summary>
        /// Running count used as the low part of computed orders. Every Add overload except the
        /// sub-object one increments it, and Clear does not reset it.
        /// </summary>
        private int maxTop = 0;

        /// <summary>
        /// Used as a set of dedup keys built by UpdateSummaryKey; every stored value is an empty
        /// string.
        /// </summary>
        private SortedList<string, string> summaryKeys = new SortedList<string, string>();

        #region ISummaryCollection Members

        public void Add(Summary summary)
        {
            if (summary == null)
                return;

            // A repeat of the same caption for the same objects is dropped silently, and neither
            // counter advances.
            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject))
                return;

            maxSummary++;
            maxTop++;
            summaryCollection.Add(maxSummary, summary);
        }

        public void Add(Summary summary, int sign)
        {
            if (summary == null)
                return;

            if (!UpdateSummaryKey(summary.Caption, summary.TopObject, summary.SubObject))
                return;

            maxSummary++;
            maxTop++;
            // maxTop was already incremented, so the computed order includes this entry: a table
            // with Order 0 and maxTop now 1 gets 40 * 2^32 + 1 = 171798691841, negated to
            // -171798691841 when sign is not positive.
            if (null != summary.TopObject)
                summary.TopOrder = GetObjectOrder(sign > 0 ? ScriptActionType.Create : ScriptActionType.Drop, summary.TopObject);
            if (null != summary.SubObject)
                summary.SubOrder = (summary.TopOrder > 0) ? 1 : -1;
            summaryCollection.Add(maxSummary, summary);
        }

        public bool SaveSummariesToFile(string filePath)
        {
            // Holds only the Summary entries and is taken before the Count check; plain strings
            // are appended separately below.
            Summary[] summaryList = this.summaryCollection.GetValueList().OfType<Summary>().ToArray();

            // Nothing is written for an empty collection, which also keeps Aggregate below from
            // throwing on an empty sequence.
            if (this.Count <= 0)
                return false;

           // Sorting by TopOrder puts drops (negative orders) before creates, reverse-ranked, for
           // example -3 before -1 before 2. Plain string entries carry no order and follow in
           // insertion order.
           string summaries = summaryList.OrderBy(s => s.TopOrder).Select(s => s.Caption).Concat(this.summaryCollection.GetValueList().OfType<string>()).Aggregate((x, y) => x = x + Environment.NewLine + y);

           // OrderBy is stable, so summaries with equal TopOrder keep their insertion order; any
           // existing file at the path is replaced.
           File.WriteAllText(filePath, summaries);

           return true;
        }

        /// <summary>
        /// Plain strings carry no object or order and are stored as is; null or empty text is
        /// ignored.
        /// </summary>
        public void Add(string summary)
        {
            if (string.IsNullOrEmpty(summary))
                return;

            if (!UpdateSummaryKey(summary, null, null))
                return;

            maxSummary++;
            maxTop++;
            summaryCollection.Add(maxSummary, summary);
        }
        /// <summary>
        /// Requires a non-null topObject, because GetObjectOrder reads its Order and its class.
        /// </summary>
        public void Add(string summary, ScriptActionType action, SqlObject topObject)
        {
            if (string.IsNullOrEmpty(summary))
                return;

            if (!UpdateSummaryKey(summary, topObject, null))
                return;

            maxSummary++;
            // Unlike the other Add overloads, this one reads maxTop before incrementing it at the
            // end: with maxTop 3, a table with Order 0 and a Create action gets 40 * 2^32 + 3.
            long objectOrder = GetObjectOrder(action, topObject);
            Summary sum = new Summary(objectOrder, summary, action, topObject);
            sum.UpdateSubOrder();
            // For permission, role-member, CHECK-state and authorization actions the sub order
            // takes the sign of the top order, so a DropPermissions entry with a negative TopOrder
            // also gets a negative SubOrder.
            if (action == ScriptActionType.DropPermissions || action == ScriptActionType.AddPermissions
                || action == ScriptActionType.AddRoleMembers || action == ScriptActionType.DropRoleMembers
                || action == ScriptActionType.ChangeCHECKState || action == ScriptActionType.ChangeNOCHECKState
                || action == ScriptActionType.AlterAuthorization)
                sum.SubOrder = sum.SubOrder * (sum.TopOrder >= 0 ? 1 : -1);
            summaryCollection.Add(maxSummary, sum);
            maxTop++;

        }
        /// <summary>
        /// Returns -1 for the same four drop-like actions whose orders GetObjectOrder negates, and
        /// 1 for every other action.
        /// </summary>
        public static int GetSign(ScriptActionType action)
        {
            switch(action)
            {
                case ScriptActionType.Drop:
                case ScriptActionType.Unbind:
                case ScriptActionType.DropRoleMembers:
                case ScriptActionType.DropPermissions:
                    return -1;
                default:
                    return 1;
            }
        }


        /// <summary>
        /// Public entry to GetObjectOrder; for objects without a positive Order the result depends
        /// on the current maxTop.
        /// </summary>
        public long FindOrder(ScriptActionType action, SqlObject topObject)
        {
            return GetObjectOrder(action, topObject);
        }

        /// <summary>
        /// A positive Order on the object is used as is. Otherwise the order is a class band times
        /// 2^32 plus maxTop, so the band sets the rank and maxTop separates objects within a band.
        /// For example, a View with Order 0 and maxTop 7 gets 190000010 * 2^32 + 7.
        /// </summary>
        private long GetObjectOrder(ScriptActionType action, SqlObject topObject)
        {
            long objectOrder = topObject.Order;
            if (objectOrder <= 0)
            {
                uint orderBase = 0;

                switch (topObject.ObjectClass)
                {
                    case SqlObjClass.Database: 
                        orderBase = 1;
                        break;
                    case SqlObjClass.User:
                        orderBase = 2;
                        break;
                    case SqlObjClass.Role:
                        orderBase = 3;
                        break;
                    case SqlObjClass.ApplicationRole:
                        orderBase = 3;
                        break;
                    case SqlObjClass.Schema:
                        orderBase = 4;
                        break;
                    case SqlObjClass.ExternalFileFormat:
                        orderBase = 5;
                        break;
                    case SqlObjClass.ExtendedProperty:
                        orderBase = 6;
                        break;
                    case SqlObjClass.DatabaseScopedConfiguration:
                        orderBase = 7;
                        break;
                    case SqlObjClass.XmlSchemaCollection:
                        orderBase = 8;
                        break;
                    case SqlObjClass.Assembly:
                        orderBase = 9;
                        break;
                    case SqlObjClass.Rename:
                        orderBase = 10;
                        break;
                    case SqlObjClass.WMName:
                        orderBase = 11;
                        break;
                    case SqlObjClass.AggregateFunction:
                        orderBase = 12;
                        break;
                    case SqlObjClass.ExternalTable:
                        orderBase = 13;
                        break;
                    case SqlObjClass.PartitionFunction:
                        orderBase = 14;
                        break;
                    case SqlObjClass.PartitionScheme:
                        orderBase = 15;
                        break;
                    case SqlObjClass.Rule:
                        orderBase = 33;
                        break;
                    case SqlObjClass.Default:
                        orderBase = 33;
                        break;
                    case SqlObjClass.UserDefinedType:
                        orderBase = 34;
                        break;
                    case SqlObjClass.Trigger:
                        orderBase = 210000000;
                        break;
                    case SqlObjClass.Procedure:
                        orderBase = 200000010;
                        break;
                    case SqlObjClass.View:
                        orderBase = 190000010;
                        break;
                    case SqlObjClass.NONE_Unknown:
                        orderBase = 300000010;
                        break;
                    default:
                        orderBase = 40;
                        break;
                }

                // The product fits in a long even for the largest band, since 300000010 * 2^32 is
                // about 1.3e18. Unlisted classes fall to band 40; Role shares a band with
                // ApplicationRole, and Rule shares one with Default.
                objectOrder = (orderBase * 0x100000000L) + maxTop;
            }

            switch (action)
            {
                case ScriptActionType.Drop:
                case ScriptActionType.Unbind:
                case ScriptActionType.DropRoleMembers:
                case ScriptActionType.DropPermissions:
                    // Drop-like actions are negated, so in an ascending sort they precede all
                    // creates and larger bands come first: a trigger drop at -210000000 * 2^32
                    // sorts before a table drop at -40 * 2^32.
                    objectOrder *= -1;
                    break;
            }

            return objectOrder;
        }

        public int ActionSignModifier
        {
            get
            {
                return this.actionSignModifier;
            }
            set 
            {
                // Any positive value stores 1, and anything else, zero included, stores -1.
                this.actionSignModifier = value > 0 ? 1 : -1; 
            }
        }

        private int actionSignModifier = 1;

        /// <summary>
        /// Builds a dedup key from the caption and the top and sub object keys and records it;
        /// returns true only the first time a key is seen.
        /// </summary>
        bool UpdateSummaryKey(string summary, SqlObject sqlObject, SqlSubObject sqlSubObject)
        {
            string caption = string.Format(System.Globalization.CultureInfo.InvariantCulture
                , "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, sqlSubObject == null ? string.Empty : sqlSubObject.Key);

            if (sqlSubObject != null && sqlSubObject is SqlExProperty)
            {
                // Extended properties are keyed by their Name instead of their Key.
                SqlExProperty exProp = sqlSubObject as SqlExProperty;
                caption = string.Format(System.Globalization.CultureInfo.InvariantCulture
                    , "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, exProp.Name);
            }

            else
                caption = string.Format(System.Globalization.CultureInfo.InvariantCulture
                    , "{0}{1}{2}", summary, sqlObject == null ? string.Empty : sqlObject.Key, sqlSubObject == null ? string.Empty : sqlSubObject.Key);



            if (!summaryKeys.ContainsKey(caption))
            {
                summaryKeys.Add(caption, string.Empty);
                return true;
            }
            return false;
        }

        public void Add(string summary
                        , ScriptActionType action
                        , SqlSubObject subObject)
        {
            if (string.IsNullOrEmpty(summary))
                return;

            // subObject must be non-null and its Parent must be a SqlObject; otherwise the cast
            // gives null and FindOrder throws when it reads the parent's Order.
            if (!UpdateSummaryKey(summary, subObject.Parent as SqlObject, subObject))
                return;

            maxSummary++;
            // The computed order is multiplied by ActionSignModifier, so with the modifier at -1 a
            // Create gets a negative order and a Drop a positive one. This overload does not
            // advance maxTop.
            long objectOrder = FindOrder(action, subObject.Parent as SqlObject) * ActionSignModifier;
            Summary sum = new Summary(objectOrder, summary, action, subObject.Parent as SqlObject, subObject);
            // The constructor already took a sub order from the shared counter; this call replaces
            // it with the next value.
            sum.UpdateSubOrder();
            summaryCollection.Add(maxSummary, sum);
        }

        public int Count
        {
            get
            {
                // Counts Summary and string entries alike.
                return this.summaryCollection.Count;
            }
        }

        public void Clear()
        {
            // maxTop and ActionSignModifier are not reset, so orders computed after Clear continue
            // from the old maxTop.
            this.summaryCollection.Clear();
            this.maxSummary = 0;
            summaryKeys.Clear();

        }

        public IEnumerator GetEnumerator()
        {
            // Yields the stored values, Summary objects and strings mixed, in insertion order.
            return this.summaryCollection.GetValueList().GetEnumerator();
        }

        public string[] GetSummariesList()
        {
            if (this.Count <= 0)
                return new string[0];

            string[] ret = new string[this.Count];
            int index = 0;
            foreach (int key in this.summaryCollection.GetKeyList())
            {
                object entry = this.summaryCollection[key];
                Summary sum = entry as Summary;
                // A Summary contributes its Caption, and a plain string entry contributes itself.
                ret[index] = sum != null ? sum.Caption : entry as string;
                index++;
            }
            return ret;
        }

        public Summary[] GetSummaryList()
        {
            if (this.Count <= 0)
                return new Summary[0];

            Summary[] ret = new Summary[this.Count];
            int index = 0;
            foreach (int key in this.summaryCollection.GetKeyList())
            {
                // The cast throws InvalidCastException if any plain string entry was added, so
                // this overload needs a collection filled only with Summary objects.
                Summary sum = (Summary)this.summaryCollection[key];
                ret[index] = sum;
                index++;
            }

            return ret;
        }

        public string GetSummaries()
        {
            string[] summaries = GetSummariesList();
            if (null == summaries || summaries.Length == 0)
                return "";
            StringBuilder allSummaries = new StringBuilder("");
            foreach (string summary in summaries)
            {
                // Every entry, the last one included, is followed by CRLF.
                allSummaries.AppendFormat("{0}\r\n", summary);
            }
            return allSummaries.ToString();
        }

        #endregion
    }
}
