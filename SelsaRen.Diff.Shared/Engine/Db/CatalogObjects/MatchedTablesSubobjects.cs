using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Implements matched tables subobject for the CatalogObject class
    /// </summary>
    internal class MatchedTablesSubobjects : IDiffer
    {
        /// <summary>
        /// Master-side subobject; null when the item exists only on the target side. Either field
        /// may be null, but never both for a usable key.
        /// </summary>
        private SqlSubObject sObj1;
        private SqlSubObject sObj2;
        internal readonly CatalogObject CatalogObject;
        private CoreProject currentProject;
        private bool droped;
        private bool created;

        public CoreProject CurrentProject
        {
            get { return currentProject; }
        }

        /// <summary>
        /// Constructor that sets matched objects from 2 different sets
        /// </summary>
        /// <param name="aCTable">CatalogObjec object reference</param>
        /// <param name="aSobj1">Master object reference</param>
        /// <param name="aSobj2">Target object reference</param>
        /// <param name="onCompare"></param>
        /// <param name="currentProject">Project used for comparison</param>
        internal MatchedTablesSubobjects(CatalogObject aCTable, SqlSubObject aSobj1, SqlSubObject aSobj2, DelegateOnCompareSubObjects onCompare, CoreProject currentProject)
        {
            sObj1 = aSobj1;
            sObj2 = aSobj2;
            this.CatalogObject = aCTable;
            this.currentProject = currentProject;
            // The delegate decides equality of the pair; Different throws if it was never
            // supplied.
            this.onCompare += onCompare;
        }
        #region Key
        public string CollectionKey
        {
            get { return BuildKey(sObj1, sObj2); }
        }

        /// <summary>
        /// Builds the key for one side; a null side yields an empty segment so one-sided pairs
        /// still get a key.
        /// </summary>
        private static string BuildKey(SqlSubObject sobj)
        {
            if (sobj == null)
            {
                return "";
            }

            // Bound objects share a Key across columns, so the column name is appended to keep
            // each binding distinct, e.g. "K_Col1".
            SqlBoundObject bObj = sobj as SqlBoundObject;

            if (bObj != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", bObj.Key, bObj.ColumnName);
            }

            // Permissions and indexes are keyed by their own identity rather than Key.
            SqlPermission sqlPerm = sobj as SqlPermission;

            if (sqlPerm != null)
            {
                return sqlPerm.CollectionKey.ToString();
            }

            SqlIndex sqlIndex = sobj as SqlIndex;

            if (sqlIndex != null)
            {
                return sqlIndex.Id.ToString(CultureInfo.InvariantCulture);
            }

            return sobj.Key;
        }
        /// <summary>
        /// Constructs unique key from combined sql objects
        /// </summary>
        /// <param name="sobj1">First sql object</param>
        /// <param name="sobj2">Second sql object</param>
        /// <returns>Key in format: "key1 - key2"</returns>
        private static string BuildKey(SqlSubObject sobj1, SqlSubObject sobj2)
        {
            // At least one side must exist; a pair with neither side has no meaning and no key.
            if (sobj1 == null && sobj2 == null)
            {
                throw new DiffApplicationException(strings.BothSubobjectsAreNull);
            }
            // Example: master "A", target missing gives "A - ".
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", BuildKey(sobj1), BuildKey(sobj2));
        }
        #endregion

        #region Check
        /// <summary>
        /// Checks if the master object is set and whines if it's not
        /// </summary>
        private void CheckObj1()
        {
            // Guards SubObj1 so callers fail with a clear message instead of a null reference
            // later.
            if (sObj1 == null)
            {
                throw new DiffApplicationException(strings.MissingMasterObject);
            }
        }
        /// <summary>
        /// Checks if the target object is set and whines if it's not
        /// </summary>
        private void CheckObj2()
        {
            if (sObj2 == null)
            {
                throw new DiffApplicationException(strings.MissingTargetObject);
            }
        }
        #endregion

        /// <summary>
        /// Master object reference
        /// </summary>
        internal SqlSubObject SubObj1
        {
            get
            {
                CheckObj1();
                return sObj1;
            }
        }

        /// <summary>
        /// Target object reference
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
        /// Source/destination follow the sync direction: with Master2Target the master is the
        /// source, otherwise the target is. Unlike SubObjSource, these return null without
        /// throwing.
        /// </summary>
        private SqlSubObject SObjS
        {
            get
            {
                return this.CurrentProject.Master2Target ? sObj1 : sObj2;
            }
        }

        private SqlSubObject SObjD
        {
            get
            {
                return this.CurrentProject.Master2Target ? sObj2 : sObj1;
            }
        }

        /// <summary>
        /// Throws if the chosen side is missing, so check InSource before reading it.
        /// </summary>
        internal SqlSubObject SubObjSource
        {
            get
            {
                if (!this.CurrentProject.Master2Target)
                    return SubObj2;
                return SubObj1;
            }
        }

        internal SqlSubObject SubObjDestination
        {
            get
            {
                if (!this.CurrentProject.Master2Target)
                    return SubObj1;
                return SubObj2;
            }
        }

        /// <summary>
        /// The delegate returns true when equal, hence the negation. Only valid when both sides
        /// exist, since SubObj1 and SubObj2 throw on null.
        /// </summary>
        protected virtual bool DifferInternal
        {
            get
            {
                if (onCompare == null)
                {
                    throw new DiffApplicationException(strings.UsingOfUninitializedOnCompareDelegate);
                }
                return !onCompare(SubObj1, SubObj2, this.CatalogObject);
            }
        }

        private event DelegateOnCompareSubObjects onCompare;

        #region IDiffer Members
        /// <summary>
        /// Indicates that given subobjects are matched, but have different definition
        /// </summary>
        public bool Different
        {
            // InBoth is checked first so the comparison delegate is never called for one-sided
            // pairs.
            get { return (InBoth && DifferInternal); }
        }

        public bool Droped
        {
            get
            {
                return droped;
            }
            set
            {
                droped = value;
            }
        }

        public bool Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
            }
        }

        /// <summary>
        /// Indicates that given subobjects exist on master side, matched stands regardles of sql objects, in which they are declared
        /// </summary>
        public virtual bool InMaster
        {
            get
            {
                return (sObj1 != null);
            }
        }
        /// <summary>
        /// Indicates that given subobjects exist on target side, matched stands regardles of sql objects, in which they are declared
        /// </summary>
        public virtual bool InTarget
        {
            get
            {
                return (sObj2 != null);
            }
        }
        /// <summary>
        /// Indicates that given subobjects are matched, and stands regardless of the fact if they have the same definition
        /// </summary>
        public virtual bool InBoth
        {
            get
            {
                return InMaster && InTarget;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are not matched, and exist only on master side
        /// </summary>
        public bool InMasterOnly
        {
            get
            {
                return InMaster && !InTarget;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are not matched, and exist only on target side
        /// </summary>
        public bool InTargetOnly
        {
            get
            {
                return InTarget && !InMaster;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are stored on source side
        /// </summary>
        public bool InSource
        {
            get
            {
                // Maps master/target presence onto the sync direction chosen by the project.
                return CurrentProject.Master2Target ? InMaster : InTarget;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are stored on destination side
        /// </summary>
        public bool InDestination
        {
            get
            {
                return CurrentProject.Master2Target ? InTarget : InMaster;
            }
        }
        /// <summary>
        /// Indicates if subobject exists on the source but not on the destination
        /// </summary>
        public bool InSourceOnly
        {
            get
            {
                return InSource && !InDestination;
            }
        }
        /// <summary>
        /// Indicates if subobject exists on the destination but not on the source
        /// </summary>
        public bool InDestinationOnly
        {
            get
            {
                return InDestination && !InSource;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are matched, and have the same definition
        /// </summary>
        public bool Equal
        {
            get
            {
                return InBoth && !Different;
            }
        }
        /// <summary>
        /// Indicates that given subobjects are not matching, and exist only on side
        /// </summary>
        public bool OneSide
        {
            get
            {
                // True for master-only and target-only pairs; the constructor-level key check
                // rules out both sides missing.
                return !InBoth;
            }
        }
        #endregion
    }
}
