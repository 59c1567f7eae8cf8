/*
 * Holds the batch-run settings (project file, output path and type choices, and whether to
 * synchronize now) as one shared, bindable instance. The fields start from the current root diff
 * project and default logging file, and each setter raises PropertyChanged only when the value
 * actually changes. ProjectFileSwitch turns the stored project file name into a command-line
 * fragment.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Batch model translator
    /// </summary>
    public class BatchModelTranslator : INotifyPropertyChanged
    {
        private bool m_isProjectFile;
        private bool m_isPrimaryOutputType = true;
        private bool m_isSecondaryOutputType;
        /// <summary>
        /// Starts true only when the project's synchronization wizard output action is Execute; it
        /// is read once, when the instance is built, and later wizard changes are not reflected.
        /// </summary>
        private bool m_isSyncNow = UI.Commons.RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == Common.SynchronizationWizardOptions.OutputAction.Execute;
        private string m_OutputPath = UI.Commons.DefaultConsoleLoggingOutputFile;
        /// <summary>
        /// Empty when the root project's file does not exist on disk at construction time.
        /// </summary>
        private string m_projectFileName = File.Exists(UI.Commons.RootDiffProject.FileName) ? UI.Commons.RootDiffProject.FileName : string.Empty;
        private BatchModelTranslator() { }
        /// <summary>
        /// The instance is built on the first read of Instance, so the field initializers above
        /// read UI.Commons at that moment. The private constructor means every caller shares this
        /// one object.
        /// </summary>
        private static readonly Lazy<BatchModelTranslator> r_instance =
            new Lazy<BatchModelTranslator>(() =>
            {
                return new BatchModelTranslator();
            });

        public event PropertyChangedEventHandler PropertyChanged;
        public static BatchModelTranslator Instance
        {
            get { return r_instance.Value; }
        }
        public bool IsPrimaryOutputType
        {
            get { return m_isPrimaryOutputType; }
            set
            {
                // Assigning the value the property already holds does nothing, so no
                // PropertyChanged event fires; the other setters follow the same rule.
                if (m_isPrimaryOutputType != value)
                {
                    m_isPrimaryOutputType = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsProjectFile
        {
            get { return m_isProjectFile; }
            set
            {
                if (m_isProjectFile != value)
                {
                    m_isProjectFile = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsSecondaryOutputType
        {
            get { return m_isSecondaryOutputType; }
            set
            {
                if (m_isSecondaryOutputType != value)
                {
                    m_isSecondaryOutputType = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsSynchronizeNow
        {
            get { return m_isSyncNow; }
            set
            {
                if (m_isSyncNow != value)
                {
                    m_isSyncNow = value;
                    OnPropertyChanged();
                }
            }
        }

        public string OutputPath
        {
            get { return m_OutputPath; }
            set
            {
                if (m_OutputPath != value)
                {
                    m_OutputPath = value;
                    OnPropertyChanged();
                }
            }
        }
        public string ProjectFileName
        {
            get { return m_projectFileName; }
            set
            {
                if(m_projectFileName != value)
                {
                    m_projectFileName = value;
                    OnPropertyChanged();
                }
            }
        }
        public string ProjectFileSwitch
        {
            get
            {
                // The file's existence is checked on every read. For an existing file x.proj this
                // yields ` /project:"x.proj"` with a leading space; a missing or empty name yields
                // an empty string.
                return File.Exists(ProjectFileName) ? " /project:\"" + ProjectFileName + "\"" : string.Empty;
            }
        }
        /// <summary>
        /// When a setter calls this with no argument, CallerMemberName fills in that property's
        /// name.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
