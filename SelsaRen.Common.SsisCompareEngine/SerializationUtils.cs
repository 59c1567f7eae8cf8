/*
 * Reads and writes nullable strings, scalar objects and string arrays through a BinaryReader and
 * BinaryWriter, with each value preceded by a boolean null flag. Each Read method consumes exactly
 * the layout its Write counterpart produces, so both sides must call matching pairs in the same
 * order. Serializable scalars go through BinaryFormatter on the underlying stream. On reading,
 * ScalarTypeBinder limits which types may be reconstructed.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    internal static class SerializationUtils
    {
        #region string
        public static string ReadString(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The leading flag is true for null. For example, "ab" is stored as false followed by
            // the length-prefixed string, and null as a lone true.
            bool isNull = reader.ReadBoolean();
            if (!isNull)
            {
                return reader.ReadString();
            }
            else
            {
                return null;
            }
        }

        public static void WriteString(BinaryWriter writer, string value)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            bool isNull = value == null;
            writer.Write(isNull);
            if (!isNull)
            {
                writer.Write(value);
            }
        }
        #endregion

        #region scalar object

        public static object ReadScalar(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            bool isNull = reader.ReadBoolean();
            if (isNull)
            {
                return null;
            }
            // A second flag chooses between a BinaryFormatter payload and a plain string.
            bool isSerializable = reader.ReadBoolean();
            if (isSerializable)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new ScalarTypeBinder();
                // The formatter reads directly from the base stream, continuing right after the
                // two flags.
                return formatter.Deserialize(reader.BaseStream);
            }
            else
            {
                return reader.ReadString();
            }
        }

        public static void WriteScalar(BinaryWriter writer, object value)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            bool isNull = value == null;
            writer.Write(isNull);
            if (isNull)
            {
                return;
            }
            // Types not marked serializable are stored as their ToString text and come back as
            // strings, not as their original type.
            bool isSerializable = value.GetType().IsSerializable;
            writer.Write(isSerializable);
            if (isSerializable)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Only the types listed in ScalarTypeBinder can be read back; any other
                // serializable type written here makes ReadScalar throw SerializationException.
                formatter.Serialize(writer.BaseStream, value);
            }
            else // non-serializable scalar object must be strings.
            {
                writer.Write(value.ToString());
            }
        }
        #endregion

        #region string Array
        public static string[] ReadStringArray(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The Int32 count comes first and each item carries its own null flag, so {"a", null}
            // is stored as 2, false, "a", true.
            int length = reader.ReadInt32();
            string[] t = new string[length];
            for (int i = 0; i < length; i++)
            {
                t[i] = SerializationUtils.ReadString(reader);
            }
            return t;
        }

        public static void WriteStringArray(BinaryWriter writer, string[] value)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.Write(value.Length);
            foreach (string t in value)
            {
                SerializationUtils.WriteString(writer, t);
            }

        }
        #endregion

        private sealed class ScalarTypeBinder : SerializationBinder
        {
            /// <summary>
            /// The accepted types are the primitives, decimal, string, the date and time types,
            /// Guid, DBNull and byte arrays.
            /// </summary>
            private static readonly Type[] ScalarTypes = new Type[]
            {
                typeof(bool), typeof(byte), typeof(sbyte), typeof(char), typeof(short), typeof(ushort),
                typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double),
                typeof(decimal), typeof(string), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan),
                typeof(Guid), typeof(DBNull), typeof(byte[])
            };

            /// <summary>
            /// Types are matched by full name alone and the assembly name is ignored; any name not
            /// found in ScalarTypes throws SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type type in ScalarTypes)
                {
                    if (type.FullName == typeName)
                    {
                        return type;
                    }
                }
                throw new SerializationException("Unexpected type in scalar data: " + typeName);
            }
        }
    }
}
