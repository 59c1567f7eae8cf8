/*
 * Presents one property comparison result with its name and status, and with the left and right
 * values joined into strings.
 */
using System.Linq;
using System.Text;
using SelsaRen.Common.SsisCompareEngine;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    public class PackagePropertyComparisonResult
    {
        private PropertyComparisonResult m_comparisonResult;
        
        public PackagePropertyComparisonResult(PropertyComparisonResult result)
        {
            this.m_comparisonResult = result;
            // FilterMatched starts true and is only a flag stored for callers.
            this.FilterMatched = true;
        }

        public bool FilterMatched { get; set; }
       
        public string Name
        {
            get
            {
                return m_comparisonResult.PropertyName;
            }
        }

        public string SourceValue
        {
            get
            {
                return GetValue(m_comparisonResult.LeftValue);
            }
        }

        public ComparisonStatus Status
        {
            get
            {
                return m_comparisonResult.Status;
            }
        }

        public string DestinationValue
        {
            get
            {
                return GetValue(m_comparisonResult.RightValue);
            }
        }

        private static string GetValue(string[] value)
        {
            StringBuilder sbValue = new StringBuilder();

            // Parts are joined with no separator: ["x","y"] gives "xy". An empty array gives an
            // empty string, and a null array throws.
            foreach(string s in value)
            {
                sbValue.Append(s);    
            }

            return sbValue.ToString();
        }
    }
}
