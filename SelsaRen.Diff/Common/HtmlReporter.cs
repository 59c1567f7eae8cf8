/*
 * Writes the differences-by-object section of an HTML comparison report, as one table per loaded
 * object class listing the compared objects that differ. The name cells from tdName and the table
 * rows link to each other through paired anchors diff{n} and ref{n}, where n is the object's
 * script index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db;
using System.Collections;
using SelsaRen.Diff.Engine;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Properties;
using System.Globalization;
using System.Net;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Controls;

namespace SelsaRen.Diff.Common
{
	public class HtmlReporter : HtmlReporterBase
	{
        public HtmlReporter(StructureHtmlOptions sho, IProgressInfo pi)
            : base(sho, pi)
		{
			interactive = false;
		}

		protected override void WriteDifferencesByObjectStart()
		{
			WriteLine("	<div class=sectiondelimiter>&nbsp;</div>");

			if (SO.DifferencesByObject)
				DifferencesByObjectData();

			if (SO.IncludeScripts)
			{
                WriteLine("<div class=sectiondelimiter>&nbsp;</div>");
                WriteLine("	<DIV ID=\"Scripts\"></DIV>");
			}
			WriteMainBlockEnd();
		}

		protected override void WriteDifferenceInfo(ArrayList alDiffCaptions, Hashtable ObjClassToDiffCaptionsIndex, CatalogObject obj)
		{
			WriteLine("		null");
		}

		protected override string tdName(IMatchedObject obj, int scriptId)
		{
            string name = WebUtility.HtmlEncode(obj.Name);
            // With scriptId -1 the cell holds only the encoded name; otherwise, for id 7, it holds
            // an anchor named ref7, with href #diff7 only when the object differs.
            return HtmlBase.td(scriptId == -1 ? name : string.Format(CultureInfo.InvariantCulture, "<a name=\"ref{0}\"{1}>{2}</a>", scriptId,
                obj.Different ? string.Format(CultureInfo.InvariantCulture, " href=\"#diff{0}\"", scriptId) : string.Empty, name));
		}

		#region DifferencesByObject

		private void WriteCollection(SqlObjClass cls)
		{
			if (!CPO.Load[cls])
				return;
			
			IMatchedObjectsCollection mocs = CoreProject.Structure.CollectionByType(cls);
            IDictionary objs = mocs.AsIDictionary;
			ArrayList names = new ArrayList(objs.Keys);
			names.Sort();
			if (names.Count == 0) // no created
				return;
			StringBuilder sb = new StringBuilder();
			string tdDifference = string.Empty;
			bool firsttime = true;
			foreach (string name in names)
			{
				CatalogObject co = (CatalogObject)objs[name];
                // Objects that were not compared, are equal, or are rejected by the report options
                // are left out, so a class with none of its objects left writes no title or table.
                if (co.Compared && co.Different && HtmlBase.CheckAcceptingObjectForReporting(co,SO))
				{
					DiffCode[] md = co.DifferencesList;
					// The header comes from the first listed object: one column per entry in its
					// DifferencesList, plus a row of matching empty cells written for objects
					// whose list is empty.
					if (firsttime)
					{
						WriteTitle(mocs.Caption);
						WriteLine("<table class=\"inner\" cellspacing=0>");
						WriteLine(trb);
						WriteLine(HtmlBase.th(strings.Name));
						if (md.Length != 0)
						{
							sb.Length = 0;
							foreach (DiffCode diff in md)
							{
								WriteLine(HtmlBase.th(DiffItem.GetDescription(diff)));
								sb.Append(HtmlBase.td(string.Empty));
							}
							tdDifference = sb.ToString();
						}
						
						WriteLine(tre);
						firsttime = false;
					}
					WriteLine(trb);
                    // An object with no script index gets a plain name; otherwise the name links
                    // back to its ref anchor.
                    object o = scriptObjectsIndexes[co];
                    if (o == null)
                    {
                        WriteLine(HtmlBase.td(WebUtility.HtmlEncode(co.Name)));
                    }
                    else
                    {
                        WriteLine(HtmlBase.td(string.Format(CultureInfo.InvariantCulture, "<a href=\"#ref{0}\" name=\"diff{0}\">{1}</a>", o, WebUtility.HtmlEncode(co.Name))));
                    }
					if (md.Length == 0)
						WriteLine(tdDifference);
					else
					{
						foreach (DiffCode diff in md)
							WriteLine(HtmlBase.td(HtmlBase.cTrue(co.Diff.Get(diff))));
					}
					WriteLine(tre);
				}
			}
			// The table is closed only when a header opened it.
			if (!firsttime)
				WriteLine("</table>");
		}


		private void DifferencesByObjectData()
		{
			WriteTitle(HtmlReport.DifferencesByObject);
            // Column 1 of SqlClasses is read only for SQL 2005 compatible projects, and every
            // class in column 0 is written before any in column 1.
            int j = CoreProject.IsSql2005Compatible ? 2 : 1;
			for (int i = 0; i < j; i++)
				for (int n = 0; n < HtmlDatabaseBase.SqlClasses.GetLength(0); n++)
				{
					SqlObjClass cls = HtmlDatabaseBase.SqlClasses[n, i];
					if (cls == SqlObjClass.Undefined)
						continue;
					WriteCollection(cls);
				}
		}

		#endregion
	}
}
