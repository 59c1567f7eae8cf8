/*
 * Writes comparison results as an indented UTF-8 XML tree without a declaration. It opens one
 * element per Start call and closes it on the matching End call. The nesting is Package, then
 * Element with name and status attributes, then Properties, then one element per property named
 * after that property; sections appear as elements named by their key. Since each Start and End
 * maps to exactly one open and one close, callers must balance them, as ExportHelper does. Close
 * then flushes and releases the file.
 */
using System.Text;
using System.Xml;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine.Export
{
	internal class ComparisonResultWriterXLS : IComparisonResultWriter
	{
		private XmlWriter xmlWriter;

		internal ComparisonResultWriterXLS(string fname)
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			setting.Encoding = System.Text.Encoding.UTF8;
			setting.Indent = true;
			setting.OmitXmlDeclaration = true;

			// XmlWriter.Create on a path creates the file or overwrites an existing one.
			xmlWriter = XmlWriter.Create(fname, setting);
		}

		public void StartPackage(string name)
		{
			xmlWriter.WriteStartElement("Package");
		}

		public void EndPackage(string name)
		{
			xmlWriter.WriteEndElement();
		}

		public void StartElement(ElementComparisonResult element)
		{
			xmlWriter.WriteStartElement("Element");
			if (element is NamedElementComparisonResult)
			{
				xmlWriter.WriteAttributeString("name", (element as NamedElementComparisonResult).ElementName);
			}
			xmlWriter.WriteAttributeString("status", element.Status.ToString());

		}

		public void EndElement(ElementComparisonResult element)
		{
			xmlWriter.WriteEndElement();

		}


		public void StartProps()
		{
			xmlWriter.WriteStartElement("Properties");
		}

		private void writeValue(string name, string[] value)
		{
			if (value.Length == 0)
			{
				return;
			}

			// A single value becomes LeftValue with text content. Several values become LeftValues
			// holding one Item each, so {"a","b"} gives LeftValues with Item a and Item b. An
			// empty array writes nothing.
			xmlWriter.WriteStartElement(name + ((value.Length > 1) ? "s" : ""));
			if (value.Length == 1)
			{
				xmlWriter.WriteString(value[0]);
			}
			else
			{
				foreach (string v in value)
				{
					xmlWriter.WriteStartElement("Item");
					xmlWriter.WriteString(v);
					xmlWriter.WriteEndElement();
				}
			}
			xmlWriter.WriteEndElement();
		}

		public void WriteProp(PropertyComparisonResult element)
		{
			string name = XmlExportHelper.PrepareForXmlCreate(element.PropertyName); 

			xmlWriter.WriteStartElement(name);
			xmlWriter.WriteAttributeString("type", element.PropertyType.ToString());
			xmlWriter.WriteAttributeString("status", element.Status.ToString());

			if (element.LeftValue != null)
			{
				writeValue("LeftValue", element.LeftValue);
			}
			if (element.RightValue != null)
			{
				writeValue("RightValue", element.RightValue);
			}
			// When both sides are null or empty, both value elements are still emitted with isNull
			// set to "True", so the property always shows two sides.
			if ((element.LeftValue == null || element.LeftValue.Length == 0) && (element.RightValue == null || element.RightValue.Length == 0))
			{
				xmlWriter.WriteStartElement("LeftValue");
				xmlWriter.WriteAttributeString("isNull", true.ToString());
				xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("RightValue");
				xmlWriter.WriteAttributeString("isNull", true.ToString());
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}

		public void EndProps()
		{
			xmlWriter.WriteEndElement();
		}

		public void StartSection(string name)
		{
			xmlWriter.WriteStartElement(name);
		}

		public void EndSection(string name)
		{
			xmlWriter.WriteEndElement();
		}

		void IComparisonResultWriter.Close()
		{
			if (xmlWriter != null)
			{
				xmlWriter.Flush();
				xmlWriter.Close();
			}
		}
	}
}
