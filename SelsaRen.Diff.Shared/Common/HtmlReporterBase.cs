using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Writes the comparison report (HTML simple and detailed): header, selected options, summary,
    /// comparison results by object and the scripts of the reported objects. The derived classes
    /// decide how names link and how differences by object are shown.
    /// </summary>
    public abstract class HtmlReporterBase : HtmlDatabaseBase
    {
        #region Fields
        /// <summary>
        /// True when the report shows scripts and differences in its interactive panels (written as
        /// script data); false when the scripts are written as plain tables.
        /// </summary>
        protected bool interactive = true;

        /// <summary>
        /// The script id of each reported object (CatalogObject to int); null for objects not listed.
        /// </summary>
        protected Hashtable scriptObjectsIndexes = new Hashtable();

        /// <summary>
        /// The reported objects in script id order.
        /// </summary>
        private readonly ArrayList m_reportedObjects = new ArrayList();
        #endregion

        #region Constructor
        protected HtmlReporterBase(StructureHtmlOptions sho, IProgressInfo pi)
            : base(sho, pi)
        {
        }
        #endregion

        #region Abstract members
        /// <summary>
        /// Writes what follows the object list in the main block and closes the main block.
        /// </summary>
        protected abstract void WriteDifferencesByObjectStart();

        /// <summary>
        /// Writes the differences entry of one object in the diffs data array.
        /// </summary>
        protected abstract void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj);

        /// <summary>
        /// The name cell of an object; scriptId is -1 for an object with no script entry.
        /// </summary>
        protected abstract string tdName(IMatchedObject obj, int scriptId);

        /// <summary>
        /// Writes the captions of the differences by object class; nothing by default.
        /// </summary>
        protected virtual void WriteDifferencesData(ArrayList alDiffCaptions)
        {
        }
        #endregion

        #region Report
        public override void WriteToFile(string filePath, Encoding enc)
        {
            AppLog.Info("Generation HTML report");
            CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);
            DateTime t1 = DateTime.Now;

            ISummaryCollection savedSummaries1 = CoreProject.Database1.Catalog.FormatProvider.Summaries;
            CoreProject.Database1.Catalog.FormatProvider.Summaries = null;
            ISummaryCollection savedSummaries2 = CoreProject.Database2.Catalog.FormatProvider.Summaries;
            CoreProject.Database2.Catalog.FormatProvider.Summaries = null;
            try
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                scriptObjectsIndexes.Clear();
                m_reportedObjects.Clear();
                using (m_sw = new StreamWriter(filePath, false, enc))
                {
                    Write(ReadResource("01. Html Begin.htm").Replace("%TITLE%", HtmlReport.ComparisonResultsByObject));
                    WriteHeader();
                    if (SO.ReportOptions)
                    {
                        WriteReportOptions();
                    }
                    if (SO.ComparisonOptions)
                    {
                        WriteComparisonOptions();
                    }
                    if (SO.ComparisonSummary)
                    {
                        WriteComparisonSummary();
                    }
                    WriteComparisonResultsByObject();
                    WriteDifferencesByObjectStart();
                    if (interactive)
                    {
                        WriteScriptData();
                    }
                    else if (SO.IncludeScripts)
                    {
                        WriteScriptTables();
                    }
                    WriteLine("</body>");
                    WriteLine("</html>");
                }
            }
            finally
            {
                m_sw = null;
                CoreProject.Database1.Catalog.FormatProvider.Summaries = savedSummaries1;
                CoreProject.Database2.Catalog.FormatProvider.Summaries = savedSummaries2;
            }

            AppLog.Info(string.Format(CultureInfo.CurrentCulture, "Generation HTML report:{0}ms",
                DateTime.Now.Subtract(t1).TotalMilliseconds));
        }

        /// <summary>
        /// The body, the title bar and the data sources of both sides, with the header rows of the
        /// project's script header options; opens the main block.
        /// </summary>
        private void WriteHeader()
        {
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("02. Body.htm"),
                interactive ? "onload=\"ShowAllScriptDifferences();\"" : string.Empty));

            DateTime now = DateTime.Now;
            Write(string.Format(CultureInfo.InvariantCulture,
                ReadResource("03. Header.htm").Replace("%TITLE%", HtmlReport.ComparisonResultsByObject),
                HtmlReport.ComparisonSummary, string.Format(CultureInfo.InvariantCulture, HtmlReport.ForDate, now.ToShortDateString())));

            string sourceType, sourceInfo, destinationType, destinationInfo;
            GetDataSource(CoreProject.Database1.DatabaseInfo, out sourceType, out sourceInfo);
            GetDataSource(CoreProject.Database2.DatabaseInfo, out destinationType, out destinationInfo);
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info.htm"),
                HtmlReport.InSource, HTMLEncode(sourceType),
                string.Empty, HTMLEncode(sourceInfo),
                HtmlReport.InDestination, HTMLEncode(destinationType),
                string.Empty, HTMLEncode(destinationInfo),
                HtmlReport.Date, now.ToString(CultureInfo.CurrentCulture)));

            if (CPO.ScriptHeader.UseHeader)
            {
                if (CPO.ScriptHeader.UseAuthorHeader)
                {
                    Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"),
                        HtmlReport.CreatedBy, HTMLEncode(CPO.ScriptHeader.AuthorHeader)));
                }
                if (CPO.ScriptHeader.UseLegalHeader)
                {
                    Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"),
                        HtmlReport.Legal, HTMLEncode(CPO.ScriptHeader.LegalHeader)));
                }
            }
            Write(ReadResource("Server Info End.htm"));
            Write(ReadResource("Mainblock Begin.htm"));
        }

        private void WriteReportOptions()
        {
            WriteOptionsStart(HtmlReport.SelectedReportOptions);
            WriteOptionsRow(HtmlReport.DifferentObjects, SO.Different);
            WriteOptionsRow(HtmlReport.EqualObjects, SO.Equal);
            WriteOptionsRow(HtmlReport.SourceOnlyObjects, SO.SourceOnly);
            WriteOptionsRow(HtmlReport.DestinationOnlyObjects, SO.DestinationOnly);
            WriteOptionsRow(HtmlReport.CheckedOnlyObjects, SO.CheckedOnly);
            WriteOptionsEnd();
        }

        private void WriteComparisonOptions()
        {
            WriteOptionsStart(HtmlReport.SelectedComparisonOptions);
            WriteOptionsRow2("Ignore case in names", CPO.IgnoreCaseInNames, "Ignore case", CPO.IgnoreCase);
            WriteOptionsRow2("Ignore spaces", CPO.IgnoreSpace, "Ignore comments", CPO.IgnoreComments);
            WriteOptionsRow2("Ignore permissions", CPO.IgnorePermissions, "Ignore extended properties", CPO.IgnoreExtendedProperties);
            WriteOptionsRow2("Ignore collations", CPO.IgnoreCollations, "Ignore column order", CPO.IgnoreColumnOrders);
            WriteOptionsRow2("Ignore indexes", CPO.IgnoreIndexes, "Ignore statistics", CPO.IgnoreStatistics);
            WriteOptionsRow2("Ignore constraint names", CPO.IgnoreConstraintNames, "Ignore file groups", CPO.IgnoreFileGroups);
            WriteOptionsRow2("Ignore WITH ENCRYPTION", CPO.IgnoreWithEncryption, "Ignore system objects", CPO.IgnoreSystemObjects);
            WriteOptionsEnd();
        }

        /// <summary>
        /// One row per loaded object class: the counts of source only, destination only, different
        /// and equal objects.
        /// </summary>
        private void WriteComparisonSummary()
        {
            WriteTitle(HtmlReport.ComparisonSummary);
            WriteLine("<table class=\"inner\" cellspacing=0>");
            WriteLine(trb + th(HtmlReport.ObjectsCompared) + th(HtmlReport.InSourceOnly) + th(HtmlReport.InDestinationOnly) +
                      th(HtmlReport.Different) + th(HtmlReport.Equal) + tre);
            foreach (SqlObjClass cls in ReportedClasses())
            {
                if (!CPO.Load[cls])
                {
                    continue;
                }
                IMatchedObjectsCollection col = CoreProject.Catalog[cls];
                if (col == null)
                {
                    continue;
                }
                WriteLine(trb + td(HTMLEncode(col.Caption)) + td(cspc(col.CountMasterOnly), "class=\"num\"") +
                          td(cspc(col.CountTargetOnly), "class=\"num\"") + td(cspc(col.CountNotEqual), "class=\"num\"") +
                          td(cspc(col.CountEqual), "class=\"num\"") + tre);
            }
            WriteLine("</table>");
        }

        /// <summary>
        /// Lists the objects the report options accept, one table per object class: name, owner and
        /// the difference mark. Every listed object gets the next script id when scripts or
        /// differences by object are reported.
        /// </summary>
        private void WriteComparisonResultsByObject()
        {
            if (!SO.ComparisonResultsByObject)
            {
                return;
            }
            bool numbered = SO.IncludeScripts || SO.DifferencesByObject;
            WriteTitle(HtmlReport.ComparisonResultsByObject);
            foreach (SqlObjClass cls in ReportedClasses())
            {
                if (!CPO.Load[cls])
                {
                    continue;
                }
                IMatchedObjectsCollection col = CoreProject.Structure.CollectionByType(cls);
                if (col == null || col.Count == 0)
                {
                    continue;
                }
                IDictionary dict = col.AsIDictionary;
                ArrayList keys = new ArrayList(dict.Keys);
                keys.Sort();
                bool first = true;
                foreach (object key in keys)
                {
                    CatalogObject obj = dict[key] as CatalogObject;
                    if (obj == null || !CheckAcceptingObjectForReporting(obj, SO))
                    {
                        continue;
                    }
                    if (first)
                    {
                        WriteTitle(HTMLEncode(col.Caption));
                        Write(string.Format(CultureInfo.InvariantCulture, ReadResource("CRBO Header2.htm"),
                            strings.Name, CoreProject.CurrentOwnerCaption, th(HtmlReport.DiffType)));
                        first = false;
                    }
                    CoreProject.UpdateProgress(string.Format(CultureInfo.CurrentCulture,
                        "Writing comparison results for {0}....", CoreProject.GetQualifiedName(obj)));

                    int scriptId = -1;
                    if (numbered)
                    {
                        scriptId = m_reportedObjects.Count;
                        scriptObjectsIndexes[obj] = scriptId;
                        m_reportedObjects.Add(obj);
                    }
                    WriteLine(trb);
                    WriteLine(tdName(obj, scriptId));
                    WriteLine(td(string.IsNullOrEmpty(obj.Owner) ? HTMLSPACE : HTMLEncode(obj.Owner)));
                    WriteLine(td(HTMLDiffChar(obj)));
                    WriteLine(tre);
                }
                if (!first)
                {
                    Write(ReadResource("CRBO Footer.htm"));
                }
            }
        }

        /// <summary>
        /// Writes the data the interactive panels read: scripts[id] holds the source and the
        /// destination script, diffs[id] what WriteDifferenceInfo writes for the object.
        /// </summary>
        private void WriteScriptData()
        {
            WriteLine("<script type=\"text/javascript\">");
            StringBuilder sb = new StringBuilder("var scripts = new Array(");
            for (int i = 0; i < m_reportedObjects.Count; i++)
            {
                CatalogObject obj = (CatalogObject)m_reportedObjects[i];
                sb.Append(i == 0 ? csCrLf : "," + csCrLf);
                if (SO.IncludeScripts)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "\t\tnew Array(\"{0}\",\"{1}\")",
                        ScriptText(obj.InSource ? obj.DDL1 : null), ScriptText(obj.InDestination ? obj.DDL2 : null));
                }
                else
                {
                    sb.Append("\t\tnull");
                }
            }
            sb.Append(");");
            WriteLine(sb.ToString());

            ArrayList alDiffCaptions = new ArrayList();
            Hashtable objClassToDiffCaptionsIndex = new Hashtable();
            WriteLine("var diffs = new Array(");
            for (int i = 0; i < m_reportedObjects.Count; i++)
            {
                if (i > 0)
                {
                    WriteLine(",");
                }
                WriteDifferenceInfo(alDiffCaptions, objClassToDiffCaptionsIndex, (CatalogObject)m_reportedObjects[i]);
            }
            WriteLine(");");
            WriteDifferencesData(alDiffCaptions);
            WriteLine("</script>");
        }

        /// <summary>
        /// Writes the scripts of both sides as plain tables, anchored "script{id}".
        /// </summary>
        private void WriteScriptTables()
        {
            WriteTitle("Scripts");
            for (int i = 0; i < m_reportedObjects.Count; i++)
            {
                CatalogObject obj = (CatalogObject)m_reportedObjects[i];
                WriteLine("<table class=\"inner\" cellspacing=0 width=100%>");
                WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "<tr><th colspan=2><a name=\"script{0}\">{1}</a>&nbsp;<a href=\"#ref{0}\">(back to Summary)</a></th></tr>",
                    i, HTMLEncode(CoreProject.GetQualifiedName(obj))));
                WriteLine(trb + th(HtmlReport.InSource) + th(HtmlReport.InDestination) + tre);
                WriteLine(trb + "<td id=\"script\"><pre>" + HtmlText(obj.InSource ? obj.DDL1 : null) + "</pre></td>" +
                          "<td id=\"script\"><pre>" + HtmlText(obj.InDestination ? obj.DDL2 : null) + "</pre></td>" + tre);
                WriteLine("</table>");
            }
        }

        /// <summary>
        /// The object classes in report order: those of SQL Server 2000 first, then, for SQL Server
        /// 2005 compatible projects, the later ones.
        /// </summary>
        private ArrayList ReportedClasses()
        {
            ArrayList classes = new ArrayList();
            int columns = CoreProject.IsSql2005Compatible ? 2 : 1;
            for (int column = 0; column < columns; column++)
            {
                for (int i = 0; i < SqlClasses.GetLength(0); i++)
                {
                    if (SqlClasses[i, column] != default(SqlObjClass))
                    {
                        classes.Add(SqlClasses[i, column]);
                    }
                }
            }
            return classes;
        }

        private static string HtmlText(string script)
        {
            return string.IsNullOrEmpty(script) ? string.Empty : System.Net.WebUtility.HtmlEncode(script);
        }

        /// <summary>
        /// A script as the text of a JavaScript string holding HTML.
        /// </summary>
        private static string ScriptText(string script)
        {
            return Normalize(HtmlText(script)).Replace("\r", string.Empty).Replace("\n", "\\n").Replace("</", "<\\/");
        }
        #endregion
    }
}
