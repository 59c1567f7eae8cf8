using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    #region Delegates
    public delegate bool DelegateCanCompareObject(IMatchedObject obj);
    #endregion

    /// <summary>
    /// Keyed collection of matched objects, sorted by key through a SortedList; enumeration yields
    /// the objects in key order.
    /// </summary>
    public class MatchedObjectsCollection : IMatchedObjectsCollection, ICollection, IEnumerable
    {
        #region Constructors
        public MatchedObjectsCollection()
        {
            objects = new SortedList();
        }

        internal MatchedObjectsCollection(string caption)
        {
            objects = new SortedList();
            this.caption = caption;
        }
        #endregion

        #region Events / Delegates / Declarations
        internal event DelegateOnReloadDictionary OnReload;
        internal event DelegateOnCollectionCheckCancel OnCheckCancel;

        private void CheckCancel()
        {
            if (OnCheckCancel != null)
                OnCheckCancel();
        }

        internal event DelegateCanCompareObject CanCompareObject;

        /// <summary>
        /// Without a CanCompareObject handler every object may be compared.
        /// </summary>
        private bool CanCompare(IMatchedObject obj)
        {
            return CanCompareObject == null || CanCompareObject(obj);
        }

        #endregion

        #region Public member variables & methods & properties
        /// <summary>
        /// Gets or sets current object type
        /// </summary>
        public SqlObjClass ObjectClass { get { return objectClass; }
            set { objectClass = value; }
        }

        /// <summary>
        /// Gets whether the collection has been reloaded
        /// </summary>
        public bool Loaded { get { return reloaded; } }

        public CoreProject CurrentProject { get { return currentProject; } set { currentProject = value; } }

        private string caption = "";

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Reloads objects from master and target
        /// </summary>
        /// <returns>true when succeded</returns>
        public bool Reload()
        {
            // A collection reloads only once; later calls return true without raising OnReload.
            if (reloaded)
                return true;

            if (OnReload != null)
            {
                AppLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, SelsaRen.Diff.Shared.Properties.strings.ReloadingStarted, Caption));
                if (OnReload(this.objectClass))
                {
                    reloaded = true;
                    AppLog.Info(string.Format(System.Globalization.CultureInfo.InvariantCulture, SelsaRen.Diff.Shared.Properties.strings.ListReloaded, Caption));
                    return true;
                }
                else
                    return false;
            }

            // With no OnReload handler there is nothing to load, which counts as success.
            return true;
        }

        /// <summary>
        /// Both flags are ignored; this behaves exactly like Reload().
        /// </summary>
        public bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder)
        {
            return Reload();
        }
        /// <summary>
        /// Performs comparison on checked objects
        /// </summary>
        /// <returns>true when succeded</returns>
        public bool Compare()
        {
            foreach (IMatchedObject obj in this)
            {
                CheckCancel();
                // With CompareAll set, objects are compared even when not checked; each object
                // compared is added to Compared once, keyed by CollectionKey.
                if (obj.CheckedForComparison || CompareAll)
                    if (CanCompare(obj))
                    {
                        obj.Compare();
                        if (obj.Compared && !Compared.Contains(obj.CollectionKey))
                            Compared.Add(obj);
                    }
            }
            return true;
        }

        /// <summary>
        /// Generates SQL scripts
        /// </summary>
        /// <param name="before">StreamWriter writes to before part of SQL</param>
        /// <param name="after">StreamWriter writes to after part of SQL</param>
        /// <returns>true  when succeded</returns>
        public bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after)
        {
            foreach (IMatchedObject mo in this)
            {
                mo.Synchronize(before, after);
            }

            return true;
        }

        /// <summary>
        /// Objects are written in ascending SequenceOrder rather than key order; two objects with
        /// the same SequenceOrder make Add throw, and useSequenceOrder itself is not read.
        /// </summary>
        public bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after, bool useSequenceOrder)
        {
            SortedList sortedCompared = new SortedList(this.Count);
            
            foreach (IMatchedObject mo in this)
            {
                sortedCompared.Add(mo.SequenceOrder, mo);
            }

            foreach (long seqOrder in sortedCompared.Keys)
            {
                IMatchedObject mo = sortedCompared[seqOrder] as IMatchedObject;
                mo.Synchronize(before, after);
            }
            sortedCompared.Clear();

            return true;
        }

        /// <summary>
        /// Builds object key that is used in the collection
        /// </summary>
        /// <param name="type">Object type (Schema, Table, Trigger etc.)</param>
        /// <param name="owner">Object's Schema</param>
        /// <param name="name">Object's name</param>
        /// <returns>Collection key</returns>
        public static String BuildCollectionKey(String type, String owner, String name)
        {
            // An empty or null owner is written as "NULL", so for a Table named "T" with no schema
            // the key is "Table.NULL.T"; an empty name throws.
            if(name != null && name.Length>0)
                return String.Format(System.Globalization.CultureInfo.InvariantCulture
                    ,"{0}.{1}.{2}"
                    ,type
                    ,(owner != null && owner.Length>0)?owner:"NULL"
                    ,name);

            throw new Common.DiffApplicationException(SelsaRen.Diff.Shared.Properties.strings.CollectionItemNeedToHaveName);
        }

        /// <summary>
        /// Builds object key that is used in the collection
        /// </summary>
        /// <param name="type">Type of the object (i.e. Table, Binding, Trigger)</param>
        /// <param name="ownerMaster">Schema of the master object</param>
        /// <param name="nameMaster">Name of the master object</param>
        /// <param name="ownerTarget">Schema of the target object</param>
        /// <param name="nameTarget">Name of the target object</param>
        /// <returns>Collection key</returns>
        public static String BuildCollectionKey(String type, String ownerMaster, String nameMaster, String ownerTarget, String nameTarget)
        {
            // Two-sided key, for example "Table.dbo.A.dbo.B"; null or empty parts are written as
            // empty text, not "NULL".
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", type, ownerMaster, nameMaster, ownerTarget, nameTarget);
        }

        /// <summary>
        /// Builds object key that is used in the collection
        /// </summary>
        /// <param name="objectClass">Type of the object (i.e. Table, Binding, Trigger)</param>
        /// <param name="owner">Schema for the object</param>
        /// <param name="name">Name of the object</param>
        /// <returns></returns>
        public static String BuildCollectionKey(SqlObjClass objectClass, String owner, String name)
        {
            if (name != null && name.Length > 0)
                return String.Format(System.Globalization.CultureInfo.InvariantCulture
                    , "{0}.{1}.{2}"
                    , objectClass
                    , (owner != null && owner.Length > 0) ? owner : "NULL"
                    , name);

            throw new Common.DiffApplicationException(SelsaRen.Diff.Shared.Properties.strings.CollectionItemNeedToHaveName);
        }

        /// <summary>
        /// Builds object key that is used in the collection
        /// </summary>
        /// <param name="objectClass">Type of the object</param>
        /// <param name="ownerMaster">Schema of the master object</param>
        /// <param name="nameMaster">Name of the master object</param>
        /// <param name="ownerTarget">Schema of the target object</param>
        /// <param name="nameTarget">Name of the target object</param>
        /// <returns></returns>
        public static String BuildCollectionKey(SqlObjClass objectClass, String ownerMaster, String nameMaster, String ownerTarget, String nameTarget)
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture
                , "{0}.{1}.{2}.{3}.{4}", objectClass, ownerMaster, nameMaster, ownerTarget, nameTarget);
        }
        /// <summary>
        /// Resets CheckedForComparison to false
        /// </summary>
        /// <returns>true when succeded</returns>
        public bool ResetCheckedForComparison()
        {
            foreach (IMatchedObject obj in this)
                obj.CheckedForComparison = false;

            return true;
        }

        ///Sets check value to all elements in the Dictionary
        internal void SetOnChecked()
        {
            foreach (IMatchedObject obj in this)
                obj.CheckedForComparison = true;
        }

        /// <summary>
        /// Gets count of checked for synchronization
        /// </summary>
        public int CountCheckedForSynchronize
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    // Only compared objects checked for synchronization that differ are counted,
                    // matching HasObjectsToSynchronize.
                    if (obj.Compared && obj.CheckedForSynchronize && !obj.Equal)
                        ++count;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets count of checked for comparison
        /// </summary>
        public int CountCheckedForComparison
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.CheckedForComparison)
                        ++count;
                }

                return count;
            }
        }


        /// <summary>
        /// Gets count of checked for copmarisson and have differencies between them
        /// </summary>
        public int CountCheckedAndDiffer
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    // Objects present on one side only count as differing alongside those in both
                    // that differ.
                    if (obj.Compared && obj.CheckedForComparison && (obj.OneSide || obj.Different))
                        ++count;
                }

                return count;
            }
        }


        /// <summary>
        /// Gets count of objects that have differencies between them
        /// </summary>
        public int CountDiffer
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared && (obj.OneSide || obj.Different))
                        ++count;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets count of all objects that are in both catalogs and have differencies between them
        /// </summary>
        public int CountNotEqual
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared == true && obj.InBoth == true && obj.Different == true)
                        count++;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets count of all objects that are in the same catalogs and have no differencies between them
        /// </summary>
        public int CountEqual
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.Compared == true && obj.InBoth == true && obj.Equal == true)
                        count++;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets count of objects that are only in master catalog
        /// </summary>
        public int CountMasterOnly
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.InMasterOnly == true)
                        ++count;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets count of objects that are only in target catalog
        /// </summary>
        public int CountTargetOnly
        {
            get
            {
                int count = 0;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.InTargetOnly == true)
                        ++count;
                }

                return count;
            }
        }

        /// <summary>
        /// Gets if there are objects to compare (checked)
        /// </summary>
        public bool HasObjectsToCompare
        {
            get
            {
                // With CompareAll set, there is always something to compare, even in an empty
                // collection.
                if (CompareAll)
                    return true;

                foreach (IMatchedObject obj in this)
                {
                    if (obj.CheckedForComparison) return (true);
                }

                return false;
            }
        }
        /// <summary>
        /// Gets if there are objects to synchronize 
        /// </summary>
        public bool HasObjectsToSynchronize
        {
            get
            {
                foreach (IMatchedObject obj in this)
                {
                    if ((obj.CheckedForSynchronize) && (obj.Compared) && (!obj.Equal)) return (true);
                }
                return false;
            }
        }

        /// <summary>
        /// Sets check value on all
        /// </summary>
        /// <param name="check">Check value</param>
        /// <returns>true when succeded</returns>
        public bool SetCheck(bool check)
        {
            foreach (IMatchedObject obj in this)
                obj.CheckedForComparison = check;

            return true;
        }

        public bool SetCheckForSynchronize(bool check)
        {
            foreach (IMatchedObject obj in this)
            {
                // Only compared objects that differ can be checked or unchecked for
                // synchronization; the rest keep their flag.
                if (obj.Compared && !obj.Equal)
                    obj.CheckedForSynchronize = check;
            }

            return true;
        }

        /// <summary>
        /// Sets check to an object with given criteria
        /// </summary>
        /// <param name="owner">Owner</param>
        /// <param name="name">Name</param>
        /// <param name="check">Check value to set</param>
        /// <returns>true when found and set</returns>
        public bool SetCheck(String owner, String name, bool check)
        {
            bool Found = false;

            // Direct key lookup works only when the collection has a class; otherwise every object
            // is scanned by name, and an empty owner matches any owner.
            if (this.ObjectClass != SqlObjClass.NoClass && this.Contains(owner, name))
            {
                IMatchedObject obj = this[BuildCollectionKey(this.ObjectClass, owner, name)];

                if (obj != null)
                {
                    obj.CheckedForComparison = check;
                    Found = true;
                }
            }
            else
            {
                foreach (IMatchedObject obj in this)
                {
                    // owner must not be null here, since its Length is read.
                    if (owner.Length > 0 && obj.Owner != owner) continue;

                    if (obj.Name == name)
                    {
                        obj.CheckedForComparison = check;
                        Found = true;
                    }
                }
            }

            return Found;
        }

        /// <summary>
        /// If this flag is set all compareable objects will be checked on Compare method call otherwise only checked objects
        /// </summary>
        public bool CompareAll
        {
            get { return checkAllBeforeCompare; }
            set { checkAllBeforeCompare = value; }
        }

        #region Selection

        #region Comparison

        
        /// <summary>
        /// Updates the selection of the objects to compare and to sync
        /// </summary>
        /// <param name="checkedAsXml">XML document read as string</param>
        /// <param name="ignoreNewObjects">TRUE if new objects should be ignored</param>
        public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0)
        {
            // A null or empty profile leaves the selection unchanged.
            if (string.IsNullOrEmpty(checkedAsXml))
                return;

            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // External entities and DTDs are not resolved while loading the profile.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(checkedAsXml);

                bool foundObjectSelectionElement = false;

                // Only root ObjectsSelection elements are read; a profile with none throws.
                foreach (System.Xml.XmlElement objsSelectionElem in xmlDoc.SelectNodes("./ObjectsSelection"))
                {
                    foundObjectSelectionElement = true;

                    string typeAttrValue = "";

                    if (objsSelectionElem.HasAttribute("Type"))
                        typeAttrValue = objsSelectionElem.GetAttribute("Type");

                    // The Type attribute may hold either the caption or the numeric object class
                    // value.
                    if (this.CheckType(typeAttrValue))
                    {
                        // Objects not named in the profile start unchecked when new objects are
                        // ignored, and checked otherwise.
                        if (ignoreNewObjects == true)
                        {
                            this.ResetCheckedForComparison();
                        }
                        else
                        {
                            this.SetOnChecked();
                        }

                        // A non-zero bitwise mask overrides the sync flag of every object
                        // according to whether its class bit is set.
                        if (bitwise > 0)
                        {
                            ApplyCheckedForSync(bitwise);
                        }

                        foreach (System.Xml.XmlElement objElem in objsSelectionElem.SelectNodes("object"))
                        {
                            string keyAttrValue = "";
                            IMatchedObject mo = null;

                            if (objElem.HasAttribute("Name"))
                            {
                                string owner = objElem.HasAttribute("Owner") ? objElem.GetAttribute("Owner") : "";
                                string name = objElem.HasAttribute("Name") ? objElem.GetAttribute("Name") : "";

                                // The single-name lookup is tried first; if it fails the two-sided
                                // key built from the same owner and name is tried.
                                keyAttrValue = BuildCollectionKey(this.ObjectClass.ToString(), owner, name);
                                mo = this[keyAttrValue];

                                if (mo == null) // try again with double schema.name key
                                {
                                    keyAttrValue = BuildCollectionKey(this.ObjectClass.ToString(), owner, name, owner, name);
                                }
                            }

                            // Explicit Name1/Name2 attributes override any key built from Name.
                            if (objElem.HasAttribute("Name1") &&
                                objElem.HasAttribute("Name2"))
                            {
                                string owner1 = objElem.HasAttribute("Owner1") ? objElem.GetAttribute("Owner1") : "";
                                string name1 = objElem.HasAttribute("Name1") ? objElem.GetAttribute("Name1") : "";
                                string owner2 = objElem.HasAttribute("Owner2") ? objElem.GetAttribute("Owner2") : "";
                                string name2 = objElem.HasAttribute("Name2") ? objElem.GetAttribute("Name2") : "";

                                keyAttrValue = BuildCollectionKey(this.ObjectClass.ToString(), owner1, name1, owner2, name2);
                            }

                            if (mo == null) // if it was found with the schema.name key then mo already points the object
                                            // otherwise try again with the double schema.name key
                                mo = this[keyAttrValue];

                            if (mo != null)
                            {
                                // A listed object is checked for both comparison and
                                // synchronization unless Compare or Sync says otherwise; only the
                                // value "1" means true.
                                mo.CheckedForComparison = true;
                                mo.CheckedForSynchronize = true;

                                if (objElem.HasAttribute("Compare"))
                                {
                                    mo.CheckedForComparison = objElem.GetAttribute("Compare") == "1";
                                }

                                if (objElem.HasAttribute("Sync"))
                                {
                                    mo.CheckedForSynchronize = objElem.GetAttribute("Sync") == "1";
                                }

                                mo.XmlSpecificsProcessor(objElem);
                            }

                        } // MO
                    } // CheckType
                } // object selection

                if (!foundObjectSelectionElement)
                {
                    throw new Common.DiffApplicationException(SelsaRen.Diff.Shared.Properties.strings.CouldNotReadSelectionProfile);
                }
            }
            catch
            {
                throw new Common.DiffApplicationException(SelsaRen.Diff.Shared.Properties.strings.CouldNotReadSelectionProfile);
            }
        }

        private void ApplyCheckedForSync(long bitwise)
        {
            foreach (IMatchedObject mo in this)
            {
                // The object is checked for sync only when its class shares at least one bit with
                // the mask.
                if((bitwise & (long)mo.ObjectClass) > 0)
                    mo.CheckedForSynchronize = true;
                else
                    mo.CheckedForSynchronize = false;
            }
        }
        

        /// <summary>
        /// Gets Selection (comparison).
        /// </summary>
        public virtual string CheckedAsXml
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The type attribute is the numeric class value, which CheckType accepts when the
                // profile is read back.
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\t<ObjectsSelection Type=\"{0}\">\r\n", (ulong)this.ObjectClass);

                foreach (IChecked obj in this)
                {
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\t\t{0}\r\n", obj.CheckedAsXml);
                }
                sb.Append("\t</ObjectsSelection>\r\n");

                return sb.ToString();
            }
        }

        private bool CheckType(string type)
        {
            if (type == this.Caption)
                return true;

            if (type == String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", (ulong)this.ObjectClass))
                return true;

            return false;
        }

        #endregion

        #endregion

        #endregion

        #region Private Member variables and methods
        private SqlObjClass objectClass;
        private IMatchedObjectsCollection compared;
        protected SortedList objects;
        protected bool reloaded;
        private CoreProject currentProject;
        /// <summary>
        /// Starts true so that Compare handles every object until an include or exclude narrows the
        /// selection.
        /// </summary>
        private bool checkAllBeforeCompare = true;
        #endregion

        #region IMatchedObjectsCollection Members

        /// <summary>
        /// Wrapper SortedList method, returns true if object with key is found
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>true when succeded</returns>
        public bool Contains(string key)
        {
            return objects.Contains(key);
        }

        /// <summary>
        /// Wrapper to Contains(string), returns true if object with type,owner,name is found
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="owner">Owner</param>
        /// <param name="name">Name</param>
        /// <returns>true when succeded</returns>
        public bool Contains(string type, string owner, string name)
        {
            return Contains(BuildCollectionKey(type, owner, name));
        }

        /// <summary>
        /// Wrapper to Contains(string) based on current class, returns true if object with owner, name is found
        /// </summary>
        /// <param name="owner">Owner</param>
        /// <param name="name">Name</param>
        /// <returns>true when succeded</returns>
        public bool Contains(string owner, string name)
        {
            return Contains(BuildCollectionKey(this.ObjectClass, owner, name));
        }

        /// <summary>
        /// Adds the object to collection 
        /// </summary>
        /// <param name="obj">Matched object</param>
        /// <returns>true when succeded</returns>
        public bool Add(IMatchedObject obj)
        {
            // A duplicate key is not added and returns false instead of throwing.
            if (!Contains(obj.CollectionKey))
            {
                objects.Add(obj.CollectionKey, obj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes object from collection
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>true when succeded</returns>
        public bool Remove(string key)
        {
            if (Contains(key))
            {
                objects.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets matched object by key
        /// </summary>
        public IMatchedObject this[string key]
        {
            get
            {
                if (Contains(key))
                    return objects[key] as IMatchedObject;
                else
                    return null;
            }
            // Setting a missing key adds the value under its own CollectionKey, not under the key
            // given.
            set
            {
                if (Contains(key))
                    objects[key] = value;
                else
                    Add(value);
            }
        }

        /// <summary>
        /// Gets matched object by key
        /// </summary>
        public IMatchedObject this[int key]
        {
            get
            {
                // An index outside the key list throws rather than returning null.
                object kOBJ = GetKeyByIndex(key);

                if (objects.Contains(kOBJ))
                    return objects[kOBJ] as IMatchedObject;

                return null;
            }
            set
            {
                object kOBJ = GetKeyByIndex(key);

                if (objects.Contains(kOBJ))
                    objects[kOBJ] = value;
                else
                    Add(value);
            }
        }

        private object GetKeyByIndex(int index)
        {
            IList keys = objects.GetKeyList();
            if (keys != null)
                return keys[index];
            return null;
        }

        /// <summary>
        /// Gets IDictionary representation (SortedList)
        /// </summary>
        public IDictionary AsIDictionary
        {
            get { return objects; }
        }


        #endregion

        #region ICollection Members

        /// <summary>
        /// Gets ICollection representation
        /// </summary>
        public ICollection AsICollection
        {
            get { return (this as ICollection); }
        }

        /// <summary>
        /// Wrapper SortedList method, clears objects
        /// </summary>
        public void Clear()
        {
            objects.Clear();
        }

        /// <summary>
        /// Wrapper SortedList method, copies objects to Array
        /// </summary>
        /// <param name="array">Array object gets copied to</param>
        /// <param name="index">Index</param>
        public void CopyTo(Array array, int index)
        {
            objects.CopyTo(array, index);
        }

        /// <summary>
        /// Wrapper SortedList method, gets objects count
        /// </summary>
        public int Count
        {
            get { return objects.Count; }
        }

        /// <summary>
        /// Wrapper SortedList method, gets syncronization object
        /// </summary>
        public object SyncRoot
        {
            get { return objects.SyncRoot; }
        }

        /// <summary>
        /// Wrapper SortedList method, gets whether collection is syncronized
        /// </summary>
        public bool IsSynchronized
        {
            get { return objects.IsSynchronized; }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Wrapper SortedList method, gets enumerator
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumeration yields the matched objects, not key/value pairs.
            return objects.Values.GetEnumerator();
        }

        #endregion

        #region IMatchedObjectsCollection Members

        /// <summary>
        /// Gets related collection that comares with
        /// </summary>
        public virtual IMatchedObjectsCollection Compared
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

        #endregion

        #region ISelectionProfileable Members
        
        /// <summary>
        /// Include objects with regular expressions
        /// </summary>
        /// <param name="regExps">Regular expressions</param>
        public void Include(string[] regExps)
        {
            IncludeExclude(regExps, true);
        }

        /// <summary>
        /// Exclude objects with regular expressions
        /// </summary>
        /// <param name="regExps">Regular expressions</param>
        public void Exclude(string[] regExps)
        {
            IncludeExclude(regExps, false);
        }

        private void IncludeExclude(string[] regExps, bool include)
        {
            // Once patterns are applied, Compare handles only checked objects.
            this.CompareAll = false;
            
            // if there are no regExps in the array, just check/uncheck all objects
            if (regExps.Length == 0)
            {
                foreach (IMatchedObject mo in this)
                    if (mo.CheckedForComparison != include)
                        mo.CheckedForComparison = include;
            }
            else
            {
                // go through collection of matched objects and check/uncheck all
                // whose name matches any of regular expressions found in the given array
                
                for (int i = 0; i < regExps.Length; i++)
                {
                    DiffCommon.RegExFinder rxf = new DiffCommon.RegExFinder(regExps[i], false);

                    foreach (IMatchedObject mo in this)
                    {
                        string fullName = $"{mo.Schema}.{mo.Name}";

                        if (mo.CheckedForComparison != include && rxf.HasMatches(fullName))
                            mo.CheckedForComparison = include;
                    }
                }
            }
        }

        #endregion
    }
}
