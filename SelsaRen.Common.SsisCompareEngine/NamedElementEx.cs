/*
 * Builds the comparison result for a named element, picking the result type from the comparison
 * keys.
 */
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.SsisCompareEngine
{
	public static class NamedElementEx
	{
		// comparision *

        internal static ElementComparisonResult CreateElementComparisonResult(this NamedElement me, ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string inElementTypeName)
		{
			// Only results keyed by "Name" become NamedElementComparisonResult, the type whose
			// ElementName the writers print; all others are plain ElementComparisonResult.
			if (!comparisonKeys.ContainsKey("Name"))
			{
				return new ElementComparisonResult(status,reverse,comparisonKeys,propertyComparisonResults,elementComparisonResults, inElementTypeName, me.CollectionName) ;
			}
			else
			{
				return new NamedElementComparisonResult(status,reverse,comparisonKeys,propertyComparisonResults,elementComparisonResults, inElementTypeName, me.CollectionName) ;
			}
		}
	}

}
