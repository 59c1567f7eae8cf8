/*
 * Builds an HTML help page for the command-line switches and opens it with the system's default
 * handler. Embedded template fragments are read through ReadHtmlResource, their placeholders are
 * filled, and the pieces are joined into one page: a header, one collapsible section per category
 * with one block per visible switch, and a footer. Switches must be set before
 * GenerateHtmlHelpDocument runs. The whole page is built in memory and written once at the end, so
 * any exception is logged and leaves the file empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Cli
{
	public class CliHtmlHelpGenerator
	{
		public List<CliSwitch> Switches { get; set; }

		private const string htmlPrefix = "SelsaRen.Diff.Cli.html_templates.";

		public void GenerateHtmlHelpDocument(string cliHtmlHelpFile)
		{

			using (var sw = new System.IO.StreamWriter(cliHtmlHelpFile, false, Encoding.Default))
			{
				try
				{
					var htmlFile = new StringBuilder();
			
					var htmlbegin = ReadHtmlResource("CliHelpBegin.htm").Replace("%APP_NAME%", ProductInfo.Instance.ProductName);

					htmlFile.AppendLine(htmlbegin);

					// GroupBy keeps categories in the order they first appear, and the first group
					// is then moved to the end of the list.
					var arrCategories = Switches.GroupBy(c => c.Category).ToList();

						IGrouping<string, CliSwitch> moreOptions = arrCategories[0];
						arrCategories.RemoveAt(0);
						arrCategories.Add(moreOptions);

					int cnt = 0;

					foreach (var category in arrCategories)
					{
						if (category.All(c => c.Hidden))
							continue;

						if (category.All(c => c.Category.CompareTo(string.Empty) == 0))
							continue;

						// cnt counts only the sections actually written, so section IDs run 1, 2,
						// 3 with no gaps, and only the first written section gets the " in"
						// (expanded) marker.
						var catBegin = ReadHtmlResource("CliHelpCategoryBegin.htm").Replace("%CATEGORY_ID%", (cnt + 1).ToString());
						if (cnt == 0)
						{
							catBegin = catBegin.Replace("%EXPAND%", " in");
						}
						else
						{
							catBegin = catBegin.Replace("%EXPAND%", String.Empty);
						}

						int z = 0;

						foreach (var sw1 in category)
						{
							if (sw1.Hidden)
								continue;

							// The section header is written once, on the first visible switch,
							// because the category name is taken from that switch.
							if (z == 0)
							{
								// For example, "Additional" becomes "Additional options" and
								// "Output:" becomes "Output".
								var category_name = sw1.Category.CompareTo("Additional") == 0 ? sw1.Category + " options" : sw1.Category.Replace(":", String.Empty);
								catBegin = catBegin.Replace("%CLI_CATEGORY%", category_name);
								htmlFile.AppendLine(catBegin);
							}

							var shortName = sw1.HasArguments ? sw1.ShortName + ":arg" : sw1.ShortName;

							var switchHtml = new StringBuilder(
								ReadHtmlResource("CliHelpSwitch.htm")
								.Replace("%SWITCH_SHORT%", shortName)
								.Replace("%SWITCH_LONG%", sw1.FullName)
								.Replace("%SWITCH_DESCRIPTION%", Commons.UpperCaseFirstLetter(sw1.Description)));

							if (sw1 is CliEnumSwitch)
							{
								var temp = new StringBuilder();

								switchHtml.AppendLine("<br/>");

								var helpMessage = sw1.HelpMessage(1);

								var exceptions = new List<string> {
									"output_type",
									"output_type2",
									"compatibility_level1",
									"compatibility_level2",
									"encoding",
									"manage_owners"
								};

								//should not add empty switch option in the middle of the list of switches
								int k = exceptions.Contains(sw1.FullName) ? 2 : 1;

								// Help message lines are copied from index k onward, each indented
								// with nine en-spaces.
								for (int i = k; i < helpMessage.Length; i++)
								{
									switchHtml.AppendLine(string.Format("&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;{0}<br/>", helpMessage[i]));
								}

								switchHtml.AppendLine("<br/>");

								switchHtml.AppendLine(temp.ToString());
							}

							switchHtml.AppendLine("         </div>");

							htmlFile.AppendLine(switchHtml.ToString());

							htmlFile.AppendLine();

							z++;
						}

						var catEnd = ReadHtmlResource("CliHelpCategoryEnd.htm");

						htmlFile.AppendLine(catEnd);

						cnt += 1;
					}

					// The version is written as major, ".0", minor, so 3.5 becomes "3.05".
					var htmlEnd = ReadHtmlResource("CliHelpEnd.htm")
						.Replace("%APP_NAME%", ProductInfo.Instance.ProductName)
						.Replace("%VERSION%", string.Format("{0}.0{1}", ProductInfo.Instance.Version.Major, ProductInfo.Instance.Version.Minor));
								
					htmlFile.AppendLine(htmlEnd);

					sw.Write(htmlFile.ToString());
				}
				catch (Exception ex)
				{ Logger.Exception(ex); }
				finally
				{
					sw.Flush();
					sw.Close();
				}
			}
			//display help in browser
			if (System.IO.File.Exists(cliHtmlHelpFile))
				System.Diagnostics.Process.Start(cliHtmlHelpFile);
		}

		private string ReadHtmlResource(string htmlResource)
		{
			// The resource name is htmlPrefix followed by the template file name, e.g.
			// "SelsaRen.Diff.Cli.html_templates.CliHelpEnd.htm".
			using (var sr = new System.IO.StreamReader(ResourcesHelper.GetEmbeddedResource(htmlPrefix + htmlResource)))
			{
				return sr.ReadToEnd();
			}
		}
	}
}
