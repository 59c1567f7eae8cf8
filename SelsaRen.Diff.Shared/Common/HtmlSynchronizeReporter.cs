/*
 * Writes an HTML synchronization plan comparing Database1 (source) with Database2 (destination).
 * As in the other reporters, it saves and clears the catalog summaries, creates the directory, and
 * opens a StreamWriter that is also assigned to m_sw. It then fills the SynchronizationPlan
 * template, writes a Summary table of every structure object sorted by action and key, each row
 * holding an inline line diff or the unchanged DDL, and then a Warnings table sorted by priority.
 * The page ends with a Script section and closing tags, and the summaries are restored in a
 * finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;
using System.Globalization;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.UI;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Common
{
    public class HtmlSynchronizeReporter : HtmlDatabaseBase
    {
        private string m_script;
        /// <summary>
        /// Passes null options to the base class, so this reporter does not read any
        /// structure-report options.
        /// </summary>
        public HtmlSynchronizeReporter(IProgressInfo pi, string scriptPath):base(null, pi)
        {
            m_script = scriptPath;
        }

        public override void WriteToFile(string filePath, Encoding enc)
        {
            AppLog.Info("Generation HTML sync report");
            CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);
            DateTime t1 = DateTime.Now;

            ISummaryCollection saveAssmSummaries1 = CoreProject.Database1.Catalog.FormatProvider.Summaries;
            CoreProject.Database1.Catalog.FormatProvider.Summaries = null;
            ISummaryCollection saveAssmSummaries2 = CoreProject.Database2.Catalog.FormatProvider.Summaries;
            CoreProject.Database2.Catalog.FormatProvider.Summaries = null;
            try
            {
                try
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
                }
                catch (ArgumentException) { }
                catch (System.IO.PathTooLongException) { }
                catch (System.IO.IOException) { }
                catch (System.NotSupportedException) { }

                using (System.IO.StreamWriter sw = m_sw = new System.IO.StreamWriter(filePath, false, enc))
                {

                    string ServerName1, DatabaseName1, ServerName2, DatabaseName2;
                    // Only the two database names are put into the template; each placeholder is
                    // replaced at every occurrence.
                    GetDataSource(CoreProject.Database1.DatabaseInfo, out ServerName1, out DatabaseName1);
                    GetDataSource(CoreProject.Database2.DatabaseInfo, out ServerName2, out DatabaseName2);

                    StringBuilder sb = new StringBuilder(ReadResource("SynchronizationPlan.htm"));
                    sb.Replace("{%SOURCE_NAME%}", DatabaseName1);
                    sb.Replace("{%DESTINATION_NAME%}", DatabaseName2);
                    sb.Replace("{%DATE%}", DateTime.Now.ToShortDateString());
                    Write(sb.ToString());

                    Write("<p><span class=\"titl\">Summary</span><a name=\"#Summary\"/>\r\n<table class=\"inner\" cellspacing=0>\r\n<tr>\r\n<th>Status</th>\r\n<th>Name</th>\r\n<th>Type</th>\r\n<th>Script</th>\r\n</tr>");
                    // Keys take the form "Action.CollectionKey", so rows are grouped by action
                    // (Change, Create, Drop, then Equal) and sorted by key within each group;
                    // SortedList.Add throws if two objects produce the same key.
                    SortedList<string, CatalogObject> list = new SortedList<string, CatalogObject>();
                    foreach (CatalogObject co in CoreProject.Structure)
                    {
                        list.Add(string.Format("{0}.{1}", GetType(co), co.CollectionKey), co);
                    }
                    foreach (string key in list.Keys)
                    {
                        CatalogObject mo = list[key];
                        StringBuilder txtToCompare = new StringBuilder();
                        txtToCompare.Append("<table id=\"script\">");

                        // Index 0 holds the source DDL and index 1 the destination DDL, with an
                        // empty string for a side the object is missing from.
                        string[] lines = new string[] { mo.InSource ? mo.DDLWithOutReformatName1 : string.Empty, mo.InTarget ? mo.DDLWithOutReformatName2 : string.Empty };

                        // Objects that are not equal are diffed line by line with the source on
                        // the left and the destination on the right; equal objects show the
                        // destination DDL as is.
                        if (!mo.Equal)
                        {
                            IDifferenceInputOutput diffIo = new DifferenceInputOutput(lines[0], lines[1], false);
                            using (IDifferenceReader doMatch = new StringDifferenceReaderNew(diffIo))
                            {
                                bool loggingOn;
                                // The space handler must be assigned before Match is called so
                                // that the comparison uses it.
                                doMatch.SpaceHandler = new TrimAndRemoveSpacesHandler(diffIo, out loggingOn);
                                doMatch.Match(false);

                                // Walks to the longer of the two line lists; an index past the end
                                // of one list gives null for that side.
                                int lineCount = Math.Max(diffIo.LeftLineList.Count, diffIo.RightLineList.Count);
                                for (int i = 0; i < lineCount; i++)
                                {
                                    var ds1 = (i >= diffIo.LeftLineList.Count ? null : (diffIo.LeftLineList[i]));
                                    var ds2 = (i >= diffIo.RightLineList.Count ? null : (diffIo.RightLineList[i]));

                                    // A line that differs on either side is written as a "- "
                                    // destination row followed by a "+ " source row, and null
                                    // lines are skipped, so a line that exists on only one side
                                    // gives a single row.
                                    if ((ds1 != null && ds1.Differences.Count > 0) ||
                                        (ds2 != null && ds2.Differences.Count > 0))
                                    {
                                        //Red
                                        if (ds2 != null && !ds2.IsNullLine)
                                        {
                                            txtToCompare.Append(Normalize(string.Format("<TR><TD id=\"DstOnly\"><font color=\"{2}\">{0}{1}</font></TD></TR>",
                                                 "- ", EscapeLine(ds2.Text), "#B83B1D")));
                                        }
                                        //Green
                                        if (ds1 != null && !ds1.IsNullLine)
                                        {
                                            txtToCompare.Append(Normalize(string.Format("<TR><TD id=\"SrcOnly\"><font color=\"{2}\">{0}{1}</font></TD></TR>",
                                                "+ ", EscapeLine(ds1.Text), "#green")));
                                        }

                                    }
                                    else
                                    {
                                        // Matching lines are written once, from the destination
                                        // side, with a two-space prefix so they line up with the
                                        // "- " and "+ " rows.
                                        txtToCompare.Append(Normalize(string.Format("<TR><TD id=\"Same\">{0}{1}</TD></TR>", "  ", EscapeLine(ds2.Text))));
                                    }
                                }
                            }
                        }
                        else
                        {
                            lines[1] = lines[1].Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT);
                            // Empty DDL produces no rows; splitting an empty string would
                            // otherwise yield one empty row.
                            foreach (string str in lines[1].Length == 0 ? new string[] { } :
                                (lines[1].Replace(Environment.NewLine, Convert.ToChar('\r', CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture))).Replace('\n', '\r').Split('\r'))
                            {
                                string tmp = str;
                                tmp = string.Format("<TD id=\"Same\">{0}</TD>", tmp);

                                txtToCompare.Append(Normalize(string.Format("<TR>{0}</TR>", tmp)));
                            }
                        }
                        txtToCompare.Append("</table>");


                        // Each summary row holds the action, the source qualified name when the
                        // object exists in the source (otherwise the destination name), the object
                        // type, and the inline script table.
                        Write(string.Format(@"
<tr>
<td id=""under"">{0}</td>
<td id=""under"">{1}</td>
<td id=""under"">{2}</td>
<td id=""under"">{3}</td>
</tr>", GetType(mo), HTMLEncode(mo.InSource ? mo.QualifiedNameSource : mo.QualifiedNameDestination), mo.ObjectType, txtToCompare.ToString()));
                    }

                    Write("</table>");
                    list = null;
                    Write(string.Format("<p><span class=\"titl\">Warnings</span><a name=\"#Warnings\"/>", new object[] { }));
                    // Keys are the priority text plus a running counter, which keeps warnings of
                    // equal priority from colliding. Because the order is string order, "1.10"
                    // sorts before "1.2".
                    SortedList<string, Warning> listwarning = new SortedList<string, Warning>();
                    int count = 0;
                    foreach (Warning w in CoreProject.Warnings)
                    {
                        listwarning.Add(string.Format("{0}.{1}", w.Priority, count), w);
                        count++;
                    }
                    // The warnings table header and its closing tag are written only when there is
                    // at least one warning.
                    if (listwarning.Keys.Count > 0)
                        Write("<table class=\"inner\" cellspacing=0>\r\n<tr>\r\n<th>Priority</th>\r\n<th>Caption</th>\r\n<th>Description</th>\r\n</tr>");
                    foreach (string key in listwarning.Keys)
                    {
                        Warning w = listwarning[key];
                        Write(string.Format(@"<tr><td id=""under"">{0}</td><td id=""under"">{1}</td><td id=""under"">{2}</td></tr>", w.Priority.ToString(), w.Caption, w.Description));
                    }
                    if (listwarning.Keys.Count > 0)
                        Write("</table>");
                    Write(string.Format("<p><span class=\"titl\">Script</span><a name=\"#Script\"/>", new object[] { }));
                    Write("<div>");
                    Write("<pre>");
                    Write("</pre>");
                    Write("</div>");


                    Write("</div>\r\n</body>\r\n</html> ");

                }
            }
            finally
            {
                CoreProject.Database1.Catalog.FormatProvider.Summaries = saveAssmSummaries1;
                CoreProject.Database2.Catalog.FormatProvider.Summaries = saveAssmSummaries2;
            }

            var diff = DateTime.Now.Subtract(t1);

            AppLog.Info(strings.GenerationHtmlReportFinished);
            AppLog.Info(
                String.Format(CultureInfo.CurrentCulture,
                              "Generation HTML sync report:{0}ms",
                              diff.TotalMilliseconds));
        }

        /// <summary>
        /// Returns null unchanged; otherwise replaces angle brackets with HTMLLEFT and HTMLRIGHT.
        /// </summary>
        private string EscapeLine(string text)
        {
            return text == null ? text : text.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT);
        }

        /// <summary>
        /// Maps an object to its sync action. The one-side-only checks run before Different:
        /// source-only gives Create, destination-only gives Drop, differing gives Change, and
        /// anything else gives Equal.
        /// </summary>
        private string GetType(CatalogObject co)
        {
            string Type = "Equal";

            if (co.InSourceOnly)
            {
                Type = "Create";
            }
            else if (co.InDestinationOnly)
            {
                Type = "Drop";
            }
            else if (co.Different)
            {
                Type = "Change";
            }
            return Type;
        }
    }
}
