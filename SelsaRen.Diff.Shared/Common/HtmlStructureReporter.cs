/*
 * Writes an HTML report of one side's database structure: the source (Database1, master) side when
 * isSource is true, otherwise the destination (Database2, target) side. WriteToFile clears both
 * catalogs' format-provider summaries, opens a StreamWriter that is also assigned to the inherited
 * m_sw field, and writes the page in a fixed order: opening resource, header, optional option
 * table, optional per-class counts, the object list, and optional scripts. The object list and the
 * script listing walk the same class table, sorted keys and filters, so their separate ScriptId
 * counters match and link each "ref{n}" anchor to its "script{n}" anchor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using System.Globalization;
using System.Text;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Common
{
    public class HtmlStructureReporter : HtmlDatabaseBase
    {
        /// <summary>
        /// Chooses the side for every side-dependent value: server and database info, the
        /// only-on-one-side count, the InMaster/InTarget membership test, and which DDL text is
        /// listed.
        /// </summary>
        bool m_isSource;
        public HtmlStructureReporter(StructureHtmlOptions sho, IProgressInfo pi = null, bool isSource = false) : base(sho, pi)
        {
            m_isSource = isSource;
        }

        public override void WriteToFile(string filePath, Encoding enc)
        {
            AppLog.Info("Generation HTML schema report");
            CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);
            DateTime t1 = DateTime.Now;

            // Both format providers have their Summaries set to null while the report is written;
            // the finally block puts the saved values back even when writing throws.
            ISummaryCollection saveAssmSummaries1 = CoreProject.Database1.Catalog.FormatProvider.Summaries;
            CoreProject.Database1.Catalog.FormatProvider.Summaries = null;
            ISummaryCollection saveAssmSummaries2 = CoreProject.Database2.Catalog.FormatProvider.Summaries;
            CoreProject.Database2.Catalog.FormatProvider.Summaries = null;
            try
            {
                // Failures to create the directory are ignored, so an unusable path surfaces as an
                // exception from the StreamWriter constructor instead; a path with no directory
                // part gives GetDirectoryName null, and the resulting ArgumentNullException is
                // caught as an ArgumentException.
                try
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
                }
                catch (ArgumentException) {}
                catch (System.IO.PathTooLongException) {}
                catch (System.IO.IOException) {}
                catch (System.NotSupportedException) {}

                // The append argument is false, so an existing file at filePath is overwritten
                // rather than extended.
                using (System.IO.StreamWriter sw = m_sw = new System.IO.StreamWriter(filePath, false, enc))
                {
                    Write(
                        ReadResource("01. Html Begin.htm").Replace("%TITLE%", "Structure report"));
                    AddReportHeader(SO.SummaryReport);
                    if (SO.ReportOptions)
                        ReportOptionSelections();
                    if (SO.ComparisonSummary)
                        StructureSummary();
                    // The object list is written on every run; only the counts, option table and
                    // scripts depend on SO flags.
                    ComparisonResultsByObjectStructure();
                    if (SO.IncludeScripts)
                        DifferencesByObject();
                }
            }
            finally
            {
                CoreProject.Database1.Catalog.FormatProvider.Summaries = saveAssmSummaries1;
                CoreProject.Database2.Catalog.FormatProvider.Summaries = saveAssmSummaries2;
            }

            // The elapsed time runs from before the summaries are cleared until after they are
            // restored.
            var diff = DateTime.Now.Subtract(t1);

            AppLog.Info(strings.GenerationHtmlReportFinished);
            AppLog.Info(
                String.Format(CultureInfo.CurrentCulture,
                              "Generation HTML schema report:{0}ms",
                              diff.TotalMilliseconds));
        }

        /// <summary>
        /// Writes the body opening, the title block with today's date, the chosen side's server and
        /// database names and, when enabled, author, date and legal rows, then opens the main
        /// block.
        /// </summary>
        protected void AddReportHeader(bool includeSummary)
        {
            // The body template's {0} placeholder receives an onload attribute that runs
            // ShowAllScriptDifferences when the page loads.
            Write(
                string.Format(CultureInfo.InvariantCulture, ReadResource("02. Body.htm"), "onload=\"ShowAllScriptDifferences();\""));

            DateTime now = DateTime.Now;

            string SchemaReport = "Schema report";
            // The %TITLE% text is replaced first; then {0} receives "Schema report" and {1}
            // receives HtmlReport.ForDate filled with the short date in the current culture.
            Write(
                string.Format(
                    CultureInfo.InvariantCulture,
                    ReadResource("03. Header.htm").Replace("%TITLE%", "Structure report"),
                    SchemaReport, string.Format(CultureInfo.InvariantCulture, HtmlReport.ForDate, now.ToShortDateString())
                    ));

            string ServerName, DatabaseName;

            if (m_isSource)
                GetDataSource(CoreProject.Database1.DatabaseInfo, out ServerName, out DatabaseName);
            else
                GetDataSource(CoreProject.Database2.DatabaseInfo, out ServerName, out DatabaseName);

            Write(
                string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info2.htm"),
                              ServerName, DatabaseName)
                );

            // Each optional row needs both UseHeader and its own flag; author and legal text are
            // HTML-encoded, and the date row uses now.ToString() in the current culture.
            if (CPO.ScriptHeader.UseHeader)
            {
                if (CPO.ScriptHeader.UseAuthorHeader)
                    Write(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ReadResource("Server Info Row.htm"),
                            HtmlReport.CreatedBy,
                            HTMLEncode(CPO.ScriptHeader.AuthorHeader)));

                if (CPO.ScriptHeader.UseDateTimeHeader)
                    Write(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ReadResource("Server Info Row.htm"),
                            HtmlReport.Date,
                            now.ToString()));

                if (CPO.ScriptHeader.UseLegalHeader)
                    Write(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            ReadResource("Server Info Row.htm"),
                            HtmlReport.Legal,
                            HTMLEncode(CPO.ScriptHeader.LegalHeader)));
            }
            Write("    </table>");
            Write("</div>");

            Write(ReadResource("Mainblock Begin.htm"));
        }

        /// <summary>
        /// Writes one row per object filter in SO, showing which of different, equal, source-only,
        /// destination-only and checked-only objects were selected.
        /// </summary>
        protected void ReportOptionSelections()
        {
            WriteOptionsStart(HtmlReport.SelectedReportOptions);
            WriteOptionsRow(HtmlReport.DifferentObjects, SO.Different);
            WriteOptionsRow(HtmlReport.EqualObjects, SO.Equal);
            WriteOptionsRow(HtmlReport.SourceOnlyObjects, SO.SourceOnly);
            WriteOptionsRow(HtmlReport.DestinationOnlyObjects, SO.DestinationOnly);
            WriteOptionsRow(HtmlReport.CheckedOnlyObjects, SO.CheckedOnly);
            WriteOptionsEnd();
        }

        /// <summary>
        /// Writes the summary table with one count row per object class: every base class from
        /// column 0 comes first, then the column 1 classes, so the rows are not interleaved by
        /// class pairs.
        /// </summary>
        protected void StructureSummary()
        {
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("SS Begin.htm"), "Data source structure", "Object type", "Count"));

            IStructureCatalog str = CoreProject.Structure;
            // Column 0 of SqlClasses holds the base object classes. Column 1 is only read for SQL
            // 2005-compatible projects, and None entries are placeholders that get skipped.
            for (int i = 0; i < SqlClasses.GetLength(0); i++)
                if (SqlClasses[i, 0] != default(SqlObjClass))
                    DictSummary(str.CollectionByType(SqlClasses[i, 0]));
            if (CoreProject.IsSql2005Compatible)
                for (int i = 0; i < SqlClasses.GetLength(0); i++)
                    if (SqlClasses[i, 1] != default(SqlObjClass))
                        DictSummary(str.CollectionByType(SqlClasses[i, 1]));

            Write(ReadResource("CS End.htm"));
        }

        /// <summary>
        /// The count shown is equal plus not-equal plus the objects found only on the chosen side,
        /// read from CoreProject.Catalog rather than from dict; with 3 equal, 2 different, 4
        /// master-only and 1 target-only, a source report shows 9 and a destination report shows 6.
        /// </summary>
        protected void DictSummary(IMatchedObjectsCollection dict)
        {
            string strTemplate = ReadResource("SS Row.htm");

            // Classes that are not selected for loading, or that the structure catalog keeps no
            // collection of, get no summary row.
            if (dict != null && CPO.Load[dict.ObjectClass])
            {
                StructureCatalog catalog = CoreProject.Catalog as StructureCatalog;
                Write(
                    string.Format(CultureInfo.InvariantCulture,
                                  strTemplate,
                                  dict.Caption,
                                  cspc(CoreProject.Catalog[dict.ObjectClass].CountEqual +
                                       CoreProject.Catalog[dict.ObjectClass].CountNotEqual +
                                       (m_isSource
                                            ? CoreProject.Catalog[dict.ObjectClass].CountMasterOnly
                                            : CoreProject.Catalog[dict.ObjectClass].CountTargetOnly)))
                    );
            }
        }

        /// <summary>
        /// Lists every reportable object on the chosen side, one table per class, for column 0
        /// classes and then column 1 classes when the project is SQL 2005-compatible. A class's
        /// title and header are written only when its first accepted object appears, so classes
        /// with nothing to show produce no markup.
        /// </summary>
        protected void ComparisonResultsByObjectStructure()
        {
            // Counts only the rows actually written, across all classes; DifferencesByObject must
            // count the same objects in the same order for the anchors to match.
            int ScriptId = 0;
            WriteTitle("Objects");

            IStructureCatalog structure = CoreProject.Structure;

            int ccount = CoreProject.IsSql2005Compatible ? 2 : 1;
            for (int cindex = 0; cindex < ccount; cindex++)
            {
                for (int i = 0; i < SqlClasses.GetLength(0); i++)
                {
                    if (SqlClasses[i, cindex] != default(SqlObjClass))
                    {

                        IMatchedObjectsCollection collec = structure.CollectionByType(SqlClasses[i, cindex]);
                        if (collec != null && collec.Count > 0)
                        {

                            bool bIsFirst = true;
                            IDictionary dict = collec.AsIDictionary;
                            // Keys are copied and sorted with ArrayList's default comparer so that
                            // rows come out in a stable, name-ordered sequence; the foreach casts
                            // each key to string.
                            ArrayList list = new ArrayList(dict.Keys);
                            list.Sort();
                            foreach (string key in list)
                            {
                                IMatchedObject mo = dict[key] as IMatchedObject;
                                if (HtmlBase.CheckAcceptingObjectForReporting(mo, SO))
                                {
                                    // Objects that pass the report filter but do not exist on the
                                    // chosen side are skipped and do not consume a ScriptId.
                                    if (m_isSource ? mo.InMaster : mo.InTarget)
                                    {
                                        if (bIsFirst)
                                        {
                                            string strTitle = collec.ObjectClass.ToString();
                                            WriteTitle(collec.Caption);
                                            Write(string.Format(
                                                      CultureInfo.InvariantCulture,
                                                      ReadResource("CRBO Header2.htm"), strings.Name, CoreProject.CurrentOwnerCaption,
                                                      SO.IncludeScripts ? th(HtmlReport.ViewSQL) : string.Empty));
                                            bIsFirst = false;
                                        }


                                        CoreProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture,
                                                                                 "Writing structure information for {0}....",
                                                                                 CoreProject.GetQualifiedName(mo)));

                                        // An empty owner becomes a non-breaking space so the cell
                                        // is not left empty; User objects always show a blank
                                        // owner.
                                        string d = string.IsNullOrEmpty(mo.Owner) ? "&nbsp;" : HTMLEncode(mo.Owner);
                                        if ((long)mo.ObjectClass == (long)SqlObjClass.User)
                                        {
                                            d = "&nbsp;";
                                        }

                                        WriteLine(trb);
                                        // The name cell gets anchors only when a scripts or
                                        // differences section may link to it; passing -1 writes
                                        // the plain encoded name.
                                        WriteLine(tdName(mo, (SO.DifferencesByObject || SO.IncludeScripts) ? ScriptId : -1));
                                        WriteLine(td(d));
                                        // Links to the "script{n}" anchor that DifferencesByObject
                                        // writes for the same ScriptId.
                                        if (SO.IncludeScripts)
                                            WriteLine(
                                                td(string.Format(CultureInfo.InvariantCulture, "<a href=\"#script{0}\">{1}</a>", ScriptId,
                                                                 NormalizeSpaces(HtmlReport.ViewSQL))));
                                        WriteLine(tre);
                                        ScriptId++;
                                    }
                                }
                            }

                            if (!bIsFirst)
                            {
                                Write(ReadResource("CRBO Footer.htm"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the name cell. For scriptId 4 on a differing object named Orders the result is td
        /// of &lt;a name="ref4" href="#diff4"&gt;Orders&lt;/a&gt;; for an equal object the href is
        /// left out, and -1 gives just the encoded name.
        /// </summary>
        private string tdName(IMatchedObject obj, int scriptId)
        {
            return td(scriptId == -1
                    ? HTMLEncode(obj.Name)
                    : String.Format(CultureInfo.InvariantCulture,
                                    "<a name=\"ref{0}\"{1}>{2}</a>",
                                    scriptId,
                                    obj.Different
                                        ? String.Format(CultureInfo.InvariantCulture, " href=\"#diff{0}\"", scriptId)
                                        : string.Empty, HTMLEncode(obj.Name)));
        }

        /// <summary>
        /// Writes one inner table per reportable object on the chosen side, using the same class
        /// order, key sort and filters as the object list. Each table starts with a "script{n}"
        /// anchor and a link back to "ref{n}", followed by the object's DDL split into numbered
        /// lines.
        /// </summary>
        protected void DifferencesByObject()
        {
            int ScriptId = 0;
            WriteTitle("Scripts");

            IStructureCatalog structure = CoreProject.Structure;

            int ccount = CoreProject.IsSql2005Compatible ? 2 : 1;
            for (int cindex = 0; cindex < ccount; cindex++)
            {
                for (int i = 0; i < SqlClasses.GetLength(0); i++)
                {
                    if (SqlClasses[i, cindex] != default(SqlObjClass))
                    {

                        IMatchedObjectsCollection collec = structure.CollectionByType(SqlClasses[i, cindex]);
                        if (collec != null && collec.Count > 0)
                        {

                            bool bIsFirst = true;
                            IDictionary dict = collec.AsIDictionary;
                            ArrayList list = new ArrayList(dict.Keys);
                            list.Sort();
                            foreach (string key in list)
                            {
                                // Objects are cast to CatalogObject here but to IMatchedObject in
                                // the object list, and the ScriptId values only stay aligned while
                                // both passes accept exactly the same objects.
                                CatalogObject mo = dict[key] as CatalogObject;
                                if (HtmlBase.CheckAcceptingObjectForReporting(mo, SO))
                                {
                                    if (m_isSource ? mo.InMaster : mo.InTarget)
                                    {
                                        if (bIsFirst)
                                        {
                                            string strTitle = collec.ObjectClass.ToString();
                                            bIsFirst = false;
                                        }
                                        CoreProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture, "Writing script for {0}....", CoreProject.GetQualifiedName(mo as IMatchedObject)));

                                        var txtToCompare = new StringBuilder("<table class=\"inner\" cellspacing=0 width=100%>");
                                        // The heading carries both directions of navigation: the
                                        // "script{n}" target for the View SQL link and a "#ref{n}"
                                        // link back to the summary row.
                                        txtToCompare.Append(string.Format(@"<TR><TH colspan=2><a name=""script{0}"">{1} {2}</a>&nbsp;<a href=""#ref{0}"">(back to Summary)</a></TH></TR>",
                                                    ScriptId, collec.Caption, Normalize(HTMLEncode(CoreProject.GetQualifiedName(mo)))));

                                        String str = m_isSource ? mo.DDLWithOutReformatName1 : mo.DDLWithOutReformatName2;
                                        // Angle brackets are replaced with HTMLLEFT and HTMLRIGHT
                                        // before splitting, so DDL text is never read as markup.
                                        str = str.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT);

                                        string[] lines = str.Replace(Environment.NewLine, Convert.ToChar('\r', CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)).Replace('\n', '\r').Split('\r');
                                        int LineNumber = 1;

                                        foreach (string s in lines)
                                        {
                                            // Empty lines are not numbered. They append a bare
                                            // "&nbsp;" between rows instead of a table row, so
                                            // line numbers count only non-empty lines.
                                            if (string.IsNullOrEmpty(s))
                                            {
                                                txtToCompare.Append("&nbsp;");
                                            }
                                            else
                                            {
                                                txtToCompare.Append(string.Format(@"<TR><TD id=""LineNum"">{1}</TD><TD width=100%>{0}</TD></TR>", Normalize(s), LineNumber.ToString()));
                                                LineNumber++;
                                            }
                                        }

                                        txtToCompare.Append("</table>");

                                        WriteLine(txtToCompare.ToString());

                                        ScriptId++;
                                    }
                                }
                            }

                            // The footer is written after a class's scripts only if at least one
                            // of its objects was written.
                            if (!bIsFirst)
                            {
                                Write(ReadResource("CRBO Footer.htm"));
                            }
                        }
                    }
                }
            }
        }

    }
}
