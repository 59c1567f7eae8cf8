/*
 * Renders comparison results as HTML fragments appended to a file. Packages, elements and sections
 * become headings, and each property becomes a line with its type, status and left and right
 * values. Only StartPackage, StartElement, StartProps, WriteProp and StartSection emit text, so
 * the End calls leave the output unchanged. Close must come last to flush and close the stream.
 */
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine.Export
{
	internal class ComparisonResultWriterHTML : IComparisonResultWriter
	{
		private StreamWriter streamWriter;
		internal ComparisonResultWriterHTML(string fname)
		{
			// The true argument opens the file in append mode, so repeated exports to one path
			// accumulate instead of overwriting.
			streamWriter = new StreamWriter(fname,true);
		}

		public void StartPackage(string name)
		{
			streamWriter.WriteLine(string.Format("<h1>Package: {0}</h1>", name));
		}

		public void EndPackage(string name)
		{
		}

		public void StartElement(ElementComparisonResult element)
		{
			// Elements that are not NamedElementComparisonResult get an empty name in their
			// heading.
			string name = "";
			if (element is NamedElementComparisonResult)
			{
				name = (element as NamedElementComparisonResult).ElementName;
			}

			streamWriter.WriteLine(string.Format("<h2>Element: {0}, status = {1}</h2>",System.Security.SecurityElement.Escape(name),element.Status.ToString()));

		}

		public void EndElement(ElementComparisonResult element)
		{
		}

		public void StartProps()
		{
			streamWriter.WriteLine(string.Format("<h3>Properties:</h3>"));
		}

		private void writeValue(string name, string[] value)
		{
			if (value.Length == 0)
			{
				return;
			}

			streamWriter.Write(string.Format("{0}", name));
			// With several values the label stands on its own line and each value follows on a
			// line of its own; with a single value it shares the label's line.
			if (value.Length > 1)
			{
				streamWriter.WriteLine("<br>");
			}
			foreach (string v in value)
			{
				streamWriter.WriteLine(string.Format("{0}<br>", System.Security.SecurityElement.Escape(v)));
			}
		}

		public void WriteProp(PropertyComparisonResult element)
		{
			string name = XmlExportHelper.PrepareForXmlCreate(element.PropertyName);

			streamWriter.Write(string.Format("{0}, type={1}, status={2}<br>", name, element.PropertyType.ToString(), element.Status.ToString()));

			if (element.LeftValue != null)
			{
				writeValue("&nbsp;&nbsp;LeftValue: ", element.LeftValue);
			}
			
			if (element.RightValue != null)
			{
				writeValue("&nbsp;&nbsp;RightValue: ", element.RightValue);
			}
			
		}

		public void EndProps()
		{
		}

		public void StartSection(string name)
		{
			streamWriter.Write(string.Format("<h2>Section {0}</h2>", name));
		}

		public void EndSection(string name)
		{
		}

		void IComparisonResultWriter.Close()
		{
			if (streamWriter != null)
			{
				streamWriter.Flush();
				streamWriter.Close();
			}
		}

	}
}
