/*
 * Holds the shared, change-notifying state of the batch dialog. This includes which output levels
 * are enabled, whether a project file is used, whether to synchronise now, the console log path
 * and the project file name. One lazily created instance is shared through Instance. Setters raise
 * PropertyChanged only when a value really changes. ProjectFileSwitch turns the project name into
 * a command-line switch.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI;
using static SelsaRen.Diff.Shared.UI.Commons;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class BatchModelTranslator : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy creates the object on the first read of Instance, and the field initialisers run at
        /// that moment.
        /// </summary>
        private static readonly System.Lazy<BatchModelTranslator> r_instance = new System.Lazy<BatchModelTranslator>(() =>
        {
            return new BatchModelTranslator();
        });
        /// <summary>
        /// The primary output level starts enabled and the secondary one starts disabled.
        /// </summary>
        private bool m_isPrimaryOutputType = true;
        private bool m_isProjectFile;
        private bool m_isSecondaryOutputType;
        /// <summary>
        /// Starts true only when the project's current output action is Execute at the moment the
        /// instance is created.
        /// </summary>
        private bool m_isSyncNow = RootDiffProject.SynchronizationWizardOptions.CurrentOutputAction == SynchronizationWizardOptions.OutputAction.Execute;

        private string m_OutputPath = Commons.DefaultConsoleLoggingOutputFile;
        /// <summary>
        /// Keeps the project name only if that file exists at creation time, otherwise it stays
        /// empty.
        /// </summary>
        private string m_projectFileName = File.Exists(RootDiffProject.FileName) ? RootDiffProject.FileName : string.Empty;
        /// <summary>
        /// The private constructor forces all callers through Instance.
        /// </summary>
        private BatchModelTranslator()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public static BatchModelTranslator Instance => r_instance.Value;

        public bool IsPrimaryOutputType
        {
            get => m_isPrimaryOutputType;
            set
            {
                if (m_isPrimaryOutputType != value)
                {
                    m_isPrimaryOutputType = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsProjectFile
        {
            get => m_isProjectFile;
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
            get => m_isSecondaryOutputType;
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
            get => m_isSyncNow;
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
            get => m_OutputPath;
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
            get => m_projectFileName;
            set
            {
                if (m_projectFileName != value)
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
                // Checks the disk on every read. An empty name, or a file deleted since it was
                // set, gives an empty string instead of a switch.
                if (!File.Exists(ProjectFileName))
                {
                    return string.Empty;
                }
                return $@" /project:""{ProjectFileName}""";
            }
        }
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this without
        /// arguments.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
