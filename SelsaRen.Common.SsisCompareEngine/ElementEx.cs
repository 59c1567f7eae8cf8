/*
 * Compares one element with its counterpart, or with null when it has none, by comparing its
 * properties and then recursing into its child element groups, and folds those results into a
 * single status. Key helpers build and test the key property values used to pair elements across
 * collections. ElementCmp carries the recursion depth and progress hooks through the whole walk.
 * Its Level is mutable shared state, so one instance serves one comparison at a time.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SsisCompareEngine
{
    public static class ElementEx
    {
        /// <summary>
        /// Delegates to VirtualExtentionHelper so that the result subclass follows the element's
        /// runtime type.
        /// </summary>
        internal static ElementComparisonResult CreateElementComparisonResult(this SelsaRen.Common.SsisLoader.Element me, ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string inElementTypeName, string collectionName)
        {
            return VirtualExtentionHelper.CreateElementComparisonResult(me, status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, inElementTypeName, collectionName);
        }


        /// <summary>
        /// Level is raised on entry and lowered before returning, so it equals the nesting depth of
        /// the element being compared, with 1 for the top element.
        /// </summary>
        internal static ElementComparisonResult CompareWith(this SelsaRen.Common.SsisLoader.Element me, SelsaRen.Common.SsisLoader.Element element, KeyHashtable comparisonKeys, bool reverseComparison, ElementCmp meCmp)
        {
            meCmp.Level = meCmp.Level + 1;

            if(meCmp.Level == 1){
                // Counts one step for the property comparison plus one per child group. An element
                // with three groups gets SetMax(4), then one IncProgress after its properties and
                // three more from ElementCollectionHashTableEx while Level is still 1.
                meCmp.SetMax(me.Elements.Count + 1);
            }

            // LeftOnly remains when there is no counterpart, and CreateElementComparisonResult
            // flips it when reverseComparison is set.
            ComparisonStatus status = ComparisonStatus.LeftOnly;
            // Children are compared even when element is null, so the result tree lists every
            // property and sub-element of a one-sided element.
            PropertyComparisonResult[] propertyComparisonResults = me.Properties.CompareWith(element == null ? null : element.Properties, reverseComparison, me.ElementTypeName);
            if(meCmp.Level == 1){
                meCmp.IncProgress();
            }
            ElementComparisonResultArrayHashTable subElementComparisonResults = me.Elements.CompareWith(element == null ? null : element.Elements, reverseComparison, me.ElementTypeName, meCmp);

            // With a counterpart, the status is Equal unless a property result or a direct child
            // result is anything other than Equal, including left-only or right-only. Child
            // statuses already summarize their own subtrees, so one level of checks is enough.
            if (element != null)
            {
                status = ComparisonStatus.Equal;
                foreach (PropertyComparisonResult propertyComparisonResult in propertyComparisonResults)
                {
                    if (propertyComparisonResult.Status != ComparisonStatus.Equal)
                    {
                        status = ComparisonStatus.Different;
                        break;
                    }
                }
                if (status == ComparisonStatus.Equal)
                {
                    foreach (ElementComparisonResult[] subElementComparisonResultArray in subElementComparisonResults.Values)
                    {
                        foreach (ElementComparisonResult subElementComparisonResult in subElementComparisonResultArray)
                        {
                            if (subElementComparisonResult.Status != ComparisonStatus.Equal)
                            {
                                status = ComparisonStatus.Different;
                                break;
                            }
                        }
                        if (status != ComparisonStatus.Equal)
                            break;
                    }
                }
            }

            meCmp.Level = meCmp.Level - 1;
            return me.CreateElementComparisonResult(status, reverseComparison, comparisonKeys, propertyComparisonResults, subElementComparisonResults, me.ElementTypeName, me.CollectionName);
        }

        /// <summary>
        /// A key missing from the element's properties maps to null, so all elements that lack a
        /// key property share that null key.
        /// </summary>
        internal static KeyHashtable GetKeyValues(this SelsaRen.Common.SsisLoader.Element me, string[] keyNames)
        {
            KeyHashtable keyValues = new KeyHashtable();
            foreach (string key in keyNames)
            {
                keyValues[key] = me.Properties.ContainsKey(key) ? me.Properties[key].Value : null;
            }
            return keyValues;
        }

        /// <summary>
        /// Missing properties count as null, and values are compared with
        /// ComparisonOperator.EqualValues, so the current string options and numeric widening apply
        /// to key matching. An empty key table matches every element.
        /// </summary>
        internal static bool HasKeyValues(this SelsaRen.Common.SsisLoader.Element me, KeyHashtable keyValues)
        {
            foreach (KeyValuePair<string, object> tuple in keyValues)
            {
                if (!ComparisonOperator.EqualValues(me.Properties.ContainsKey(tuple.Key) ? me.Properties[tuple.Key].Value : null, tuple.Value))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Base progress sink whose hooks do nothing; derived types override SetMax and IncProgress to
    /// report progress.
    /// </summary>
    public class ElementCmp
    {
        public int Level { get; set; }

        internal virtual void SetMax(int value)
        {
        }

        internal virtual void IncProgress()
        {
        }
    }
}
