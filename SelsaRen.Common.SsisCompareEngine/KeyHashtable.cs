/*
 * Holds the key property values that identify an element within its collection, serialized as an
 * entry count followed by name and scalar pairs. BinaryRead clears the table first, so reading
 * replaces the contents rather than merging, and Add throws on a repeated name.
 */
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    class KeyHashtable : Dictionary<string, object>, IBinarySerializable
    {
        public KeyHashtable() { }

        public void BinaryWrite(BinaryWriter writer)
        {
            writer.Write(Count);
            foreach (KeyValuePair<string, object> entry in this)
            {
                SerializationUtils.WriteString(writer, entry.Key);
                SerializationUtils.WriteScalar(writer, entry.Value);
            }
        }

        public void BinaryRead(BinaryReader reader)
        {
            this.Clear();
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                this.Add(SerializationUtils.ReadString(reader), SerializationUtils.ReadScalar(reader));
            }
        }
    }
}
