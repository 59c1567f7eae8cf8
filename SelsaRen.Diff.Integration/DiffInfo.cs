using System;
using System.Reflection;
using SelsaRen.Activation;
using SelsaRen.Common.UpdaterService;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Lazily created singleton holding the assembly whose information is reported; access is not
    /// synchronized, so two threads on first use can each build an instance.
    /// </summary>
    public class DiffInfo : IProductInfo
    {
        /// <summary>
        /// The update manifest of SelsaRen Diff, the one its SSMS add-in names too.
        /// </summary>
        private const string MANIFEST_LOCATION = @"http://www.sqltools.example/manifest/diff/manifest.xml";

        private static Assembly s_assembly = null;
        private static DiffInfo s_instance = null;

        //Method is used to ensure one instance of the DiffInfo class
        public static DiffInfo Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DiffInfo();
                    // Runs on the freshly assigned instance, so reading Instance here does not
                    // recurse.
                    Instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                }
                return s_instance;
            }
        }

        //Method is used to set the assembly whose information is retrieved
        public void SetApplicationAssembly(Assembly asm)
        {
            s_assembly = asm;
        }

        //Company name
        public static string CompanyName
        {
            get { return "SelsaRen"; }
        }

        //Product name
        public string ProductName
        {
            get
            {
                // Reads the assembly passed to SetApplicationAssembly, falling back to the
                // executing assembly when none has been set.
                var asm = s_assembly ?? Assembly.GetExecutingAssembly();
                var _productAttributes = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                // Returns an empty string, never null, when the assembly carries no product
                // attribute.
                if (_productAttributes.Length == 0)
                    return "";

                return ((AssemblyProductAttribute)_productAttributes[0]).Product;
            }
        }

        //Application version
        public Version Version
        {
            get
            {
                return (s_assembly ?? Assembly.GetExecutingAssembly()).GetName().Version;
            }
        }

        //Additional information through which diff result was opened
        public string AdditionalInformation { get; }

        #region IProductInfo Members

        string IProductInfo.Name
        {
            get { return ProductName; }
        }

        string IProductInfo.UpdateManifestLocation
        {
            get { return MANIFEST_LOCATION; }
        }

        Version IProductInfo.Version
        {
            get { return Version; }
        }

        bool IProductInfo.isAppActivated
        {
            get { return LogHelper.GetActivationManagerInstance().State == ActivationState.Activated; }
        }
        #endregion
    }
}
