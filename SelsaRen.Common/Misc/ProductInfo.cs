using System;
using System.Globalization;
using System.Reflection;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The name and version of the running product, read from the attributes of its application
    /// assembly (the entry assembly unless another is set).
    /// </summary>
    public class ProductInfo
    {
        private static readonly ProductInfo s_instance = new ProductInfo();
        private Assembly m_assembly;

        private ProductInfo()
        {
        }

        /// <summary>The product information of the running product.</summary>
        public static ProductInfo Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Sets the assembly whose name and version the product has (a hosted add-in sets its own).
        /// </summary>
        public static void SetApplicationAssembly(Assembly assembly)
        {
            s_instance.m_assembly = assembly;
        }

        /// <summary>
        /// Sets the running product and the assembly whose name and version it has (the entry
        /// assembly when null).
        /// </summary>
        public void Initialize(SelsaRenProductId productId, Assembly applicationAssembly)
        {
            ProductId = productId;
            m_assembly = applicationAssembly;
        }

        /// <summary>The running product.</summary>
        public SelsaRenProductId ProductId { get; private set; }

        private Assembly Application
        {
            get { return m_assembly ?? Assembly.GetEntryAssembly() ?? typeof(ProductInfo).Assembly; }
        }

        /// <summary>The product name: the application assembly's product, or its name.</summary>
        public string ProductName
        {
            get
            {
                AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Application, typeof(AssemblyProductAttribute));
                return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : Application.GetName().Name;
            }
        }

        /// <summary>The product version: the application assembly's version.</summary>
        public Version Version
        {
            get { return Application.GetName().Version ?? new Version(1, 0, 0, 0); }
        }

        /// <summary>The version as shown to the user: major.minor.build.</summary>
        public string FormatVersion
        {
            get
            {
                Version version = Version;
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", version.Major, version.Minor, Math.Max(version.Build, 0));
            }
        }
    }
}
