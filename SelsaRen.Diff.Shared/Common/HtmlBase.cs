/*
 * Base class for the HTML report writers: it holds the HTML entity and marker strings, small
 * helpers that build cells, colours and escaped text, and writers that append fragments to a
 * shared StreamWriter. Report fragments come from embedded .htm resources under htmlPrefix and are
 * filled in with string.Format placeholders. Each Write helper needs m_sw, which starts as null,
 * to be set before it is called. Subclasses implement WriteToFile(path, encoding). The
 * parameterless-encoding overload forwards to it with UTF-8.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.DiffCommon;

namespace SelsaRen.Diff.Shared.Common
{
    public abstract class HtmlBase:IDisposable
    {
        #region Constants

        public const string csCrLf = "\r\n";

        public const string csTab = "\t";

        //HTML entities
        public const string HTMLSPACE = "&nbsp;";

        public const string HTMLAMP = "&amp;";

        public const string HTMLQUOT = "&quot;";

        public const string HTMLLEFT = "&lt;";

        public const string HTMLRIGHT = "&gt;";

        public const string HTMLSINGLEQUOT = "&#39;";

        public const string HTMLCRLF = "<br>";

        public const string HTMLTAB = "&nbsp;&nbsp;&nbsp;";

        public const string HTMLCOPYRIGHT = "&copy;";

        //HTML characters
        #region Html charecters

        protected const string DIFF_HTML_CHAR_TARGETONLY = "&lt;&lt;";

        protected const string DIFF_HTML_CHAR_MASTERONLY = "&gt;&gt;";

        protected const string DIFF_HTML_CHAR_EQUAL = "=";

        protected const string DIFF_HTML_CHAR_NOTEQUAL = "&lt;&gt;";

        #endregion

        #region Report consts
        protected const string REPORT_TRUE = "x";
        protected const string REPORT_FALSE = "&nbsp;";
        protected const string REPORT_EMPTY = "&nbsp;";
        /// <summary>
        /// An img tag whose PNG data is embedded as a base64 data URI, so the report needs no
        /// separate image file.
        /// </summary>
        protected const string TICK_BASE64_STRING = "<img alt=\"tick\" src=\"data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAACXBIWXMAAA7DAAAOwwHHb6hkAAAApklEQVQ4jcXSvRGCQBRF4Q8rsBRLkA40J4CMECuB0MyE3BK0BEqhBJPVWfFnYcYZX/j2njN3dh7/nmxJuO67NS4YjkVTLRJE8CasrtivFhQ4RzBs0c5qUPfdCeVkPSBPCr7Bx6IZs0lwc3+YAxM+cRIckKNNwZDVfVfiNAmOWKfgTw3ezVv4IQiSM3ZLYIjvoArh2fBTg9AivrYk/CKIJC0OKfgncwPz+EmsSh+xsAAAAABJRU5ErkJggg==\"/>";
        protected const string trb = "    <tr>";
        protected const string tre = "    </tr>";

        #endregion
        #endregion

        /// <summary>
        /// The two option-row templates are read once in the constructor and reused for every row,
        /// unlike the other templates, which are read again on each call.
        /// </summary>
        private readonly string OptRow;
        private readonly string OptRow2;
        
        private const string htmlPrefix = "SelsaRen.Diff.Shared.Common.HTML.";
        
        #region Class members
        
        protected IProgressInfo m_pi = null;
        
        /// <summary>
        /// Output target for Write and WriteLine; it stays null until something assigns it.
        /// </summary>
        protected StreamWriter m_sw=null;
            #endregion
        #region Construstors
        protected HtmlBase(IProgressInfo pi)
        {
            m_pi = pi;
            OptRow = ReadResource("Options Row.htm");
            OptRow2 = ReadResource("Options Row2.htm");
        }
        #endregion

        #region Services
        public abstract void WriteToFile(string filePath, Encoding enc);
        #endregion

        #region Propertis

        /// <summary>
        /// Comes from the shared Core.StructureProject rather than from a field of this instance.
        /// </summary>
        protected CoreProject CoreProject
        {
            get
            {
                return Core.StructureProject;
            }
        }
        protected Engine.Options.Options CPO
        {
            get
            {
                return CoreProject.Options;
            }
        }
        #endregion
        #region Helper functions

        public static string HTMLEncode(string strData)
        {
            // The order of the replacements matters. "&" goes first so the entities added later
            // are not encoded again. "<" and ">" come before the CRLF step, so the "<br>" it
            // inserts keeps its angle brackets. Only the pair "\r\n" becomes <br>; a lone "\n" is
            // left unchanged. Example: "a <b>" becomes "a&nbsp;&lt;b&gt;".
            StringBuilder s = new StringBuilder(strData);

            s.Replace("&", HTMLAMP);
            s.Replace("\"", HTMLQUOT);
            s.Replace("<", HTMLLEFT);
            s.Replace(">", HTMLRIGHT);
            s.Replace("'", HTMLSINGLEQUOT);
            s.Replace(csCrLf, HTMLCRLF);
            // Each tab becomes three &nbsp; entities. The space step that follows leaves them
            // alone, because they contain no spaces.
            s.Replace("\t", HTMLTAB);
            // Spaces become &nbsp; so that runs of spaces keep their width in the browser.
            s.Replace(" ", HTMLSPACE);
            // This runs after "&" has been encoded, so the "&" inside &copy; stays intact.
            s.Replace("(c)", HTMLCOPYRIGHT);

            return s.ToString();
        }

        protected void WriteResource(string resourceName)
        {
            WriteLine(ReadResource(resourceName));
        }

    
        /// <summary>
        /// Resource names are relative to htmlPrefix. For example, "Title.htm" resolves to
        /// "SelsaRen.Diff.Shared.Common.HTML.Title.htm".
        /// </summary>
        protected static string ReadResource(string resourceName)
        {

            // The reader is disposed as soon as the text has been read, so the resource stream is
            // closed once the call returns.
            using (StreamReader sr = new StreamReader(ResourcesHelper.GetEmbeddedResource(htmlPrefix + resourceName)))
            {
                return sr.ReadToEnd();
            }
        }

        protected static string SquareQuoted(string s)
        {
            return "[" + s + "]";
        }
        /// <summary>
        /// The checks run in a fixed order: master-only first, then target-only, then different,
        /// and equal last. An object that satisfies several flags gets the first matching marker.
        /// </summary>
        protected static string HTMLDiffChar(IMatchedObject obj)
        {
            if (obj.InMasterOnly)
                return "<font color=\"green\">" + DIFF_HTML_CHAR_MASTERONLY + "</font>";
            if (obj.InTargetOnly)
                return "<font color=\"#B83B1D\">" + DIFF_HTML_CHAR_TARGETONLY + "</font>";
            if (obj.Different)
                return "<font color=\"navy\">" + DIFF_HTML_CHAR_NOTEQUAL + "</font>";
            return "<font color=\"black\">" + DIFF_HTML_CHAR_EQUAL + "</font>";
        }

        protected static string td(string s)
        {
            return "<td>" + s + "</td>";
        }
        protected static string td(string s, string style)
        {
            return string.Format("<td {1}>{0}</td>", s, style);
        }

        protected static string th(string s)
        {
            return "<th>" + s + "</th>";
        }
        protected static string th(string s, string style)
        {
            return string.Format("<th {1}>{0}</th>", s, style);
        }

        /// <summary>
        /// Zero becomes a blank cell (&amp;nbsp;); other values use invariant digits, so 12 gives
        /// "12" and -3 gives "-3".
        /// </summary>
        protected static string cspc(int value)
        {
            if (value != 0)
                return value.ToString(CultureInfo.InvariantCulture);
            else
                return REPORT_EMPTY;
        }

        protected static string cTrue(bool value)
        {
            if (value)
                return REPORT_TRUE;
            else
                return REPORT_FALSE;
        
        }

        protected static string cTick(bool value)
        {
            if (value)
                return TICK_BASE64_STRING; 
            else
                return REPORT_FALSE;

        }

        protected void WriteOptionsStart(string caption)
        {
            // The "Options Begin.htm" template receives the caption as {0}.
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Options Begin.htm"), caption));
        }
        protected void WriteOptionsEnd()
        {
            Write(ReadResource("Options End.htm"));
        }
        protected void WriteOptionsRow(string caption, bool b)
        {
            // The row template takes the tick or blank as {0} and the caption as {1}.
            Write(string.Format(CultureInfo.InvariantCulture,OptRow, cTick(b),caption));
        }
        protected void WriteOptionsRow2(string caption1,bool b1,string caption2,bool b2)
        {
            // A tick appears only when its flag is true and its caption is non-empty. Ampersands
            // are removed from both captions before they are inserted.
            Write(string.Format(CultureInfo.InvariantCulture,OptRow2, cTick(b1 && !string.IsNullOrEmpty(caption1)), caption1.Replace("&",string.Empty), cTick(b2 && !string.IsNullOrEmpty(caption2)), caption2.Replace("&",string.Empty)));
        }
        protected void WriteTitle(string caption)
        {
            WriteLine(string.Format(CultureInfo.InvariantCulture, ReadResource("Title.htm"), caption));
        }

        protected static  string GetTextWithFont(string text,string color,bool showBorder)
        {
        if (!showBorder)
                return string.Format(CultureInfo.InvariantCulture, "<font color=\"{0}\">{1}</font>", color,text);
        else
            return string.Format(CultureInfo.InvariantCulture, "<font color=\"{0}\" style=\"background-color:#E0DAE4;border-style:solid;border-width:1;border-color:#4A44E4;\">{1}</font>", color, text);

        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslash added in front of a
        /// quote is not doubled again. For example, a"b\ becomes a\"b\\. Null gives an empty
        /// string.
        /// </summary>
        protected static string Normalize(string s)
        {
            if (s != null)
                return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
            else
                return string.Empty;
        }

        protected void Write(string s)
        {
            m_sw.Write(s);
        }

        protected void WriteLine(string s)
        {
            m_sw.WriteLine(s);
        }
        public void WriteToFile(string filePath)
        {
            // Passing false to UTF8Encoding means no byte order mark is written at the start of
            // the file.
            UTF8Encoding enc = new UTF8Encoding(false);
            WriteToFile(filePath, enc);
        }
        internal static bool CheckAcceptingObjectForReporting(IMatchedObject obj, StructureHtmlOptions so)
        {
            // An object that was not compared, or that the filter did not match, is never
            // reported. With CheckedOnly set, unchecked objects are dropped unless they are equal.
            // After that, the object needs at least one enabled category that fits its state.
            // Example: an object in both sides that differs is accepted only when so.Different is
            // true.
            if (!obj.Compared || !obj.FilterMatched)
                return false;
            if (so.CheckedOnly && !obj.CheckedForSynchronize && !obj.Equal)
                return false;

            if (so.SourceOnly && obj.InMasterOnly)
                return true;

            if (so.DestinationOnly && obj.InTargetOnly)
                return true;

            if (so.Equal && obj.InBoth && obj.Equal)
                return true;

            if (so.Different && obj.InBoth && !obj.Equal)
                return true;

            return false;
        }
        protected void WriteMainBlockEnd()
        {
            WriteResource("Mainblock End.htm");
        }
        protected static string NormalizeSpaces(string s)
        {
            return s.Replace(" ", HTMLSPACE);
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// When called through Dispose(), this drops only the progress reference; m_sw is not
        /// touched here.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
                m_pi = null;
        }
        #endregion
    }

    
}
