using System;
using System.Globalization;
using System.IO;
using System.Xml;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// A base class that implements basic behavior for database objects that are compared.
    /// </summary>
    public abstract class ComparedObject : IMatchedObject, IChecked, IDiffer
    {
        #region ...Fields & properties...
        #region ...Protected fields...
        /// <summary>
        /// An object, possibly null, from a Master side
        /// </summary>
        protected object obj1;

        /// <summary>
        /// An object, possibly null, from a Target side
        /// </summary>
        protected object obj2;

        /// <summary>
        /// Has comparison for objects performed or not
        /// </summary>
        private bool compared = false;

        /// <summary>
        /// Is objects different or not
        /// </summary>
        protected bool different = false;

        /// <summary>
        /// If objects are different implementation of this method specific for each type of object
        /// </summary>
        /// <returns>True if differ internally; otherwise false</returns>
        protected abstract bool DifferInternal { get; }

        /// <summary>
        /// Field used for comparison with confirmations
        /// </summary>
        internal readonly CoreProject CurrentProject;
        #endregion ...Protected fields...

        /// <summary>
        /// Creates compared object for the given Master and Target side objects
        /// </summary>
        /// <param name="objMaster">Object from the Master side</param>
        /// <param name="objTarget">Object from the Target side</param>
        /// <param name="currentProject">Project used for comparison</param>
        internal ComparedObject(object objMaster, object objTarget, CoreProject currentProject)
        {
            // Either side may be null; a null side means the object does not exist there, and
            // every In* property relies on this.
            obj1 = objMaster;
            obj2 = objTarget;
            CurrentProject = currentProject;
        }

        #region ...Protected properties ...
        /// <summary>
        /// Gets a bool indicating whether or not the object exists on the Master side object 
        /// </summary>
        public virtual bool InMaster
        {
            get
            {
                return obj1 != null;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether or not the object exists on the Target side object 
        /// </summary>
        public virtual bool InTarget
        {
            get
            {
                return obj2 != null;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether or not the object exists in Master and Slave object 
        /// </summary>
        public virtual bool InBoth
        {
            get
            {
                return InMaster && InTarget;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists in Master but not in Target object. 
        /// </summary>
        public bool InMasterOnly
        {
            get
            {
                return (InMaster && !InTarget);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists in Target but not in Master object. 
        /// </summary>
        public bool InTargetOnly
        {
            get
            {
                return (InTarget && !InMaster);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists on the Source side
        /// </summary>
        public bool InSource
        {
            get
            {
                // Master/Target are fixed positions, while Source/Destination follow the
                // comparison direction: with Master2Target true, Source is Master, otherwise
                // Source is Target.
                return CurrentProject.Master2Target ? InMaster : InTarget;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists on the Destination side
        /// </summary>
        public bool InDestination
        {
            get
            {
                return CurrentProject.Master2Target ? InTarget : InMaster;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists only on the Source side
        /// </summary>
        public bool InSourceOnly
        {
            get
            {
                return InSource && !InDestination;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists only the Destination side
        /// </summary>
        public bool InDestinationOnly
        {
            get
            {
                return InDestination && !InSource;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists on both sides and their MasterDDL and TargetDDL properties are equal
        /// </summary>
        public bool Equal
        {
            get
            {
                return InBoth && !Different;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists on Source and Destination and their
        /// MasterDDL and TargetDDL properties are different, which can only be obtained after
        /// the object's Compare method has been invoked
        /// </summary>
        public virtual bool Different
        {
            get
            {
                if (!Compared)
                {
                    // Reading Different before Compare has run throws an exception and does not
                    // return false, so callers must compare first.
                    throw new Common.DiffApplicationException(String.Format(CultureInfo.InvariantCulture, Properties.strings.ObjectsAreNotComparedYet, CollectionKey));
                }

                // An object that exists on only one side is never reported as different, even if
                // the different flag is set.
                return InBoth && different;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object exists on one of the objects only (but not on both)
        /// </summary>
        public bool OneSide
        {
            get
            {
                return !InBoth;
            }
        }

        /// <summary>
        /// Indicates that compare has been done on object
        /// </summary>
        public virtual bool Compared
        {
            get
            {
                return compared;
            }
            set
            {
                compared = value;
            }
        }

        /// <summary>
        /// Compose collection key
        /// </summary>
        protected string collectionKey = "";

        /// <summary>
        /// Gets composed key that is unique for the object
        /// </summary>
        public virtual string CollectionKey
        {
            get
            {
                return collectionKey;
            }
        }

        /// <summary>
        /// Build collection key for given object
        /// </summary>
        /// <param name="owner">Owner name</param>
        /// <param name="name">Object name</param>
        /// <returns>String containing collection key</returns>
        public virtual string BuildCollectionKey(string owner, string name)
        {
            // Keys are built from the object class as well, so objects of different classes with
            // the same owner and name get different keys.
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner, name);
        }

        /// <summary>
        /// Build collection key for given object
        /// </summary>
        /// <param name="owner1">Source owner</param>
        /// <param name="name1">Source object name</param>
        /// <param name="owner2">Destination owner</param>
        /// <param name="name2">Destination object name</param>
        /// <returns>String containing collection key</returns>
        public virtual string BuildCollectionKey(string owner1, string name1, string owner2, string name2)
        {
            return MatchedObjectsCollection.BuildCollectionKey(ObjectClass, owner1, name1, owner2, name2);
        }

        /// <summary>
        /// Compare two objects
        /// </summary>
        /// <returns></returns>
        public virtual bool Compare()
        {
            // Mark objects as compared
            compared = true;

            // Call internal comparer mechanism
            different = DifferInternal;

            // Mark as compared
            return true;
        }

        /// <summary>
        /// Run synchronization process for given objects. After process internal MasterDdl equals TargetDdl.
        /// If after synchronize process you invoke Compare this method will return false. 
        /// </summary>
        /// <param name="before">Stream writer to script uptdate script for update before main script.</param>
        /// <param name="after">Stream writer to script uptdate script for update after main script.</param>
        /// <returns>True if no error appear; otherwise false.</returns>
        public virtual bool Synchronize(StreamWriter before, StreamWriter after)
        {
            // Subclasses that support synchronization must override this method; the base version
            // always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sequence number from news entities
        /// </summary>
        protected ulong sequenceOrder = 0;

        /// <summary>
        /// Sequence number from news entities
        /// </summary>
        public virtual ulong SequenceOrder
        {
            get
            {
                return sequenceOrder;
            }
        }

        /// <summary>
        /// Object on the Source side
        /// </summary>
        protected object SourceObject
        {
            get
            {
                // The value is read from the project on every call, so changing Master2Target
                // later swaps these two properties without any re-matching.
                return CurrentProject.Master2Target ? obj1 : obj2;
            }
        }

        /// <summary>
        /// Object on the Destination side
        /// </summary>
        protected object DestinationObject
        {
            get
            {
                return CurrentProject.Master2Target ? obj2 : obj1;
            }
        }
        #endregion ...Protected properties ...

        #region ...Protected methods...
        /// <summary>
        /// Returns value indicating whether for a given object, the Owner property represents and owning schema.
        /// </summary>
        /// <returns>True if owner name should be used as schema, otherwise false</returns>
        protected bool IsSchemaBasedClass()
        {
            bool isSchemaBased;
            switch (ObjectClass)
            {
                // Only these classes treat Owner as a schema; for all others DisplayOwner1 and
                // DisplayOwner2 return null.
                case SqlObjClass.Application_Role:
                case SqlObjClass.User:
                case SqlObjClass.Database_Role:
                case SqlObjClass.Table:
                case SqlObjClass.View:
                case SqlObjClass.Multi_Table_Func:
                case SqlObjClass.Procedure:
                case SqlObjClass.Function:
                case SqlObjClass.User_Defined_Type:
                case SqlObjClass.User_Defined_Data_Type:
                case SqlObjClass.U_D_T_Column:
                case SqlObjClass.Qeue:
                case SqlObjClass.External_Table:
                case SqlObjClass.SysExternalTable:
                    isSchemaBased = true;
                    break;
                default:
                    isSchemaBased = false;
                    break;
            }
            return isSchemaBased;
        }
        #endregion ...Protected methods ...

        #region ...Public properties...
        /// <summary>
        /// Display owner name on source side
        /// </summary>
        public string DisplayOwner1
        {
            get
            {
                if (!IsSchemaBasedClass())
                {
                    return null;
                }

                return Owner1;
            }
        }

        /// <summary>
        /// Display owner name on destination side
        /// </summary>
        public string DisplayOwner2
        {
            get
            {
                if (!IsSchemaBasedClass())
                {
                    return null;
                }

                return Owner2;
            }
        }

        /// <summary>
        /// Display owner on both sides
        /// </summary>
        public string DisplayOwner
        {
            get
            {
                // An empty source owner counts as missing, so the destination owner is shown
                // instead.
                return !string.IsNullOrEmpty(DisplayOwner1) ? DisplayOwner1 : DisplayOwner2;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether or not this object must be shown in list of objects in Filter Results Form.
        /// </summary>
        private bool filterMatched = true;
        public bool FilterMatched
        {
            get
            {
                return filterMatched;
            }
            set
            {
                filterMatched = value;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether or not the object must be printed in documentation.
        /// </summary>
        private bool filterMatchedPrint = true;
        public bool FilterMatchedPrint
        {
            get
            {
                return filterMatchedPrint;
            }
            set
            {
                filterMatchedPrint = value;
            }
        }

        /// <summary>
        /// Gets the SQL object class to which this object belongs. (see SqlObjClass definition)
        /// </summary>
        protected SqlObjClass objectClass = SqlObjClass.Table;
        public SqlObjClass ObjectClass
        {
            get
            {
                return objectClass;
            }
        }

        /// <summary>
        /// Caching Object Type attribute
        /// </summary>
        private string objectTypeString;

        /// <summary>
        /// Gets the object's type as a string
        /// </summary>
        public string ObjectType
        {
            get
            {
                // The type string is computed once and cached; ObjectClass is read-only here, so
                // the cached value stays valid.
                if (objectTypeString == null)
                {
                    if (ObjectClass == SqlObjClass.DatabaseExtProp)
                    {
                        objectTypeString = "Database extended properties";
                    }
                    else
                    {
                        objectTypeString = ObjectClass.ToString();
                    }
                }
                return objectTypeString;
            }
        }

        /// <summary>
        /// Gets the object's check status for Compare and Synchronize as an xml string
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {
                // Owner and Name are XML-encoded because they go into attribute values, and the
                // check flags are written as "1" or "0".
                return string.Format(CultureInfo.InvariantCulture,
                    "<object Owner=\"{0}\" Name=\"{1}\" Compare=\"{2}\" Sync=\"{3}\"/>",
                    XmlHelper.XmlEncode(Owner),
                    XmlHelper.XmlEncode(Name),
                    CheckedForComparison ? "1" : "0",
                    CheckedForSynchronize ? "1" : "0");
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether or not the object was checked for comparison.
        /// </summary>
        private bool checkedForComparison = true;

        /// <summary>
        /// Gets/sets a value indicating whether or not the object was checked for comparison.
        /// </summary>
        public virtual bool CheckedForComparison
        {
            get
            {
                return checkedForComparison;
            }
            set
            {
                checkedForComparison = value;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether or not the object was checked for synchronize.
        /// </summary>
        private bool checkedForSynchronize = true;

        /// <summary>
        /// Gets/sets a value indicating whether or not the object was checked for synchronize.
        /// </summary>
        public virtual bool CheckedForSynchronize
        {
            get
            {
                return checkedForSynchronize;
            }
            set
            {
                checkedForSynchronize = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the object has to be handled during Synchronization.
        /// </summary>
        public virtual bool IncludeInSyncScript
        {
            get
            {
                // With TreatSyncListAsExclude set, the checkbox is read the other way round: a
                // checked object is left out of sync. In both modes an object that has not been
                // compared is never included.
                return Compared && ((CheckedForSynchronize && !CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude)
                    || (!CheckedForSynchronize && CurrentProject.Options.CommonGeneral.TreatSyncListAsExclude));
            }
        }

        /// <summary>
        /// Process of types specific for metadata
        /// </summary>
        public virtual void XmlSpecificsProcessor(XmlElement element)
        { }
        #endregion ...Public methods...

        /// <summary>
        /// Name on Master side
        /// </summary>
        public abstract string Name1
        {
            get;
        }

        /// <summary>
        /// Name on Target side
        /// </summary>
        public abstract string Name2
        {
            get;
        }

        /// <summary>
        /// Name of the object
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Owner name on Master side
        /// </summary>
        public abstract string Owner1
        {
            get;
        }

        /// <summary>
        /// Owner name on Target side
        /// </summary>
        public abstract string Owner2
        {
            get;
        }

        /// <summary>
        /// Owner name of the object
        /// </summary>
        public abstract string Owner
        {
            get;
        }

        /// <summary>
        /// Owning principal of the object
        /// </summary>
        public abstract string OwningPrincipal
        {
            get;
        }

        /// <summary>
        /// Default name of schema in current object
        /// </summary>
        public abstract string Schema
        {
            get;
        }

        /// <summary>
        /// Name for source side
        /// </summary>
        public abstract string NameSource
        {
            get;
        }

        /// <summary>
        /// Name for target side
        /// </summary>
        public abstract string NameDestination
        {
            get;
        }

        /// <summary>
        /// Owner name on source side
        /// </summary>
        public abstract string OwnerSource
        {
            get;
        }

        /// <summary>
        /// Owner name on target side
        /// </summary>
        public abstract string OwnerDestination
        {
            get;
        }

        /// <summary>
        /// Qualified name on Master side
        /// </summary>
        public abstract string QualifiedName1
        {
            get;
        }

        /// <summary>
        /// Qualified name on Target side
        /// </summary>
        public abstract string QualifiedName2
        {
            get;
        }

        /// <summary>
        /// Qualified name on source side
        /// </summary>
        public abstract string QualifiedNameSource
        {
            get;
        }

        /// <summary>
        /// Qualified name on target side
        /// </summary>
        public abstract string QualifiedNameDestination
        {
            get;
        }

        /// <summary>
        /// DDL script on Master side
        /// </summary>
        public abstract string MasterDdl
        {
            get;
        }

        /// <summary>
        /// DDL script on Target side
        /// </summary>
        public abstract string TargetDdl
        {
            get;
        }
        #endregion ...Public properties...
    }
}
