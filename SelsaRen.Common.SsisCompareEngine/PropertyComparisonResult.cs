/*
 * Result for one property: its name, its type code, and its left and right values as string
 * arrays, with both the status and the sides adjusted for the direction of the comparison. After
 * the base status, the binary form holds the name, the left values, the right values and the type
 * code, in that order.
 */
using System;
using System.IO;

namespace SelsaRen.Common.SsisCompareEngine
{
    public class PropertyComparisonResult : ComparisonResult
    {
        string propertyName;
        string[] leftValue;
        string[] rightValue;
        TypeCode propertyType;

        /// <summary>
        /// Chains to the four-argument constructor, which supplies empty arrays, so a default
        /// instance has a null name but non-null value arrays until BinaryRead replaces them.
        /// </summary>
        internal PropertyComparisonResult()
            : this(ComparisonStatus.Equal, false, null, TypeCode.Empty)
        {
        }

        internal PropertyComparisonResult(ComparisonStatus status, bool reverse, string propertyName, string[] leftValue, string[] rightValue, TypeCode propertyType)
            : base(status, reverse)
        {
            this.propertyName = propertyName;
            // The values are swapped together with the status, so after a reversed comparison
            // LeftValue and RightValue refer to the same sides as the LeftOnly and RightOnly
            // status.
            if (reverse)
            {
                this.leftValue = rightValue;
                this.rightValue = leftValue;
            }
            else
            {
                this.leftValue = leftValue;
                this.rightValue = rightValue;
            }
            this.propertyType = propertyType;
        }

        /// <summary>
        /// For results that carry no values; both sides become empty arrays rather than null.
        /// </summary>
        internal PropertyComparisonResult(ComparisonStatus status, bool reverse, string propertyName, TypeCode propertyType)
            : this(status, reverse, propertyName, new string[0], new string[0], propertyType)
        {
        }

        public string PropertyName
        {
            get { return propertyName; }
        }

        public string[] LeftValue
        {
            get { return leftValue; }
        }

        public string[] RightValue
        {
            get { return rightValue; }
        }

        public TypeCode PropertyType
        {
            get { return propertyType; }
        }

        internal override ComparisonResultType GetElementType()
        {
            return ComparisonResultType.PropertyResult;
        }

        public override void BinaryWrite(System.IO.BinaryWriter writer)
        {
            base.BinaryWrite(writer);
            SerializationUtils.WriteString(writer, propertyName);
            SerializationUtils.WriteStringArray(writer, leftValue);
            SerializationUtils.WriteStringArray(writer, rightValue);
            writer.Write((Int32)propertyType);
        }

        public override void BinaryRead(System.IO.BinaryReader reader)
        {
            base.BinaryRead(reader);
            propertyName = SerializationUtils.ReadString(reader);
            leftValue = SerializationUtils.ReadStringArray(reader);
            rightValue = SerializationUtils.ReadStringArray(reader);
            propertyType = (TypeCode)reader.ReadInt32();
        }
    }
}
