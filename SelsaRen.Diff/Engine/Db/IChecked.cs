/*
 * Keeps separate check marks for comparison and for synchronization, gives their XML form, and
 * offers a hook to process an XmlElement.
 */
using System.Xml;

namespace SelsaRen.Diff.Engine.Db
{
	public interface IChecked
	{
		bool CheckedForComparison { get; set; }
		bool CheckedForSynchronize { get; set; }

		string CheckedAsXml { get;}

		void XmlSpecificsProcessor(XmlElement element);
	}
}
