/*
 * Creates the root result of a package version comparison as a VersionComparisonResult.
 */
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.SsisCompareEngine
{
	public static class PackageVersionEx
	{
		// comparison *
        internal static ElementComparisonResult CreateElementComparisonResult(this PackageVersion me, ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string inElementTypeName)
		{
			// The type name comes from the version itself rather than from inElementTypeName, and
			// no collection name is passed.
			return new VersionComparisonResult(status,reverse,comparisonKeys,propertyComparisonResults,elementComparisonResults, me.ElementTypeName);
		}
	}

}
