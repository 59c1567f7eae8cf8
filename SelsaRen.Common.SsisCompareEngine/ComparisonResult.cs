/*
 * Base for every comparison result. It holds one ComparisonStatus, already flipped by
 * ComparisonOperator.Reverse when the result was built from the opposite side. The status is
 * written as the first Int32 of each serialized record, so subclasses call the base methods first
 * and then append their own fields.
 */
using System;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    public abstract class ComparisonResult : IBinarySerializable
    {
        ComparisonStatus status;

        /// <summary>
        /// This tag is written before each element result so ComparisonResultFactory can recreate
        /// the right subclass on read. The numeric values follow declaration order, so reordering
        /// the members changes the meaning of stored data.
        /// </summary>
        internal enum ComparisonResultType
        {
            PropertyResult,
            ElementResult,
            NamedElementResult,
            VersionResult,
        };

        internal abstract ComparisonResultType GetElementType();

        protected ComparisonResult(ComparisonStatus status, bool reverse)
        {
            this.status = ComparisonOperator.Reverse(status, reverse);
        }

        public ComparisonStatus Status
        {
            get { return status; }
        }

        public virtual void BinaryWrite(BinaryWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            
            writer.Write((Int32)status);
        }

        public virtual void BinaryRead(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            status = (ComparisonStatus)reader.ReadInt32();
        }
    }
}
