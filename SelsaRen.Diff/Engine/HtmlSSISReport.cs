/*
 * Writes an HTML report of SSIS package comparison results to a file. WriteToFile opens the file
 * and assigns it to the inherited writer, then writes the page start, the header and an options
 * summary. It then writes a comparison table in which each package goes through WriteElementInfo.
 * That method calls itself for child elements, nesting each level's table inside its parent's
 * cell. Rows are kept or dropped by the status flags in m_options and by each result's
 * FilterMatched value. The time taken is logged at the end.
 */
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine;
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Diff.Engine.SSIS;
using System.IO;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Engine
{
    public class HtmlSSISReport : HtmlBase
    {
        /// <summary>
        /// Its Equal, Different, SourceOnly and DestinationOnly flags decide which statuses get
        /// rows, and IncludeProperties decides whether property tables are written.
        /// </summary>
        private SSISHtmlOptions m_options;

        /// <summary>
        /// Attribute string for the narrow column that holds the status marker.
        /// </summary>
        const string DIFF_CHAR_STYLE = "width=\"25px\"";
        

        public HtmlSSISReport(SSISHtmlOptions options, IProgressInfo pi)
            : base(pi)
        {
            m_options = options;
        }

        public override void WriteToFile(string filePath, Encoding enc)
        {
            AppLog.Info("Generation HTML SSIS difference report");
            CoreProject.StageStart(ProgressStage.GenerationHtmlReport, -1);

            // The start time is subtracted after the file is closed, so the logged milliseconds
            // include writing and flushing.
            DateTime start = DateTime.Now;

            // Failures to create the folder are ignored. A bare file name gives an empty directory
            // name, and the ArgumentException that follows is caught, so writing goes on relative
            // to the current directory. A folder that really cannot be used still fails when the
            // StreamWriter opens the file.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            catch (ArgumentException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (IOException)
            {
            }
            catch (NotSupportedException)
            {
            }

            // Assigning m_sw makes the inherited Write, WriteLine and table helpers write to this
            // file. Passing false overwrites an existing file, and the using block closes it
            // before timing is logged.
            using (StreamWriter sw = m_sw = new StreamWriter(filePath, false, enc))
            {                
                // The page-start template holds a %TITLE% placeholder, which is replaced by the
                // report title.
                WriteLine(ReadResource("01. Html Begin.htm").Replace("%TITLE%", "Package difference report"));
                AddReportHeader();
                ComparisonOptionsSummary();

              #region Compare

                WriteTitle("Comparison results");

                WriteLine("<table class=\"inner\" width=\"100 %\" border=0 cellspacing=0>");
                WriteLine(trb);

                WriteLine(th("Source", @"width=""200px"""));
                WriteLine(th("Status", DIFF_CHAR_STYLE));
                WriteLine(th("Destination"));

                WriteLine(tre);

                // At the package level only Equal is tested against the options. Packages that
                // differ or exist on one side are written whenever FilterMatched holds.
                foreach (PackageComparisonResult r in CoreProject.PackageProject.ComparedPackages)
                {
                    if (r.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Equal
                        && !m_options.Equal)
                    {
                        continue;
                    }

                    if (!r.FilterMatched)
                    {
                        continue;
                    }

                    // Level 1 marks a top-level package. The indent is counted from this level,
                    // and only this level adds the Elements heading block.
                    WriteElementInfo(r, 1);
                }

                WriteLine("</table>");

                // The closing template comes before the literal body and html end tags, which
                // finish the page.
                Write(ReadResource("Mainblock End.htm"));
                Write("</body>\r\n</html> ");
              #endregion
            }
            TimeSpan ts = DateTime.Now.Subtract(start);

            AppLog.Info(Properties.strings.GenerationHtmlReportFinished);
            AppLog.Info(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Generation HTML sync report:{0}ms", ts.TotalMilliseconds ));
        }

      /// <summary>
      /// Writes three option tables from CoreProject.Options.SSISOptions. Each WriteOptionsRow2
      /// call shows two label and value pairs side by side.
      /// </summary>
      private void ComparisonOptionsSummary()
        {
            SelsaRen.Diff.Engine.Options.SSISOptions sso = CoreProject.Options.SSISOptions;

            WriteOptionsStart("Mapping options");
            WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISMapPackagesByGuid, sso.MapByGUID, 
                SelsaRen.Diff.Properties.ControlStrings.SSISIgnoreCaseInNames, sso.IgnoreCaseInNamesMapping);
            WriteOptionsEnd();
         
                WriteOptionsStart("Ignore package details");
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISConfiguration, 
                    sso.IgnoreConfiguration,
                    SelsaRen.Diff.Properties.ControlStrings.SSISConnectionManagers, 
                    sso.IgnoreConnectionManagers);
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISControlFlowDiagrams, 
                    sso.IgnoreControlFlowDiagrams, 
                    SelsaRen.Diff.Properties.ControlStrings.SSISDataFlow,
                    sso.IgnoreDataFlowDiargams);
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISEventHandlers,
                    sso.IgnoreEvenHandlers, 
                    SelsaRen.Diff.Properties.ControlStrings.SSISExecutables, 
                    sso.IgnoreExtendedPropertiesSSIS);
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISLogProviders,
                    sso.IgnoreLogProviders, 
                    SelsaRen.Diff.Properties.ControlStrings.SSISLogEntryInformation,
                    sso.IgnoreLogEntryInformation);
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISPrecedenceConstraints, 
                    sso.IgnorePrecedenceConstraints, 
                    SelsaRen.Diff.Properties.ControlStrings.SSISProjectParameters,
                    sso.IgnoreProjectParameters);
                WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISSystemVariables, 
                    sso.IgnoreSystemVariables, 
                    SelsaRen.Diff.Properties.ControlStrings.SSISVariables, 
                    sso.IgnoreVariables);
                WriteOptionsEnd();
            

            WriteOptionsStart("Ignore comparison options");
            WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISCaseDifferences,
                sso.IgnoreCase , SelsaRen.Diff.Properties.ControlStrings.SSISLeadingAndTrailingSpaces, 
                sso.IgnoreLeadingTrailingSpaces);
            // The last row has only one real option, so an empty label with false fills its second
            // pair.
            WriteOptionsRow2(SelsaRen.Diff.Properties.ControlStrings.SSISWhiteSpaces, 
                sso.IgnoreWhiteSpaces, string.Empty, false);
            WriteOptionsEnd();
        }

        /// <summary>
        /// First writes the element's own row: source name, status marker and destination name.
        /// Then it opens a nested table inside a three-column cell, indented by 10 pixels per
        /// level, so level 1 gets 10px and level 3 gets 30px. Property rows and child elements go
        /// into that nested table, and each child calls this method again one level deeper.
        /// </summary>
        private void WriteElementInfo(PackageElementComparisonResult el, int level)
        {
            WriteLine(trb);

            WriteLine(td(HTMLEncode(el.SourceName)));
            WriteLine(td(HTMLDiffChar(el.Status), DIFF_CHAR_STYLE));
            WriteLine(td(HTMLEncode(el.DestinationName)));

            WriteLine(tre);

            WriteLine(trb);
            WriteLine("<td colspan=3><table width=\"auto\" border=0 style=\"margin-left:" + (10 * level) + "px\" cellspacing=0>");

            if (m_options.IncludeProperties)
            {
                WriteLine(trb);
                WriteLine(td("Properties", "colspan=4"));
                WriteLine(tre);

                WriteLine(trb);

                WriteLine(th("Name", @"width=""150px"""));
                WriteLine(th("Source value"));
                WriteLine(th("Status", "width=\"25px\" width=\"25px\""));
                WriteLine(th("Destination value"));

                WriteLine(tre);

                // Properties are filtered into this list before any row is written, so the loop
                // below only renders rows that passed.
                List<PackagePropertyComparisonResult> comparisons = new List<PackagePropertyComparisonResult>();

                // A property is kept when its status is enabled in the options and FilterMatched
                // is true. A status other than the four tested ones skips every status check and
                // depends only on FilterMatched.
                foreach (PackagePropertyComparisonResult ppcr in el.Properties)
                {
                    if (ppcr.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Equal && !m_options.Equal)
                    {
                        continue;
                    }

                    if (ppcr.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Different && !m_options.Different)
                    {
                        continue;
                    }

                    if (ppcr.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.SourceOnly && !m_options.SourceOnly)
                    {
                        continue;
                    }

                    if (ppcr.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.DestinationOnly && !m_options.DestinationOnly)
                    {
                        continue;
                    }

                    if (ppcr.FilterMatched)
                    {
                        comparisons.Add(ppcr);
                    }
                }

                foreach (PackagePropertyComparisonResult ppcr in comparisons)
                {
                    WriteLine(trb);
                    // Names and values are HTML-encoded so package text such as "<" or "&" shows
                    // literally instead of breaking the markup.
                    WriteLine(td(HTMLEncode(ppcr.Name), string.Empty));
                    WriteLine(td(HTMLEncode(ppcr.SourceValue), string.Empty));
                    WriteLine(td(HTMLDiffChar(ppcr.Status), DIFF_CHAR_STYLE));
                    WriteLine(td(HTMLEncode(ppcr.DestinationValue), string.Empty));
                    WriteLine(tre);
                }
            }

            // Only top-level packages get the blank spacer and the Elements heading with its
            // column headers; deeper levels list their children without a heading.
            if (level.Equals(1))
            {
                WriteLine(td("&nbsp", "colspan=4"));
                WriteLine(tre);

                WriteLine(td("Elements", "colspan=4"));
                WriteLine(tre);

                WriteLine(th("Source value", @"width=""150px"""));
                WriteLine(th("Status", @"width=""25px"" width=""25px"""));
                WriteLine(th("Destination value"));

                WriteLine(tre);

                WriteLine(trb);
            }

            // Children pass the same status and FilterMatched tests as properties. Each one that
            // passes is written by a recursive call, so its table ends up inside this element's
            // nested table.
            foreach (PackageElementComparisonResult child in el.Elements)
            {
                if (child.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Equal && !m_options.Equal)
                {
                    continue;
                }

                if (child.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Different && !m_options.Different)
                {
                    continue;
                }

                if (child.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.SourceOnly && !m_options.SourceOnly)
                {
                    continue;
                }

                if (child.Status == SelsaRen.Common.SsisCompareEngine.ComparisonStatus.DestinationOnly && !m_options.DestinationOnly)
                {
                    continue;
                }

                if (child.FilterMatched)
                {
                    WriteElementInfo(child, level + 1);
                }
            }

            // Closes the nested table and the cell opened before the property rows, returning to
            // the parent table.
            WriteLine("</table></td>");
            WriteLine(trb);
        }

        /// <summary>
        /// Fills the body, header and server-info templates in order. The source and destination
        /// labels are built from each connection's type description, and user-supplied values are
        /// HTML-encoded. Optional author, date and legal rows are added before the server-info
        /// block is closed.
        /// </summary>
        private void AddReportHeader()
        {
            // The body template's placeholder receives an onload attribute that calls
            // ShowAllScriptDifferences when the page loads.
            Write(
                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                ReadResource("02. Body.htm"), "onload=\"ShowAllScriptDifferences();\""));

            // The date uses the current culture's short date format; the invariant culture in the
            // calls below only affects formatting of the already-built strings.
            string date = DateTime.Now.ToShortDateString(), dest = "SSIS difference report";
            Write(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                 ReadResource("03. Header.htm").Replace("%TITLE%", "Package difference report"),                 
                 dest, string.Format(System.Globalization.CultureInfo.InvariantCulture, HtmlReport.ForDate, date)));

            // The server-info template takes eleven values: the source label and description, the
            // destination label and description, then label and value pairs for date, author and
            // legal text from CPO.
            Write(
            string.Format(System.Globalization.CultureInfo.InvariantCulture,
                ReadResource("Server Info.htm"),
                "Source (" + CoreProject.PackageProject.ConnectionMaster.ShortConnectionTypeDescription + "):",
                HTMLEncode(CoreProject.PackageProject.ConnectionMaster.ShortConnectionDatasourceDescription),
                "Destination (" + CoreProject.PackageProject.ConnectionTarget.ShortConnectionTypeDescription + "):",
                HTMLEncode(CoreProject.PackageProject.ConnectionTarget.ShortConnectionDatasourceDescription),                
                HtmlReport.Date,
                date,
                HtmlReport.CreatedBy,
                HTMLEncode(CPO.Author),
                HtmlReport.Legal,
                HTMLEncode(CPO.Legal)
            ));

            // Extra rows appear only when UseHeader is true; each of the three flags then adds one
            // row from the same row template.
            if (CPO.SSISOptions.UseHeader == true)
            {
                if (CPO.SSISOptions.UseAuthorHeader == true)
                {
                    Write(
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        ReadResource("Server Info Row.htm"), HtmlReport.CreatedBy,    
                        HTMLEncode(CPO.SSISOptions.AuthorHeader)));
                }
                if (CPO.SSISOptions.UseDateTimeHeader == true)
                {
                    Write(
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        ReadResource("Server Info Row.htm"), HtmlReport.Date,
                                                                          date));
                }
                if (CPO.SSISOptions.UseLegalHeader == true)
                {
                    Write(
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        ReadResource("Server Info Row.htm"), HtmlReport.Legal,    
                        HTMLEncode(CPO.SSISOptions.LegalHeader)));
                }
            }

            // Written after the optional rows so they stay inside the server-info block.
            Write(ReadResource("Server Info End.htm"));
        }

        /// <summary>
        /// Maps a status to a colored marker: SourceOnly gives "&gt;&gt;", DestinationOnly gives
        /// "&lt;&lt;" and Different gives "&lt;&gt;". Every other status, including Equal, falls to
        /// the default "=". The angle brackets are written as entities so the browser displays them
        /// instead of reading them as tags.
        /// </summary>
        private static string HTMLDiffChar(SelsaRen.Common.SsisCompareEngine.ComparisonStatus status)
        {
            switch (status)
            {
                case SelsaRen.Common.SsisCompareEngine.ComparisonStatus.SourceOnly:
                    return "<font color=\"green\">&gt;&gt;</font>";
                case SelsaRen.Common.SsisCompareEngine.ComparisonStatus.DestinationOnly:
                    return "<font color=\"#B83B1D\">&lt;&lt;</font>";
                case SelsaRen.Common.SsisCompareEngine.ComparisonStatus.Different:
                    return "<font color=\"navy\">&lt;&gt;</font>";
                default:
                    return "<font color=\"black\">=</font>";
            }
        }
    }
}
