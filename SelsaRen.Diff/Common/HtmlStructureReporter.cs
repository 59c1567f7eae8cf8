/*
 * Writes an HTML report of one side's database structure: the objects present in the source or in
 * the destination, as picked by the constructor flag. WriteToFile clears both catalogs' summary
 * collections, opens the writer and then writes the header, the optional option list, the optional
 * per-type counts, the object table and, optionally, the scripts. It puts the summaries back in a
 * finally block. The object table and the script section walk the same SqlClasses columns, the
 * same sorted keys and the same filters, so the running index i in each gives matching "ref" and
 * "script" anchors.
 */
using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Common
{
	public class HtmlStructureReporter : HtmlDatabaseBase
	{
		/// <summary>
		/// True reports the Database1 (master) side and false the Database2 (target) side. It
		/// chooses the data source in the header, which only-count is added in the summary, which
		/// objects are listed and which DDL is printed.
		/// </summary>
		bool m_isSource;
		
		public HtmlStructureReporter(StructureHtmlOptions sho, IProgressInfo pi, bool isSource)
			: base(sho, pi)
		{
			m_isSource = isSource;
		}

		public override void WriteToFile(string filePath, Encoding enc)
		{
			AppLog.Info("Generation HTML schema report");
			CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);

			DateTime startTime= DateTime.Now;

			//hack: don't print any summaries
			ISummaryCollection summaries1= CoreProject.Database1.Catalog.FormatProvider.Summaries;
			// The original collections are kept in locals and restored in the finally block, so
			// they come back even if writing throws.
			CoreProject.Database1.Catalog.FormatProvider.Summaries= null;
			ISummaryCollection summaries2= CoreProject.Database2.Catalog.FormatProvider.Summaries;
			CoreProject.Database2.Catalog.FormatProvider.Summaries= null;

			try 
			{
				try
				{
					// A failure to create the folder is swallowed, and the StreamWriter below then
					// throws if the folder is really missing. A path with no folder part makes
					// GetDirectoryName return null, and the resulting ArgumentNullException is
					// caught as an ArgumentException.
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
				}
				catch (System.ArgumentException){}
				catch (System.IO.PathTooLongException){}
				catch (System.IO.IOException){}
				catch (NotSupportedException){}

				// The writer is also stored in the inherited m_sw field. The using block disposes
				// it before the finally block restores the summaries.
				using (System.IO.StreamWriter sw= m_sw= new System.IO.StreamWriter(filePath, false, enc))
				{
					Write(ReadResource("01. Html Begin.htm").Replace("%TITLE%", "Structure report"));
					AddReportHeader(SO.SummaryReport);

					if (SO.ReportOptions)
					{
						ReportOptionSelections();
					}

					if (SO.ComparisonSummary)
					{
						StructureSummary();
					}
					// The object table is always written; only the option list, the counts and the
					// script section depend on options.
					ComparisonResultsByObjectStructure();

					if (SO.IncludeScripts)
					{
						DifferencesByObject();
					}
				}
			}
			finally
			{
				//turn back
				CoreProject.Database1.Catalog.FormatProvider.Summaries= summaries1;
				CoreProject.Database2.Catalog.FormatProvider.Summaries= summaries2;
			}
			
			DateTime endTime= DateTime.Now;
			TimeSpan span= endTime.Subtract(startTime);

			AppLog.Info(strings.GenerationHtmlReportFinished);
			AppLog.Info(string.Format(CultureInfo.CurrentCulture, "Generation HTML schema report:{0}ms", span.TotalMilliseconds));
		}

		protected void AddReportHeader(bool includeSummary)
		{
			Write(string.Format(CultureInfo.InvariantCulture, ReadResource("02. Body.htm"), @"onload=""ShowAllScriptDifferences();"""));
			DateTime now = DateTime.Now;
			string reportTitle =  "Schema report";
			Write(string.Format(CultureInfo.InvariantCulture, ReadResource("03. Header.htm").Replace("%TITLE%", "Structure report"),
				reportTitle, String.Format(CultureInfo.InvariantCulture, HtmlReport.ForDate, now.ToShortDateString())));

			String sourceServerPath, sourceDbName;
			// The header names the server and database of the reported side only.
			if (m_isSource)
				GetDataSource(CoreProject.Database1.DatabaseInfo, out sourceServerPath, out sourceDbName);
			else
				GetDataSource(CoreProject.Database2.DatabaseInfo, out sourceServerPath, out sourceDbName);
			Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info2.htm"), sourceServerPath, sourceDbName));

			// Author and legal text are HTML-encoded. The date row uses now.ToString() in the
			// current culture, while the header date is formatted with the invariant culture.
			if (CPO.ScriptHeader.UseHeader)
			{
				if (CPO.ScriptHeader.UseAuthorHeader)
				{
					Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.CreatedBy, HtmlBase.HTMLEncode(CPO.ScriptHeader.AuthorHeader)));
				}
				if (CPO.ScriptHeader.UseDateTimeHeader)
				{
					Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.Date, now.ToString()));
				}
				if (CPO.ScriptHeader.UseLegalHeader)
				{
					Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.Legal, HtmlBase.HTMLEncode(CPO.ScriptHeader.LegalHeader)));
				}
			}
			Write("    </table>");
			Write("</div>");
			Write(ReadResource("Mainblock Begin.htm"));
		}

		protected void ReportOptionSelections()
		{
			WriteOptionsStart(HtmlReport.SelectedReportOptions);
			WriteOptionsRow(HtmlReport.DifferentObjects,		SO.Different);
			WriteOptionsRow(HtmlReport.EqualObjects,			SO.Equal);
			WriteOptionsRow(HtmlReport.SourceOnlyObjects,		SO.SourceOnly);
			WriteOptionsRow(HtmlReport.DestinationOnlyObjects,	SO.DestinationOnly);
			WriteOptionsRow(HtmlReport.CheckedOnlyObjects,		SO.CheckedOnly);
			WriteOptionsEnd();
		}

		protected void StructureSummary()
		{
			Write(String.Format(CultureInfo.InvariantCulture,
				HtmlBase.ReadResource("SS Begin.htm"), "Data source structure", "Object type", "Count"));

			IStructureCatalog cat= CoreProject.Structure;

			// SqlClasses has two columns. Types in column 0 are always counted, and those in
			// column 1 only when the project is SQL 2005 compatible. Entries of None are skipped
			// in both columns.
			for (int i= 0; i < SqlClasses.GetLength(0); i++)
			{
				if (SqlClasses[i,0] != SqlObjClass.None)
				{
					DictSummary(cat.CollectionByType(SqlClasses[i,0]));
				}
			}
			if (CoreProject.IsSql2005Compatible)
			{
				for (int i= 0; i < SqlClasses.GetLength(0); i++)
				{
					if (SqlClasses[i,1] != SqlObjClass.None)
					{
						DictSummary(cat.CollectionByType(SqlClasses[i,1]));
					}
				}
			}

			Write(HtmlBase.ReadResource("CS End.htm"));
		}

		protected void DictSummary(IMatchedObjectsCollection dict)
		{
			string rs= ReadResource("SS Row.htm");
			// A row is written only for object classes that CPO.Load enables. The count is equal +
			// not equal + the reported side's only-count. For example, 5 equal, 2 different, 3
			// master-only and 1 target-only gives 10 for the source and 8 for the destination.
			if (CPO.Load[dict.ObjectClass])
			{
				StructureCatalog scCoreProjectCatalog = this.CoreProject.Catalog as StructureCatalog;
				Write(String.Format(CultureInfo.InvariantCulture, rs, dict.Caption, cspc(this.CoreProject.Catalog[dict.ObjectClass].CountEqual
					+ this.CoreProject.Catalog[dict.ObjectClass].CountNotEqual
					+ (this.m_isSource
					? this.CoreProject.Catalog[dict.ObjectClass].CountMasterOnly
					: this.CoreProject.Catalog[dict.ObjectClass].CountTargetOnly))));
			}
		}

		/// <summary>
		/// Shows all objects of the reported side with their owner and, when scripts are included, a link to their script.
		/// </summary>
		protected void ComparisonResultsByObjectStructure()
		{
			// The index grows only for objects actually written, and it runs across all types, so
			// every anchor number is unique in the page.
			int i= 0; //index of reported objects
			
			WriteTitle("Objects");

			IStructureCatalog catalog= CoreProject.Structure;

			// This gives the number of SqlClasses columns to walk: column 1 is added only for SQL
			// 2005 compatible projects.
			int maxDbVersion= CoreProject.IsSql2005Compatible ? 2 : 1;
			for(int dbVersion= 0; dbVersion < maxDbVersion; dbVersion++)
			{
				for (int j= 0; j < SqlClasses.GetLength(0); j++)
				{
					if (SqlClasses[j, dbVersion] == SqlObjClass.None)
					{
						continue;
					}
					IMatchedObjectsCollection dict = catalog.CollectionByType(SqlClasses[j, dbVersion]);
					if (dict.Count <= 0)
					{
						continue;
					}
					bool first= true;

					System.Collections.IDictionary all = dict.AsIDictionary;
					// The keys are copied and sorted so that the order is stable and the same as
					// in DifferencesByObject, which keeps the indexes of both sections aligned.
					System.Collections.ArrayList al = new System.Collections.ArrayList(all.Keys);
					al.Sort();
					foreach (string objKey in al)
					{
						IMatchedObject obj= (IMatchedObject) all[objKey];
						// An object must pass the report options and also exist on the reported
						// side.
						if (CheckAcceptingObjectForReporting(obj, SO))
						{
							if (m_isSource ? obj.InMaster : obj.InTarget)
							{
								// The type title and header row are written only for the first
								// accepted object, so a type with no reported objects writes
								// nothing. The footer after the loop is paired with this header by
								// the same flag.
								if (first)
								{
									string localClass= dict.ObjectClass.ToString();
									WriteTitle(dict.Caption);
									Write(String.Format(CultureInfo.InvariantCulture, 
										HtmlBase.ReadResource("CRBO Header2.htm"),
										strings.Name, CoreProject.CurrentOwnerCaption, SO.IncludeScripts ? HtmlBase.th(HtmlReport.ViewSQL) : string.Empty));
									first= false;
								}
												
								CoreProject.UpdateProgress(String.Format(CultureInfo.CurrentCulture, "Writing structure information for {0}....", CoreProject.GetQualifiedName(obj)));
								
								string owner = (!string.IsNullOrEmpty(obj.Owner) ? HtmlBase.HTMLEncode(obj.Owner) : "&nbsp;");
								// Objects of the Unknown class always get a blank owner cell,
								// whatever their Owner value.
								if ((long) obj.ObjectClass == (long) SqlObjClass.Unknown) owner= "&nbsp;";

								WriteLine(trb);
								// The name gets an anchor when either differences or scripts are
								// included. Otherwise -1 gives a plain name.
								WriteLine(tdName(obj, SO.DifferencesByObject || SO.IncludeScripts ? i : -1));
								WriteLine(HtmlBase.td(owner));
								
								if (SO.IncludeScripts)
								{					
									WriteLine(HtmlBase.td(
										String.Format(CultureInfo.InvariantCulture, 
										"<a href=\"#script{0}\">{1}</a>", 
										i, HtmlBase.NormalizeSpaces(HtmlReport.ViewSQL))));
								}
					
								WriteLine(tre);

								i++;
							}
						}
					}

					if (!first) //htmlClose
						Write(HtmlBase.ReadResource("CRBO Footer.htm"));
				}
			}
		}

		/// <summary>
		/// With -1 this returns only the encoded name. Otherwise it wraps the name in an anchor
		/// named ref{id} and, if the object differs, adds an href to #diff{id}. For example, id 4
		/// on a differing object gives &lt;a name="ref4" href="#diff4"&gt;.
		/// </summary>
		private string tdName(IMatchedObject obj, int scriptId)
		{
			string name= HtmlBase.HTMLEncode(obj.Name);
			return HtmlBase.td(scriptId == -1 ? name : string.Format(CultureInfo.InvariantCulture, "<a name=\"ref{0}\"{1}>{2}</a>", scriptId, obj.Different ? string.Format(CultureInfo.InvariantCulture, " href=\"#diff{0}\"", scriptId) : string.Empty, name));
		}

		/// <summary>
		/// Writes the script of each reported object with numbered lines and a link back to the summary.
		/// </summary>
		protected void DifferencesByObject()
		{
			int i= 0; //the same index as in ComparisonResultsByObjectStructure so links from that part to this
			
			WriteTitle("Scripts");

			IStructureCatalog catalog= CoreProject.Structure;

			int maxDbVersion= CoreProject.IsSql2005Compatible ? 2 : 1;
			for(int dbVersion= 0; dbVersion < maxDbVersion; dbVersion++)
			{
				for (int j= 0; j < SqlClasses.GetLength(0); j++)
				{
					if (SqlClasses[j, dbVersion] == SqlObjClass.None)
					{
						continue;
					}
					IMatchedObjectsCollection dict = catalog.CollectionByType(SqlClasses[j, dbVersion]);
					if (dict.Count <= 0)
					{
						continue;
					}
					bool first= true;

					System.Collections.IDictionary all = dict.AsIDictionary;
					System.Collections.ArrayList al = new System.Collections.ArrayList(all.Keys);
					al.Sort();
					foreach (string objKey in al)
					{
						// The entry is cast to CatalogObject to reach the DDLWithOutReformatName
						// properties.
						CatalogObject obj= (CatalogObject) all[objKey];
						if (CheckAcceptingObjectForReporting(obj, SO))
						{
							if (m_isSource ? obj.InMaster : obj.InTarget)
							{
								if (first)
								{
									string localClass= dict.ObjectClass.ToString();
									first= false;
								}

								CoreProject.UpdateProgress(String.Format(CultureInfo.CurrentCulture, "Writing script for {0}....", CoreProject.GetQualifiedName(obj)));

								StringBuilder sb = new StringBuilder(@"<table class=""inner"" cellspacing=0 width=100%>");
								// The heading carries the anchor script{i}, which the "View SQL"
								// link targets, and it links back to ref{i}, written by tdName.
								sb.Append(String.Format(@"<TR><TH colspan=2><a name=""script{0}"">{1} {2}</a>&nbsp;<a href=""#ref{0}"">(back to Summary)</a></TH></TR>", 
									i, dict.Caption, Normalize(HtmlBase.HTMLEncode(CoreProject.GetQualifiedName(obj)))));

								// Angle brackets are escaped before splitting so the script shows
								// as text in the browser.
								string ddl= m_isSource ? obj.DDLWithOutReformatName1 : obj.DDLWithOutReformatName2;

								//replace html chars for text viewing in browser
								ddl= ddl.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT);
								
								// CRLF is replaced first, then LF, so every line break becomes a
								// single CR before the split. For example, "a\r\nb\nc" gives "a",
								// "b" and "c", and a trailing break adds an empty last element.
								string[] lines = ddl.Replace(Environment.NewLine, '\r'.ToString(CultureInfo.InvariantCulture)).Replace('\n', '\r').Split('\r');
								int lineId= 1;
								foreach (string s in lines)
								{
									// An empty line writes only &nbsp; with no row and does not
									// advance lineId, so the numbers count non-empty lines only.
									// For example, "a", "" and "b" are numbered 1 and 2.
									if (string.IsNullOrEmpty(s))
									{
										sb.Append("&nbsp;");
									}
									else
									{
										sb.Append(string.Format(@"<TR><TD id=""LineNum"">{1}</TD><TD width=100%>{0}</TD></TR>",
											Normalize(s),lineId.ToString()));
										lineId++;
									}
								}	
								sb.Append(@"</table>");

								WriteLine(sb.ToString());

								i++;
							}
						}
					}

					if (!first) //htmlClose
						Write(HtmlBase.ReadResource("CRBO Footer.htm"));
				}
			}
		}
	}
}
