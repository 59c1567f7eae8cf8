/*
 * Wraps an ElementComparisonResult tree in nodes that hold display names, a GUID key, a link to
 * their parent, and lists of child elements and property results. Building a node wraps every
 * nested element result recursively, so building the root builds the whole tree, and the static
 * MaxLevel records the deepest level reached. KeyFieldName and ParentFieldName let the tree be
 * read as a flat list of rows linked by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SsisCompareEngine;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    public class PackageElementComparisonResult
    {
        private string m_sourceName;
        private string m_destinationName;
        private PackageElementComparisonResult m_parent;
        /// <summary>
        /// Protected so that PackageComparisonResult can assign it before it calls
        /// UpdateElementsCollections.
        /// </summary>
        protected ElementComparisonResult m_comparisonResult;
        protected string m_key;

        private List<PackageElementComparisonResult> m_elements = new List<PackageElementComparisonResult>();
        private List<PackagePropertyComparisonResult> m_properties = new List<PackagePropertyComparisonResult>();

        public PackageElementComparisonResult()
        {
            this.FilterMatched = true;
        }

        public PackageElementComparisonResult(PackageElementComparisonResult parent, ElementComparisonResult result, int level)
        {
            this.m_comparisonResult = result;
            this.m_sourceName = GetName(this.m_comparisonResult, true);
            this.m_destinationName = GetName(this.m_comparisonResult, false);
            this.m_parent = parent;
            this.m_key = Guid.NewGuid().ToString();

            UpdateElementsCollections(result, level);

            this.FilterMatched = true;
        }

        /// <summary>
        /// Static, so it is shared by all trees; it only grows here and is never reset.
        /// </summary>
        public static int MaxLevel { get; set; }

        public PackageElementComparisonResult Parent
        {
            get
            {
                return m_parent;
            }
        }

        public bool FilterMatched { get; set; }
     
        public string CollectionName
        {
            get
            {
                if (m_comparisonResult != null)
                {
                    return m_comparisonResult.CollectionName;
                }

                return string.Empty;
            }
        }

        public string KeyFieldName
        {
            get
            {
                return m_key;
            }
        }

        public string ParentFieldName
        {
            get
            {
                if (m_parent != null)
                {
                    return m_parent.KeyFieldName;
                }

                // A root node has no parent and reports an empty string.
                return string.Empty;
            }
        }

        public List<PackageElementComparisonResult> Elements
        {
            get
            {
                return m_elements;
            }
        }

        public List<PackagePropertyComparisonResult> Properties
        {
            get
            {
                return m_properties;
            }
        }

        public string SourceName
        {
            get
            {
                return m_sourceName;
            }
        }

        public ComparisonStatus Status
        {
            get
            {
                // Throws while no comparison result is set, as on a node from the parameterless
                // constructor before ComparisonResult is assigned.
                return m_comparisonResult.Status;
            }
        }
        
        public string DestinationName
        {
            get
            {
                return m_destinationName;
            }
        }

        protected void UpdateElementsCollections(ElementComparisonResult result, int level)
        {
            // Names are read from m_comparisonResult, not from the result argument, so that field
            // has to be set before this call.
            this.m_sourceName = GetName(this.m_comparisonResult, true);
            this.m_destinationName = GetName(this.m_comparisonResult, false);

            // Example: a root at level 1 that has grandchildren raises MaxLevel to 3.
            if (level > MaxLevel)
            {
                MaxLevel = level;
            }

            // Children in every collection of the dictionary are wrapped one level deeper, and
            // their constructors recurse in turn.
            Dictionary<string, ElementComparisonResult[]>.Enumerator items = result.ElementComparisonResults.GetEnumerator();

            while(items.MoveNext())
            {
                foreach (ElementComparisonResult el in items.Current.Value)
                {
                    m_elements.Add(new PackageElementComparisonResult(this, el, level + 1));
                }
            }

            foreach (PropertyComparisonResult p in result.PropertyComparisonResults)
            {
                m_properties.Add(new PackagePropertyComparisonResult(p));
            }
        }

        private static string GetName(ElementComparisonResult cmp, bool left)
        {
            // Finds the first property result whose PropertyName compares equal to Name.
            PropertyComparisonResult name = cmp.PropertyComparisonResults.FirstOrDefault(el => el.PropertyName != null && el.PropertyName.CompareTo("Name") == 0);

            string personalName = null;

            if (name != null)
            {
                // A Modified name gives the right value for both sides. Example: left Old and
                // right New make New both the source and the destination name. Otherwise the left
                // side reads LeftValue and the right side reads RightValue.
                if (name.Status == ComparisonStatus.Modified || !left)
                {
                    personalName = name != null && name.RightValue != null && name.RightValue.Length > 0 ? name.RightValue[0] : null;
                }
                else if (name.Status == ComparisonStatus.Deleted || left)
                {
                    personalName = name != null && name.LeftValue != null && name.LeftValue.Length > 0 ? name.LeftValue[0] : null;
                }
            }

            // When no usable Name value exists, named elements fall back to ElementName and all
            // others to ElementTypeName.
            if (personalName == null && cmp is NamedElementComparisonResult)
            {
                return ((NamedElementComparisonResult)cmp).ElementName;
            }
            else if (personalName == null)
            {
                personalName = cmp.ElementTypeName;
            }

            return personalName;
        }
    }
}
