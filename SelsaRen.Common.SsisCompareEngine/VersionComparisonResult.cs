/*
 * Result for a package version element: a named element result with its own serialization tag and
 * a collection name that is always empty.
 */
namespace SelsaRen.Common.SsisCompareEngine
{
    public class VersionComparisonResult : NamedElementComparisonResult
    {
        /// <summary>
        /// Passes six arguments because the other constructor fixes the collection name to empty.
        /// </summary>
        internal VersionComparisonResult()
            : this(ComparisonStatus.Equal, false, null, null, null, string.Empty)
        {

        }
        
        internal VersionComparisonResult(ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string elemTypeName)
            : base(status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, elemTypeName, string.Empty)
        {
        }

        internal override ComparisonResultType GetElementType()
        {
            return ComparisonResultType.VersionResult;
        }
    }
}
