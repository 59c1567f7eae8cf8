/*
 * Declares a result writer with start and end calls for packages, elements, property lists and
 * named sections, a per-property write method, and a close call.
 */
namespace SelsaRen.Common.SsisCompareEngine.Export
{
    interface IComparisonResultWriter
    {
        void StartPackage(string name);
        void EndPackage(string name);
        void StartElement(ElementComparisonResult element);
        void EndElement(ElementComparisonResult element);
        void StartProps();
        void WriteProp(PropertyComparisonResult element);
        void EndProps();
        void StartSection(string name);
        void EndSection(string name);
        void Close();
    }
}
