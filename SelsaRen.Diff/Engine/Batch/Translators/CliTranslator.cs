namespace SelsaRen.Diff.Engine.Batch.Translators
{
    using System.Globalization;

    /// <summary>
    /// Translator Base Class
    /// </summary>
    public abstract class CliTranslator
    {
        /// <summary>
        /// A common property for all of the output options, used for generating the command line script
        /// </summary>
        internal abstract string BatchContent { get; }

        /// <summary>
        /// Gets current CoreProject
        /// </summary>
        public static CoreProject Cp
        {
            // Reads the current project on each access, so translators always see the project open
            // at that moment.
            get { return UI.Commons.CurrentProject; }
        }

        /// <summary>
        /// Formates the specified switch to be used by the command line parser
        /// </summary>
        /// <param name="switchName">Name of the switch</param>
        /// <param name="arg">switch content</param>
        /// <returns></returns>
        internal string FormatSwitch(string switchName, string arg)
        {
            // The argument is always quoted, so paths with spaces stay one argument. Quotes inside
            // the argument are not escaped.
            return string.Format(CultureInfo.InvariantCulture, " /{0}:\"{1}\"", switchName, arg);
        }
    }
}
