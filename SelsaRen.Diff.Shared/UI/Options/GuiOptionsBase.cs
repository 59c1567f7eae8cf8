using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;


namespace SelsaRen.Diff.Shared.UI.Options
{
    /// <summary>
    /// GUI options base
    /// </summary>
    [Serializable]
    public class GuiOptionsBase
    {
        /// <summary>
        /// Full path to the options XML file
        /// </summary>
        public static readonly string Filename = Core.TemporaryPath + @"\Options.xml";
        /// <summary>
        /// Full path to the grid layout XML file
        /// </summary>
        public static readonly string GridLayoutFilepath = Core.TemporaryPath + @"\GridLayout.xml";
        /// <summary>
        /// Full path to the toolbars and menus layout XML file
        /// </summary>
        public static readonly string RibbonLayoutFilepath = Core.TemporaryPath + @"\RibbonLayout.xml";
        /// <summary>
        /// Full path to the docking layout XML file
        /// </summary>
        public static readonly string DockLayoutFilepath = Core.TemporaryPath + @"\DockLayout.xml";

        #region Fields
        /// <summary>
        /// VersionFormat has no [DefaultValue] and is not reset by SetDefaults, so the XML always
        /// carries it and a loaded value stays as read.
        /// </summary>
        private int versionFormat;
        private bool showTipsOnStartup;
        /// <summary>
        /// Starts at 7 to match the [DefaultValue(7)] on RecentFilesShownCount and the value
        /// SetDefaults restores. XmlSerializer omits a member whose value equals its DefaultValue,
        /// so keep these three in step or saved files change meaning.
        /// </summary>
        private int recentFilesShownCount = 7;

        /// <summary>
        /// Gets or sets a value indicating whether [show tips on startup].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show tips on startup]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTipsOnStartup
        {
            get { return showTipsOnStartup; }
            set { showTipsOnStartup = value; }
        }

        /// <summary>
        /// Gets or sets the recent files shown count.
        /// </summary>
        /// <value>
        /// The recent files shown count.
        /// </value>
        [DefaultValue(7)]
        public int RecentFilesShownCount
        {
            get { return recentFilesShownCount; }
            set { recentFilesShownCount = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiOptionsBase"/> class.
        /// </summary>
        protected GuiOptionsBase()
        {
        }

        #region Properties
        /// <summary>
        /// Gets or sets the version format.
        /// </summary>
        /// <value>The version format.</value>
        public int VersionFormat
        {
            get { return versionFormat; }
            set { versionFormat = value; }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Sets default values for the GUI options
        /// </summary>
        public virtual void SetDefaults()
        {
            recentFilesShownCount = 7;
        }

        /// <summary>
        /// Copies all options and preferences to a destination option object.
        /// </summary>
        /// <param name="destination">Destination options object</param>
        public virtual void Copy(GuiOptions destination)
        {
            // Writes the private fields directly, bypassing the setters. A new field needs a line
            // here, or the destination silently keeps its old value.
            destination.versionFormat = versionFormat;
            destination.showTipsOnStartup = showTipsOnStartup;
            destination.recentFilesShownCount = recentFilesShownCount;
        }

        // Utilities

        /// <summary>
        /// Fills an automatic options object from a XML file
        /// </summary>
        /// <param name="optionsClassType">Class type</param>
        /// <param name="fileName">File name</param>
        /// <param name="silent">True for ignoring problems resulting from deserialization</param>
        /// <returns></returns>
        protected static object CreateFromFile(Type optionsClassType, string fileName, bool silent = false)
        {
            try
            {
                // A missing file, unreadable XML or a type that does not match all end in the
                // catch below and return null, so callers get null instead of an exception.
                using (StreamReader sr = new StreamReader(fileName))
                {
                    XmlSerializer xs =
                        new XmlSerializer(optionsClassType);
                    return xs.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning("Cannot load options from {0}\r\n{1}", fileName, ex.Message);
                // When silent is set the failure is only logged. Otherwise the user also sees a
                // warning that has no owner window.
                if (!silent)
                    MetroMessage.Warning(null, strings.CantLoadOptions, MessageBoxButtons.OK);
                return null;
            }
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        /// <param name="go">The options object.</param>
        public static void SaveOptions(Object go)
        {
            // A named semaphore is shared by the whole system, so saves from separate processes of
            // the application also run one at a time against Options.xml.
            var semaphore = new Semaphore(1, 1, "SaveOptions");
            semaphore.WaitOne();
            try
            {
                using (StreamWriter sw =
                new StreamWriter(Filename))
                {
                    // Serializes with the runtime type of go, so a derived options class writes
                    // its own members too.
                    XmlSerializer xs = new XmlSerializer(go.GetType());
                    xs.Serialize(sw, go);
                }
            }
            catch (IOException)
            {
                // An IO failure, such as a locked file, drops the save without notice. Other
                // exceptions propagate once the finally block has run.
                return;
            }
            finally
            {
                // Runs on every path, including the early return, so a failed save never leaves
                // later saves blocked.
                semaphore.Release();
            }
        }
        #endregion
    }
}
