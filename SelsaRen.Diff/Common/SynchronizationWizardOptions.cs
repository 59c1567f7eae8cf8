using System;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// An instance of this class is an options class.
    /// Stores sync options for export SQL wizard
    /// This is an intermediate class.
    /// </summary>
    [Serializable()]
    public class SynchronizationWizardOptions
    {
        /// <summary>
        /// Wizard result output action
        /// </summary>
        public enum OutputAction
        {
            /// <summary>
            /// display result as script
            /// </summary>
            Display,
            /// <summary>
            /// export result as script
            /// </summary>
            Write,
            /// <summary>
            /// execute result script
            /// </summary>
            Execute,
            /// <summary>
            /// export result as command "maintenance" script
            /// </summary>
            CSharp,
            /// <summary>
            /// create executable file for patch
            /// </summary>
            NetExecutable
        };

        /// <summary>
        /// DefaultValue controls XML output: XmlSerializer leaves out the element when the value
        /// equals true. The field initializer must match, or reloaded settings would drift.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoRecompare
        {
            get
            {
                return autoRecompare;
            }
            set
            {
                autoRecompare = value;
            }
        }
        
        private bool autoRecompare = true;

        /// <summary>
        /// Display is also the field's default value (the first enum member), so it is left out of
        /// the XML when unchanged.
        /// </summary>
        [DefaultValue(OutputAction.Display)]
        public OutputAction CurrentOutputAction
        {
            get
            {
                return currentOutputAction;
            }
            set
            {
                currentOutputAction = value;
            }
        }

        private OutputAction currentOutputAction;

        /// <summary>
        /// Built once per instance and reused for GetAsXml and SetXml.
        /// </summary>
        private XmlSerializer SyncWizardInfoSerializer
        {
            get
            {
                if (syncWizardInfoSerializer == null)
                {
                    syncWizardInfoSerializer =
                        new XmlSerializer(typeof(SynchronizationWizardOptions));
                }
                return syncWizardInfoSerializer;
            }
        }

        private XmlSerializer syncWizardInfoSerializer;

        public string ScriptPath
        {
            get
            {
                // An empty or null path is replaced by the default on read, so serialization and
                // Clone write the default path rather than an empty one.
                if (string.IsNullOrEmpty(scriptPath))
                {
                    SetDefaultSyncScriptPath();
                }
                return scriptPath;
            }
            set
            {
                scriptPath = value;
            }
        }

        private string scriptPath;

        /// <summary>
        /// save to file
        /// </summary>
        public bool SaveScript
        {
            get
            {
                return saveScript;
            }
            set
            {
                saveScript = value;
            }
        }

        private bool saveScript;

        /// <summary>
        /// Comments added to the source control server during file check-in process.
        /// </summary>
        public string SourceControlComments
        {
            get
            {
                return sourceControlComments;
            }
            set
            {
                sourceControlComments = value;
            }
        }

        /// <summary>
        /// Comes back as the default text unless the saved XML sets this element.
        /// </summary>
        private string sourceControlComments = "SelsaRen Diff synchronization";

        /// <summary>
        /// Name of the label added to the source control server during file check-in process.
        /// </summary>
        public string SourceControlLabelName
        {
            get
            {
                return sourceControlLabelName;
            }
            set
            {
                sourceControlLabelName = value;
            }
        }

        private string sourceControlLabelName;

        /// <summary>
        /// Indicates should the script folder with the created synchronization script be opened upon successful execution.
        /// </summary>
        public bool OpenScriptFolderAfterSynchronization
        {
            get
            {
                return openScriptFolderAfterSynchronization;
            }
            set
            {
                openScriptFolderAfterSynchronization = value;
            }
        }
        private bool openScriptFolderAfterSynchronization;

        /// <summary>
        /// Create a backup of the synchronization script files when executing synchronization process.
        /// </summary>
        public bool BackupScriptsBeforeSynchronization
        {
            get
            {
                return backupScriptsBeforeSynchronization;
            }
            set
            {
                backupScriptsBeforeSynchronization = value;
            }
        }
        private bool backupScriptsBeforeSynchronization = false;

        /// <summary>
        /// File path to store the synchronization script files to be used as a backup.
        /// </summary>
        public string BackupScriptsSnapshotFilePath
        {
            get
            {
                return backupScriptsSnapshotFilePath;
            }
            set
            {
                backupScriptsSnapshotFilePath = value;
            }
        }
        private string backupScriptsSnapshotFilePath;

        /// <summary>
        /// Indicates should the script folder be copied after the synchronization script is successfully executed
        /// </summary>
        public bool CopyScriptFolder
        {
            get
            {
                return copyScriptFolder;
            }
            set
            {
                copyScriptFolder = value;
            }
        }
        private bool copyScriptFolder;

        /// <summary>
        /// Target directory that will be used for copying the synchronization script folder.
        /// </summary>
        public string CopyScriptFolderDirectory
        {
            get
            {
                return copyScriptFolderDirectory;
            }
            set
            {
                copyScriptFolderDirectory = value;
            }
        }
        private string copyScriptFolderDirectory;

        /// <summary>
        /// Indicates should the differential snapshot be generated after the successful execution of the synchronization script.
        /// </summary>
        public bool CreateDifferentialSnapshot
        {
            get
            {
                return createDiffSnapshot;
            }
            set
            {
                createDiffSnapshot = value;
            }
        }
        private bool createDiffSnapshot;
        
        /// <summary>
        /// Replace values from the cloned options with the parent's.
        /// </summary>
        /// <param name="swo">Sync Wizard options to be cloned</param>
        public void Clone(SynchronizationWizardOptions swo)
        {
            AutoRecompare = swo.AutoRecompare;
            CurrentOutputAction = swo.CurrentOutputAction;
            // All saved settings are copied on import, including the source control and backup ones.
            ScriptPath = swo.ScriptPath;
            SaveScript = swo.SaveScript;
            SourceControlComments = swo.SourceControlComments;
            SourceControlLabelName = swo.SourceControlLabelName;
            OpenScriptFolderAfterSynchronization = swo.OpenScriptFolderAfterSynchronization;
            BackupScriptsBeforeSynchronization = swo.BackupScriptsBeforeSynchronization;
            BackupScriptsSnapshotFilePath = swo.BackupScriptsSnapshotFilePath;
            CopyScriptFolder = swo.CopyScriptFolder;
            CopyScriptFolderDirectory = swo.CopyScriptFolderDirectory;
            CreateDifferentialSnapshot = swo.CreateDifferentialSnapshot;
        }

        /// <summary>
        /// Sets the default saving scripts path.
        /// </summary>
        internal void SetDefaultSyncScriptPath()
        {
            try
            {
                // When building the default path throws, the path is left empty. The getter then
                // tries again on each read.
                ScriptPath = Path.Combine(Options.DefaultSyncScriptPath, Options.DefaultSyncScriptFileName);
            }
            catch (System.SystemException)
            {
                ScriptPath = string.Empty;
            }
        }

        /// <summary>
        /// Returns formatted XML string from custom project options
        /// </summary>
        /// <returns>Export SQL options settings in XML format</returns>
        public string GetAsXml()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            StringWriter sw = new StringWriter(sb);
            SyncWizardInfoSerializer.Serialize(sw, this);
            sw.Flush();
            sw.Close();

            // The XML declaration is removed so the text can be placed inside the project's XML.
            return XmlHelper.GetHeadlessXml(sb.ToString());
        }

        /// <summary>
        /// Import XML settings to the Export SQL options settings.
        /// </summary>
        /// <param name="s">XML settings to be imported</param>
        public void SetXml(string s)
        {
            // Null or empty input keeps the current settings instead of throwing in the
            // deserializer.
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            // Settings saved under the older root element name are renamed so that they still
            // deserialize.
            s = XmlHelper.RenameElements(s, new string[][] {
                new string[] {"SyncWizardInfo", "SynchronizationWizardOptions"}
            });

            StringReader sr = new StringReader(s);

            Clone((SynchronizationWizardOptions)SyncWizardInfoSerializer.Deserialize(sr));

            sr.Close();
        }
    }
}
