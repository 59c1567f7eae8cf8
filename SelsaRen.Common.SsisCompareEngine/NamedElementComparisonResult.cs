/*
 * Result for an element compared as a named element. It adds the element's name, taken from the
 * pairing keys, and its own serialization tag; everything else is inherited from
 * ElementComparisonResult.
 */
namespace SelsaRen.Common.SsisCompareEngine
{
    public class NamedElementComparisonResult : ElementComparisonResult
    {
        internal NamedElementComparisonResult()
            : this(ComparisonStatus.Equal, false, null, null, null, string.Empty, string.Empty)
        {
        }

        
        internal NamedElementComparisonResult(ComparisonStatus status, bool reverse, KeyHashtable comparisonKeys, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string elemTypeName, string collectionName)
            : base(status, reverse, comparisonKeys, propertyComparisonResults, elementComparisonResults, elemTypeName, collectionName)
        {
        }

        public string ElementName
        {
            get
            {
                // Reads the "Name" key from KeyValues. The dictionary indexer throws when that key
                // is absent, as it is for elements paired by position, and a null value returns
                // null.
                object name = this.KeyValues["Name"];
                if (name == null)
                    return null;

                return name.ToString();
            }
        }

        internal override ComparisonResultType GetElementType()
        {
            return ComparisonResultType.NamedElementResult;
        }
    }
}
