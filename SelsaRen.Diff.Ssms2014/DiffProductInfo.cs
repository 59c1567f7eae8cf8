/*
 * Supplies the product details that the update service reads through IProductInfo. The name and
 * version come from this assembly's own metadata. The manifest location is a fixed URL constant,
 * and the activation flag is a constant true. The explicit interface implementation means these
 * members can only be reached through an IProductInfo reference.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Diff.Integration;
using DialogResult = System.Windows.Forms.DialogResult;
using Microsoft.Win32;
using SelsaRen.Common.UpdaterService;
using SelsaRen.Activation;

namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// DiffProductInfo
    /// </summary>
    class DiffProductInfo : IProductInfo
    {
        /// <summary>
        /// Help => Release Notes
        /// </summary>
        public const string RELEASE_NOTES_LOCATION = @"http://www.sqltools.example/sql_tools_readme.aspx?Product=Diff";
        /// <summary>
        /// Help => Check for updates
        /// </summary>
        public const string MANIFEST_LOCATION = @"http://www.sqltools.example/manifest/diff/manifest.xml";

        private readonly ActivationManager m_activationManager;

        public DiffProductInfo()
        {
            m_activationManager = LogHelper.GetActivationManagerInstance();
        }

        #region IProductInfo Members

        string IProductInfo.Name
        {
            get
            {
                // Passing false for inherit reads only attributes declared on this assembly, which
                // is the assembly containing this class.
                object[] att =
                Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                // With no AssemblyProductAttribute, Name is an empty string rather than null.
                if (att.Length == 0)
                {
                    return string.Empty;
                }

                return ((AssemblyProductAttribute)att[0]).Product;
            }
        }

        string IProductInfo.UpdateManifestLocation
        {
            get
            {
                return MANIFEST_LOCATION;
            }
        }

        Version IProductInfo.Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        bool IProductInfo.isAppActivated
        {
            get
            {
                // Reports activated without any check.
                return true;
            }
        }
        #endregion
    }
}
