/*
 * Holds general GUI settings and stores them as XML files under Core.TemporaryPath. CreateFromFile
 * reads whatever options type the caller names and returns null instead of throwing when loading
 * fails. SaveOptions writes an object, serialized as its runtime type, to Filename while holding a
 * named semaphore. Copy writes private fields straight into a GuiOptions, which compiles only
 * because that type derives from this one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SelsaRen.Common.Diagnostics;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Common.Diagnostics;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Docking;

namespace SelsaRen.Diff.UI
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Serializable]
    public class GuiOptionsBase
    {
        /// <summary>
        /// Each path is built once, on first use of the type, by joining a file name to
        /// Core.TemporaryPath with a backslash.
        /// </summary>
        public static readonly string Filename = Core.TemporaryPath + "\\Options.xml";
        public static readonly string GridLayoutFilepath = Core.TemporaryPath + "\\GridLayout.xml";
        public static readonly string RibbonLayoutFilepath = Core.TemporaryPath + "\\RibbonLayout.xml";
        public static readonly string DockLayoutFilepath = Core.TemporaryPath + "\\DockLayout.xml";

        private int versionFormat;
        private bool showTipsOnStartup;
        
        private int recentFilesShownCount = 7;

        protected GuiOptionsBase()
        {
        }
        
        public int VersionFormat
        {
            get { return versionFormat; }
            set { versionFormat = value; }
        }

        public bool ShowTipsOnStartup
        {
            get { return showTipsOnStartup; }
            set { showTipsOnStartup = value; }
        }

        /// <summary>
        /// XmlSerializer leaves out the element when the value is 7, and reading a file without it
        /// keeps the field initializer, so 7 holds either way.
        /// </summary>
        [DefaultValue(7)]
        public int RecentFilesShownCount
        {
            get { return recentFilesShownCount; }
            set { recentFilesShownCount = value; }
        }

        /// <summary>
        /// Only the recent-files count is reset; the version format and tips flag keep their
        /// current values.
        /// </summary>
        public virtual void SetDefaults()
        {
            recentFilesShownCount = 7;
        }

        public virtual void Copy(GuiOptions destination)
        {
            destination.versionFormat = versionFormat;
            destination.showTipsOnStartup = showTipsOnStartup;
            destination.recentFilesShownCount = recentFilesShownCount;
        }

        /// <summary>
        /// Any failure, such as a missing file or malformed XML, is logged and returns null, with a
        /// warning box unless silent is true; callers cast a non-null result to optionsClassType.
        /// </summary>
        protected static object CreateFromFile(Type optionsClassType, string fileName, bool silent = false)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(optionsClassType);
                using (StreamReader rdr = new StreamReader(fileName))
                {
                    return serializer.Deserialize(rdr);
                }
            }
            catch (Exception e)
            {
                Logger.Warning("Cannot load options from {0}\r\n{1}", fileName, e.Message);
                if (!silent)
                {
                    MetroMessage.Warning(null, strings.CantLoadOptions);    
                }
                return null;
            }
        }

        public static void SaveOptions(object go)
        {
            // A one-slot named semaphore lets threads and processes opening the same name write in
            // turn; only IOException is swallowed, and finally releases the slot on every path.
            var writeLock = new Semaphore(1, 1, "SaveOptions");
            writeLock.WaitOne();
            try
            {
                using (StreamWriter wr = new StreamWriter(Filename))
                {
                    XmlSerializer serializer = new XmlSerializer(go.GetType());
                    serializer.Serialize(wr, go);                    
                }
            }
            catch (IOException)
            {
                // ignore exception
            }
            finally
            {
                writeLock.Release();
            }
        }
    }
}
