/*
 * Defines a project type with no file extension or filter whose document only round-trips a
 * version string. ReadProjectDocument copies Version into a private field, and FillProjectDocument
 * writes it back. Saving can swallow IO and access errors when SuppressException is set. It also
 * stores a Processed timestamp as an attribute on xe. The timestamp is written in invariant form
 * and read back with a fallback to the current culture, and MinValue is returned when neither
 * parse succeeds.
 */
using System;
using SelsaRen.Diff.Shared.Engine;
using System.Globalization;
using SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.Common
{
    internal class SampleProject : Project
    {
        /// <summary>
        /// Writes back the version captured by ReadProjectDocument; if that never ran, the field is
        /// still null.
        /// </summary>
        public override void FillProjectDocument()
        {
            Version = version;
        }

        public override string CurrentExt
        {
            get { return string.Empty; }
        }

        public override string Filter
        {
            get { return string.Empty; }
        }

        private string version;

        /// <summary>
        /// The product of the projects the program writes, whose root element is "AlneTorProject".
        /// </summary>
        protected override string ProductName => "AlneTor";

        public override bool ReadProjectDocument(bool firstTime)
        {
            version = Version;
            return true;
        }

        /// <summary>
        /// Only IOException and UnauthorizedAccessException are swallowed, and only while
        /// SuppressException is true; any other exception always propagates.
        /// </summary>
        protected override void DoSave(string filePath)
        {
            try
            {
                base.DoSave(filePath);
            }
            catch (System.IO.IOException)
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

        #region extending Project members
        public DateTime Processed
        {
            get
            {
                // Stays MinValue when both parses fail.
                DateTime processedTime = DateTime.MinValue;

                try
                {
                    // Reads the invariant format the setter writes first, then falls back to the
                    // current culture for values older builds wrote in the local format.
                    processedTime = DateTime.ParseExact(ProcessedAsString, "G", CultureInfo.InvariantCulture);
                }
                catch
                {
                    // This fallback catches only ArgumentException and FormatException; any other
                    // exception escapes the getter.
                    try
                    {
                        processedTime = DateTime.Parse(ProcessedAsString);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }

                return processedTime;
            }
            set
            {
                // The invariant culture's default ToString uses the "G" pattern, matching the
                // ParseExact call in the getter.
                ProcessedAsString = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string ProcessedAsString
        {
            get
            {
                // A missing attribute is created detached only to read its Value, so reading never
                // adds the attribute to xe.
                return (xe.Attributes["Processed"] ?? m_doc.CreateAttribute("Processed")).Value;
            }
            set
            {
                xe.SetAttribute("Processed", value);
            }
        }

        private bool suppressException;
        /// <summary>
        /// Read by DoSave to decide whether save errors are rethrown.
        /// </summary>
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
        #endregion
    }

}
