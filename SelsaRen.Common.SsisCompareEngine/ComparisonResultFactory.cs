/*
 * Maps a serialized ComparisonResultType tag back to an empty instance of the matching result
 * class, which the caller then fills with BinaryRead; an unknown tag yields null.
 */
namespace SelsaRen.Common.SsisCompareEngine
{
    static class ComparisonResultFactory
    {
        /// <summary>
        /// Instances come from the parameterless constructors, so each starts with status Equal and
        /// null or empty payload fields until BinaryRead runs.
        /// </summary>
        public static ComparisonResult CreateComparisonResult(ComparisonResult.ComparisonResultType type)
        {
            switch (type)
            {
                case ComparisonResult.ComparisonResultType.PropertyResult:
                    return new PropertyComparisonResult();

                case ComparisonResult.ComparisonResultType.ElementResult:
                    return new ElementComparisonResult();

                case ComparisonResult.ComparisonResultType.NamedElementResult:
                    return new NamedElementComparisonResult();

                case ComparisonResult.ComparisonResultType.VersionResult:
                        return new VersionComparisonResult();

                default:
                    return null;
            }
        }
    }
}
