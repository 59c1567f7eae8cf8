/*
 * Maps group names to arrays of element results and reads and writes them in binary form. Each
 * group is written as a name, an element count and, for each element, a ComparisonResultType tag
 * followed by that element's own record. The tag lets ComparisonResultFactory recreate the named,
 * version or plain subclass on read.
 */
using System.IO;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisCompareEngine
{
    [System.Serializable]
    public class ElementComparisonResultArrayHashTable : Dictionary<string, ElementComparisonResult[]>,IBinarySerializable
    {
        /// <summary>
        /// Writes no leading group count. The caller must write Count first, as
        /// ElementComparisonResult.BinaryWrite does, because BinaryRead starts by reading it.
        /// </summary>
        public void BinaryWrite(BinaryWriter writer)
        {

            foreach (KeyValuePair<string, ElementComparisonResult[]> entry in this)
            {
                SerializationUtils.WriteString(writer, entry.Key);
                writer.Write(entry.Value.Length);
                foreach (ElementComparisonResult elementComparison in entry.Value)
                {
                    writer.Write((int)elementComparison.GetElementType());
                    elementComparison.BinaryWrite(writer);
                }
            }
        }

        public void BinaryRead(BinaryReader reader)
        {

            int elementGroupCount = reader.ReadInt32();
            for (int i = 0; i < elementGroupCount; i++)
            {
                string key = SerializationUtils.ReadString(reader);


                int count = reader.ReadInt32();
                ElementComparisonResult[] results = new ElementComparisonResult[count];
                for (int j = 0; j < count; j++)
                {
                    ComparisonResult.ComparisonResultType type;

                    type = (ComparisonResult.ComparisonResultType)reader.ReadInt32();

                    // The instance is created from the tag before its fields are read, so each
                    // subclass reads its own layout.
                    results[j] = (ElementComparisonResult)ComparisonResultFactory.CreateComparisonResult(type);
                    results[j].BinaryRead(reader);
                }

                // Add throws on a repeated group name, so the stream must not contain a name
                // already in the table.
                this.Add(key, results);
            }
        }
    }
}
