using System;
using System.Text;

namespace SelsaRen.Diff.Engine.SourceControls
{
    /// <summary>
    /// Encodes and decodes characters that are not allowed in file names.
    /// </summary>
    public static class ScriptReader
    {
        public static string EncodeFileName(string name)
        {
            StringBuilder sb = new StringBuilder(name);

            // "&" is encoded first and decoded last, so a literal entity survives a round trip.
            // For example, "a&dot;" encodes to "a&amp;dot;" and decodes back to "a&dot;".
            sb.Replace("&", "&amp;");
            // For example, "dbo.T:1" becomes "dbo&dot;T&cln;1".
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
            sb.Replace("&amp;", "&");

            return sb.ToString();
        }
    }
}
