/*
 * Holds the result for one element: its status, the key values used to pair it, the results for
 * its own properties, and a per-group map of child element results. Results therefore form a tree
 * that mirrors the compared elements. The binary format writes status, keys, property results and
 * then the child groups, and BinaryRead reads them back in the same order. Type name and
 * collection name are not part of that format, so a result read back carries the empty strings set
 * by the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    public class ElementComparisonResult : ComparisonResult
    {
        KeyHashtable keyValues;
        PropertyComparisonResult[] propertyComparisonResults;
        ElementComparisonResultArrayHashTable elementComparisonResults;
        readonly string elementTypeName;
        readonly string m_collectionName;

        /// <summary>
        /// ComparisonResultFactory uses this constructor before BinaryRead, which then fills the
        /// null payload fields.
        /// </summary>
        internal ElementComparisonResult()
            : this(ComparisonStatus.Equal, false, null, null, null, string.Empty, string.Empty)
        {
        }

        internal ElementComparisonResult(ComparisonStatus status, bool reverse, KeyHashtable keyValues, PropertyComparisonResult[] propertyComparisonResults, ElementComparisonResultArrayHashTable elementComparisonResults, string elemTypeName, string collectionName)
            : base(status, reverse)
        {
            this.keyValues = keyValues;
            this.propertyComparisonResults = propertyComparisonResults;
            this.elementComparisonResults = elementComparisonResults;
            elementTypeName = elemTypeName;
            m_collectionName = collectionName;
        }

        /// <summary>
        /// Flattens all child groups into one array, group by group in the dictionary's enumeration
        /// order; the group names are dropped.
        /// </summary>
        public ElementComparisonResult[] GetElementComparisonResults()
        {
            List<ElementComparisonResult> result = new List<ElementComparisonResult>();

            foreach (ElementComparisonResult[] items in this.ElementComparisonResults.Values)
            {
                result.AddRange(items);
            }

            return result.ToArray();
        }

        /// <summary>
        /// This table is empty for elements paired by position; otherwise it holds the element's
        /// values for the collection's key names.
        /// </summary>
        internal KeyHashtable KeyValues
        {
            get { return keyValues; }
        }

        public PropertyComparisonResult[] PropertyComparisonResults
        {
            get { return propertyComparisonResults; }
        }

        public ElementComparisonResultArrayHashTable ElementComparisonResults
        {
            get { return elementComparisonResults; }
        }

        public string ElementTypeName
        {
            get { return elementTypeName; }
        }

        public string CollectionName
        {
            get { return m_collectionName; }
        }

        public override void BinaryWrite(System.IO.BinaryWriter writer)
        {
            base.BinaryWrite(writer);
            keyValues.BinaryWrite(writer);
            
            // Property results are written without a type tag because each one is a
            // PropertyComparisonResult, which BinaryRead creates directly.
            writer.Write(propertyComparisonResults.Length);
            foreach (PropertyComparisonResult propertyComparison in propertyComparisonResults)
            {
                propertyComparison.BinaryWrite(writer);
            }

            // The group count is written here because
            // ElementComparisonResultArrayHashTable.BinaryWrite writes only the groups, while its
            // BinaryRead begins by reading this count.
            writer.Write(elementComparisonResults.Count);
            elementComparisonResults.BinaryWrite(writer);
        }

        public override void BinaryRead(System.IO.BinaryReader reader)
        {
            base.BinaryRead(reader);
            // Fresh instances replace whatever the object held, so BinaryRead works on a
            // default-constructed result.
            keyValues = new KeyHashtable();
            keyValues.BinaryRead(reader);


            int count = reader.ReadInt32();
            propertyComparisonResults = new PropertyComparisonResult[count];
            for (int i = 0; i < count; i++)
            {
                PropertyComparisonResult propertyComparison = new PropertyComparisonResult();
                propertyComparisonResults[i] = propertyComparison;
                propertyComparison.BinaryRead(reader);
            }

            elementComparisonResults = new ElementComparisonResultArrayHashTable();
            elementComparisonResults.BinaryRead(reader);
        }

        internal override ComparisonResultType GetElementType()
        {
            return ComparisonResultType.ElementResult;
        }
    }
}
