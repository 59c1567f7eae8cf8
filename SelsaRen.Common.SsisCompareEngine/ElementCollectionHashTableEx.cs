/*
 * Compares two maps of named element groups and produces one result array per group name,
 * delegating each group to ElementCollectionEx.CompareWith. Groups present only on the right are
 * compared against null with the reverse flag inverted. Group lookups return null rather than
 * throwing for an absent name or a null map. Progress on the shared ElementCmp advances once per
 * left-side group, but only while the comparison is at the top element level.
 */
using System;

namespace SelsaRen.Common.SsisCompareEngine
{
    public static class ElementCollectionHashTableEx
    {
        internal static ElementComparisonResultArrayHashTable CompareWith(this SelsaRen.Common.SsisLoader.ElementCollectionHashTable me, SelsaRen.Common.SsisLoader.ElementCollectionHashTable elementGroups, bool reverseComparison, string elementTypeName, ElementCmp meCmp)
        {
            ElementComparisonResultArrayHashTable result = new ElementComparisonResultArrayHashTable();

            foreach (string elementGroupName in me.Keys)
            {
                result[elementGroupName] = me[elementGroupName].CompareWith(me.FindElementGroup(elementGroups, elementGroupName), reverseComparison, meCmp);
                // Level 1 means these groups belong to the top element, which matches the count
                // ElementEx.CompareWith passes to SetMax; right-only groups do not advance
                // progress.
                if(meCmp.Level == 1){
                    meCmp.IncProgress();
                }
            }

            if (elementGroups != null)
            {
                foreach (string elementGroupName in elementGroups.Keys)
                {
                    // Groups whose name exists on the left were already compared in the first loop
                    // and are skipped here.
                    if (me.FindElementGroup(elementGroupName) == null)
                    {
                        result[elementGroupName] = elementGroups[elementGroupName].CompareWith(null, !reverseComparison, meCmp);
                    }
                }
            }
            return result;
        }

        internal static SelsaRen.Common.SsisLoader.ElementCollection FindElementGroup(this SelsaRen.Common.SsisLoader.ElementCollectionHashTable me, string name)
        {
            if (!me.ContainsKey(name))
                return null;
            return me[name];
        }

        internal static SelsaRen.Common.SsisLoader.ElementCollection FindElementGroup(this SelsaRen.Common.SsisLoader.ElementCollectionHashTable me, SelsaRen.Common.SsisLoader.ElementCollectionHashTable elementGroups, string name)
        {
            if (elementGroups == null)
                return null;
            return (elementGroups).FindElementGroup(name);
        }

    }

    public class ElementCollectionHashTableCmp
    {
        readonly SelsaRen.Common.SsisLoader.SsisVersion version;
        public ElementCollectionHashTableCmp(SelsaRen.Common.SsisLoader.SsisVersion version)
        {
            this.version = version;
        }
        internal event EventHandler Increment;
        /// <summary>
        /// Raises Increment only when a handler is attached.
        /// </summary>
        void OnIncrement(EventArgs e)
        {
            if (Increment != null)
            {
                Increment(this, e);
            }
        }
    }
}
