using SelsaRen.Diff.Encoding;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Common;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Diff.Properties;
using System.Globalization;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Pairs a table sub-object from the Master DB with its match from the Target DB and compares them.
    /// </summary>
    internal class MatchedTablesSubobjects : IDiffer
    {
        #region Fields

        /// <summary>
        /// Field 1 is the Master object and field 2 the Target object. Either may be null, but not
        /// both.
        /// </summary>
        private SqlSubObject sObj1;
        private SqlSubObject sObj2;
        private bool droped;
        private bool created;
        internal readonly CatalogObject CatalogObject;

        private CoreProject currentProject;

        public CoreProject CurrentProject
        {
            get { return currentProject; }
        }
        #endregion

        #region Construction
        internal MatchedTablesSubobjects(CatalogObject aCTable, SqlSubObject aSobj1, 
            SqlSubObject aSobj2, Helper.DelegateOnCompareSubObjects onCompare, CoreProject currentProject)
        {
            sObj1 = aSobj1;
            sObj2 = aSobj2;
            this.CatalogObject = aCTable;
            this.currentProject = currentProject;

            this.onCompare += onCompare;
        }
        #endregion

        /// <summary>
        /// The per-side key depends on the kind. Bound objects add the column, permissions use the
        /// collection key and indexes use the id. A null object gives an empty string.
        /// </summary>
        private static string BuildKey(SqlSubObject sobj)
        {
            if (sobj == null)
                return string.Empty;
            SqlBoundObject sqlBoundObject = sobj as SqlBoundObject;

            if (sqlBoundObject != null)
            {
                return string.Format(CultureInfo.InvariantCulture,"{0}_{1}", sqlBoundObject.Key, sqlBoundObject.ColumnName);
            }
            SqlPermission sqlPermission = sobj as SqlPermission;
            if (sqlPermission != null)
            {
                return sqlPermission.CollectionKey.ToString();
            }
            SqlIndex index = sobj as SqlIndex;
            if (index != null)
            {
                return index.Id.ToString(CultureInfo.InvariantCulture);
            }
            return sobj.Key;
        }
        private static string BuildKey(SqlSubObject sobj1, SqlSubObject sobj2)
        {
            // Throws when both sides are null, so a pair always has at least one side.
            if (sobj1 == null && sobj2 == null)
                throw new DiffApplicationException(strings.BothSubobjectsAreNull);

            // Example: index ids 5 and 7 give "5 - 7". A missing side leaves its half empty, as in
            // "5 - ".
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", BuildKey(sobj1), BuildKey(sobj2));
        }
        #region Innet helpers
        private void CheckObj1()
        {
            if (sObj1 == null)
                throw new DiffApplicationException(strings.MissingMasterObject);
        }
        private void CheckObj2()
        {
            if (sObj2 == null)
                throw new DiffApplicationException(strings.MissingTargetObject);
        }
        #endregion
        #region Interface Implementation & Properties
        /// <summary>
        /// The CollectionKey property returns the combined key of both 
        /// SqlSubObjects of the couple; 
        /// </summary>
        public string CollectionKey
        {
            get
            {
                 return BuildKey(sObj1, sObj2);
            }
        }
        /// <summary>
        /// Returns SqlSubObject from Master DB.
        /// </summary>
        internal SqlSubObject SubObj1
        {
            // Throws when the Master side is absent, unlike InMaster, which only tests for null.
            get
            {
                CheckObj1();
                return sObj1;
            }
        }
        /// <summary>
        /// Returns SqlSubObject from Target DB.
        /// </summary>
        internal SqlSubObject SubObj2
        {
            get
            {
                CheckObj2();
                return sObj2;
            }
        }

        /// <summary>
        /// Source and destination follow the project direction. Master is the source only when
        /// Master2Target is set.
        /// </summary>
        private SqlSubObject SObjS
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return sObj2;
                else
                    return sObj1;
            }
        }

        private SqlSubObject SObjD
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return sObj1;
                else
                    return sObj2;
            }
        }

        /// <summary>
        /// These properties throw, through SubObj1 and SubObj2, when the chosen side is missing.
        /// </summary>
        internal SqlSubObject SubObjSource
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return SubObj2;
                else
                    return SubObj1;
            }
        }

        internal SqlSubObject SubObjDestination
        {
            get
            {
                if (!CurrentProject.Master2Target)
                    return SubObj1;
                else
                    return SubObj2;
            }
        }

        #region Differ methods override
        /// <summary>
        /// Indicates if two compared objects are different. 
        /// </summary>
        protected virtual bool DifferInternal
        {
            get
            {
                if (onCompare == null)
                    throw new DiffApplicationException(strings.UsingOfUninitializedOnCompareDelegate);

                // Different means the delegate reports not equal. Both sides must exist, or
                // SubObj1 or SubObj2 throws.
                return !onCompare(SubObj1, SubObj2, CatalogObject);
            }
        }
        #endregion

        event SelsaRen.Diff.Engine.Helper.DelegateOnCompareSubObjects onCompare;
        /// <summary>
        /// Indicates if two compared objects are different. 
        /// If "InBoth" is true, the property "Different" contains the true in different situations,
        /// otherwise is false;
        /// </summary>
        public bool Different
        {
            get
            {
                // Evaluated only when both sides exist, so one-sided pairs are never Different and
                // never throw here.
                return InBoth && this.DifferInternal;
            }
        }

        /// <summary>
        /// Indicates that objects is only in source database and is dropped from target database.
        /// </summary>
        public bool Droped
        {
            get { return droped; }
            set { droped = value; }
        }

        /// <summary>
        /// Indicates that objects is only in source database and is created into target database.
        /// </summary>
        public bool Created
        {
            get { return created; }
            set { created = value; }
        }
        /// <summary>
        /// Indicate if the object is contained in Master DB.
        /// </summary>
        public virtual bool InMaster
        {
            get 
            { 
                return sObj1 != null; 
            }
        }

        /// <summary>
        /// Indicate if the object is contained in Target DB
        /// </summary>
        public virtual bool InTarget
        {
            get 
            { 
                return sObj2 != null; 
            }
        }

        /// <summary>
        /// Indicate if the object is contained in both, Master and Target DBs.
        /// </summary>
        public virtual bool InBoth
        {
            get { return InMaster && InTarget; }
        }

        /// <summary>
        /// Indicate if the object is contained only in Master DB.
        /// </summary>
        public bool InMasterOnly
        {
            get { return InMaster && !InTarget; }
        }

        /// <summary>
        /// Indicate if the object is contained only in Target DB.
        /// </summary>
        public bool InTargetOnly
        {
            get { return InTarget && !InMaster; }
        }

        public bool InSource
        {
            get { return CurrentProject.Master2Target ? InMaster : InTarget; }
        }

        public bool InDestination
        {
            get { return CurrentProject.Master2Target ? InTarget : InMaster; }
        }

        public bool InSourceOnly
        {
            get { return InSource && !InDestination; }
        }

        public bool InDestinationOnly
        {
            get { return InDestination && !InSource; }
        }

        /// <summary>
        /// Indicate if the object is same in both, Master and Target DBs.
        /// </summary>
        public bool Equal
        {
            get { return InBoth && !Different; }
        }

        /// <summary>
        /// Indicates if this object is contained only in one databse; Opposite to InBoth;
        /// </summary>
        public bool OneSide
        {
            get { return !InBoth; }
        }
        #endregion
    }
}
