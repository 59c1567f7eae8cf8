namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The products that share this library; the running one is given to <see cref="ProductInfo.Initialize"/>.
    /// </summary>
    public enum SelsaRenProductId
    {
        /// <summary>No product is set.</summary>
        None = 0,
        /// <summary>The standalone diff program.</summary>
        AlneTor = 1,
        /// <summary>The diff integrated into a host program (add-ins).</summary>
        SqlDiffIntegration = 2
    }
}
