namespace SelsaRen.Common.SsisCompareEngine
{
    /// <summary>
    /// Represents comparison status.
    /// </summary>
    public enum ComparisonStatus
    {
        /// <summary>
        /// The elements are equals.
        /// </summary>
        Equal = 0,
        /// <summary>
        /// The elements are not equals.
        /// </summary>
        Different = 1,
        /// <summary>
        /// The element is absent in the right part.
        /// </summary>
        LeftOnly = 2,
        /// <summary>
        /// The element is absent in the left part.
        /// </summary>
        RightOnly = 3
    }
}
