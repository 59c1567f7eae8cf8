/*
 * Escapes file-name characters into named entities such as "&dot;" and turns them back again.
 * Encoding replaces "&" first and decoding restores it last, so an existing "&dot;" survives a
 * round trip: encoding gives "&amp;dot;", and decoding brings back "&dot;".
 */
using System.Text;
namespace SelsaRen.Diff.Shared.Engine.SourceControls
{
    public static class ScriptReader
    {
        #region public methods
        /// <summary>
        /// Encodes the file name by replacing characters that are not allowed
        /// in file names with escape sequences
        /// </summary>
        public static string EncodeFileName(string name)
        {
            StringBuilder sb = new StringBuilder(name);
            // This has to run before the other replacements, or the "&" they insert would be
            // escaped again.
            sb.Replace("&", "&amp;");
            sb.Replace(".", "&dot;");
            sb.Replace(":", "&cln;");
            sb.Replace(">", "&gt;");
            sb.Replace("<", "&lt;");
            sb.Replace("\"", "&quot;");
			sb.Replace("\\", "&bslsh;");
			sb.Replace("/", "&slsh;");
            sb.Replace("|", "&pipe;");
            sb.Replace("*", "&ast;");
            sb.Replace("?", "&qst;");

            return sb.ToString();
        }

        public static string DecodeFileName(string name)
        {
            StringBuilder sb = new StringBuilder(name);
            sb.Replace("&cln;", ":");
            sb.Replace("&gt;", ">");
            sb.Replace("&lt;", "<");
            sb.Replace("&quot;", "\"");
			sb.Replace("&bslsh;", "\\");
			sb.Replace("&slsh;", "/");
            sb.Replace("&pipe;", "|");
            sb.Replace("&ast;", "*");
            sb.Replace("&qst;", "?");
            sb.Replace("&dot;", ".");
            // This must run last, so that text produced by undoing "&amp;" is not decoded a second
            // time.
            sb.Replace("&amp;", "&");
            return sb.ToString();
        }

        #endregion
    }
}
