/*
 * Picks the result class for an element from its runtime type. PackageVersion is tested before
 * NamedElement, so it takes precedence if an element is both. Any other element gets a plain
 * ElementComparisonResult. The collection name reaches only that plain result, because the two
 * specialized helpers are not passed it.
 */
namespace SelsaRen.Common.SsisCompareEngine
{
    public static class VirtualExtentionHelper
    {
        internal static ElementComparisonResult CreateElementComparisonResult(SelsaRen.Common.SsisLoader.Element me, ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string inElementTypeName, string collectionName)
        {
            SelsaRen.Common.SsisLoader.PackageVersion packageVersion = me as SelsaRen.Common.SsisLoader.PackageVersion;
            if(packageVersion != null)
            {
                return PackageVersionEx.CreateElementComparisonResult(packageVersion, status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, inElementTypeName);
            }

            SelsaRen.Common.SsisLoader.NamedElement namedElement = me as SelsaRen.Common.SsisLoader.NamedElement;
            if (namedElement != null)
            {
                return NamedElementEx.CreateElementComparisonResult(namedElement, status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, inElementTypeName);
            }

            return new ElementComparisonResult(status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, inElementTypeName, collectionName);
        }
    }
}
