// Stand-in for SelsaRen.Activation.UI.Misc.ProductInfo of the licence library: it only remembers
// which assembly is the product, for the about and activation windows.
using System.Reflection;

namespace SelsaRen.Activation.UI.Misc
{
    /// <summary>
    /// The assembly whose name and version the licence windows show.
    /// </summary>
    public static class ProductInfo
    {
        /// <summary>
        /// The product's assembly; the entry assembly when not set.
        /// </summary>
        public static Assembly ApplicationAssembly { get; private set; }

        /// <summary>
        /// Sets the product's assembly.
        /// </summary>
        public static void SetApplicationAssembly(Assembly assembly)
        {
            ApplicationAssembly = assembly;
        }
    }
}
