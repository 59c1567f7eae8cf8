/*
 * Compares two ordered element collections and returns one ElementComparisonResult per matched or
 * unmatched element. A collection with no key names is paired by position; otherwise each
 * element's key property values are used to find its partner. Elements found only in the second
 * collection are compared against null with the reverse flag inverted, so their LeftOnly status
 * comes out as the opposite side. Every pairing goes through ElementEx.CompareWith, which recurses
 * into child collections and shares the ElementCmp progress state.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisCompareEngine
{
    public static class ElementCollectionEx
    {
        internal static ElementComparisonResult[] CompareWith(this SelsaRen.Common.SsisLoader.ElementCollection me, SelsaRen.Common.SsisLoader.ElementCollection collection, bool reverseComparison, ElementCmp meCmp)
        {
            // The left collection's KeyNames decide the mode for both sides; the right
            // collection's key names are never consulted.
            if (me.KeyNames.Length == 0)
                return CompareByIndexWith(me, collection, reverseComparison, meCmp);

            return CompareByKeyWith(me, collection, reverseComparison, meCmp);
        }

        /// <summary>
        /// Pairs elements by position. With 3 left and 5 right elements, indices 0 to 2 are
        /// compared pairwise, and right indices 3 and 4 are reported as right-only when
        /// reverseComparison is false. A null right collection makes every left element left-only.
        /// </summary>
        internal static ElementComparisonResult[] CompareByIndexWith(this SelsaRen.Common.SsisLoader.ElementCollection me, SelsaRen.Common.SsisLoader.ElementCollection collection, bool reverseComparison, ElementCmp meCmp)
        {
            List<ElementComparisonResult> results = new List<ElementComparisonResult>();
            // All results in this mode share one empty key table, since elements paired by
            // position carry no keys.
            KeyHashtable comparisonKeys = new KeyHashtable();
            int maxCount = me.Count;
            for (int i = 0; i < maxCount; i++)
            {
                results.Add(me[i].CompareWith(me.FindElement(collection, i), comparisonKeys, reverseComparison, meCmp));
            }
            if (collection != null)
            {
                for (int i = me.Count; i < collection.Count; i++)
                {
                    // The reverse flag is inverted so the LeftOnly status computed for a
                    // right-side element is flipped to the opposite side.
                    results.Add(collection[i].CompareWith(null, comparisonKeys, !reverseComparison, meCmp));
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Each left element is matched to the first right element whose key values equal its own
        /// under ComparisonOperator.EqualValues, so left elements with duplicate keys all pair with
        /// that same first match. Ignored elements are skipped on both sides.
        /// </summary>
        internal static ElementComparisonResult[] CompareByKeyWith(this SelsaRen.Common.SsisLoader.ElementCollection me, SelsaRen.Common.SsisLoader.ElementCollection collection, bool reverseComparison, ElementCmp meCmp)
        {
            List<ElementComparisonResult> results = new List<ElementComparisonResult>();
            foreach (SelsaRen.Common.SsisLoader.Element element in me)
            {
                if (IsIgnoreElement(element))
                    continue;

                KeyHashtable comparisonKeys = element.GetKeyValues(me.KeyNames);
                results.Add(element.CompareWith(me.FindElement(collection, comparisonKeys), comparisonKeys, reverseComparison, meCmp));
            }
            if (collection != null)
            {
                foreach (SelsaRen.Common.SsisLoader.Element element in collection)
                {
                    if (IsIgnoreElement(element))
                        continue;

                    // Right elements are keyed with the left collection's key names, so both sides
                    // are looked up by the same keys.
                    KeyHashtable comparisonKeys = element.GetKeyValues(me.KeyNames);
                    // The lookup searches the whole left collection, ignored elements included, so
                    // a right element is reported only when no left element has equal keys.
                    if (me.FindElement(comparisonKeys) == null)
                    {
                        results.Add(element.CompareWith(null, comparisonKeys, !reverseComparison, meCmp));
                    }
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// The five names are matched case-insensitively, and only against named elements; other
        /// element kinds are never ignored. Only the key-based path consults this list.
        /// </summary>
        internal static bool IsIgnoreElement(SelsaRen.Common.SsisLoader.Element element)
        {
            SelsaRen.Common.SsisLoader.NamedElement namedElement = element as SelsaRen.Common.SsisLoader.NamedElement;
            if (namedElement != null)
            {
                if (namedElement.Name.Equals("RowCountIn", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                if (namedElement.Name.Equals("LoopDuration", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                if (namedElement.Name.Equals("CacheOutput", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                if (namedElement.Name.Equals("CollectionCacheFileNameOutput", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                if (namedElement.Name.Equals("StartingEvent", StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null instead of throwing when the index is past the end, which is how positional
        /// pairing detects a missing partner.
        /// </summary>
        internal static SelsaRen.Common.SsisLoader.Element FindElement(this SelsaRen.Common.SsisLoader.ElementCollection me, int index)
        {
            if (index >= me.Count)
                return null;
            return me[index];
        }

        /// <summary>
        /// Linear scan that returns the first element whose properties match all the key values, or
        /// null when none matches.
        /// </summary>
        internal static  SelsaRen.Common.SsisLoader.Element FindElement(this SelsaRen.Common.SsisLoader.ElementCollection me, KeyHashtable keyValues)
        {
            foreach (SelsaRen.Common.SsisLoader.Element element in me)
            {
                if (element.HasKeyValues(keyValues))
                    return element;
            }
            return null;
        }

        /// <summary>
        /// The receiver is not used; this overload only guards against a null collection.
        /// </summary>
        internal static SelsaRen.Common.SsisLoader.Element FindElement(this SelsaRen.Common.SsisLoader.ElementCollection me, SelsaRen.Common.SsisLoader.ElementCollection collection, int index)
        {
            if (collection == null)
                return null;
            return collection.FindElement(index);
        }

        internal static SelsaRen.Common.SsisLoader.Element FindElement(this SelsaRen.Common.SsisLoader.ElementCollection me, SelsaRen.Common.SsisLoader.ElementCollection collection, KeyHashtable keyValues)
        {
            if (collection == null)
                return null;
            return collection.FindElement(keyValues);
        }
    }


    public class ElementCollectionCmp
    {
    }
}
