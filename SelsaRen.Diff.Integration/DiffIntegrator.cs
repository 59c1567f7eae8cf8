using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Diff.Integration.UI.Controls.Compare;
using static SelsaRen.Diff.Shared.Engine.Core;
using SelsaRen.Updater;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Diff.Integration
{
    //Integration module toolbox that can be called through public methods
    public class DiffIntegrator
    {
        #region Part: Constants

        private const string LINK_CONTACT_US = @"http://www.vendor.example/contact/";
        private const string LINK_HELP = @"http://knowledgebase.vendor.example/category/diff/";
        private const string LINK_PRODUCT_PAGE = @"http://www.vendor.example/sql_tools_diff.aspx";
        private const string LINK_SUPPORT_CENTER = @"https://support.vendor.example/";
        #endregion

        #region Part: Fields

        private IWin32Window m_mainWindow;

        #endregion

        #region Part: Constructor

        /// <summary>
        /// The owner window is used as the parent for every dialog this class shows.
        /// </summary>
        public DiffIntegrator(IWin32Window mainWindow)
        {
            m_mainWindow = mainWindow;
        }

        //Explicit default constructor
        private DiffIntegrator() { }

        #endregion

        #region Part: Public methods

        //Method shows the About window
        public void About()
        {
            try
            {
                // Failures here are only logged and never shown to the user.
                SelsaRen.Common.UI.Classes.ActivationUI.ShowAbout(m_mainWindow,  DiffActivationManager, DiffActivationManager.NumberOfLicenses);
            }
            catch (Exception Exception)
            {
                DiffLogger.Instance.Exception(Exception);
            }
        }

        //Method shows the Activation window
        public void Activate()
        {
            //Make sure the Assembly context is correct
            DiffInfo.Instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());

            //If product is already activated, show info and return
            if ((DiffActivationManager.Version == SelsaRen.Activation.ActivationVersion.Professional) && 
                (DiffActivationManager.State == SelsaRen.Activation.ActivationState.Activated))
            {
                // Returns before the activation window opens, so an activated Professional edition
                // is never shown the activation dialog again.
                DiffMessage.Info(m_mainWindow,
                    @"Professional edition of SelsaRen Diff has already been activated");

                return;
            }
            
            //Make sure the Assembly context is correct
            DiffInfo.Instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());

            //Activation form has to be modal and should be disabled DevExpress since activation
            //window requires application license
            SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(m_mainWindow, DiffActivationManager, false);
        }

        //Method launches a check for new updates
        public void CheckForUpdates(bool isStartup)
        {
            try
            {
                // The isStartup flag is not passed on, so startup and manual checks behave the
                // same.
                ProductUpdater.CheckForUpdates(m_mainWindow, DiffActivationManager);
            }
            catch (Exception ex)
            {
                // Unlike About, a failed update check is both shown to the user and logged.
                DiffMessage.Exception(m_mainWindow, ex);
                DiffLogger.Instance.Exception(ex);
            }
        }

        //Method shows the Compare window
        public IntegrationCompareControl Compare()
        {
            // Returns a new control on each call; the caller owns it and is responsible for
            // hosting and disposing it.
            return new IntegrationCompareControl();
        }

        //Method shows the link page for SelsaRen contact form
        public void ContactUs()
        {
            // Opens the address through the shell, so the default browser handles it.
            Process.Start(LINK_CONTACT_US);
        }

        //Method shows the link page of SelsaRen.Help
        public void Help()
        {
            Process.Start(LINK_HELP);
        }

        //Launches SelsaRen Diff application
        public void Launch()
        {
            //Work around for the bug in .Net;  Assembly.Location returns the path where the assembly
            //was before it is loaded through DevEnv addins.  Having this in mind the most
            //reliable way to obtain the Assembly path is to retrieve the CodeBase property and
            //parse the string to normal windows path format

            //Retrieve the code parameter
            var path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            //Reformat the path to windows format
            if (path.IndexOf("file:") >= 0)
            {
                path = path.Substring(6);       //Skip the "file://" string
            }

            //Set the application exec path
            var appPath = Path.Combine(path, "SelsaRenDiff.exe");

            //Check if the application exists
            if (!File.Exists(appPath))
            {
                // Passes no owner window, so this warning is not parented to the host window.
                DiffMessage.Warning(@"SelsaRen Diff application could not be found at " + path, MessageBoxButtons.OK);
                return;
            }

            // Starts the executable only once the check above has found it in the same folder as
            // this assembly.
            Process.Start(appPath);
        }

        //Method shows the link page for SelsaRen page
        public void ProductPage()
        {
            Process.Start(LINK_PRODUCT_PAGE);
        }

        //Packs together log files used to diagnose a program
        public void SendLogs()
        {
            // The owner window is passed so any packing dialog is parented to the host.
            LogFilesCollector.PackLogFiles(m_mainWindow);
        }

        //Method shows the link page for SelsaRen support center
        public void SupportCenter()
        {
            Process.Start(LINK_SUPPORT_CENTER);
        }
        #endregion
    }
}
