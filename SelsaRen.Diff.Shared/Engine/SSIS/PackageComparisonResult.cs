/*
 * Root node of a package comparison tree, pairing the two compared packages with the top-level
 * element result.
 */
using System;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    public class PackageComparisonResult : PackageElementComparisonResult
    {
        public PackageComparisonResult(Package p1, Package p2) : base()
        {
            Package1 = p1;
            Package2 = p2;
            // Each root gets a new GUID key, which its children report through ParentFieldName.
            this.m_key = Guid.NewGuid().ToString();
        }

        public Package Package1 { get; set; }
        public Package Package2 { get; set; }
        public ElementComparisonResult ComparisonResult 
        {
            get
            {
                return m_comparisonResult;
            }

            set
            {
                m_comparisonResult = value;

                // Builds children at level 1; each assignment appends to the existing Elements and
                // Properties lists instead of replacing them.
                UpdateElementsCollections(m_comparisonResult, 1);
            }
        }
    }
}
