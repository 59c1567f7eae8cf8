namespace SelsaRen.Diff.Engine.Batch.Translators
{
    //This class translates other options property of the BatchModel into a command line code

    using System.Text;

    /// <summary>
    /// Class that translates other options property of the BatchModel into a command line code
    /// </summary>
    public class OtherOptionsCliTranslator : CliTranslator
    {
        #region Methods

        /// <summary>
        /// Gets the string representing other options batch file
        /// </summary>
        internal override string BatchContent
        {
            get
            {
                // This is recomputed on each read from the current BatchModelTranslator.Instance.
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

            // The echo line is followed by an empty line, e.g. "@echo off" then a blank line,
            // separating it from later script content.
            sb.AppendLine(Echo);
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Gets the attribute representing if the command line is going to be displayed during execution
        /// </summary>
        private string Echo
        {
            get
            {
                // Echo stays on unless explicitly disabled. The leading @ keeps the echo command
                // itself from being shown.
                if (!BatchModelTranslator.Instance.IsEchoDisabled)
                {
                    return "@echo on";
                }

                return "@echo off";
            }
        }

        #endregion
    }
}
