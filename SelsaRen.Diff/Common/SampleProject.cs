using System;
using System.IO;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// sample project
    /// </summary>
    class SampleProject : SelsaRen.Common.Misc.Project
    {
        /// <summary>
        /// An override of the standard function which fills the project Document.
        /// </summary>
        public override void FillProjectDocument()
        {
            // Copies the cached version string back into the base document when the project is
            // saved. It is the counterpart of ReadProjectDocument.
            Version = version;
        }

        /// <summary>
        /// current file extension
        /// </summary>
        override public string CurrentExt
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// filter
        /// </summary>
        override public string Filter
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An override of the standard function which reads the project file. 
        /// </summary>
        /// <param name="firstTime">Controls whether this is a significant reading of the file.</param>
        /// <returns>True / False dependent of success of reading</returns>
        override public bool ReadProjectDocument(bool firstTime)
        {
            // Only the version is kept from the file. Reading always reports success.
            version = Version;
            return true;
        }

        private string version;

        private bool suppressException;

        /// <summary>
        /// Actually saves the project (override).
        /// </summary>
        /// <param name="filePath">The name of the project.</param>
        override protected void DoSave(string filePath)
        {
            // When SuppressException is set, failures to write the file (IO or access denied) are
            // swallowed and the save silently does nothing. Any other exception always propagates.
            try
            {
                base.DoSave(filePath);
            }
            catch (IOException)
            {
                if (!SuppressException)
                {
                    throw;
                }
            }
            catch (UnauthorizedAccessException)
            {
                if (!SuppressException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// when was the results of last compare process this file processed
        /// </summary>
        public DateTime Processed
        {
            get
            {
                // Stays MinValue if the stored text parses under neither the current culture nor
                // the invariant culture, including when the attribute is missing or empty.
                System.DateTime dt = System.DateTime.MinValue;
                try
                {
                    // Reads the invariant format the setter always writes first and exactly, so a
                    // day-first culture cannot swap day and month.
                    dt = System.DateTime.ParseExact(ProcessedAsString, "G",
                        System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        // Values written by code using the local format still read correctly.
                        // Only ArgumentException and FormatException are caught here. Any other
                        // failure of this fallback parse escapes the getter.
                        dt = System.DateTime.Parse(ProcessedAsString);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }

                return dt;
            }
            set
            {
                // Always stored as invariant text, for example 06/15/2023 14:30:00 for 15 June
                // 2023, so the file reads the same on any machine.
                ProcessedAsString = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// as string
        /// </summary>
        public string ProcessedAsString
        {
            get
            {
                // If the attribute is missing, a new detached attribute supplies an empty value,
                // so the getter returns an empty string instead of throwing. The document itself
                // is not changed.
                return (xe.Attributes["Processed"] ?? doc.CreateAttribute("Processed")).Value;
            }
            set
            {
                xe.SetAttribute("Processed", value);
            }
        }

        internal bool SuppressException
        {
            get
            {
                return suppressException;
            }
            set
            {
                suppressException = value;
            }
        }
    }
}
