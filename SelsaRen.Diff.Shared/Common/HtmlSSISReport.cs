/*
 * Writes an HTML report of package comparison results to a file. WriteToFile drives the whole run:
 * it creates the folder and opens the inherited m_sw writer. It then writes the begin template,
 * calls AddReportHeader and ComparisonOptionsSummary, writes a three-column table header, and
 * calls WriteElementInfo for each listed top-level package. WriteElementInfo recurses through
 * child elements, nesting a table one level deeper each time. Which rows appear is decided by
 * m_options together with each result's FilterMatched flag. Packages and options are read from
 * CoreProject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SelsaRen.Diff.Shared.Engine;

using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;

using SelsaRen.Common.SsisCompareEngine;
using System.Globalization;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.SSIS;


namespace SelsaRen.Diff.Shared.Common
{
	/// <summary>
	/// Writes the package comparison report: a header, an option summary, then a nested table of
	/// package, property and element results.
	/// </summary>
	public class HtmlSSISReport:HtmlBase
	{
		/// <summary>
		/// Set once by the constructor; its Equal, Different, SourceOnly, DestinationOnly and
		/// IncludeProperties flags decide which rows the report contains.
		/// </summary>
		private SSISHtmlOptions m_options = null;

        /// <summary>
        /// Shared by the outer header and by the status cells, so the narrow status column keeps
        /// the same width in each row.
        /// </summary>
        private const string DIFF_CHAR_STYLE = "width=\"25px\"";

		public HtmlSSISReport(SSISHtmlOptions options,IProgressInfo pi = null):base(pi)
		{
			m_options = options;
		}

        /// <summary>
        /// Reads CoreProject.PackageProject.ComparedPackages at call time, so the report reflects
        /// whatever comparison results are stored there when this runs.
        /// </summary>
        public override void WriteToFile(string filePath, Encoding enc)
		{
            AppLog.Info("Generation HTML SSIS difference report");
            CoreProject.StageStart(ProgressStage.GenerationHtmlReport);

            // Taken after the stage start, so the logged duration covers folder creation and
            // writing.
            System.DateTime start = DateTime.Now;

			// Failure to create the folder is ignored on purpose. Any real path problem surfaces
			// when the StreamWriter is opened below.
			try
			{
				// For a root path GetDirectoryName returns null, and CreateDirectory then throws
				// ArgumentNullException, which the ArgumentException handler below also catches
				// because it derives from it.
				Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			}
			catch(ArgumentException)
			{}
			catch(PathTooLongException)
			{}
			catch(IOException)
			{}
			catch(NotSupportedException)
			{}

			// The using block assigns m_sw so that the inherited Write helpers target this file,
			// and it closes the file even if writing throws.
			using (m_sw = new StreamWriter(filePath, false, enc))
			{
				// Only the %TITLE% placeholder is replaced; the rest of the template is copied
				// unchanged.
				WriteLine(ReadResource("01. Html Begin.htm").Replace("%TITLE%", "Package difference report"));

				AddReportHeader();
                
                ComparisonOptionsSummary();

                WriteTitle("Comparison results");
                #region Table header

                // Source takes 200px, status 25px and destination the rest; each element's nested
                // table below spans these three columns with colspan=3.
                WriteLine("<table class=\"inner\" width=\"100 %\" border=0 cellspacing=0>");
                WriteLine(trb);
				WriteLine(th("Source", "width=\"200px\""));
                WriteLine(th("Status", DIFF_CHAR_STYLE));
                WriteLine(th("Destination"));
				WriteLine(tre);

                #endregion

                // Top-level packages are filtered only on the Equal option and the filter. Other
                // statuses are always listed.
                foreach (PackageComparisonResult packageComparison in CoreProject.PackageProject.ComparedPackages)
                {
                    if (packageComparison.Status == ComparisonStatus.Equal && !m_options.Equal)
                        continue;

                    if (!packageComparison.FilterMatched)
                        continue;

                    // Recursion starts at level 1, so a top-level package's nested table gets a
                    // 10px margin.
                    this.WriteElementInfo(packageComparison,1);
                }

                WriteLine("</table>");
                // The closing markup comes last, matching the document opened by the begin
                // template and the body written in AddReportHeader.
                Write(ReadResource("Mainblock End.htm"));
                Write("</body>\r\n</html> ");
            }
            // Measured after the using block, so the time includes flushing and closing the file.
            var diff = System.DateTime.Now.Subtract(start);

            AppLog.Info(strings.GenerationHtmlReportFinished);
            AppLog.Info(string.Format(CultureInfo.CurrentCulture, "Generation HTML sync report:{0}ms", diff.TotalMilliseconds));
        }

        private void ComparisonOptionsSummary()
        {
            // These are the stored comparison options rather than m_options, so the summary shows
            // how packages were compared, not which rows this report filters.
            SSISOptions options = CoreProject.Options.SSISOptions;

            WriteOptionsStart("Mapping options");
            // Each WriteOptionsRow2 call puts two caption and flag pairs side by side on one row.
            WriteOptionsRow2(ControlStrings.SSISMapPackagesByGuid, options.MapByGUID,ControlStrings.SSISIgnoreCaseInNames,options.IgnoreCaseInNamesMapping);
            WriteOptionsEnd();

            WriteOptionsStart("Ignore package details");
            WriteOptionsRow2(ControlStrings.SSISConfiguration, options.IgnoreConfiguration, ControlStrings.SSISConnectionManagers, options.IgnoreConnectionManagers);
            WriteOptionsRow2(ControlStrings.SSISControlFlowDiagrams, options.IgnoreControlFlowDiagrams, ControlStrings.SSISDataFlow, options.IgnoreDataFlowDiargams);
            // The Executables caption is paired with the IgnoreExtendedPropertiesSSIS flag.
            WriteOptionsRow2(ControlStrings.SSISEventHandlers, options.IgnoreEvenHandlers, ControlStrings.SSISExecutables, options.IgnoreExtendedPropertiesSSIS);
            WriteOptionsRow2(ControlStrings.SSISLogProviders, options.IgnoreLogProviders, ControlStrings.SSISLogEntryInformation, options.IgnoreLogEntryInformation);
            WriteOptionsRow2(ControlStrings.SSISPrecedenceConstraints, options.IgnorePrecedenceConstraints, ControlStrings.SSISProjectParameters, options.IgnoreProjectParameters);
            WriteOptionsRow2(ControlStrings.SSISSystemVariables, options.IgnoreSystemVariables, ControlStrings.SSISVariables, options.IgnoreVariables);
            WriteOptionsEnd();

            WriteOptionsStart("Ignore comparison options");
            WriteOptionsRow2(ControlStrings.SSISCaseDifferences, options.IgnoreCase, ControlStrings.SSISLeadingAndTrailingSpaces, options.IgnoreLeadingTrailingSpaces);
            // A blank second caption leaves the right-hand cell empty and unticked.
            WriteOptionsRow2(ControlStrings.SSISWhiteSpaces, options.IgnoreWhiteSpaces, string.Empty,false);
            WriteOptionsEnd();
      
        }

        /// <summary>
        /// Writes one element row, then a nested table holding its properties and child elements,
        /// indented 10px per level. For example, level 3 gives a 30px margin. Recurses for each
        /// shown child element.
        /// </summary>
        private void WriteElementInfo(PackageElementComparisonResult el, int level)
		{
		 #region common info
            WriteLine(trb);
			// Names are HTML-encoded so that characters such as angle brackets or ampersands in
			// element names cannot break the markup.
			WriteLine(td(HTMLEncode(el.SourceName)));
			WriteLine(td(HTMLDiffChar(el.Status), DIFF_CHAR_STYLE));
			WriteLine(td(HTMLEncode(el.DestinationName)));
			WriteLine(tre);
		#endregion

            #region table structure
			WriteLine(trb);
			// The margin grows with depth. For example, level 2 gives 20px, so children sit
			// visibly inside their parent.
			WriteLine(string.Format("<td colspan=3><table width=\"auto\" border=0 style=\"margin-left:{0}px\" cellspacing=0>", 10 * level));
            #endregion


            //properties
			#region Write Properties
            if (m_options.IncludeProperties)
			{
				WriteLine(trb);
                // The properties block has four columns (name, source value, status, destination
                // value), hence colspan=4.
                WriteLine(td("Properties", "colspan=4"));
				WriteLine(tre);
				WriteLine(trb);
                WriteLine(th("Name", "width=\"150px\""));
                WriteLine(th("Source value"));
                WriteLine(th("Status", "width=\"25px\" width=\"25px\""));
                WriteLine(th("Destination value"));
				WriteLine(tre);

				// Rows are first collected by the checks below, then written in a second loop in
				// their original order.
				List<PackagePropertyComparisonResult> filteredProperties = new List<PackagePropertyComparisonResult>();

				// Properties are shown only when their status is enabled in the options and they
				// match the filter.
				foreach (var property in el.Properties)
				{
					// Each check skips only a status whose option is off. For example, a NotEqual
					// property with Different off is dropped, while with Different on it goes on
					// to the FilterMatched check. A status outside these four passes straight
					// through to that check.
					if (property.Status == ComparisonStatus.Equal && !m_options.Equal)
						continue;
					if (property.Status == ComparisonStatus.NotEqual && !m_options.Different)
						continue;
					if (property.Status == ComparisonStatus.SourceOnly && !m_options.SourceOnly)
						continue;
					if (property.Status == ComparisonStatus.DestinationOnly && !m_options.DestinationOnly)
						continue;

					if (!property.FilterMatched)
						continue;

					filteredProperties.Add(property);

				}

				int i = 0;

                foreach (var property in filteredProperties)
                {

                    WriteLine(trb);
                    // Name and both values are encoded; the empty attribute string gives a plain
                    // cell.
                    WriteLine(td(HTMLEncode(property.Name), string.Empty));
                    WriteLine(td(HTMLEncode(property.SourceValue), string.Empty));
                    WriteLine(td(HTMLDiffChar(property.Status), DIFF_CHAR_STYLE));
                    WriteLine(td(HTMLEncode(property.DestinationValue), string.Empty));
                    WriteLine(tre);
                    ++i;
                }
        
            }

            #endregion


            //elements
            #region Prepairing for write elements
            var anyElementMatch = el.Elements.Exists(x=>
                {
                    if (x.FilterMatched)
                    {
                        if (x.Status == ComparisonStatus.Equal && m_options.Equal)
                            return true;
                        if (x.Status == ComparisonStatus.NotEqual && m_options.Different)
                            return true;
                        if (x.Status == ComparisonStatus.SourceOnly && m_options.SourceOnly)
                             return true;
                        if (x.Status == ComparisonStatus.DestinationOnly && m_options.DestinationOnly)
                            return true;
                    }

                return false;
                });
            #endregion
            #region write header
            // Only the top level writes the spacer and the "Elements" caption. Deeper levels go
            // straight to their child rows.
            if (level.Equals(1))
            {
                // A blank spacer row separates the properties block from the elements caption.
                WriteLine(td("&nbsp", "colspan=4"));
                WriteLine(tre);
                WriteLine(td("Elements", "colspan=4"));

                //write headers for elements
                if (anyElementMatch)
                {
                    WriteLine(tre);
                    WriteLine(th("Source value", "width=\"150px\""));
                    WriteLine(th("Status", "width=\"25px\" width=\"25px\""));
                    WriteLine(th("Destination value"));
                    WriteLine(tre);
                }
                WriteLine(trb);
            }
            #endregion

            #region write elements

            // Children go through the same four status checks and filter as properties before
            // being written one level deeper.
            foreach (var subel in el.Elements)
            {
                if (subel.Status == ComparisonStatus.Equal && !m_options.Equal)
                    continue;
                if (subel.Status == ComparisonStatus.NotEqual && !m_options.Different)
                    continue;
                if (subel.Status == ComparisonStatus.SourceOnly && !m_options.SourceOnly)
                    continue;
                if (subel.Status == ComparisonStatus.DestinationOnly && !m_options.DestinationOnly)
                    continue;

                if (!subel.FilterMatched)
                    continue;

                // Depth follows the element tree, and each extra level adds another 10px of
                // indentation.
                this.WriteElementInfo(subel, level+1);
            }


            // Closes the nested table and cell opened above for this element.
            WriteLine("</table></td>");
            WriteLine(trb);

            #endregion
		}

        private void AddReportHeader()
        {
            // The body template's {0} slot receives the onload handler.
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("02. Body.htm"), "onload=\"ShowAllScriptDifferences();\""));

            // Short date in the current culture, reused both for the report's date line and for
            // the optional date row below.
            string now = DateTime.Now.ToShortDateString();

            string title = "SSIS difference report";

            // %TITLE% is replaced first; the template then receives the title in {0} and the
            // formatted "for date" text in {1}.
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("03. Header.htm").Replace("%TITLE%", "Package difference report"), title, string.Format(CultureInfo.InvariantCulture, HtmlReport.ForDate, now)));

            // The header always shows the general author and legal text. The SSIS-specific header
            // rows below are added only when enabled.
            Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info.htm"),
                            "Source (" + CoreProject.PackageProject.ConnectionMaster.ShortConnectionTypeDescription + "):",
                            CoreProject.PackageProject.ConnectionMaster.ShortConnectionDatasourceDescription,
                            "Destination (" + CoreProject.PackageProject.ConnectionTarget.ShortConnectionTypeDescription + "):",
                            CoreProject.PackageProject.ConnectionTarget.ShortConnectionDatasourceDescription,
                            HtmlReport.Date,now, HtmlReport.CreatedBy, 
                            HTMLEncode(CPO.Author),
                            HtmlReport.Legal, 
                            HTMLEncode(CPO.Legal)));

            // UseHeader gates all three optional rows, and each row is then switched on or off by
            // its own flag.
            if (CPO.SSISOptions.UseHeader)
            {
                if (CPO.SSISOptions.UseAuthorHeader)
                    Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.CreatedBy, HTMLEncode(CPO.SSISOptions.AuthorHeader)));

                if (CPO.SSISOptions.UseDateTimeHeader)
                    Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.Date, now));

                if (CPO.SSISOptions.UseLegalHeader)
                    Write(string.Format(CultureInfo.InvariantCulture, ReadResource("Server Info Row.htm"), HtmlReport.Legal, HTMLEncode(CPO.SSISOptions.LegalHeader)));

            }
            // Closes the server information block that "Server Info.htm" opened.
            Write(ReadResource("Server Info End.htm"));
        }


        /// <summary>
        /// Same symbols and colours as the base overload, but driven by ComparisonStatus instead of
        /// the matched object flags.
        /// </summary>
        private static string HTMLDiffChar(ComparisonStatus status)
        {
            // Checked in this order; Equal, and any status not listed, falls through to the black
            // equal symbol at the end.
            if (status == ComparisonStatus.SourceOnly)
                return "<font color=\"green\">" + DIFF_HTML_CHAR_MASTERONLY + "</font>";
            if (status == ComparisonStatus.DestinationOnly)
                return "<font color=\"#B83B1D\">" + DIFF_HTML_CHAR_TARGETONLY + "</font>";
            if (status == ComparisonStatus.NotEqual)
                return "<font color=\"navy\">" + DIFF_HTML_CHAR_NOTEQUAL + "</font>";
            return "<font color=\"black\">" + DIFF_HTML_CHAR_EQUAL + "</font>";
        }

	}
}
