/*
 * Classifies a conversion between two SqlDataTypes values as not allowed, explicit-only or
 * implicit, using two static tables of rows that pair a group of source types with a group of
 * destination types. Rows in the not-castable table list forbidden destinations, and rows in the
 * explicit table list destinations that need an explicit conversion. AreCastableDataTypes reads
 * the first table and AreExplicitDataTypes reads the second. AreImplicitDataTypes combines both: a
 * pair counts as implicit only when it is castable and not explicit. A source type that no row
 * lists falls back to the method's default, which is true for castability and false for
 * explicitness.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// One table row: every type in SourceDataTypes shares the same DestinationDataTypes list, so a
    /// row stands for each source × destination pair it can form.
    /// </summary>
    class CastableDataTypes
    {
        /// <summary>
        /// The source types covered by this row. The lookups compare these with the requested
        /// source type using plain enum equality.
        /// </summary>
        public SqlDataTypes[] SourceDataTypes;
        /// <summary>
        /// The destination types that apply to every source in this row; what a match means depends
        /// on the table that holds the row.
        /// </summary>
        public SqlDataTypes[] DestinationDataTypes;
        /// <summary>
        /// Stores both array references as given, without copying, so a caller that changes the
        /// arrays later also changes the row.
        /// </summary>
        public CastableDataTypes(SqlDataTypes[] sourceDataTypes, SqlDataTypes[] destinationDataTypes)
        {
            SourceDataTypes = sourceDataTypes;
            DestinationDataTypes = destinationDataTypes;
        }

        #region Not Castable Data Types
        /// <summary>
        /// Forbidden conversions: a pair is listed here when its source is in a row's source list
        /// and its destination is in that same row's destination list. For example, Date → Int is
        /// forbidden because the Date row lists Int. Date → CharN is allowed because that row does
        /// not list CharN. Types that head no row, such as CharN and VarCharN, are never forbidden
        /// by this table. Each source type currently appears in exactly one row.
        /// </summary>
        static readonly CastableDataTypes[] NotCastableTypes =
        {
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax},
                                new SqlDataTypes[] {SqlDataTypes.Float, SqlDataTypes.Real, SqlDataTypes.NText, SqlDataTypes.Text}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.NCharN, SqlDataTypes.NVarCharN},
                                new SqlDataTypes[] {SqlDataTypes.Image}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime},
                                new SqlDataTypes[] {SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text, SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Date},
                                new SqlDataTypes[] {SqlDataTypes.Time, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Time},
                                new SqlDataTypes[] {SqlDataTypes.Date, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Datetimeoffset, SqlDataTypes.DateTime2},
                                new SqlDataTypes[] {SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt,
                                                    SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney, SqlDataTypes.Bit},
                                new SqlDataTypes[] {SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset, SqlDataTypes.DateTime2,
                                                    SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Float, SqlDataTypes.Real},
                                new SqlDataTypes[] {SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset, SqlDataTypes.DateTime2, SqlDataTypes.TimeStamp,
                                                    SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.TimeStamp},
                                new SqlDataTypes[] {SqlDataTypes.NCharN, SqlDataTypes.NVarCharN, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Float, SqlDataTypes.Real, SqlDataTypes.UniqueIdentifier, SqlDataTypes.NText,
                                                    SqlDataTypes.Text, SqlDataTypes.SqlVariant, SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.UniqueIdentifier},
                                new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Image},
                                new SqlDataTypes[] {SqlDataTypes.CharN, SqlDataTypes.VarCharN, SqlDataTypes.NCharN, SqlDataTypes.NVarCharN,
                                                    SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.UniqueIdentifier, SqlDataTypes.NText, SqlDataTypes.Text, SqlDataTypes.SqlVariant,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.NText},
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Decimal, SqlDataTypes.Numeric,
                                                    SqlDataTypes.Float, SqlDataTypes.Real, SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt,
                                                    SqlDataTypes.Money, SqlDataTypes.SmallMoney, SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier,
                                                    SqlDataTypes.Image, SqlDataTypes.SqlVariant, SqlDataTypes.Geography, SqlDataTypes.HierarchyId, SqlDataTypes.Text}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Text},
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Decimal, SqlDataTypes.Numeric,
                                                    SqlDataTypes.Float, SqlDataTypes.Real, SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt,
                                                    SqlDataTypes.Money, SqlDataTypes.SmallMoney, SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier,
                                                    SqlDataTypes.Image, SqlDataTypes.SqlVariant, SqlDataTypes.Geography, SqlDataTypes.HierarchyId, SqlDataTypes.NText}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.SqlVariant},
                                new SqlDataTypes[] {SqlDataTypes.TimeStamp, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Xml},
                                new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.SqlVariant, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.Geography},
                                new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.SqlVariant, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.HierarchyId},
                                new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset,
                                                    SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float, SqlDataTypes.Real,
                                                    SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt, SqlDataTypes.Money, SqlDataTypes.SmallMoney,
                                                    SqlDataTypes.Bit, SqlDataTypes.TimeStamp, SqlDataTypes.UniqueIdentifier, SqlDataTypes.Image, SqlDataTypes.NText, SqlDataTypes.Text,
                                                    SqlDataTypes.SqlVariant, SqlDataTypes.Xml, SqlDataTypes.Geography, SqlDataTypes.HierarchyId}),
        };
        #endregion

        #region Explicitly Castable Data Types
        /// <summary>
        /// Conversions that need an explicit cast, read the same way as the forbidden table. For
        /// example, DateTime → Int is explicit because the DateTime/SmallDateTime row lists Int.
        /// CharN → Int is not explicit because the character row lists only the binary types and
        /// TimeStamp.
        /// </summary>
        static readonly CastableDataTypes[] ExplicitlyCastableTypes =
        {
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.CharN, SqlDataTypes.VarCharN, SqlDataTypes.NCharN, SqlDataTypes.NVarCharN},
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.TimeStamp}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime},
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float,
                                                    SqlDataTypes.Real, SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt,
                                                    SqlDataTypes.Money, SqlDataTypes.SmallMoney, SqlDataTypes.Bit, SqlDataTypes.TimeStamp}),
            new CastableDataTypes(new SqlDataTypes[] {SqlDataTypes.SqlVariant},
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.CharN, SqlDataTypes.VarCharN, SqlDataTypes.NCharN,
                                                    SqlDataTypes.NVarCharN, SqlDataTypes.DateTime, SqlDataTypes.SmallDateTime, SqlDataTypes.Date, SqlDataTypes.Time,
                                                    SqlDataTypes.Datetimeoffset, SqlDataTypes.DateTime2, SqlDataTypes.Decimal, SqlDataTypes.Numeric, SqlDataTypes.Float,
                                                    SqlDataTypes.Real, SqlDataTypes.BigInt, SqlDataTypes.Int, SqlDataTypes.SmallInt, SqlDataTypes.TinyInt,
                                                    SqlDataTypes.Money, SqlDataTypes.SmallMoney, SqlDataTypes.Bit, SqlDataTypes.UniqueIdentifier}),
            new CastableDataTypes(new SqlDataTypes[] { SqlDataTypes.Xml, SqlDataTypes.HierarchyId },
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax, SqlDataTypes.CharN, SqlDataTypes.VarCharN,
                                                    SqlDataTypes.NCharN, SqlDataTypes.NVarCharN}),
            new CastableDataTypes(new SqlDataTypes[] { SqlDataTypes.Date, SqlDataTypes.Time, SqlDataTypes.Datetimeoffset, SqlDataTypes.DateTime2 },
                                new SqlDataTypes[] {SqlDataTypes.BinaryN, SqlDataTypes.VarBinaryMax}),
        };
        #endregion

        /// <summary>
        /// Check if data types are castable
        /// </summary>
        /// <param name="sourceDataType"></param>
        /// <param name="destDataType"></param>
        /// <returns></returns>
        internal static bool AreCastableDataTypes(SqlDataTypes sourceDataType, SqlDataTypes destDataType)
        {
            // Rows are scanned in declaration order, and the first row whose source list contains
            // sourceDataType decides the result, so any later row that repeats the same source
            // would be ignored.
            foreach (CastableDataTypes castableDataTypes in NotCastableTypes)
            {
                // Rows whose source list does not contain the requested type are skipped without
                // looking at their destinations.
                foreach (SqlDataTypes dataType in castableDataTypes.SourceDataTypes)
                {
                    // Plain enum equality; no grouping or widening of related types happens here.
                    if (dataType != sourceDataType)
                        continue;

                    // The source matched this row, so only this row's destinations decide the
                    // answer.
                    foreach (SqlDataTypes destType in castableDataTypes.DestinationDataTypes)
                    {
                        if (destType != destDataType)
                            continue;

                        // The destination is listed as forbidden for this source. For example,
                        // Image → Bit returns false here because the Image row lists Bit.
                        return false;
                    }

                    // The source has a row but the destination is not in it, so the pair is
                    // castable. The method returns here instead of checking later rows.
                    return true;
                }
            }

            // No row lists the source type, so every destination counts as castable. CharN and
            // VarCharN always end here.
            return true;
        }

        /// <summary>
        /// Same lookup shape as AreCastableDataTypes, with the meaning reversed. A match means the
        /// pair needs an explicit conversion, and every fall-through result is false.
        /// </summary>
        internal static bool AreExplicitDataTypes(SqlDataTypes sourceDataType, SqlDataTypes destDataType)
        {
            // Only the first row whose sources contain sourceDataType is consulted, as in the
            // castability check.
            foreach (CastableDataTypes castableDataTypes in ExplicitlyCastableTypes)
            {
                foreach (SqlDataTypes dataType in castableDataTypes.SourceDataTypes)
                {
                    if (dataType != sourceDataType)
                        continue;

                    foreach (SqlDataTypes destType in castableDataTypes.DestinationDataTypes)
                    {
                        if (destType != destDataType)
                            continue;

                        // The destination is in the matched row, so the conversion is explicit.
                        // For example, SqlVariant → Int returns true here.
                        return true;
                    }

                    // The source has a row but this destination is not in it. For example, Date →
                    // CharN returns false, because the Date/Time row lists only BinaryN and
                    // VarBinaryMax.
                    return false;
                }
            }

            // The source heads no explicit row, so no destination is explicit for it. Float, Int
            // and Image are examples that end here.
            return false;
        }

        /// <summary>
        /// Treats every pair that passes the castability check and is absent from the explicit
        /// table as implicit; no separate implicit table exists.
        /// </summary>
        internal static bool AreImplicitDataTypes(SqlDataTypes sourceDataType, SqlDataTypes destDataType)
        {
            // Pairs that are forbidden outright cannot be implicit. For example, Date → Int stops
            // here with false.
            if (!AreCastableDataTypes(sourceDataType, destDataType))
                return false;

            // Castable pairs that need an explicit cast are excluded. For example, DateTime → Int
            // passes the check above, because its row does not forbid Int, but stops here because
            // the explicit row lists Int.
            if (AreExplicitDataTypes(sourceDataType, destDataType))
                return false;

            // What remains is implicit. For example, CharN → Int reaches this line because CharN
            // heads no forbidden row and its explicit row does not list Int.
            return true;
        }
    }
}
