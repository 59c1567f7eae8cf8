/*
 * Adds the interactive parts of the detailed HTML report: script blocks, JavaScript difference
 * arrays and clickable object name cells. Each part is switched on or off by the IncludeScripts
 * and DifferencesByObject options on SO. WriteDifferenceInfo runs once per object: it writes that
 * object's row of 0/1 flags and grows a caption list and a class-to-index table that callers pass
 * in. WriteDifferencesData turns that caption list into the diffCaptions array, so it only holds
 * captions added by earlier WriteDifferenceInfo calls.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.Common
{
    public class HtmlReporterDetailed : HtmlReporterBase 
    {
        private const string Comma = ",";
        #region Ctor(s)
        public HtmlReporterDetailed(StructureHtmlOptions sho, IProgressInfo pi = null) : base(sho, pi)
        {
        }        
        #endregion       

        /// <summary>
        /// Closes the main block first so the resources are written after it, then appends each
        /// enabled resource in a fixed order: scripts before diffs.
        /// </summary>
        protected override void WriteDifferencesByObjectStart()
        {
            WriteMainBlockEnd();
            if (SO.IncludeScripts)
            {
                WriteResource("Interactive Scripts.htm");
            }
            if (SO.DifferencesByObject)
            {
                WriteResource("Interactive Diffs.htm");
            }
        }

        protected override void WriteDifferencesData(ArrayList alDiffCaptions)
        {
            if (SO.DifferencesByObject)
            {
                WriteLine("var diffCaptions = new Array(");
                StringBuilder sb = new StringBuilder();
                // Each entry is the caption list for one object class, written as a quoted,
                // comma-separated inner array.
                foreach (ArrayList desc in alDiffCaptions)
                {
                    sb.Append("\t\tnew Array(");
                    foreach (string s in desc)
                    {
                        sb.Append(string.Format("'{0}'", s));
                        sb.Append(Comma);
                    }
                    // Drops the trailing comma; an empty caption list becomes "new Array()".
                    if (desc.Count > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    sb.AppendLine("),");
                }
                // Removes the last three characters written after the final inner array; with
                // "\r\n" line endings these are ",\r\n". With no entries nothing is removed,
                // giving "new Array(\n);".
                if (alDiffCaptions.Count > 0)
                {
                    sb.Remove(sb.Length - 3, 3);
                }
                sb.Append(");");
                WriteLine(sb.ToString());
            }
        }

        /// <summary>
        /// Without per-object differences it writes a null entry instead of an array.
        /// </summary>
        protected override void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj)
        {
            if (!SO.DifferencesByObject)
            {
                WriteLine("null");
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Length=0;
            sb.Append("\t\tnew Array(");
            // The first object of a new class reserves the next slot in alDiffCaptions, so indexes
            // follow first-seen order.
            if (!ObjClassToDiffCaptionsIndex.ContainsKey(obj.ObjectClass))
            {
                ObjClassToDiffCaptionsIndex[obj.ObjectClass] = alDiffCaptions.Count;
                alDiffCaptions.Add(new ArrayList());
            }
            DiffCode[] difflist = obj.DifferencesList;           
            if (difflist.Length != 0)
            {
                ArrayList descriptions = (ArrayList)alDiffCaptions[(int)ObjClassToDiffCaptionsIndex[obj.ObjectClass]];
                // Captions are filled only by the first object of the class that has differences,
                // so later objects' flag order must match that first list.
                if (descriptions.Count == 0)
                {
                    foreach (DiffCode cDiff in difflist)
                    {
                        descriptions.Add(DiffItem.GetDescription(cDiff));
                    }
                }
                // Example: flags true, false and class index 2 give "new Array(1,0,2,2)"; no
                // differences give "new Array(2,2)".
                foreach (DiffCode cDiff in difflist)
                {
                    sb.Append(obj.Diff.Get(cDiff) ? '1' : '0');
                    sb.Append(Comma);
                }
            }
            string ind = ObjClassToDiffCaptionsIndex[obj.ObjectClass].ToString();
            sb.Append(ind + Comma + ind);
            sb.AppendLine(")");
            Write(sb.ToString());
        }
        protected override string tdName(IMatchedObject obj, int scriptId)
        {
            string format = "      <td id=\"href\" {0}>{1}</td>";            
            string href;
            // A scriptId of -1 means the object has no script, so the cell gets no click handler.
            if (scriptId != -1 && (SO.IncludeScripts || SO.DifferencesByObject))
            {
                string includeType = SO.IncludeScripts ? "ShowScriptDifferences({0});" : string.Empty;
                string differenceType = SO.DifferencesByObject ? "ShowDifferences({0});" : string.Empty;
                // The inner Format builds the handler text and the outer one inserts scriptId into
                // every {0}, e.g. 5 gives onclick="ShowScriptDifferences(5);ShowDifferences(5);".
                href = string.Format(string.Format(" onclick=\"{0}{1}\"", includeType, differenceType), scriptId);
            }
            else
            {
                href = string.Empty;
            }
            // The object name is HTML-encoded; the handler is not.
            return string.Format(format, href, WebUtility.HtmlEncode(obj.Name));
        }
    }
}
