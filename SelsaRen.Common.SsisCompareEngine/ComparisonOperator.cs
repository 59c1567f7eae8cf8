/*
 * Decides equality and comparison status for the compare engine. It turns a boolean into Equal or
 * Different, swaps LeftOnly and RightOnly when a comparison ran from the other side, and compares
 * arbitrary property values. EqualValues first widens mismatched numeric types to a common long,
 * decimal or double through the private Get*Value helpers. It then applies the three static string
 * options when either side is a string, and otherwise falls back to object.Equals. The options are
 * process-wide static state, so they must be set before a comparison starts, and they affect every
 * comparison that runs afterwards.
 */
using System;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.SsisCompareEngine 
{
    public static class ComparisonOperator
    {
        /// <summary>
        /// When true, EqualValues ignores case, but only when at least one of the two values is a
        /// string.
        /// </summary>
        public static bool IgnoreCase { set; get; }
        public static bool IgnoreLeadingTrailingSpaces { set; get; }
        /// <summary>
        /// Removes every whitespace character, inner ones included, from both strings before they
        /// are compared.
        /// </summary>
        public static bool IgnoreWhiteSpaces { set; get; }

        public static ComparisonStatus Equals(bool equals)
        {
            if (equals)
                return ComparisonStatus.Equal;

            return ComparisonStatus.Different;
        }

        /// <summary>
        /// Equal and Different mean the same from either side and pass through unchanged; only the
        /// one-sided statuses are swapped.
        /// </summary>
        public static ComparisonStatus Reverse(ComparisonStatus status)
        {
            switch (status)
            {
                case ComparisonStatus.LeftOnly:
                    return ComparisonStatus.RightOnly;

                case ComparisonStatus.RightOnly:
                    return ComparisonStatus.LeftOnly;

                default:
                    return status;
                                
            }
        }

        public static ComparisonStatus Reverse(ComparisonStatus status, bool reverse)
        {
            if (reverse) 
                return Reverse(status);

            return status;
        }

        /// <summary>
        /// String.Compare with ignoreCase true uses the current culture's case-insensitive
        /// ordering, so equal here means a compare result of zero rather than ordinal equality.
        /// </summary>
        public static bool EqualStringsCaseInsensitive(string str1, string str2)
        {
            return String.Compare(str1, str2, true) == 0;
        }

        /// <summary>
        /// Two nulls are equal, and a null never equals a non-null. Numeric widening is tried only
        /// when the two TypeCodes differ and both fall within the SByte..Decimal range of the
        /// TypeCode enum; values of the same type go straight to the string or Equals checks.
        /// </summary>
        public static bool EqualValues(object value1, object value2)
        {
            if (value1 == null)
                return (value2 == null);
            if (value2 == null)
                return false;
            TypeCode type1 = Type.GetTypeCode(value1.GetType());
            TypeCode type2 = Type.GetTypeCode(value2.GetType());
            // TypeCode lists the integer types before Single, Double and Decimal, so ordering the
            // two codes by enum value lets maxType pick the widest comparison domain.
            TypeCode minType = ((int)type1 < (int)type2) ? type1 : type2;
            TypeCode maxType = ((int)type1 > (int)type2) ? type1 : type2;

            if (type1 != type2 && (int)minType >= (int)TypeCode.SByte && (int)maxType <= (int)TypeCode.Decimal)
            {
                // For example, Int32 5 against Int64 5L gives maxType Int64, so both are compared
                // as longs and the result is true. Byte 3 against Single 3.0f gives maxType
                // Single, so both are compared as doubles.
                switch (maxType)
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                        long longValue1 = GetLongValue(value1, type1);
                        long longValue2 = GetLongValue(value2, type2);
                        return longValue1 == longValue2;

                    case TypeCode.UInt64:
                    case TypeCode.Decimal:
                        // A decimal paired with Single or Double is compared as double: 0.5m
                        // against 0.5d gives minType Double, compares 0.5 == 0.5 and returns true.
                        // UInt64 paired with an integer type is widened to decimal, which holds
                        // the full UInt64 range that long cannot.
                        if (minType == TypeCode.Single || minType == TypeCode.Double)
                            return GetDoubleValue(value1, type1) == GetDoubleValue(value2, type2);
                        decimal decValue1 = GetDecimalValue(value1, type1);
                        decimal decValue2 = GetDecimalValue(value2, type2);
                        return decValue1 == decValue2;

                    case TypeCode.Single:
                    case TypeCode.Double:
                        double dblValue1 = GetDoubleValue(value1, type1);
                        double dblValue2 = GetDoubleValue(value2, type2);
                        return dblValue1 == dblValue2;
                }
            }
            // This step is reached for values of equal type and for non-numeric pairs. When either
            // side is a string and any option is set, both sides are compared as text via
            // ToString, so the integer 5 and the string " 5 " are equal when
            // IgnoreLeadingTrailingSpaces is set.
            if (type1 == TypeCode.String || type2 == TypeCode.String)
            {
                if (IgnoreCase || IgnoreLeadingTrailingSpaces || IgnoreWhiteSpaces)
                {
                    // Trim removes only leading and trailing whitespace; inner whitespace is
                    // handled by the IgnoreWhiteSpaces step.
                    string strValue1 = IgnoreLeadingTrailingSpaces ? value1.ToString().Trim() : value1.ToString();
                    string strValue2 = IgnoreLeadingTrailingSpaces ? value2.ToString().Trim() : value2.ToString();

                    if (IgnoreWhiteSpaces)
                    {
                        strValue1 = Regex.Replace(strValue1, @"\s", "");
                        strValue2 = Regex.Replace(strValue2, @"\s", "");
                    }
                    // IgnoreCase is passed as the ignoreCase argument, so when only a whitespace
                    // option is set the comparison stays case-sensitive.
                    return String.Compare(strValue1, strValue2, IgnoreCase) == 0;
                }
            }
            // Without any string option, the integer 5 and the string "5" compare unequal here;
            // numbers of the same type also end here.
            return value1.Equals(value2);
        }

        /// <summary>
        /// The caller's switch passes only the codes SByte through Int64. An unboxing cast must
        /// match the boxed type exactly, which is why the TypeCode is passed alongside the value.
        /// Any other code yields 0.
        /// </summary>
        private static long GetLongValue(object value, TypeCode code)
        {
            switch (code)
            {
                case TypeCode.SByte:
                    return (SByte)value;

                case TypeCode.Byte:
                    return (Byte)value;

                case TypeCode.Int16:
                    return (Int16)value;

                case TypeCode.UInt16:
                    return (UInt16)value;

                case TypeCode.Int32:
                    return (Int32)value;

                case TypeCode.UInt32:
                    return (UInt32)value;

                case TypeCode.Int64:
                    return (Int64)value;
            }
            return 0;
        }

        /// <summary>
        /// Widens every integer type, and decimal itself, to decimal without loss. Single and
        /// Double never reach this method because the caller routes those pairs to GetDoubleValue.
        /// Other codes yield decimal.Zero.
        /// </summary>
        private static decimal GetDecimalValue(object value, TypeCode code)
        {
            switch (code)
            {
                case TypeCode.SByte:
                    return (decimal)(SByte)value;

                case TypeCode.Byte:
                    return (decimal)(Byte)value;

                case TypeCode.Int16:
                    return (decimal)(Int16)value;

                case TypeCode.UInt16:
                    return (decimal)(UInt16)value;

                case TypeCode.Int32:
                    return (decimal)(Int32)value;

                case TypeCode.UInt32:
                    return (decimal)(UInt32)value;

                case TypeCode.Int64:
                    return (decimal)(Int64)value;

                case TypeCode.UInt64:
                    return (decimal)(UInt64)value;

                case TypeCode.Decimal:
                    return (decimal)value;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Accepts every numeric code. Large Int64, UInt64 and decimal values can lose precision as
        /// double, so two distinct large values may compare equal after conversion. Other codes
        /// yield 0.0.
        /// </summary>
        private static double GetDoubleValue(object value, TypeCode code)
        {
            switch (code)
            {
                case TypeCode.SByte:
                    return (double)(SByte)value;

                case TypeCode.Byte:
                    return (double)(Byte)value;

                case TypeCode.Int16:
                    return (double)(Int16)value;

                case TypeCode.UInt16:
                    return (double)(UInt16)value;

                case TypeCode.Int32:
                    return (double)(Int32)value;

                case TypeCode.UInt32:
                    return (double)(UInt32)value;

                case TypeCode.Int64:
                    return (double)(Int64)value;

                case TypeCode.UInt64:
                    return (double)(UInt64)value;

                case TypeCode.Decimal:
                    return (double)(decimal)value;

                case TypeCode.Single:
                    return (double)(Single)value;

                case TypeCode.Double:
                    return (double)value;
            }
            return 0.0;
        }
    }
}
