/*
 * Writes the non-interactive HTML comparison report. The base class writes the object list first
 * and gives each listed object a script id in scriptObjectsIndexes. This class then adds the
 * differences by object: one table per object class that holds shown differences, with one column
 * per difference code. Names link both ways through anchors: "ref{id}" on the object list row and
 * "diff{id}" on the difference row. Both anchors depend on the ids assigned earlier in the same
 * WriteToFile run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.UI;
using DiffCode = SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.DiffCode;
using DiffItem = SelsaRen.Diff.Shared.Engine.Db.CatalogObjects.DiffItem;
using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;

namespace SelsaRen.Diff.Shared.Common
{
    public class HtmlReporter : HtmlReporterBase
    {
        public HtmlReporter(StructureHtmlOptions sho, IProgressInfo pi = null)
            : base(sho, pi)
        {
            // With interactive false, the body gets no onload handler, and when IncludeScripts is
            // set the scripts are written as plain tables instead of script data.
            interactive = false;
        }

        protected override void  WriteDifferencesByObjectStart()
        {
            WriteLine("\t<div class=sectiondelimiter>&nbsp;</div>");
            if (SO.DifferencesByObject)
            {
                DifferencesByObjectData();
            }
            if (SO.IncludeScripts)
            {
                WriteLine("<div class=sectiondelimiter>&nbsp;</div>");
                WriteLine("\t<DIV ID=\"Scripts\"></DIV>");
            }

            // The sections above are written before this call, so they stay inside the main block.
            WriteMainBlockEnd();
        }

        protected override void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj)
        {            
            WriteLine("\t\tnull");
        }

        protected override string tdName(IMatchedObject obj, int scriptId)
        {
            string name = System.Net.WebUtility.HtmlEncode(obj.Name);
            // For id -1 this gives the encoded name alone. For id 3 on a different object it gives
            // <a name="ref3" href="#diff3">name</a>; an equal object gets the name anchor without
            // the href.
            return td(scriptId == -1 ?  name : string.Format(CultureInfo.InvariantCulture, "<a name=\"ref{0}\"{1}>{2}</a>", 
                scriptId,                    
                obj.Different ? string.Format(CultureInfo.InvariantCulture, " href=\"#diff{0}\"", scriptId) : string.Empty,
                name));
        }

        private void WriteCollection(SqlObjClass cls)
        {
            // A class that is not loaded gets no table.
            if (!CPO.Load[cls])
            {
                return;
            }
            IMatchedObjectsCollection col = CoreProject.Structure.CollectionByType(cls);
            if (col == null) return; // a class the structure catalog keeps no collection of

            IDictionary hash = col.AsIDictionary;
            ArrayList keys = new ArrayList(hash.Keys);
            keys.Sort();
            if (keys.Count == 0)
            {
                return;
            }
            //save for compatible differences
            string tdDifference = string.Empty;                                   
            // The title and the header row are written only at the first object that passes the
            // filter, so a class with no shown difference gets nothing.
            bool isEmpty = true;
            foreach (string xName in keys)
            {
                CatalogObject dbo = (CatalogObject)hash[xName];
                if ( dbo.Compared && dbo.Different && CheckAcceptingObjectForReporting(dbo, SO))
                {
                    DiffCode[] codes = dbo.DifferencesList;
                    if (isEmpty) 
                    {
                        WriteTitle(col.Caption);
                        WriteLine("<table class=\"inner\" cellspacing=0>");

                        WriteLine(trb);
                        WriteLine(th(strings.Name));
                        // The columns come from the first reported object's codes. For example,
                        // three codes give three headers, and tdDifference holds three empty cells
                        // for later objects that have no codes, so their rows keep the same width.
                        if (codes.Length != 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (DiffCode code in codes)
                            {
                                WriteLine(th(DiffItem.GetDescription(code)));
                                sb.Append(td(""));
                            }
                            tdDifference = sb.ToString();
                        }
                        WriteLine(tre);
                        isEmpty = false;
                    }
                    WriteLine(trb);
                    // The lookup gives null when the object received no script id, and then the
                    // name is written without a link.
                    var diffId = scriptObjectsIndexes[dbo];
                    
                    string dboName = System.Net.WebUtility.HtmlEncode(dbo.Name);
                    // The href points back to the object list row, and the name is the target of
                    // the href that tdName writes.
                    WriteLine(td(diffId == null ? dboName : string.Format(CultureInfo.InvariantCulture, "<a href=\"#ref{0}\" name=\"diff{0}\">{1}</a>",diffId, dboName)));
                    if (codes.Length == 0) 
                    {
                        WriteLine(tdDifference);
                    }
                    else 
                    {
                        foreach (DiffCode code in codes)
                        {
                            // Each cell holds one of this object's own codes, in its
                            // DifferencesList order.
                            WriteLine(td(cTrue(dbo.Diff.Get(code))));
                        }
                    }
                    WriteLine(tre);
                }
            }
            if (!isEmpty)
            {
                WriteLine("</table>");
            }
        }

        private void DifferencesByObjectData()
        {
            WriteTitle(SelsaRen.Diff.Shared.Properties.HtmlReport.DifferencesByObject);
            // The second pass reads column 1, the later classes, in the same order that the base
            // class uses for its own lists.
            int passNum  = CoreProject.IsSql2005Compatible ? 2 : 1;
            for (int pass = 0; pass < passNum; pass++)
            {
                for (int i = 0; i < HtmlDatabaseBase.SqlClasses.GetLength(0); i++)
                {
                    var sqlClass = HtmlDatabaseBase.SqlClasses[i, pass];
                    // default marks the empty slots of the shorter column.
                    if (sqlClass != default(SqlObjClass))
                    {
                        WriteCollection(sqlClass);
                    }
                }
            }
        }
    }
}
