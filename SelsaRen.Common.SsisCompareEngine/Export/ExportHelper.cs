/*
 * Exports a comparison result tree to a file by choosing a writer for the export type, walking the
 * tree depth first and then closing the writer. writeElement, writeProperties and writeElements
 * recurse into one another and issue Start and End calls in strictly nested pairs, which the XML
 * writers depend on to produce well-formed output.
 */
using System.Collections.Generic;



namespace SelsaRen.Common.SsisCompareEngine.Export
{
	public class ExportHelper
	{
		public static void Export(ElementComparisonResult result, string fname, SsisComparisonResultExportType exportType, 
								bool differenceOnly, string[] excludeElements = null)
		{
			IComparisonResultWriter writer = genWriter(fname, exportType);
			writeElement(result,writer, differenceOnly);
			writer.Close();
		}
		private static IComparisonResultWriter genWriter(string fname, SsisComparisonResultExportType exportType)
		{
			if (exportType == SsisComparisonResultExportType.EXPORT_XML)
			{
				return new ComparisonResultWriterXml(fname);
			}
			if (exportType == SsisComparisonResultExportType.EXPORT_HTML)
			{
				return new ComparisonResultWriterHTML(fname);
			}
			if (exportType == SsisComparisonResultExportType.EXPORT_XLS)
			{
				return new ComparisonResultWriterXLS(fname);
			}

			// Any other export type yields null.
			return null;
		}

		private static void writeProperties(PropertyComparisonResult[] props, 
											IComparisonResultWriter w, bool differenceOnly)
		{
			if (props.Length == 0)
			{
				return;
			}
			w.StartProps();
			foreach (PropertyComparisonResult prop in props)
			{
				// With differenceOnly, properties whose status is Equal are left out, but the
				// Properties block is still opened whenever the array is non-empty.
				if (differenceOnly && (prop.Status == ComparisonStatus.Equal))
				{
					continue;
				}
				w.WriteProp(prop);
			}
			w.EndProps();
		}

		private static void writeElements(ElementComparisonResultArrayHashTable elements, 
											IComparisonResultWriter w, bool differenceOnly)
		{
			foreach (KeyValuePair<string, ElementComparisonResult[]> item in elements)
			{
				// Keys whose result array is empty produce no section at all.
				if (item.Value.Length == 0)
				{
					continue;
				}
				w.StartSection(item.Key);
				foreach (ElementComparisonResult element in item.Value)
				{
					writeElement(element, w, differenceOnly);
				}
				w.EndSection(item.Key);
			}
		}

		private static void writeElement(ElementComparisonResult result, 
										IComparisonResultWriter w, bool differenceOnly)
		{
			// A VersionComparisonResult gets a package wrapper even when its element is filtered
			// out below.
			if (result is VersionComparisonResult)
			{
				w.StartPackage(null);
			}

			// When differenceOnly is set, an Equal element is skipped together with all of its
			// properties and child elements.
			if (!differenceOnly || (result.Status != ComparisonStatus.Equal))
			{
				w.StartElement(result);
				writeProperties(result.PropertyComparisonResults, w, differenceOnly);
				writeElements(result.ElementComparisonResults, w, differenceOnly);
				w.EndElement(result);
			}

			if (result is VersionComparisonResult)
			{
				w.EndPackage(null);
			}
		}



	}
}
