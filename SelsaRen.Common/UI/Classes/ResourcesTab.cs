using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The "Resources" page of a program's ribbon: help, the log files for support, the product
    /// page, activation and the about box.
    /// </summary>
    public class ResourcesTab
    {
        #region fields

        private readonly RibbonControl m_ribbon;
        private readonly IWin32Window m_owner;
        private readonly string m_helpUrl;
        private readonly string m_productPage;

        #endregion

        #region constructors

        /// <summary>
        /// Creates the page builder for the ribbon of <paramref name="owner"/>.
        /// </summary>
        public ResourcesTab(RibbonControl ribbon, IWin32Window owner, string helpUrl, string productPage)
        {
            if (ribbon == null)
            {
                throw new ArgumentNullException("ribbon");
            }
            m_ribbon = ribbon;
            m_owner = owner;
            m_helpUrl = helpUrl;
            m_productPage = productPage;
        }

        #endregion

        #region events

        /// <summary>Raised when "About" is clicked.</summary>
        public event Action AboutClicked;

        /// <summary>Raised when "Activate" is clicked.</summary>
        public event Action ActivateClicked;

        #endregion

        #region properties

        /// <summary>
        /// The page, once generated; its groups are "Help", "Support" and "Activation", in that
        /// order.
        /// </summary>
        public RibbonPage ResourcePage { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// Adds the page to the ribbon, selected when <paramref name="selectPage"/> is set.
        /// </summary>
        public void GenerateResourcesTab(bool selectPage)
        {
            ResourcePage = new RibbonPage("Resources");
            RibbonPageGroup help = new RibbonPageGroup("Help");
            help.ItemLinks.Add(CreateItem("Help", (s, e) => Open(m_helpUrl)));
            help.ItemLinks.Add(CreateItem("About", (s, e) => AboutClicked?.Invoke()));
            RibbonPageGroup support = new RibbonPageGroup("Support");
            support.ItemLinks.Add(CreateItem("Log files", (s, e) => LogFilesCollector.PackLogFiles(m_owner)));
            RibbonPageGroup activation = new RibbonPageGroup("Activation");
            activation.ItemLinks.Add(CreateItem("Product page", (s, e) => Open(m_productPage)));
            activation.ItemLinks.Add(CreateItem("Activate", (s, e) => ActivateClicked?.Invoke()));
            ResourcePage.Groups.Add(help);
            ResourcePage.Groups.Add(support);
            ResourcePage.Groups.Add(activation);
            m_ribbon.Pages.Add(ResourcePage);
            if (selectPage)
            {
                m_ribbon.SelectedPage = ResourcePage;
            }
        }

        private BarButtonItem CreateItem(string caption, ItemClickEventHandler click)
        {
            BarButtonItem item = new BarButtonItem(m_ribbon.Manager, caption);
            item.ItemClick += click;
            return item;
        }

        private static void Open(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            try
            {
                Process.Start(url);
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
            {
                Logger.Exception(ex);
            }
        }

        #endregion
    }
}
