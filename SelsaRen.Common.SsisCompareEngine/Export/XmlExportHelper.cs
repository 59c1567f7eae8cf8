using System;
using System.Text;

namespace SelsaRen.Common.SsisCompareEngine.Export
{
    /// <summary>
    /// Replaces characters that are not valid in an XML element name with underscores, keeping at
    /// most one colon so a namespace prefix survives. Example: "a:b:c d" becomes "a:b_c_d".
    /// </summary>
    public class XmlExportHelper
    {
        //must be in sorted order, because binary search is used for lookup
        //instead of simple "index of" method
        static readonly char[] ignoreSymbols = CreateIgnoreSymbols();
        static char[] CreateIgnoreSymbols()
        {
            char[] ignoreSymbols = new char[] { ' ', '(', ')', '[', ']', '{', '}', '!', '@', '#', '$', '\'', ';', '?', ',', '/', '\\', '%', '^', '&', '*', '+', '=', '№', '<', '>', '\"', ':' };

            // Sorting here keeps the lookup correct even if symbols are added to the list out of
            // order.
            Array.Sort(ignoreSymbols);

            return ignoreSymbols;
        }

        internal static string PrepareForXmlCreate(string name)
        {
            // Null and empty names both give an empty string, which is still not a valid element
            // name.
            if (String.IsNullOrEmpty(name))
                return String.Empty;

            StringBuilder sb = new StringBuilder();
            bool colonExists = false;
            
            int startPos = 0;

            //XML element cannot start with colon
            if (name[0].Equals(':'))
            {
                sb.Append('_');
                startPos = 1;
            }

            for (int i = startPos; i < name.Length; i++)
            {
                char c = name[i];
                //if we found one of symbols from ignore list replace it by underscore
                if (Array.BinarySearch(ignoreSymbols, c) >= 0)
                {
                    // Any colon after the first one is turned into an underscore.
                    if (colonExists || !c.Equals(':'))
                        sb.Append('_');
                    //allowed only one colon for namespace in node name
                    else
                    {
                        sb.Append(':');
                        colonExists = true;
                    }
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

}
