/*
 * Holds the synchronization wizard's settings and converts them to and from XML. GetAsXml
 * serializes this instance with a lazily built XmlSerializer and passes the text through
 * XmlHelper.GetHeadlessXml. SetXml renames the old root element, deserializes a new instance and
 * copies it in through Clone. ScriptPath and SetDefaultSyncScriptPath work together: reading an
 * empty path builds the default, and if that fails the path stays empty so the next read tries
 * again.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Options;
using System.ComponentModel;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Synchronization wizard settings, saved as headless XML.
    /// </summary>
    [Serializable()]
    public class SynchronizationWizardOptions
    {
        /// <summary>
        /// XmlSerializer writes only public members, so this cache field and its private property
        /// never appear in the XML.
        /// </summary>
        private XmlSerializer syncWizardInfoSerializer;

        private XmlSerializer SyncWizardInfoSerializer
        {
            get
            {
                // Built on first use, then reused by later GetAsXml and SetXml calls on this
                // instance.
                if (syncWizardInfoSerializer == null)
                {
                    syncWizardInfoSerializer = new XmlSerializer(typeof(SynchronizationWizardOptions));
                }
                return syncWizardInfoSerializer;
            }
        }

        /// <summary>
        /// Starts as true to match DefaultValue(true). A saved true is left out of the XML and
        /// reloads as this initial value, so the two must agree for the setting to round-trip.
        /// </summary>
        private bool autoRecompare = true;
        /// <summary>
        /// DefaultValue leaves the element out of the XML when it holds the default value.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoRecompare
        {
            get { return autoRecompare; }
            set { autoRecompare = value; }
        }

        private OutputAction currentOutputAction;
        /// <summary>
        /// The field has no initializer, so it starts at Display, the zero member. This matches the
        /// attribute, so Display is omitted from the XML and reloads correctly.
        /// </summary>
        [DefaultValue(OutputAction.Display)]
        public OutputAction CurrentOutputAction
        {
            get { return currentOutputAction; }
            set { currentOutputAction = value; }
        }
        
        private string scriptPath;        
        /// <summary>
        /// An empty path is replaced by the default on read, so the getter never returns null.
        /// </summary>
        public string ScriptPath
        {
            get
            {                
                // SetDefaultSyncScriptPath writes through the setter, so the field keeps the
                // default afterwards. Because GetAsXml reads this getter, the default path is
                // saved even when none was set.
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

        private bool saveScript;
        public bool SaveScript
        {
            get { return saveScript; }
            set { saveScript = value; }
        }

        /// <summary>
        /// There is no DefaultValue attribute, so this text is written to the XML every time, even
        /// when unchanged.
        /// </summary>
        private string sourceControlComments = "SelsaRen Diff synchronization";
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

        private string sourceControlLabelName;

        public string SourceControlLabelName
        {
            get { return sourceControlLabelName; }
            set { sourceControlLabelName = value; }
        }

        private bool openScriptFolderAfterSynchronization;
        public bool OpenScriptFolderAfterSynchronization
        {
            get { return openScriptFolderAfterSynchronization; }
            set { openScriptFolderAfterSynchronization = value; }
        }

        private bool backupScriptsBeforeSynchronization;
        public bool BackupScriptsBeforeSynchronization
        {
            get { return backupScriptsBeforeSynchronization; }
            set { backupScriptsBeforeSynchronization = value; }
        }

        private string backupScriptsSnapshotFilePath;
        public string BackupScriptsSnapshotFilePath
        {
            get { return backupScriptsSnapshotFilePath; }
            set { backupScriptsSnapshotFilePath = value; }
        }

        private bool copyScriptFolder;
        public bool CopyScriptFolder
        {
            get { return copyScriptFolder; }
            set { copyScriptFolder = value; }
        }

        private string copyScriptFolderDirectory;
        public string CopyScriptFolderDirectory
        {
            get { return copyScriptFolderDirectory; }
            set { copyScriptFolderDirectory = value; }
        }

        private bool createDiffSnapshot;
        public bool CreateDifferentialSnapshot
        {
            get { return createDiffSnapshot; }
            set { createDiffSnapshot = value; }
        }

        /// <summary>
        /// Copies all settings, so SetXml loads the source control and backup ones too.
        /// </summary>
        public void Clone(SynchronizationWizardOptions swo)
        {
            AutoRecompare = swo.AutoRecompare;
            CurrentOutputAction = swo.CurrentOutputAction;
            // Reading swo.ScriptPath fills in the default when the loaded path is empty.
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
        /// Falls back to an empty path if combining fails, such as on invalid path characters;
        /// reading ScriptPath later retries the default.
        /// </summary>
        public void SetDefaultSyncScriptPath()
        {
            try
            {
                // ArgumentException, which Path.Combine throws for null or invalid input, derives
                // from SystemException and is caught below.
                ScriptPath = Path.Combine(Options.DefaultSyncScriptPath, Options.DefaultSyncScriptFileName);
            }
            catch (SystemException)
            {
                ScriptPath = string.Empty;
            }
        }

        public string GetAsXml()
        {
            var sb = new StringBuilder();
            var writer = new StringWriter(sb);
            // The serializer writes into sb through the writer, and the writer is flushed and
            // closed before sb is read.
            SyncWizardInfoSerializer.Serialize(writer, this);
            writer.Flush();
            writer.Close();
            return XmlHelper.GetHeadlessXml(sb.ToString());
        }

        /// <summary>
        /// An empty or null string leaves current settings unchanged; the old root element name is
        /// renamed so older XML still loads.
        /// </summary>
        public void SetXml(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            // Each pair is an old name followed by its new name. A root of SyncWizardInfo becomes
            // SynchronizationWizardOptions, the root name the serializer expects for this class.
            s = XmlHelper.RenameElements(s, new string[][] {
                                                                new string[]{"SyncWizardInfo",                 "SynchronizationWizardOptions"}
                                                           });
            var sr = new StringReader(s);
            // If deserialization throws, Clone never runs, so this object keeps its current
            // settings.
            Clone((SynchronizationWizardOptions)SyncWizardInfoSerializer.Deserialize(sr));
            sr.Close();
        }

        /// <summary>
        /// XmlSerializer writes these values by name, so renaming a member stops saved XML from
        /// loading. Display must stay first so that it keeps the zero value.
        /// </summary>
        public enum OutputAction
        {
            Display, Write, Execute, CSharp, NetExecutable
        }
    }
}
