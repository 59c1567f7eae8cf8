namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The loaded metadata of one package: the root element the comparison engine compares.
    /// </summary>
    public class PackageVersion : NamedElement
    {
        /// <summary>
        /// The name of the property that holds the package identifier.
        /// </summary>
        public const string IdProperty = "ID";

        /// <summary>
        /// Creates an empty package element.
        /// </summary>
        public PackageVersion()
            : base("Package", string.Empty)
        {
        }

        /// <summary>
        /// The package identifier (its DTSID); null when the package has none.
        /// </summary>
        public string ID
        {
            get
            {
                Property id;
                if (!Properties.TryGetValue(IdProperty, out id) || id.Value == null)
                {
                    return null;
                }

                return id.Value.ToString();
            }
        }
    }
}
