/*
 * Writes an HTML synchronization plan between the source (Database1) and the destination
 * (Database2). It writes a summary table with one row per catalog object, giving its status, name,
 * type and a line-level script comparison, then a warnings table, then a script section. As in the
 * structure report, both catalogs' summary collections are cleared while writing and restored in a
 * finally block. Objects are ordered by status text and then collection key, and warnings by
 * priority text and then arrival order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.MergeDiff.DifferenceReader;

namespace SelsaRen.Diff.Common
{
	public class HtmlSynchronizeReporter : HtmlDatabaseBase
	{
		private string m_script;

		public HtmlSynchronizeReporter(IProgressInfo pi, string scriptPath) : base(null, pi)
		{
			m_script= scriptPath;
		}

		public override void WriteToFile(string filePath, Encoding enc)
		{
			AppLog.Info("Generation HTML sync report");
			CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);

			DateTime startTime= DateTime.Now;

			//hack: don't print any summaries
			ISummaryCollection summaries1= CoreProject.Database1.Catalog.FormatProvider.Summaries;
			CoreProject.Database1.Catalog.FormatProvider.Summaries= null;
			ISummaryCollection summaries2= CoreProject.Database2.Catalog.FormatProvider.Summaries;
			CoreProject.Database2.Catalog.FormatProvider.Summaries= null;
			
			try 
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(filePath));
				}
				catch (System.ArgumentException){}
				catch (System.IO.PathTooLongException){}
				catch (System.IO.IOException){}
				catch (NotSupportedException){}

				using (StreamWriter sw = m_sw= new StreamWriter(filePath, false, enc))
				{
					//Start sync html file
					string sourceServerPath, sourceDbName;
					string targetServerPath, targetDbName;
					// Database1 is treated as the source and Database2 as the destination. Only
					// the database names fill the template.
					GetDataSource(CoreProject.Database1.DatabaseInfo, out sourceServerPath, out sourceDbName);
					GetDataSource(CoreProject.Database2.DatabaseInfo, out targetServerPath, out targetDbName);

					StringBuilder htmlBeg= new StringBuilder(ReadResource("SynchronizationPlan.htm"));
					htmlBeg.Replace("{%SOURCE_NAME%}", sourceDbName);
					htmlBeg.Replace("{%DESTINATION_NAME%}", targetDbName);
					htmlBeg.Replace("{%DATE%}", DateTime.Now.ToShortDateString());

					Write(htmlBeg.ToString());

					Write(	@"<p><span class=""titl"">Summary</span><a name=""#Summary""/>
<table class=""inner"" cellspacing=0>
<tr>
<th>Status</th>
<th>Name</th>
<th>Type</th>
<th>Script</th>
</tr>");

					//Sorted object list by object type and qualified name
					SortedList<string, CatalogObject> sortedObjects= new SortedList<string, CatalogObject>();
					foreach (CatalogObject co in CoreProject.Structure)
					{
						// The key is status, a dot, then CollectionKey, so rows group by status in
						// string order: Change, Create, Drop, Equal. SortedList.Add throws
						// ArgumentException on a duplicate key, so two objects with the same
						// status and key would stop the report.
						sortedObjects.Add(string.Format("{0}.{1}",GetType(co),co.CollectionKey), co);
					}

					//Print sorted objects
					foreach (string key in sortedObjects.Keys)
					{
						CatalogObject co= (CatalogObject) sortedObjects[key];
						
						StringBuilder sb= new StringBuilder();
						sb.Append(@"<table id=""script"">");

						// Index 0 holds the source DDL and index 1 the destination DDL. A side
						// where the object is absent gets an empty string.
						string[] ss= {co.InSource ? co.DDLWithOutReformatName1 : string.Empty, co.InTarget ? co.DDLWithOutReformatName2 : string.Empty};
						if (!co.Equal)
						{
							IDifferenceInputOutput dio= new DifferenceInputOutput(ss[0], ss[1], false);
							using(IDifferenceReader dr= new StringDifferenceReaderNew(dio))
							{
								bool spacesHandled;
								dr.SpaceHandler= new TrimAndRemoveSpacesHandler(dio, out spacesHandled);
								dr.Match(false);

								//one catalogue object line count can be 0, then loop below will be ignored
								int maxIndex= Math.Max(dio.LeftLineList.Count, dio.RightLineList.Count);
								for (int idx= 0; idx < maxIndex; idx++)
								{
									ILineWrapper llw= (idx < dio.LeftLineList.Count) ? dio.LeftLineList[idx] : null;
									ILineWrapper rlw= (idx < dio.RightLineList.Count) ? dio.RightLineList[idx] : null;
									// A line with differences on either side is shown as the
									// destination text prefixed "- " in red-brown, then the source
									// text prefixed "+ " in green. In other words, it shows the
									// change that turns the destination into the source. Null
									// filler lines are left out.
									if ((llw != null && llw.Differences.Count > 0) || (rlw != null && rlw.Differences.Count > 0))
									{
										string leftText = (llw == null || llw.IsNullLine) ? "" : llw.Text;
										string rightText = (rlw == null || rlw.IsNullLine) ? "" : rlw.Text;

										if(rlw != null && !rlw.IsNullLine)
										{
											sb.Append(Normalize(
												string.Format(@"<TR><TD id=""DstOnly""><font color=""{2}"">{0}{1}</font></TD></TR>",
												"- ", rlw.Text.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT), "#B83B1D")));
										}
										if(llw != null && !llw.IsNullLine)
										{
											sb.Append(Normalize(
												string.Format(@"<TR><TD id=""SrcOnly""><font color=""{2}"">{0}{1}</font></TD></TR>",
												"+ ", llw.Text.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT), "green")));
										}
									}
									else
									{
										// An unchanged line is written once, taken from the
										// destination list, with a two-space prefix.
										sb.Append(Normalize(
											string.Format(@"<TR><TD id=""Same"">{0}{1}</TD></TR>",
											"  ", rlw.Text.Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT))));
									}
								}
							}
						}
						else
						{	
							//replace html chars for text viewing in browser and normalize
							ss[1]= ss[1].Replace("<", HTMLLEFT).Replace(">", HTMLRIGHT);
							
							// Equal objects show the destination DDL whole. The length check
							// matters because splitting an empty string yields one empty element,
							// which would otherwise add an empty row.
							foreach (string s in ss[1].Length == 0 ? new string[]{} : ss[1].Replace(Environment.NewLine, '\r'.ToString(CultureInfo.InvariantCulture)).Replace('\n', '\r').Split('\r'))
							{
								string line= s;

								line= string.Format(@"<TD id=""Same"">{0}</TD>", line);

								sb.Append(Normalize(string.Format(@"<TR>{0}</TR>",line)));
							}							
						}

						sb.Append("</table>");

						// The name is the source qualified name when the object exists in the
						// source, otherwise the destination name, and it is HTML-encoded.
						Write(String.Format(@"
<tr>
<td id=""under"">{0}</td>
<td id=""under"">{1}</td>
<td id=""under"">{2}</td>
<td id=""under"">{3}</td>
</tr>",GetType(co),HtmlBase.HTMLEncode(co.InSource ? co.QualifiedNameSource : co.QualifiedNameDestination),
			co.ObjectType, sb.ToString()));
					}	
					Write(@"</table>");
					sortedObjects= null;

					#region warnings
					Write(string.Format(@"<p><span class=""titl"">Warnings</span><a name=""#Warnings""/>"));
			
					SortedList<string, Warning>	warnings= new SortedList<string, Warning>();
					int count= 0;
					foreach (Warning w in CoreProject.Warnings)
					{
						// The running count keeps keys unique when priorities repeat. Ordering is
						// by string, though, so within one priority "High.10" sorts before
						// "High.2".
						warnings.Add(string.Format("{0}.{1}",w.Priority,count),w);
						count++;
					}

					// The table header and its closing tag are written only when there is at least
					// one warning. With none, only the title appears.
					if (warnings.Keys.Count > 0)
					{
						Write(@"<table class=""inner"" cellspacing=0>
<tr>
<th>Priority</th>
<th>Caption</th>
<th>Description</th>
</tr>");
					}
					foreach (string s in warnings.Keys)
					{
						Warning w= (Warning) warnings[s];
						Write(String.Format(@"<tr><td id=""under"">{0}</td><td id=""under"">{1}</td><td id=""under"">{2}</td></tr>",
							w.Priority.ToString(), w.Caption, w.Description));
					}
					if (warnings.Keys.Count > 0)
					{
						Write(@"</table>");
					}
					#endregion

					#region Script
					Write(string.Format(@"<p><span class=""titl"">Script</span><a name=""#Script""/>"));

					Write(@"<div>");

					Write(@"<pre>");

					Write("</pre>");

					Write("</div>");

					//End sync html file
					Write("</div>" + Environment.NewLine + @"</body>
</html> ");

					#endregion	Script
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
			AppLog.Info(string.Format(CultureInfo.CurrentCulture, "Generation HTML sync report:{0}ms", span.TotalMilliseconds));
		}

		/// <summary>
		/// Find status for object
		/// </summary>
		/// <param name="co">Catalog object</param>
		/// <returns>Status string</returns>
		private string GetType(CatalogObject co)
		{
			// Statuses are checked in order: source-only gives Create, destination-only gives
			// Drop, different gives Change, and anything else stays Equal.
			string type = "Equal";
			if (co.InSourceOnly)
				type = "Create";
			else if (co.InDestinationOnly)
				type = "Drop";
			else if (co.Different)
				type = "Change";

			return type;
		}
	}
}
