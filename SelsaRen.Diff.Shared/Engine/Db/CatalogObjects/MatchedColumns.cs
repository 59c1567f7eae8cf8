/*
 * Pairs two columns of one catalog table (either side may be absent) and works out whether they
 * differ and what change the destination needs. The constructor flags each present column as
 * matched, and the finalizer clears those flags again. Separate properties each compare one
 * aspect: name, type definition, collation, ROWGUIDCOL, persisted, XML, column set and masking.
 * SimilarColumns combines them to decide whether a pair counts as unchanged. TypeOfChanging turns
 * the sides present and these differences into combined TypeOfChange flags, and it uses
 * AreTypesCompatible to decide whether an in-place alter is allowed.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    internal class MatchedColumns : MatchedTablesSubobjects
    {
        /// <summary>
        /// Holds the flags last computed by TypeOfChanging. The Drop, Create and None branches
        /// assign it outright, while the differing branch only adds bits with |= onto whatever
        /// value it already holds.
        /// </summary>
        private TypeOfChange typeOfChanging;

        /// <summary>
        /// Either column may be null for a one-sided match, so only the non-null ones are flagged
        /// as matched; the base receives null as its fourth argument.
        /// </summary>
        internal MatchedColumns(CatalogTable aCTable, SqlColumn aCol1, SqlColumn aCol2, CoreProject currentProject) : 
            base(aCTable, aCol1, aCol2, null, currentProject)
        {
            if (aCol1 != null)
                aCol1.Matched = true;

            if (aCol2 != null)
                aCol2.Matched = true;
        }

        /// <summary>
        /// Runs whenever the garbage collector finalizes the pair. InMaster and InTarget choose
        /// which column's Matched flag to reset, so an absent side is never touched.
        /// </summary>
        ~MatchedColumns()
        {
            if (this.InMaster)
                Column1.Matched = false;
            if (this.InTarget)
                Column2.Matched = false;
        }

        internal SqlColumn Column1
        {
            get { return (SqlColumn)SubObj1; }
        }

        internal SqlColumn Column2
        {
            get { return (SqlColumn)SubObj2; }
        }

        internal SqlColumn ColumnSource => (SqlColumn)SubObjSource;

        internal SqlColumn ColumnDestination => (SqlColumn)SubObjDestination;


        /// <summary>
        /// Follows the project's case option, so "Id" and "ID" may count as equal here even though
        /// DifferJustInCase reports them as different.
        /// </summary>
        private bool DifferInNames
        {
            get
            {
                return !CurrentProject.CaseOptedEqualNames(Column1.Name, Column2.Name);
            }
        }

        /// <summary>
        /// True only when the names are equal after upper-casing but not equal as written; for
        /// example "Id" vs "ID" is true and "Id" vs "Id" is false.
        /// </summary>
        private bool DifferJustInCase
        {
            get
            {
                return (Column1.Name.ToUpper() == Column2.Name.ToUpper() && Column1.Name != Column2.Name);
            }
        }

        private bool DifferInTypedefs
        {
            get
            {
                return (!ComparisonHelper.IsTypeDefsEqual(Column1, Column2));
            }
        }

        private bool DifferInCollations
        {
            get 
            {
                // With IgnoreCollations set, collation never counts as a difference, both here and
                // in SimilarColumns.
                if (CurrentProject.Options.IgnoreCollations) return false;
                
                return (Column1.Collation != Column2.Collation);
            }
        }

        private bool DifferInRowGuid
        {
            get
            {
                return (Column1.IsRowGuidCol != Column2.IsRowGuidCol);
            }
        }


        /// <summary>
        /// With AssociateSimilar set, names match when their fuzzy score reaches DegreeOfSimilarity
        /// (&gt;=); otherwise it falls back to the project's case-aware equality.
        /// </summary>
        private bool NamesAreSimilar(string Name1, string Name2)
        {
            if (this.CurrentProject.Options.AssociateSimilar)
                return SimilarStrings.IndistinctMatching(Name1, Name2) >= this.CurrentProject.Options.DegreeOfSimilarity;
            else
                return this.CurrentProject.CaseOptedEqualNames(Name1, Name2);
        }

        /// <summary>
        /// TypeOfChanging treats a pair as unchanged when it is present on both sides, its names
        /// are similar, its type definitions are equal and none of the other aspects differ.
        /// </summary>
        internal bool SimilarColumns
        {
            get
            {
                return
                    this.InBoth &&
                    this.NamesAreSimilar(Column1.Name, Column2.Name) &&
                    ComparisonHelper.IsTypeDefsEqual(Column1, Column2) &&
                    !this.DifferInCollations &&
                    !this.DifferInRowGuid &&
                    !this.DifferInPersisted &&
                    !this.DifferInXml &&
                    !this.DifferInMasking;
            }
        }

        internal bool DifferInPersisted
        {
            get
            {
                // Two non-computed columns never differ in persistence.
                if (Column1.IsComputed == false && Column2.IsComputed == false)
                    return false;

                Sql2005Column col1 = Column1 as Sql2005Column;
                Sql2005Column col2 = Column2 as Sql2005Column;

                if (col1 == null && col2 == null)
                    return false;

                // When only one side is a Sql2005Column, its IsPersisted is the result; for
                // example, a persisted computed column against a plain SqlColumn gives true.
                if (col1 != null)
                {
                    if (col2 != null)
                        return col1.IsPersisted != col2.IsPersisted;

                    return col1.IsPersisted;

                }

                return col2.IsPersisted;
            }
        }

        internal bool DifferInXml
        {
            get
            {
                // The column-set flag is compared only when both sides are Sql2008Column.
                Sql2008Column col1 = Column1 as Sql2008Column;
                Sql2008Column col2 = Column2 as Sql2008Column;

                if (col1 != null && col2 != null)
                    if (col1.IsColumnSet != col2.IsColumnSet)
                        return true;

                Sql2005Column col3 = Column1 as Sql2005Column;
                Sql2005Column col4 = Column2 as Sql2005Column;

                // Neither side carries XML details, so there is no difference. When exactly one
                // side does, the method falls through to return true.
                if (col3 == null && col4 == null)
                    return false;

                // Both sides are Sql2005Column here; the result is true when the XML document
                // flag or the XML collection name differs.
                if (col3 != null && col4 != null)
                    return col3.IsXmlDocument != col4.IsXmlDocument || col3.XmlCollectionName != col4.XmlCollectionName;

                return true;
            }
        }

        /// <summary>
        /// Both sides Sql2016Column: compares the masked flag, then the masking function ignoring
        /// case. Exactly one side Sql2016Column: true. Neither: false.
        /// </summary>
        internal bool DifferInMasking
        {
            get
            {
                Sql2016Column col1 = Column1 as Sql2016Column;
                Sql2016Column col2 = Column2 as Sql2016Column;

                if (col1 != null && col2 != null)
                {
                    if (col1.IsMasked != col2.IsMasked)
                        return true;

                    return string.Compare(col1.MaskingFunction, col2.MaskingFunction, StringComparison.InvariantCultureIgnoreCase) != 0;
                }

                return col1 != null || col2 != null;
            }
        }

        protected override bool DifferInternal
        {
            get
            {
                IColumn col1 = SubObj1 as IColumn;
                IColumn col2 = SubObj2 as IColumn;

                // If either sub-object is not an IColumn, which includes an absent side, the base
                // class decides; otherwise ComparisonHelper compares the columns in the context of
                // CatalogObject.
                return col1 == null || col2 == null
                    ? base.DifferInternal
                    : ComparisonHelper.IsColumnsEqual(col1, col2, CatalogObject) == false;
            }
        }

        internal TypeOfChange TypeOfChanging
        {
            get
            {

                // Only the source side is asked whether the column is computed, and only when the
                // source exists.
                bool isComputed = (InBoth || InSourceOnly) ? this.ColumnSource.IsComputed : false;

                if (InDestinationOnly)
                {
                    this.typeOfChanging = TypeOfChange.Drop;
                }
                else if (InSourceOnly)
                {
                    this.typeOfChanging = TypeOfChange.Create;
                    if (isComputed)
                        this.typeOfChanging |= TypeOfChange.Computed;
                }
                else if (this.Different && !SimilarColumns)
                {
                    // An in-place alter needs no blob, equal identity, no computed column, and
                    // either compatible differing type definitions or a difference in collation
                    // alone.
                    if (
                        !Column1.IsBlob &&
                        !Column2.IsBlob &&
                        (Column1.IsIdentity == Column2.IsIdentity) &&
                        !Column1.IsComputed && 
                        !Column2.IsComputed &&
                        ((DifferInTypedefs && TypedefsSimilar) || (!DifferInTypedefs && DifferInCollations))
                        )
                    {
                        this.typeOfChanging |= TypeOfChange.Alter;
                    }			
                    else
                    {
                        // For blob columns only an Alter can be added, and only when the
                        // destination type can be cast to the source type; otherwise the None
                        // fallback below decides.
                        if (Column1.IsBlob || Column2.IsBlob)
                        {
                            if (DifferInTypedefs && CastableDataTypes.AreCastableDataTypes((SqlDataTypes)ColumnDestination.NativeTypeId, (SqlDataTypes)ColumnSource.NativeTypeId))
                                this.typeOfChanging |= TypeOfChange.Alter;
                        }
                        else if( DifferInTypedefs
                                 || (Column1.IsRowGuidCol && Column2.IsRowGuidCol)//If rowguid is enabled/disabled on both tables, drop, create
                                 || DifferInPersisted
                                 || DifferInXml
                               )
                        {
                            this.typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                            if (isComputed)
                                this.typeOfChanging |= TypeOfChange.Computed;
                        }

                    }

                    // For a destination with DbVersion at most 80, native type id 99 always forces
                    // drop and create, on top of any flag already set.
                    if (this.CurrentProject.DestinationDatabase.DbVersion <= 80 && ColumnDestination.NativeTypeId == 99) 
                        this.typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                    
                    if (!isComputed)
                    {
                        // A case-only rename is skipped once Drop is set, because the column is
                        // recreated anyway.
                        if (this.DifferJustInCase && !SqlHelper.CheckBit(this.typeOfChanging, TypeOfChange.Drop))
                        {
                            if (this.CurrentProject.DestinationDatabase.Catalog.Description.                                        IsCaseInsensitive				//this one being case insensitive ...
                                && this.CurrentProject.DestinationDatabase.DbVersion<=80 )	//is catalog of a version in which case
                                                                                                                        //sensitiveness was media dependent
                            {
                                //we will need to rename it twice because it is the same for catalog (table sysobjects)
                                this.typeOfChanging |= TypeOfChange.RenameTwice;
                            }
                            else //someother version
                                this.typeOfChanging |= TypeOfChange.Rename;
                        }

                        // Adds a plain Rename unless a double rename or a drop has already been
                        // chosen.
                        if (this.DifferInNames && !SqlHelper.CheckBit(this.typeOfChanging, TypeOfChange.RenameTwice) && !SqlHelper.CheckBit(this.typeOfChanging, TypeOfChange.Drop))
                            this.typeOfChanging |= TypeOfChange.Rename;
                    }

                    // A ROWGUIDCOL change on exactly one side is applied as its own Rowguid step
                    // unless the column is being dropped.
                    if (Column1.IsRowGuidCol != Column2.IsRowGuidCol && !SqlHelper.CheckBit(this.typeOfChanging, TypeOfChange.Drop))
                    {
                        this.typeOfChanging |= TypeOfChange.Rowguid;
                    }
                    
                    // If no rule above added a flag, the differing pair falls back to drop and
                    // create.
                    if (this.typeOfChanging == TypeOfChange.None)
                    {
                        this.typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                        if (isComputed)
                            this.typeOfChanging |= TypeOfChange.Computed;
                    }
                }
                else
                    this.typeOfChanging = TypeOfChange.None;

                return this.typeOfChanging;
            }
        }

        private bool TypedefsSimilar
        {
            get
            {
                // Passes false so that blob columns never count as similar here.
                return AreTypesCompatible(Column1, Column2, false);
            }
        }

        /// <summary>
        /// The checks run in order and the first decisive one wins. Computed rejects, both identity
        /// accepts before types are looked at, and an identity mismatch rejects. Blobs reject
        /// unless allowed, timestamp on either side rejects, and equal native type names accept.
        /// Last, CastableDataTypes is asked with Column2's type first.
        /// </summary>
        internal static bool AreTypesCompatible(SqlColumn Column1, SqlColumn Column2, bool BlobsAreCompatible)
        {
            if (Column1.IsComputed || Column2.IsComputed)
                return false;

            if (Column1.IsIdentity && Column2.IsIdentity)
                return true;

            if (Column1.IsIdentity != Column2.IsIdentity)
                return false;

            if (!BlobsAreCompatible)
            {
                if (Column1.IsBlob || Column2.IsBlob)
                    return false;
            }

            string Ct1 = Column1.NativeTypeName;
            string Ct2 = Column2.NativeTypeName;

            if (Ct1 == "timestamp" || Ct2 == "timestamp")
                return false;

            if (Ct1 == Ct2)
                return true;

            if (CastableDataTypes.AreImplicitDataTypes((SqlDataTypes)Column2.NativeTypeId, (SqlDataTypes)Column1.NativeTypeId))
                return true;

            return false;
        }
    }
}
