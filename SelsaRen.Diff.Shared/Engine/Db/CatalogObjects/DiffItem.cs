/*
 * Maps each DiffCode enum member to one bit and uses the bits to record which comparison
 * categories are set, together with the description text attached to each member by
 * DiffCodeDescriptionAttribute. A static constructor reads the enum once by reflection, fixing the
 * bit count and caching each member's description by numeric value. Instances are built from a
 * code list, a default bit value or nothing, and then read back as codes, descriptions or a single
 * any-set flag. The static factory SqlObjClassToDiffItem picks a fixed set of codes from the
 * object class and the script compatibility level, so callers get the categories that apply to
 * that kind of object on that target.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Reflection;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Carries the display text for one DiffCode member; the static constructor and GetDescriptions
    /// both find it on the enum fields by reflection.
    /// </summary>
    public class DiffCodeDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Starts as an empty string but the only constructor overwrites it, so it holds null only
        /// when null is passed in or set.
        /// </summary>
        string description = "";
        public DiffCodeDescriptionAttribute(string description)
        {
            this.description = description;
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
    }
	
    /// <summary>
    /// Keeps one bit per DiffCode value, where the bit index is the code's numeric value; every
    /// instance has the same length because all of them size the array from the shared static
    /// count.
    /// </summary>
    public class DiffItem
    {
        /// <summary>
        /// Bit i stands for (DiffCode)i. It is created by InitBitArray in every constructor, so no
        /// member sees it null.
        /// </summary>
        BitArray bits;
        /// <summary>
        /// Cached descriptions indexed by numeric code value, filled once in the static
        /// constructor; a slot stays null when its enum member has no description attribute.
        /// </summary>
        static string[] diffCodes;
        /// <summary>
        /// Number of DiffCode values; each instance's bit array gets exactly this many bits.
        /// </summary>
        static int diffCodesCount;
        /// <summary>
        /// Runs once before first use of the class, so the count and the description table are
        /// ready before any constructor or GetDescription call reads them.
        /// </summary>
        static DiffItem()
        {
            Array dcArr = typeof(DiffCode).GetEnumValues();
            diffCodesCount = dcArr.Length;
            // The public static fields of an enum type are its members, so this array has one
            // entry per member and the description table gets the same length as the bit count.
            FieldInfo[] arr = typeof(DiffCode).GetFields(BindingFlags.Public | BindingFlags.Static);
            diffCodes = new String[arr.Length];
            foreach (FieldInfo fi in arr)
            {
                // A field without the attribute yields null here and is skipped, which leaves its
                // slot in the table null.
                DiffCodeDescriptionAttribute dcd = Attribute.GetCustomAttribute(fi, typeof(DiffCodeDescriptionAttribute)) as DiffCodeDescriptionAttribute;
                if (dcd != null)
                    diffCodes[(int)fi.GetRawConstantValue()] = dcd.Description;
            }
        }
        
        /// <summary>
        /// Creates an item with every bit cleared, so HasDifferences is false and Get returns an
        /// empty array.
        /// </summary>
        public DiffItem()
        {
            InitBitArray(false);
        }
        /// <summary>
        /// Sets only the listed codes; a repeated code sets the same bit again, so duplicates have
        /// no extra effect.
        /// </summary>
        public DiffItem(DiffCode[] codes)
        {
            InitBitArray(codes, true);
        }
        /// <summary>
        /// Starts with every bit equal to defaultBitValue; passing true marks all codes at once.
        /// </summary>
        public DiffItem(bool defaultBitValue)
        {
            InitBitArray(defaultBitValue);
        }        
        /// <summary>
        /// Always equals the number of DiffCode values, because every instance sizes its bits from
        /// the shared count.
        /// </summary>
        public int Length
		{
            get {return bits.Length; }
        }
        /// <summary>
        /// Read-only access by position; an index outside 0..Length-1 makes BitArray throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool this[int index]
        {
            get
            {
                return bits[index];
            }
        }
        /// <summary>
        /// Replaces the bit array with a fresh one of the shared length, every bit set to
        /// defaultBitValue.
        /// </summary>
        void InitBitArray(bool defaultBitValue)
        {
            bits = new BitArray(diffCodesCount, defaultBitValue);
        }
        /// <summary>
        /// Clears everything first, so only the given codes end up holding value and all other bits
        /// are false.
        /// </summary>
        void InitBitArray(DiffCode[] codes, bool value)
        {
            InitBitArray(false);
            Set(codes, value);
        }
        /// <summary>
        /// Sets or clears every bit at once; it has the same effect as SetAllCodes.
        /// </summary>
        public void SetAll(bool value)
        {
            bits.SetAll(value);
        }
        /// <summary>
        /// The code's numeric value is the bit index; a value at or beyond Length makes BitArray
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public void Set(DiffCode code, bool value)
        {
            bits.Set((int)code, value);
        }
        /// <summary>
        /// Applies value to each listed code in turn, leaving bits that are not listed unchanged.
        /// </summary>
        public void Set(DiffCode[] codes, bool value)
        {
            foreach(DiffCode code in codes)
                bits.Set((int)code, value);            
        }
        /// <summary>
        /// Sets or clears every bit at once, with the same effect as SetAll.
        /// </summary>
        public void SetAllCodes(bool value)
        {
            bits.SetAll(value);
        }
        /// <summary>
        /// Reports whether the bit at the code's numeric value is set.
        /// </summary>
        public bool Get(DiffCode code)
        {
            return bits.Get((int)code);
        }        
        /// <summary>
        /// Scans bits in ascending index order, so the codes come back sorted by numeric value. For
        /// example, with only bits 1 and 4 set the result is { (DiffCode)1, (DiffCode)4 }.
        /// </summary>
        public DiffCode[] Get()
        {
            // Holds the set indices as boxed ints; the loop further down unboxes them and casts
            // each one back to DiffCode.
            ArrayList lst = new ArrayList();
            for (int i = 0; i < bits.Length; i++ ) 
            {
                if (bits.Get(i))
                    lst.Add(i);
            }
            // With no bits set the method returns a new empty array rather than null, so callers
            // can loop over the result without checking.
            if (lst.Count <= 0)
                return new DiffCode[0];
            DiffCode[] codes = new DiffCode[lst.Count];
            int j = 0;
            foreach (int i in lst)
            {
                codes[j] = (DiffCode)i;
                j++;
            }
            return codes;
        }
        /// <summary>
        /// Returns one entry per set code, in the same ascending order as Get(). Unlike
        /// GetDescription it reads the attribute afresh through reflection on each call instead of
        /// using the cached table.
        /// </summary>
        public string[] GetDescriptions()
        {
            // This local shadows the static description table of the same name, so the table is
            // not read anywhere in this method.
            DiffCode[] diffCodes = Get(); 
            if (diffCodes.Length == 0)
                return new string[0];
            string[] descriptions = new string[diffCodes.Length];
            for (int i = 0; i < diffCodes.Length; i++)
            {
                // Looks up the enum field by the code's name and reads its attribute; the first
                // matching member is used.
                MemberInfo[] arr = typeof(DiffCode).GetMember(diffCodes[i].ToString());
                DiffCodeDescriptionAttribute attrib = Attribute.GetCustomAttribute(arr[0], typeof(DiffCodeDescriptionAttribute)) as DiffCodeDescriptionAttribute;
                // A code whose member has no attribute leaves a null entry, so the array can hold
                // nulls at positions that line up with Get().
                if (attrib != null)
                    descriptions[i] = attrib.Description;
            }
            return descriptions;
        }
        /// <summary>
        /// Stops at the first set bit, so the cost depends on how early a set bit is found; an
        /// all-clear item checks every bit and returns false.
        /// </summary>
        public bool HasDifferences
        {
            get
            {
                for (int i = 0; i < bits.Length; i++)
                    if (bits.Get(i))
                        return true;
                return false;
            }
        }
        /// <summary>
        /// Builds the item of comparison categories that apply to objClass when scripting for the
        /// given compatibility level. Azure levels are tested first, then levels at or below
        /// SQLServer2000, and every other level falls to the last branch. Inside a branch the tiers
        /// are tested newest first. A class with no case in its branch gets an empty item, so it
        /// reports no categories.
        /// </summary>
        public static DiffItem SqlObjClassToDiffItem(SqlObjClass objClass, ScriptCompatibilityLevel compatibility)
        {
            if (objClass == SqlObjClass.Unknown)
                return new DiffItem(new DiffCode[1]);

            // This check runs before the ordered comparisons further down, so an Azure level is
            // handled here whatever its numeric position in the enum.
            if (compatibility == ScriptCompatibilityLevel.SQLAzure || compatibility == ScriptCompatibilityLevel.SQLAzureV12)
            {
                switch (objClass)
                {
                    case SqlObjClass.UserDefinedDataType:
                        return new DiffItem(new DiffCode[] { DiffCode.Permissions, DiffCode.BaseType, DiffCode.Nullable, DiffCode.Scale, DiffCode.Size, DiffCode.Owner,
                            DiffCode.Columns, DiffCode.PrimaryKey, DiffCode.CheckConstraints, DiffCode.Unique, DiffCode.Identities });
                    case SqlObjClass.StoredProcedure:
                        return new DiffItem(new DiffCode[] { DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters, DiffCode.Owner });
                    case SqlObjClass.Table:
                        // Permissions appears twice in this list; the second entry sets the same
                        // bit again, so the result does not change.
                        return new DiffItem(new DiffCode[] { 
                        DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, 
                        DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.Owner, DiffCode.XMLIndexes, DiffCode.XmlColumnSet, DiffCode.ChangeTracking });
                    case SqlObjClass.Trigger:
                        return new DiffItem(new DiffCode[] { DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Owner, DiffCode.EventTypes,
                        DiffCode.Order, DiffCode.Disabled });
                    case SqlObjClass.Function:
                        return new DiffItem(new DiffCode[] { DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters, DiffCode.ReturnType, DiffCode.Owner });
                    case SqlObjClass.View:
                        return new DiffItem(new DiffCode[] { DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Indexes, DiffCode.Statistics, DiffCode.Owner });
                    case SqlObjClass.User:
                        return new DiffItem(new DiffCode[] { DiffCode.DefaultSchema,
                        DiffCode.Permissions,DiffCode.UserLogin });
                    case SqlObjClass.Role:
                        return new DiffItem(new DiffCode[] { DiffCode.Members, DiffCode.Owner });
                    case SqlObjClass.Schema:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.Permissions });                    
                    case SqlObjClass.Synonym:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.Permissions, DiffCode.BaseObject });                    
                    case SqlObjClass.DdlTrigger:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.Permissions, DiffCode.Body, DiffCode.ANSI, DiffCode.EventTypes, DiffCode.Order, DiffCode.Disabled });                    
                    // Classes that are not listed for Azure, such as Rule or Default, get an
                    // all-clear item.
                    default: return new DiffItem();
                }
            }
            else if (compatibility <= ScriptCompatibilityLevel.SQLServer2000)
            {
                switch (objClass)
                {
                    case SqlObjClass.Rule:
                        return new DiffItem(new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.Default:
                        return new DiffItem(new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.UserDefinedDataType:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BaseType, DiffCode.Nullable, DiffCode.Scale, DiffCode.Size, DiffCode.BoundDefault, DiffCode.BoundRule });
                    case SqlObjClass.StoredProcedure:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters });
                    case SqlObjClass.Table:
                        return new DiffItem(new DiffCode[] { 
                        DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, 
                        DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.FulltextIndex });
                    case SqlObjClass.Trigger:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body,
                        DiffCode.Order, DiffCode.Disabled });
                    case SqlObjClass.Function:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters });
                    case SqlObjClass.View:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Indexes, DiffCode.Statistics });
                    case SqlObjClass.User:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.Role:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Members });
                    case SqlObjClass.ApplicationRole:
                        // As for Unknown, the one-element default array marks only the code whose
                        // value is 0.
                        return new DiffItem(new DiffCode[1]);
                    case SqlObjClass.FullTextCatalog:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Path, DiffCode.Permissions });
                    default: return new DiffItem();
                }
            }
            else
            {
                switch (objClass)
                {
                    case SqlObjClass.Rule:
                        return new DiffItem(new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.Default:
                        return new DiffItem(new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.UserDefinedDataType:
                        // Tiers are tested newest first, so a level at or above SQLServer2014 gets
                        // the list that includes MemoryOptimizedTable, and a level from
                        // SQLServer2008 up to but below SQLServer2014 gets the list without it.
                        if (compatibility >= ScriptCompatibilityLevel.SQLServer2014)
                            return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BaseType, DiffCode.Nullable, DiffCode.Scale, DiffCode.Size, DiffCode.BoundDefault, DiffCode.BoundRule, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.Columns, DiffCode.PrimaryKey, DiffCode.CheckConstraints, DiffCode.Unique, DiffCode.Identities, DiffCode.MemoryOptimizedTable });
                        else if (compatibility >= ScriptCompatibilityLevel.SQLServer2008)
                            return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BaseType, DiffCode.Nullable, DiffCode.Scale, DiffCode.Size, DiffCode.BoundDefault, DiffCode.BoundRule, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.Columns, DiffCode.PrimaryKey, DiffCode.CheckConstraints, DiffCode.Unique, DiffCode.Identities });
                        else
                            return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BaseType, DiffCode.Nullable, DiffCode.Scale, DiffCode.Size, DiffCode.BoundDefault, DiffCode.BoundRule, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass });
                    case SqlObjClass.StoredProcedure:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod });
                    case SqlObjClass.Table:
                        // Four tiers, tested newest first: from SQLServer2016 up the list adds
                        // external table, sharding, remote object, stretch and system versioning
                        // codes. From SQLServer2014 up, the list has memory-optimized, durability
                        // and file table codes. From SQLServer2008 up it ends at LockEscalation.
                        // Older levels stop at XMLIndexes. For example, a level at or above
                        // SQLServer2008 but below SQLServer2014 gets the list that ends with
                        // LockEscalation.
                        if (compatibility >= ScriptCompatibilityLevel.SQLServer2016)
                            return new DiffItem(new DiffCode[] { 
                        DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, 
                        DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.Owner, DiffCode.FulltextIndex, DiffCode.XMLIndexes, DiffCode.XmlColumnSet, DiffCode.ChangeTracking, 
                        DiffCode.LockEscalation, DiffCode.MemoryOptimizedTable, DiffCode.Durability, DiffCode.ExternalTable, DiffCode.DataSource, DiffCode.FileFormat, DiffCode.Location, DiffCode.RejectOptions, DiffCode.ShardingOptions, DiffCode.RemoteSchemaName, DiffCode.RemoteObjectName, DiffCode.FileTable, DiffCode.FileTableCollation, DiffCode.FileTableDirectory, DiffCode.FileTableNameSpace, DiffCode.StretchDatabase, DiffCode.SystemVersioning });
                        else if (compatibility >= ScriptCompatibilityLevel.SQLServer2014)
                            return new DiffItem(new DiffCode[] { 
                        DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, 
                        DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.Owner, DiffCode.FulltextIndex, DiffCode.XMLIndexes, DiffCode.XmlColumnSet, DiffCode.ChangeTracking, 
                        DiffCode.LockEscalation, DiffCode.MemoryOptimizedTable, DiffCode.Durability, DiffCode.FileTable, DiffCode.FileTableCollation, DiffCode.FileTableDirectory, DiffCode.FileTableNameSpace });
                        else if (compatibility >= ScriptCompatibilityLevel.SQLServer2008)
                            return new DiffItem(new DiffCode[] { 
                        DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, 
                        DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.Owner, DiffCode.FulltextIndex, DiffCode.XMLIndexes, DiffCode.XmlColumnSet, DiffCode.ChangeTracking, 
                        DiffCode.LockEscalation });
                        else
                            return new DiffItem(new DiffCode[] { 
                        DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Columns, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.DefaultConstraints, DiffCode.CheckConstraints, DiffCode.DataSpace, 
                        DiffCode.ForeignKeys, DiffCode.Identities, DiffCode.Indexes, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Unique, DiffCode.Statistics, DiffCode.Owner, DiffCode.FulltextIndex, DiffCode.XMLIndexes });
                    case SqlObjClass.Trigger:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod,
                        DiffCode.EventTypes, DiffCode.Order, DiffCode.Disabled });
                    case SqlObjClass.Function:
                        // From SQLServer2008 up, ColumnOrder is added to the same function list.
                        if (compatibility >= ScriptCompatibilityLevel.SQLServer2008)
                            return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.ReturnType, DiffCode.ColumnOrder });
                        else
                            return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Parameters, DiffCode.Owner, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.ReturnType });
                    case SqlObjClass.View:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.ANSI, DiffCode.Body, DiffCode.Indexes, DiffCode.Statistics, DiffCode.Owner, DiffCode.FulltextIndex });
                    case SqlObjClass.User:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.DefaultSchema, DiffCode.Permissions, DiffCode.UserLogin });
                    case SqlObjClass.Role:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Members, DiffCode.Owner, DiffCode.DefaultSchema });
                    case SqlObjClass.ApplicationRole:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.DefaultSchema });
                    case SqlObjClass.Schema:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions });
                    case SqlObjClass.Credential:
                        // From SQLServer2008 up, ProviderName is compared as well as Identity.
                        if (compatibility >= ScriptCompatibilityLevel.SQLServer2008)
                            return new DiffItem(new DiffCode[] { DiffCode.Identity, DiffCode.ProviderName });
                        else
                            return new DiffItem(new DiffCode[] { DiffCode.Identity });
                    case SqlObjClass.XmlSchemaCollection:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Definition, DiffCode.Permissions });
                    case SqlObjClass.FullTextCatalog:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.DataSpace, DiffCode.Path, DiffCode.AccentSensitivity, DiffCode.Default, DiffCode.Permissions });
                    case SqlObjClass.Synonym:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BaseObject });
                    case SqlObjClass.DdlTrigger:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Body, DiffCode.ANSI, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.EventTypes, DiffCode.Order, DiffCode.Disabled });
                    case SqlObjClass.PartitionFunction:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.BoundaryValues, DiffCode.ParameterType, DiffCode.Range });
                    case SqlObjClass.PartitionScheme:
                        return new DiffItem(new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.PartitionFunction, DiffCode.FileGroups });
                    case SqlObjClass.Service:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Queue, DiffCode.Contracts });
                    case SqlObjClass.ServiceRoute:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.RemoteService, DiffCode.BrokerInstance, DiffCode.Lifetime, DiffCode.MirrorAddress, DiffCode.Address });
                    case SqlObjClass.ServiceQueue:
                        // From SQLServer2012 up, PoisonMessageHandling is added to the same queue
                        // list.
                        if (compatibility >= ScriptCompatibilityLevel.SQLServer2012)
                            return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Activation, DiffCode.Retention, DiffCode.Status, DiffCode.DataSpace, DiffCode.PoisonMessageHandling });
                        else
                            return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Activation, DiffCode.Retention, DiffCode.Status, DiffCode.DataSpace });
                    case SqlObjClass.ServiceMessageType:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Validation, DiffCode.XmlSchemaCollection });
                    case SqlObjClass.ServiceContract:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.MessageTypes });
                    case SqlObjClass.Assembly:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.CLRName, DiffCode.ManifestFile, DiffCode.Files, DiffCode.PermissionSet });
                    case SqlObjClass.EventNotification:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.Parent, DiffCode.FanIn, DiffCode.Service, DiffCode.BrokerInstance, DiffCode.EventTypes, DiffCode.Queue }); 
                    case SqlObjClass.RemoteServiceBinding:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.RemoteService, DiffCode.RemotePrincipal, DiffCode.Anonymous });
                    case SqlObjClass.FullTextStopList:
                        return new DiffItem(new DiffCode[] {  DiffCode.Owner, DiffCode.Permissions, DiffCode.StopWord });
                    case SqlObjClass.Sequence:
                        return new DiffItem(new DiffCode[] { DiffCode.BaseType,  DiffCode.StartValue,  DiffCode.Increment,  DiffCode.MaximumValue,  DiffCode.MinimumValue,  DiffCode.Cycle,  DiffCode.Cache });
                    case SqlObjClass.SearchPropertyList:
                        return new DiffItem(new DiffCode[] { DiffCode.Owner, DiffCode.SearchPropertyList });
                    case SqlObjClass.ExternalDataSource:
                        return new DiffItem(new DiffCode[] { DiffCode.CredentialName, DiffCode.DatabaseName, DiffCode.Location, DiffCode.ResourceManagerLocation, DiffCode.ShardMapName });
                    case SqlObjClass.ExternalFileFormat:
                        return new DiffItem(new DiffCode[] { DiffCode.DataCompression, DiffCode.DateFormat, DiffCode.Encoding, DiffCode.FieldTerminator, DiffCode.FormatType, DiffCode.RowTerminator, DiffCode.SerdeMethod, DiffCode.StringDelimiter, DiffCode.UseTypeDefault });
                    case SqlObjClass.ExternalResourcePool:
                        return new DiffItem(new DiffCode[] { DiffCode.MaxCpuPercent, DiffCode.Affinity, DiffCode.MaxMemoryPercent, DiffCode.MaxProcesses });
                    case SqlObjClass.DatabaseScopedCredential:
                        return new DiffItem(new DiffCode[] { DiffCode.CredentialIdentity });
                    case SqlObjClass.SecurityPolicy:
                        return new DiffItem(new DiffCode[] { DiffCode.SecurityPolicyPredicate, DiffCode.SecurityPolicyNotForReplication, DiffCode.SecurityPolicyState, DiffCode.SecurityPolicySchemabinding });
                    // Object classes with no case here also get an all-clear item.
                    default: return new DiffItem();
                }
            }
        }
        /// <summary>
        /// Reads the cached table filled by the static constructor, so it costs no reflection; it
        /// returns null for a code whose member has no description attribute.
        /// </summary>
        public static string GetDescription(DiffCode code)
        {
            return diffCodes[(int) code];            
        }
    }
}
