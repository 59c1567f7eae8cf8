namespace SelsaRen.Diff.Engine.Batch.Translators
{
    //This class translates additional options property of the BatchModel into a command line code

    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Class that translates additional options property of the BatchModel into a command line code
    /// </summary>
    public class AdditionalOptionsCliTranslator : CliTranslator
    {
        #region Methods

        /// <summary>
        /// Gets the string representing additional options batch file
        /// </summary>
        internal override string BatchContent
        {
            get
            {
                // This is rebuilt on every read from the current BatchModelTranslator.Instance, so
                // it always reflects the latest selections.
                return GetBatchContent();
            }
        }

        /// <summary>
        /// Constructs batch content from properties and returns it as string
        /// </summary>
        /// <returns>String representing batch content</returns>
        private string GetBatchContent()
        {
            StringBuilder sb = new StringBuilder();

            // Each switch carries its own leading space, so plain concatenation keeps them
            // separated. The order here fixes their order in the script. With no option chosen,
            // the result is an empty string.
            sb.Append(Force);
            sb.Append(Verbose);
            sb.Append(TestMode);
            sb.Append(Output);
            sb.Append(LoggingMode);

            return sb.ToString();
        }

        /// <summary>
        /// Gets the attribute for the forced compare execution
        /// </summary>
        private string Force
        {
            get
            {
                // When unset, this returns an empty string so the append in GetBatchContent adds
                // nothing.
                if (!BatchModelTranslator.Instance.IsForce)
                {
                    return string.Empty;
                }

                return " /force";
            }
        }

        /// <summary>
        /// Gets the attribute for the verbose compare/sync execution
        /// </summary>
        private string Verbose
        {
            get
            {
                if (!BatchModelTranslator.Instance.IsVerbose)
                {
                    return string.Empty;
                }

                return " /verbose";
            }
        }

        /// <summary>
        /// Gets the attribute for the test mode compare/sync execution
        /// </summary>
        private string TestMode
        {
            get
            {
                if (!BatchModelTranslator.Instance.IsTestMode)
                {
                    return string.Empty;
                }

                return " /test";
            }
        }

        /// <summary>
        /// Gets the attribute for the logging compare/sync execution
        /// </summary>
        private string LoggingMode
        {
            get
            {
                if (!BatchModelTranslator.Instance.IsLogging)
                {
                    return string.Empty;
                }

                return " /logging";
            }
        }

        /// <summary>
        /// Gets the attribute for the file output settings
        /// </summary>
        private string Output
        {
            get
            {
                // A path is written only when output is switched on and a path is set; a null or
                // empty path drops the switch entirely rather than emitting an empty /out_to.
                if (!BatchModelTranslator.Instance.IsOutput ||
                    string.IsNullOrEmpty(BatchModelTranslator.Instance.OutputPath))
                {
                    return string.Empty;
                }

                // The path is wrapped in quotes so spaces survive as one argument, e.g. C:\My
                // Logs\r.txt gives ' /out_to:"C:\My Logs\r.txt"'.
                return string.Format(
                    CultureInfo.InvariantCulture,
                    " /out_to:\"{0}\"",
                    BatchModelTranslator.Instance.OutputPath);
            }
        }

        #endregion
    }
}
