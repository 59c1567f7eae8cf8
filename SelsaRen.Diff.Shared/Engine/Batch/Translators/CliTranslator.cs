/*
 * Base for classes that turn project settings into command-line text. Subclasses supply
 * BatchContent. FormatSwitch gives them one quoting format, and Cp exposes the current project.
 */
using SelsaRen.Common.SC;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public abstract class CliTranslator
    {
        public static CoreProject Cp => Commons.CurrentProject;

        /// <summary>
        /// Subclasses return either switch text or an empty string.
        /// </summary>
        internal abstract string BatchContent { get; }

        /// <summary>
        /// For example, FormatSwitch("summary_output", "a.txt") gives ' /summary_output:"a.txt"'.
        /// The text starts with a space so results can be appended directly, and the argument is
        /// placed inside the quotes unchanged.
        /// </summary>
        internal string FormatSwitch(string switchName, string arg)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, @" /{0}:""{1}""", switchName, arg);
        }
    }
}
