namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Formatting of strings for scripts.
    /// </summary>
    public static class ScriptingExtensions
    {
        /// <summary>
        /// The text as a T-SQL string literal: in single quotes, quotes doubled.
        /// </summary>
        public static string SqlQuoted(this string text)
        {
            return ScriptFormatProvider.Default.SqlQuoted(text);
        }
    }
}
