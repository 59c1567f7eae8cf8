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
        RightOnly = 3,
        /// <summary>
        /// The elements are equal (same as Equal).
        /// </summary>
        Identical = Equal,
        /// <summary>
        /// The elements are not equal (same as Different).
        /// </summary>
        NotEqual = Different,
        /// <summary>
        /// The element was changed between the sides (same as Different).
        /// </summary>
        Modified = Different,
        /// <summary>
        /// The element is in the source (left) part only (same as LeftOnly).
        /// </summary>
        SourceOnly = LeftOnly,
        /// <summary>
        /// The element is missing in the destination (same as LeftOnly).
        /// </summary>
        Missing = LeftOnly,
        /// <summary>
        /// The element was deleted from the destination (same as LeftOnly).
        /// </summary>
        Deleted = LeftOnly,
        /// <summary>
        /// The element is in the destination (right) part only (same as RightOnly).
        /// </summary>
        DestinationOnly = RightOnly,
        /// <summary>
        /// The element is not in the source (same as RightOnly).
        /// </summary>
        NotInSource = RightOnly
    }
}
