/*
 * Compares two property maps by name and produces one PropertyComparisonResult per property on
 * either side, except for the ignored names. Left properties are compared with their right
 * counterpart, or with null. Right-only properties are compared with null and the reverse flag
 * inverted, so they come out as the other side. Each pair is compared by Property.CompareWith.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisCompareEngine
{
    public static class PropertyHashTableEx
    {
        internal static PropertyComparisonResult[] CompareWith(this SelsaRen.Common.SsisLoader.PropertyHashTable me, SelsaRen.Common.SsisLoader.PropertyHashTable properties, bool reverseComparison, string elementTypeName)
        {
            List<PropertyComparisonResult> results = new List<PropertyComparisonResult>();

            foreach (string propertyName in me.Keys)
            {
                // These properties are skipped on both sides, so differences in them never change
                // an element's status.
                if (IsIgnoreProperty(propertyName))
                    continue;
                results.Add(me[propertyName].CompareWith(me.FindProperty(properties, propertyName), reverseComparison));
            }
            if (properties != null)
            {
                foreach (string propertyName in properties.Keys)
                {
                    if (IsIgnoreProperty(propertyName))
                        continue;
                    // Right properties whose name exists on the left were already handled in the
                    // first loop.
                    if (me.FindProperty(propertyName) == null)
                    {
                        results.Add(properties[propertyName].CompareWith(null, !reverseComparison));
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Matching uses the invariant culture and ignores case, so "id" and "Id" are ignored as
        /// well as "ID".
        /// </summary>
        internal static bool IsIgnoreProperty(string name)
        {
            if (name.Equals("LineageID", StringComparison.InvariantCultureIgnoreCase))
                return true;
            if (name.Equals("ID", StringComparison.InvariantCultureIgnoreCase))
                return true;
            if (name.Equals("TimeStamp", StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// Returns null instead of throwing for an absent name, which the callers treat as having
        /// no counterpart.
        /// </summary>
        internal static SelsaRen.Common.SsisLoader.Property FindProperty(this SelsaRen.Common.SsisLoader.PropertyHashTable me, string name)
        {
            if (!me.ContainsKey(name))
                return null;
            return me[name];
        }

        internal static SelsaRen.Common.SsisLoader.Property FindProperty(this SelsaRen.Common.SsisLoader.PropertyHashTable me, SelsaRen.Common.SsisLoader.PropertyHashTable properties, string name)
        {
            if (properties == null)
                return null;
            return properties.FindProperty(name);
        }
    }

    public class PropertyHashTableCmp
    {
    }
}
