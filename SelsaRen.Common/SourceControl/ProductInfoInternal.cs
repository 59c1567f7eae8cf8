namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// The name of the product that uses the source-control library, as it tells the drivers.
    /// </summary>
    public static class ProductInfoInternal
    {
        /// <summary>The product name.</summary>
        public static string ProductName { get; set; } = string.Empty;
    }
}
