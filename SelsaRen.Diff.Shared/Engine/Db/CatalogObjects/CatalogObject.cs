/*
 * Wraps one pair of catalog objects, the first from the master database and the second from the
 * target, and turns the pair into comparison results and synchronization script text. The
 * constructor merges the two names, owners and schemas into combined strings such as "a/b", then
 * picks a difference detector and an alter-script generator for the object class. Compare runs
 * that detector and stores a DiffItem. Synchronize and BuildSyncScript then read the difference
 * flags, the sync direction in CurrentProject and the dependent actions to emit drop, create or
 * alter text, along with warnings and summary entries. Many steps change shared formatter and
 * project options for a moment and then restore them, so the order of those saves and restores
 * matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.ServerParser;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
	#region CatalogObject

	/// <summary>
	/// Each instance pairs obj1 (master) and obj2 (target), and either may be null when the object
	/// exists on only one side. CompareTo orders instances by DropOrder or CreateOrder, so sorting
	/// a list of them gives script order.
	/// </summary>
	public class CatalogObject : ComparedObject, IComparable
	{
		/// <summary>
		/// Incrementing static member that serves as added weight to
		/// make our sort order unique and maximally performant to both
		/// sorting and searching.
		/// 
		/// We exploit the fact that we compare sequence orders w/o having
		/// an added weight to them.
		/// </summary>
		private static uint anUniqueIncrementingValue;

		/// <summary>
		/// Typed views of the two sides. Each is null when that side is absent or not schema
		/// scoped, and the constructor uses that to decide where the schema and principal names
		/// come from.
		/// </summary>
		private readonly ISql2005SchemaScopedObject schemaScoped1, schemaScoped2;
		/// <summary>
		/// Set in the constructor when either side reports IsSystemObject true, so one system side
		/// is enough, and never changed afterwards.
		/// </summary>
		private readonly bool m_isSystemObject;
		#region X-Project-Architecture

		/// <summary>
		/// Holds the difference codes. Compare replaces it wholesale for pairs present on both
		/// sides, and the setter on Diff can replace it from outside.
		/// </summary>
		private DiffItem diff = new DiffItem();
		/// <summary>
		/// Returned by MasterScripter and TargetScripter. MasterDdl and TargetDdl read the
		/// scripters of the project's Structure object, not of this instance.
		/// </summary>
		private IScripting scripter1, scripter2;
		/// <summary>
		/// Backing fields for EnforceDrop and EnforceCreate. When either is set, Synchronize and
		/// BuildSyncScript drop or create instead of altering.
		/// </summary>
		private bool enforceDrop, enforceCreate;
		/// <summary>
		/// Set by UnbindSchemaBindingObject once it has scripted an alter without schemabinding.
		/// When Synchronize later scripts the destination drop, it leaves out indexes and
		/// statistics.
		/// </summary>
		internal bool isUnbinded = false;
		private SortedList<object, bool> differentBodies = new SortedList<object, bool>();
		internal SortedList<object, bool> DifferentBodies => differentBodies;

		#endregion

		#region CatalogObject Constructor
		/// <summary>
		/// Fills the combined name, owner, schema and owning principal from whichever sides exist,
		/// then builds the collection key and the per-class delegates. The order matters because
		/// BuildCollectionKey reads Owner and Name, which return complexOwner and complexName, so
		/// those must be final before the key is built.
		/// </summary>
		public CatalogObject(SqlObject sqlobj1, SqlObject sqlobj2, SqlObjClass aObjectClass, CoreProject currentProject)
			: base(sqlobj1, sqlobj2, currentProject)
		{
			// Stored first because the certificate and stoplist checks below compare objectClass.
			objectClass = aObjectClass;

			// Both start empty, so a pair with both sides null still yields empty strings rather
			// than null.
			complexOwner = "";
			complexName = "";

			schemaScoped1 = sqlobj1 as ISql2005SchemaScopedObject;
			schemaScoped2 = sqlobj2 as ISql2005SchemaScopedObject;
			// When only the target exists, its name and owner are used unchanged. When both exist
			// and differ, they are joined master first with a slash: names "Orders" and "Order2"
			// give "Orders/Order2", while equal names are kept once.
			if (sqlobj1 == null)
			{
				if (sqlobj2 != null)
				{
					complexName = sqlobj2.Name;
					complexOwner = sqlobj2.Owner;
				}
			}
			else
			{
				if ((sqlobj2 != null) && (sqlobj1.Name != sqlobj2.Name))
				{
					complexName = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", sqlobj1.Name, sqlobj2.Name);
				}
				else
				{
					complexName = sqlobj1.Name;
				}

				if ((sqlobj2 != null) && (sqlobj1.Owner != sqlobj2.Owner))
				{
					complexOwner = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", sqlobj1.Owner, sqlobj2.Owner);
				}
				else
				{
					complexOwner = sqlobj1.Owner;
				}
			}

			// The combined owner is the first value for both principal and schema. Schema-scoped
			// sides overwrite both further down.
			owningPrincipal = complexOwner;
			schema = complexOwner;

			// Server-scoped objects, database principals and schemas have no owning schema, so the
			// owner is blanked (certificates keep theirs) and the schema is cleared.
			if (sqlobj1 is ISql2005ServerScopedObject || sqlobj1 is ISql2005DatabasePrincipal ||
				sqlobj2 is ISql2005ServerScopedObject || sqlobj2 is ISql2005DatabasePrincipal ||
				sqlobj1 is Sql2005Schema || sqlobj2 is Sql2005Schema)
			{
				if ((objectClass != SqlObjClass.Certificate))
				{
					complexOwner = "";
				}
				schema = "";
			}

			// Applies the same one-side or slash-joined merge to SchemaName and
			// OwningPrincipalName. It runs after the blanking above, so a schema-scoped side
			// always gets its schema back from the interface.
			if (schemaScoped1 == null)
			{
				if (schemaScoped2 != null)
				{
					schema = schemaScoped2.SchemaName;
					owningPrincipal = schemaScoped2.OwningPrincipalName;
				}
			}
			else
			{
				if ((schemaScoped2 != null) && (schemaScoped1.SchemaName != schemaScoped2.SchemaName))
				{
					schema = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", schemaScoped1.SchemaName, schemaScoped2.SchemaName);
				}
				else
				{
					schema = schemaScoped1.SchemaName;
				}

				if ((schemaScoped2 != null) && (schemaScoped1.OwningPrincipalName != schemaScoped2.OwningPrincipalName))
				{
					owningPrincipal = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", schemaScoped1.OwningPrincipalName, schemaScoped2.OwningPrincipalName);
				}
				else
				{
					owningPrincipal = schemaScoped1.OwningPrincipalName;
				}
			}

			// Fulltext stoplists always end with an empty owner and schema, whatever the branches
			// above chose.
			if (objectClass == SqlObjClass.FulltextStoplist)
			{
				complexOwner = "";
				schema = "";
			}

			// Built from the final combined Owner and Name, so a pair with differing owners is
			// keyed on the slash-joined form.
			collectionKey = BuildCollectionKey(Owner, Name);

			// Compare and ScriptAlter invoke the delegates stored by these two calls, so both must
			// run before either of those methods is used.
			InitDifferenceDetector();
			InitAlterScriptGenerator();
			// A fresh table per instance. MatchMembers fills it and FreeMatchedMembers clears it.
			matchedIndexes = new Hashtable();
			// One system object on either side is enough to mark the pair as a system object.
			if (InMaster && SqlObject1.IsSystemObject == true)
			{
				m_isSystemObject = true;
			}

			if (InTarget && SqlObject2.IsSystemObject == true)
			{
				m_isSystemObject = true;
			}
		}

		#endregion

		#region CatalogObject Fields

		/// <summary>
		/// Source(SqlObject1) of object.
		/// </summary>
		public SqlObject SqlObject1
		{
			// Throws DiffApplicationException when the master side is absent. SqlObjectCore1
			// returns null instead.
			get
			{
				CheckObj1();
				return obj1 as SqlObject;
			}
		}

		/// <summary>
		/// Destination(SqlObject2) of object.
		/// </summary>
		public SqlObject SqlObject2
		{
			// Throws DiffApplicationException when the target side is absent. SqlObjectCore2
			// returns null instead.
			get
			{
				CheckObj2();
				return obj2 as SqlObject;
			}
		}

		/// <summary>
		/// Source(SqlObject1) of object.
		/// </summary>
		public SqlObject SqlObjectCore1
		{
			// Returns null without throwing when the master side is missing, for callers that test
			// presence themselves.
			get
			{
				return obj1 as SqlObject;
			}
		}

		/// <summary>
		/// Returns null without throwing when the target side is missing. Synchronize uses it for
		/// the table-type order copy.
		/// </summary>
		public SqlObject SqlObjectCore2
		{
			get
			{
				return obj2 as SqlObject;
			}
		}

		/// <summary>
		/// Source ISScipting object.
		/// </summary>
		public IScripting MasterScripter => scripter1;

		/// <summary>
		/// Destination ISScipting object.
		/// </summary>
		public IScripting TargetScripter => scripter2;

		/// <summary>
		/// Lists the codes that DiffItem.SqlObjClassToDiffItem enables for this class at the
		/// project's level. The highest compatible flag wins, so a project compatible with both
		/// 2016 and 2012 maps at SQL2016. With no project, the SQL2005 set is used. With none of
		/// the flags set, the project's ComparisonCompatibilityLevel is used.
		/// </summary>
		public DiffCode[] DifferencesList
		{
			get
			{
				DiffItem enabledClasses;
				if (CurrentProject == null)
					enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2005);
				else
				{
					if (CurrentProject.IsSql2016Compatible)
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2016);
					else if (CurrentProject.IsSql2014Compatible)
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2014);
					else if (CurrentProject.IsSql2012Compatible)
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2012);
					else if (CurrentProject.IsSql2008Compatible)
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2008);
					else if (CurrentProject.IsSql2005Compatible)
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.SQL2005);
					else
						enabledClasses = DiffItem.SqlObjClassToDiffItem(ObjectClass, CurrentProject.ComparisonCompatibilityLevel);
				}
				return enabledClasses.Get();
			}
		}

		/// <summary>
		/// Source(SqlObject) of action.
		/// </summary>
		public SqlObject SqlObjectSource
		{
			// Picks the master or target object according to CurrentProject.Master2Target, and
			// throws when that side is missing.
			get
			{
				CheckObjSource();
				return objS;
			}
		}

		/// <summary>
		/// Destination(SqlObject) of action.
		/// </summary>
		public SqlObject SqlObjectDestination
		{
			// The opposite side from SqlObjectSource. It also throws when that side is missing.
			get
			{
				CheckObjDestination();
				return objD;
			}
		}

		/// <summary>
		/// True only when both sides exist and their names differ under the project's case rule.
		/// With IgnoreCaseInNames, "Orders" and "ORDERS" count as the same.
		/// </summary>
		internal bool DiffNames => InBoth ? string.Compare(objD.Name, objS.Name, CurrentProject.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) != 0 : false;

		public bool DiffExtendedProperties => Diff.Get(Db.CatalogObjects.DiffCode.ExtendedProperties);

		internal bool WarningForSplitTransactionWasGenerated { get; set; } = false;

		protected bool DiffPermissions => Diff.Get(Db.CatalogObjects.DiffCode.Permissions);

		protected bool DiffAnsi => Diff.Get(Db.CatalogObjects.DiffCode.ANSI);

		/// <summary>
		/// Source(SqlObject1) or Destination(SqlObject2)
		/// of object (depending on the synchronization direction).
		/// </summary>
		private SqlObject objS => CurrentProject.Master2Target ? SqlObject1 : SqlObject2;

		/// <summary>
		/// Source(SqlObject1) or Destination(SqlObject2)
		/// of object (depending on the synchronization direction).
		/// </summary>
		private SqlObject objD => CurrentProject.Master2Target ? SqlObject2 : SqlObject1;

		/// <summary>
		/// Object class name of View, Procedure, Function or Trigger.
		/// </summary>
		public string ObjectClassName
		{
			// Uses the master side when present and the target side otherwise. Stoplists get a
			// fixed display string instead of the object's own ObjectClassName.
			get
			{
				SqlObject obj;
				if (obj1 != null)
					obj = SqlObject1;
				else
					obj = SqlObject2;

				if (obj.ObjectClass == SqlObjClass.FulltextStoplist)
				{
					return "Fulltext Stoplist";
				}

				return obj.ObjectClassName;
			}
		}

		/// <summary>
		/// Only a space triggers quoting. Any other character passes through unquoted.
		/// </summary>
		private static bool IllegalName(string name)
		{
			return name.Contains(" ");
		}

		/// <summary>
		/// Drops the owner when it is empty or exactly "dbo" (case sensitive), and square-quotes
		/// any part that contains a space. Owner "dbo" with name "T" gives "T". Owner "sales" with
		/// name "T" gives "sales.T".
		/// </summary>
		internal static string GetQualifiedName(string owner, string name)
		{
			var ownerStr = IllegalName(owner) ? SqlHelper.SquareQuoted(owner) : owner;
			ownerStr = ownerStr + ".";
			var begining = string.IsNullOrEmpty(owner) || string.Equals(owner, "dbo") ? string.Empty : ownerStr;
			return begining + (IllegalName(name) ? SqlHelper.SquareQuoted(name) : name);
		}

		#endregion

		#region CatalogObject Differencing

		/// <summary>
		/// Runs BuildSyncScript into an in-memory writer and returns its text. The flush and the
		/// rewind to position 0 must come before the read, or buffered script text would be missing
		/// from the result.
		/// </summary>
		protected virtual string SyncScriptInternal()
		{
			var ssMemory = new MemoryStream();
			var ss = new StreamWriter(ssMemory);
			BuildSyncScript(ss);
			ss.Flush();
			ssMemory.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(ssMemory, out string ssString);
			ss.Close();
			return ssString;
		}

		#endregion

		#region DDL
		/// <summary>
		/// Scripts a plain CREATE for display and comparison. It forces create-only output at the
		/// requested level and turns off existence checks, option ignoring and WITH ENCRYPTION. The
		/// finally block restores every option, so an exception from scripting cannot leave the
		/// shared formatter or project options changed.
		/// </summary>
		private void GetObjectDDL(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
		{
			ObjectScriptType scriptType = obj.Formater.Options.ScriptType;
			bool dontScriptFulltextIndexesInsideTable = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
			ScriptCompatibilityLevel compatLevel = obj.Formater.Options.ScriptCompatibility;

			bool origCheckExist = CurrentProject.Options.CheckForExistence;
			bool bIgnoreOptions = CurrentProject.Options.IgnoreOptions;
			bool bAddWithEncrypt = CurrentProject.Options.AddWithEncryption;

			try
			{
				obj.Formater.Options.ScriptType = ObjectScriptType.CreateOnly;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
				obj.Formater.Options.ScriptCompatibility = requiredLevel;
				CurrentProject.Options.CheckForExistence = false;
				CurrentProject.Options.IgnoreOptions = false;
				CurrentProject.Options.AddWithEncryption = false;
				ScriptCreate(obj, out ddl);
			}
			finally
			{
				CurrentProject.Options.AddWithEncryption = bAddWithEncrypt;
				CurrentProject.Options.CheckForExistence = origCheckExist;
				CurrentProject.Options.IgnoreOptions = bIgnoreOptions;
				obj.Formater.Options.ScriptType = scriptType;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = dontScriptFulltextIndexesInsideTable;
				obj.Formater.Options.ScriptCompatibility = compatLevel;
			}
		}

		/// <summary>
		/// Uses the same option handling as GetObjectDDL, but calls the object's own ScriptCreate
		/// and so skips the static ScriptCreate that rewrites object names. It also keeps
		/// filegroups for partitions, and restores IgnoreFileGroups in finally.
		/// </summary>
		private void GetObjectDDLWithOutReformatName(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
		{
			ObjectScriptType scriptType = obj.Formater.Options.ScriptType;
			bool dontScriptFulltextIndexesInsideTable = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
			ScriptCompatibilityLevel compatLevel = obj.Formater.Options.ScriptCompatibility;

			bool origCheckExist = CurrentProject.Options.CheckForExistence;
			bool bIgnoreOptions = CurrentProject.Options.IgnoreOptions;
			bool bAddWithEncrypt = CurrentProject.Options.AddWithEncryption;
			bool origIgnoreFileGroup = CurrentProject.Options.IgnoreFileGroups;

			try
			{
				obj.Formater.Options.ScriptType = ObjectScriptType.CreateOnly;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
				obj.Formater.Options.ScriptCompatibility = requiredLevel;
				CurrentProject.Options.CheckForExistence = false;
				CurrentProject.Options.IgnoreOptions = false;
				CurrentProject.Options.AddWithEncryption = false;
				if (obj.ObjectClass == SqlObjClass.Partition)
				{
					// this settings should be set to false otherwise there is no fileGroup information for partition
					CurrentProject.Options.IgnoreFileGroups = false;
				}
				obj.ScriptCreate(out ddl);
			}
			finally
			{
				CurrentProject.Options.AddWithEncryption = bAddWithEncrypt;
				CurrentProject.Options.CheckForExistence = origCheckExist;
				CurrentProject.Options.IgnoreOptions = bIgnoreOptions;
				obj.Formater.Options.ScriptType = scriptType;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = dontScriptFulltextIndexesInsideTable;
				obj.Formater.Options.ScriptCompatibility = compatLevel;
				CurrentProject.Options.IgnoreFileGroups = origIgnoreFileGroup;
			}
		}

		/// <summary>
		/// Returns an empty string when the master side is absent. The level comes from the master
		/// database's server compatibility level.
		/// </summary>
		internal string DDLWithOutReformatName1
		{
			get
			{
				string ddl = "";
				if (obj1 != null)
					GetObjectDDLWithOutReformatName(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);

				return ddl;
			}
		}

		internal string DDLWithOutReformatName2
		{
			get
			{
				string ddl = "";
				if (obj2 != null)
					GetObjectDDLWithOutReformatName(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);

				return ddl;
			}
		}

		/// <summary>
		/// Returns object definition from Source.
		/// </summary>
		public string DDL1
		{
			get
			{
				string ddl = "";
				if (obj1 != null)
					GetObjectDDL(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);

				// SqlObject1 is read for its formatter even when no DDL was produced, so this
				// getter needs the master side to exist.
				return BodiesHelper.NormalizeLinefeed(SqlObject1.Formater, ddl);
			}
		}

		/// <summary>
		/// Returns object definition from Destination.
		/// </summary>
		public string DDL2
		{
			get
			{
				// Checking the target first means a missing target throws before any scripting
				// starts.
				CheckObj2();
				string ddl = "";
				if (obj2 != null)
					GetObjectDDL(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);

				return BodiesHelper.NormalizeLinefeed(SqlObject2.Formater, ddl);
			}
		}

		/// <summary>
		/// Works like GetObjectDDL, but leaves IgnoreOptions at the project's setting, so options
		/// are scripted or skipped as configured. The value is still saved and restored.
		/// </summary>
		private void GetFullObjectDDL(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
		{
			ObjectScriptType scriptType = obj.Formater.Options.ScriptType;
			bool dontScriptFulltextIndexesInsideTable = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
			ScriptCompatibilityLevel compatLevel = obj.Formater.Options.ScriptCompatibility;

			bool ignopt = CurrentProject.Options.IgnoreOptions;
			bool origCheckExist = CurrentProject.Options.CheckForExistence;
			bool bAddWithEncrypt = CurrentProject.Options.AddWithEncryption;

			try
			{
				obj.Formater.Options.ScriptType = ObjectScriptType.CreateOnly;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
				obj.Formater.Options.ScriptCompatibility = requiredLevel;
				CurrentProject.Options.CheckForExistence = false;
				CurrentProject.Options.AddWithEncryption = false;
				ScriptCreate(obj, out ddl);
			}
			finally
			{
				CurrentProject.Options.AddWithEncryption = bAddWithEncrypt;
				CurrentProject.Options.CheckForExistence = origCheckExist;
				CurrentProject.Options.IgnoreOptions = ignopt;
				obj.Formater.Options.ScriptType = scriptType;
				obj.Formater.Options.DontScriptFulltextIndexesInsideTable = dontScriptFulltextIndexesInsideTable;
				obj.Formater.Options.ScriptCompatibility = compatLevel;
			}
		}

		/// <summary>
		/// Returns full Create definition for Source object.
		/// </summary>
		public string FullDDL1
		{
			get
			{
				string ddl = "";
				if (obj1 != null)
					GetFullObjectDDL(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);

				// Unifies line endings in three passes: the formatter's Cr becomes \n, any
				// remaining \r becomes \n, then every \n becomes Cr. With Cr "\r\n", the text
				// "a\r\nb\rc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
				return ddl.Replace(SqlObject1.Formater.Cr, "\n").Replace("\r", "\n").Replace("\n", SqlObject1.Formater.Cr);

			}
		}

		/// <summary>
		/// Returns full Create definition for Destination object.
		/// </summary>
		public string FullDDL2
		{
			get
			{
				CheckObj2();
				string ddl = string.Empty;
				if (obj2 != null)
					GetFullObjectDDL(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);
				// Uses the same three-pass line-ending rewrite as FullDDL1, with the target
				// formatter.
				return ddl.Replace(SqlObject2.Formater.Cr, "\n").Replace("\r", "\n").Replace("\n", SqlObject2.Formater.Cr);
			}
		}

		/// <summary>
		/// Checks if master object exists.
		/// </summary>
		private void CheckObj1()
		{
			if (obj1 == null)
				throw new DiffApplicationException(strings.MissingMasterObject);
		}

		/// <summary>
		/// Checks if target object exists.
		/// </summary>
		private void CheckObj2()
		{
			if (obj2 == null)
				throw new DiffApplicationException(strings.MissingTargetObject);
		}

		/// <summary>
		/// Checks if source object exists.
		/// </summary>
		private void CheckObjSource()
		{
			// When Master2Target is true the master is the source, so checking the source means
			// checking the master.
			if (CurrentProject.Master2Target)
				CheckObj1();
			else
				CheckObj2();
		}

		/// <summary>
		/// Checks if destination object exists.
		/// </summary>
		private void CheckObjDestination()
		{
			// The mirror of CheckObjSource: in master-to-target direction the destination is the
			// target.
			if (CurrentProject.Master2Target)
				CheckObj2();
			else
				CheckObj1();
		}


		#endregion

		#region Compare fields
		/// <summary>
		/// The order of the tests decides precedence. An uncompared pair reports NotCompared even
		/// if it is one-sided, and a one-sided compared pair never reaches Equal.
		/// </summary>
		public DiffCodes DiffCode
		{
			get
			{
				if (!Compared)
					return DiffCodes.NotCompared;
				if (InMasterOnly)
					return DiffCodes.InMasterOnly;
				if (InTargetOnly)
					return DiffCodes.InTargetOnly;
				if (Equal)
					return DiffCodes.Equal;
				return DiffCodes.NotEqual;
			}
		}

		public int DiffIcon => (int)DiffCode;

		/// <summary>
		/// Adds 10 when the item is checked for sync. A checked pair adds 10 to its DiffCode value,
		/// and an unchecked pair reports the DiffCode value alone.
		/// </summary>
		public int DiffAction => (CheckedForSynchronize ? 10 : 0) + (int)DiffCode;

		/// <summary>
		/// Ranks statuses for display sorting, with NotEqual first (1) and Equal last (4).
		/// NotCompared and any other value get 5.
		/// </summary>
		public static int GetOrderedStatus(DiffCodes diffCode)
		{
			switch (diffCode)
			{
				case DiffCodes.NotEqual:
					return 1;
				case DiffCodes.InTargetOnly:
					return 2;
				case DiffCodes.InMasterOnly:
					return 3;
				case DiffCodes.Equal:
					return 4;
				default:
					return 5;
			}
		}

		/// <summary>
		/// Reverses GetOrderedStatus. A rank of 5, or any other unknown rank, maps back to
		/// NotCompared.
		/// </summary>
		public static DiffCodes GetDIFF_CODESByOrderedStatus(int order)
		{
			switch (order)
			{
				case 1:
					return DiffCodes.NotEqual;
				case 2:
					return DiffCodes.InTargetOnly;
				case 3:
					return DiffCodes.InMasterOnly;
				case 4:
					return DiffCodes.Equal;
				default:
					return DiffCodes.NotCompared;
			}
		}

		public int OrderedStatus => GetOrderedStatus(DiffCode);

		/// <summary>
		/// Gives each class a display rank. Classes not listed, such as AppRole, all share 99.
		/// </summary>
		public int OrderedType
		{
			get
			{
				switch (ObjectClass)
				{
					case SqlObjClass.Database:
						return 0; // none
					case SqlObjClass.Table:
						return 1;
					case SqlObjClass.View:
						return 2;
					case SqlObjClass.Procedure:
						return 3;
					case SqlObjClass.Function:
						return 4;
					case SqlObjClass.Default:
						return 5;
					case SqlObjClass.Synonym:
						return 6;
					case SqlObjClass.Rule:
						return 7;
					case SqlObjClass.User:
						return 8;
					case SqlObjClass.Role:
						return 9;
					case SqlObjClass.Trigger:
						return 10;
					case SqlObjClass.UserDefinedType:
						return 11;
					case SqlObjClass.Assembly:
						return 12;
					case SqlObjClass.FulltextCatalog:
						return 13;
					case SqlObjClass.AsymmetricKey:
						return 14;
					case SqlObjClass.ServerTrigger:
						return 15;
					case SqlObjClass.SymmetricKey:
						return 16;
					case SqlObjClass.Certificate:
						return 17;
					case SqlObjClass.DatabaseTrigger:
						return 18;
					case SqlObjClass.FulltextStoplist:
						return 19;
					case SqlObjClass.ServiceBinding:
						return 20;
					case SqlObjClass.ServiceMessageType:
						return 21;
					case SqlObjClass.ServiceContract:
						return 22;
					case SqlObjClass.Partition:
						return 23;
					case SqlObjClass.SearchProperty:
						return 24;
					case SqlObjClass.ServiceRoute:
						return 25;
					case SqlObjClass.Schema:
						return 26;
					case SqlObjClass.ServiceQueue:
						return 27;
					case SqlObjClass.ServiceEventNotification:
						return 28;
					case SqlObjClass.XmlSchemaCollection:
						return 29;
					case SqlObjClass.ServerEventNotification:
						return 30;
					case SqlObjClass.Sequence:
						return 31;
					case SqlObjClass.SecurityPolicy:
						return 32;

					default:
						return 99;
				}
			}
		}

		/// <summary>
		/// Reverses OrderedType. A rank of 99, or any unlisted number, gives None, so classes in
		/// the default branch of OrderedType do not survive a round trip.
		/// </summary>
		public static SqlObjClass GetTypeByOrderedType(int order)
		{
			switch (order)
			{
				case 0:
					return SqlObjClass.Database;
				case 1:
					return SqlObjClass.Table;
				case 2:
					return SqlObjClass.View;
				case 3:
					return SqlObjClass.Procedure;
				case 4:
					return SqlObjClass.Function;
				case 5:
					return SqlObjClass.Default;
				case 6:
					return SqlObjClass.Synonym;
				case 7:
					return SqlObjClass.Rule;
				case 8:
					return SqlObjClass.User;
				case 9:
					return SqlObjClass.Role;
				case 10:
					return SqlObjClass.Trigger;
				case 11:
					return SqlObjClass.UserDefinedType;
				case 12:
					return SqlObjClass.Assembly;
				case 13:
					return SqlObjClass.FulltextCatalog;
				case 14:
					return SqlObjClass.AsymmetricKey;
				case 15:
					return SqlObjClass.ServerTrigger;
				case 16:
					return SqlObjClass.SymmetricKey;
				case 17:
					return SqlObjClass.Certificate;
				case 18:
					return SqlObjClass.DatabaseTrigger;
				case 19:
					return SqlObjClass.FulltextStoplist;
				case 20:
					return SqlObjClass.ServiceBinding;
				case 21:
					return SqlObjClass.ServiceMessageType;
				case 22:
					return SqlObjClass.ServiceContract;
				case 23:
					return SqlObjClass.Partition;
				case 24:
					return SqlObjClass.SearchProperty;
				case 25:
					return SqlObjClass.ServiceRoute;
				case 26:
					return SqlObjClass.Schema;
				case 27:
					return SqlObjClass.ServiceQueue;
				case 28:
					return SqlObjClass.ServiceEventNotification;
				case 29:
					return SqlObjClass.XmlSchemaCollection;
				case 30:
					return SqlObjClass.ServerEventNotification;
				case 31:
					return SqlObjClass.Sequence;
				case 32:
					return SqlObjClass.SecurityPolicy;

				default:
					return SqlObjClass.None;
			}
		}
		#endregion

		#region CatalogObject Synchronize

		/// <summary>
		/// The class rank decides script order. Keys, users and roles come low, event notifications
		/// come last, and unlisted classes get 40. Rule and Synonym share 33, and Role and AppRole
		/// share 3. Views (190000010) come before procedures (200000010), partitions (205000000)
		/// and triggers (210000000).
		/// </summary>
		public override ulong SequenceOrder
		{
			get
			{
				uint order = 0;

				switch (ObjectClass)
				{
					case SqlObjClass.SymmetricKey:
						order = 1;
						break;
					case SqlObjClass.User:
						order = 2;
						break;
					case SqlObjClass.Role:
						order = 3;
						break;
					case SqlObjClass.AppRole:
						order = 3;
						break;
					case SqlObjClass.AsymmetricKey:
						order = 4;
						break;
					case SqlObjClass.ServiceMessageType:
						order = 5;
						break;
					case SqlObjClass.ServiceContract:
						order = 6;
						break;
					case SqlObjClass.Assembly:
						order = 7;
						break;
					case SqlObjClass.Schema:
						order = 8;
						break;
					case SqlObjClass.XmlSchemaCollection:
						order = 9;
						break;
					case SqlObjClass.UserDefinedType:
						order = 10;
						break;
					case SqlObjClass.ServiceBinding:
						order = 11;
						break;
					case SqlObjClass.FulltextCatalog:
						order = 13;
						break;
					case SqlObjClass.ServiceQueue:
						order = 14;
						break;
					case SqlObjClass.ServiceRoute:
						order = 15;
						break;
					case SqlObjClass.Rule:
						order = 33;
						break;
					case SqlObjClass.Synonym:
						order = 33;
						break;
					case SqlObjClass.Default:
						order = 34;
						break;
					case SqlObjClass.Trigger:
						order = 210000000;
						break;
					case SqlObjClass.Procedure:
						order = 200000010;
						break;
					case SqlObjClass.Partition:
						order = 205000000;
						break;
					case SqlObjClass.View:
						order = 190000010;
						break;
					case SqlObjClass.ServiceEventNotification:
						order = 300000010;
						break;
					default:
						order = 40;
						break;
				}

				// The counter is a uint, so after 4294967295 it wraps to zero instead of throwing.
				// After a wrap, keys within one class can repeat or fall out of order. Each object
				// takes its number at the first read and keeps it.
				if (sequenceOrder == 0)
				{
					unchecked
					{
						anUniqueIncrementingValue = anUniqueIncrementingValue + 1;
					}
					sequenceOrder = anUniqueIncrementingValue;
				}

				// The class rank fills the high 32 bits and the counter the low 32 bits, so
				// objects of the same class still get distinct keys. Example: a View (190000010)
				// that took the number 5 gives 190000010 * 4294967296 + 5, at every read.
				return ((ulong)order * 4294967296ul + sequenceOrder);
			}
		}

		/// <summary>
		/// Returns SQL synctonization script for specific action.
		/// </summary>
		public virtual string SyncScript => SyncScriptInternal();




		/// <summary>
		/// Writes the synchronization script for this object.
		/// </summary>
		/// <param name="script">StreamWriter for script.</param>
		public virtual void BuildSyncScript(StreamWriter script)
		{
			// if only in Destination or forced
			if (InDestinationOnly || (InDestination && EnforceDrop))
			{
				// check compat
				if (CurrentProject.DestinationDatabase.DbVersion >= DbDatabase.VersionSql2005 ||
					CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure ||
					CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					// if schemas then add it to message collection
					if (SqlObjectDestination is Sql2005Schema schema)
					{
						CurrentProject.Warnings.Add(WarningType.DroppingSchema, schema.QualifiedName, schema);
					}
				}
				// The drop is written before the warnings and any create, so a forced drop
				// together with a forced create recreates the object in one script.
				SqlObjectDestination.ScriptDrop(script);
			}

			// detect some special warnings
			WarningDetector.DetectWarnings(this);

			// if only in Source or forced
			if (InSourceOnly || (InSource && EnforceCreate))
			{
				// On Azure targets, assembly-backed modules are skipped by returning from the
				// method. That return also skips the alter section below.
				if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
					|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					if (SqlObjectSource is ISql2005AssemblyModule)
						return;
				}

				// compat
				ScriptCompatibilityLevel origCompat = SqlObjectSource.Formater.Options.ScriptCompatibility;
				// Set when a certificate or asymmetric-key user meets an Azure target. Such a user
				// gets a warning and no create.
				bool userWithCertificate = false;

				// warning about creating users
				if (SqlObjectSource.ObjectClass == SqlObjClass.User)
				{
					if (SqlObjectSource is Sql2005User user)
					{
						if (user.UserTypeCode == Sql2005UserType.UserCert || user.UserTypeCode == Sql2005UserType.UserAsymKey)
						{
							if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
								|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
							{
								CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure, SqlObjectSource.QualifiedName, SqlObjectSource);
								userWithCertificate = true;
							}
						}
					}
					if (!userWithCertificate)
						CurrentProject.Warnings.Add(WarningType.CreateUserWarning, SqlObjectSource.QualifiedName, SqlObjectSource);

					SqlUser userWindows = SqlObjectSource as SqlUser;
					// Windows users and groups that have a login get a guarded CREATE LOGIN on
					// non-Azure targets. The login is escaped two ways: quotes are doubled for the
					// string literal and closing brackets for the identifier. So a'b]c appears as
					// 'a''b]c' in the test and as [a'b]]c] in the create.
					if (userWindows.IsWindowsGroup || userWindows.IsWindowsUser)
					{
						if (!string.IsNullOrEmpty(userWindows.Login))
						{
							if (CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
								&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
							{
								script.Write("IF (NOT EXISTS(select * from master.dbo.syslogins where loginname='{0}')){1}", userWindows.Login.Replace("'", "''"), userWindows.Formater.Cr);
								script.Write("CREATE LOGIN [{0}] FROM WINDOWS{1}", userWindows.Login.Replace("]", "]]"), userWindows.Formater.Cr);
								script.Write("GO{0}", userWindows.Formater.Cr);
							}
							else
							{
								CurrentProject.Warnings.Add(WarningType.LoginForUserCanBeCreatedOnlyInMasterOnlyInAzure, userWindows.Login, SqlObjectSource.QualifiedName, SqlObjectSource);
							}
						}
					}

					// With no login, the compatibility level is lowered to SQL2008 when its
					// numeric value is 110 or more. origCompat, saved above, is written back after
					// the create at the end of this branch.
					if (userWindows.IsWindowsGroup || userWindows.IsWindowsUser)
					{
						if (string.IsNullOrEmpty(userWindows.Login))
						{
							if ((int)userWindows.Formater.Options.ScriptCompatibility >= 110)
							{
								userWindows.Formater.Options.ScriptCompatibility = ScriptCompatibilityLevel.SQL2008;
							}
						}
					}
				}

				// warning about creating of Application Role
				if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole)
				{
					// The default-password warning for application roles is raised only for
					// non-Azure targets.
					if (CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
						&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
					{
						CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword, SqlObjectSource.QualifiedName, SqlObjectSource);
					}
				}

				// script create
				if (!userWithCertificate)
					ScriptCreate(SqlObjectSource, script);

				// restore compat level
				SqlObjectSource.Formater.Options.ScriptCompatibility = origCompat;
			}

			// different but not forced
			if (Different && !EnforceDrop && !EnforceCreate)
			{
				// A CLR module aimed at a pre-2005 or Azure destination gets a warning here, and
				// the alter below is still scripted.
				if (CurrentProject.DestinationDatabase.DbVersion < DbDatabase.VersionSql2005
					&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
					&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
				{
					if (SqlObjectSource is ISql2005AssemblyModule)
					{
						CurrentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, SqlObjectSource.Name, SqlObjectSource);
					}
				}

				if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
					|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					if (SqlObjectSource is ISql2005AssemblyModule)
					{
						CurrentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, SqlHelper.BuildQualifiedName(SqlObjectSource.Owner, SqlObjectSource.Name), SqlObjectSource);
					}
				}

				// warning about creating users
				if (SqlObjectSource.ObjectClass == SqlObjClass.User)
				{
					// The create-user warning is skipped when ANSI is the single difference code.
					if (!(this.Diff.Get().Length == 1 && this.Diff.Get()[0] == Db.CatalogObjects.DiffCode.ANSI))
					{
						bool userWithCertificateInAzure = false;
						if (SqlObjectSource is Sql2005User user)
						{
							if (user.UserTypeCode == Sql2005UserType.UserCert || user.UserTypeCode == Sql2005UserType.UserAsymKey)
							{
								if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
									|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
								{
									CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure, SqlObjectSource.QualifiedName, SqlObjectSource);
									userWithCertificateInAzure = true;
								}
							}
						}
						if (!userWithCertificateInAzure)
							CurrentProject.Warnings.Add(WarningType.CreateUserWarning, SqlObjectSource.QualifiedName, SqlObjectSource);
					}
				}

				// warning about creating of Application Role
				if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole)
				{
					if (CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
						&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
					{
						CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword, SqlObjectSource.QualifiedName, SqlObjectSource);
					}
				}
				// alter script
				ScriptAlter(out string before, out string after);
				// Writes the before part and then the after part, back to back, into the one
				// stream.
				script.Write(before);
				script.Write(after);
			}
		}

		#endregion

		public string FriendlyFullName
		{
			get
			{
				// Shows one qualified name when only one side exists or when both names and owners
				// match. Otherwise it shows "master / target".
				if (InMasterOnly)
				{
					return QualifiedName1;
				}
				if (InTargetOnly)
				{
					return QualifiedName2;
				}
				if (Name1 == Name2 && Owner1 == Owner2)
				{
					return QualifiedName1;
				}
				return QualifiedName1 + " / " + QualifiedName2;
			}
		}

		/// <summary>
		/// Returns true if items are different.
		/// </summary>
		protected override bool DifferInternal => different;

		#region Diff

		/// <summary>
		/// OnDifferenceDetector delegate.
		/// </summary>
		protected event DelegateOnDetectDifferences differenceDetector;

		/// <summary>
		/// Initializes differenceDetector delegate with proper function for DifferenceDetector.
		/// </summary>
		protected void InitDifferenceDetector()
		{
			// Assigns rather than adds, so a second call replaces the handler instead of chaining
			// it.
			differenceDetector = DifferenceDetector.CreateDifferenceDetector(ObjectClass);
		}

		/// <summary>
		/// Compares items.
		/// </summary>
		/// <returns>True if comparison succeeds.</returns>
		public override bool Compare()
		{
			// Always returns true. One-sided pairs are marked compared and not different, and keep
			// their current Diff. Only pairs present on both sides run the detector.
			Compared = true;
			different = false;
			if (InBoth)
			{
				Diff = differenceDetector(this);
				different = Diff.HasDifferences;
			}
			return true;
		}

		#endregion

		#region Diff X-Arc

		public DiffItem Diff
		{
			get { return this.diff; }
			set { this.diff = value; }
		}

		#endregion

		#region Checkmarks X-Arc

		/// <summary>
		/// XML with values for checkmarks.
		/// </summary>
		public override string CheckedAsXml => string.Format(CultureInfo.InvariantCulture, "<object Owner=\"{0}\" Name=\"{1}\" Compare=\"{2}\" Sync=\"{3}\"/>",
						  XmlHelper.XmlEncode(Owner), XmlHelper.XmlEncode(Name),
						  CheckedForComparison ? "1" : "0",
						  CheckedForSynchronize ? "1" : "0");

		/// <summary>
		/// CheckedForSynchronize checkmark for specific item(objects related). When set it influences on selected objects.
		/// </summary>
		public override bool CheckedForSynchronize
		{
			get
			{
				// Reads true only when the catalog allows syncing this object and the base flag is
				// set. When syncing is not allowed, a set is silently dropped.
				return StructureCatalog.AllowSync(this) && base.CheckedForSynchronize;
			}
			set
			{
				if (StructureCatalog.AllowSync(this))
				{
					base.CheckedForSynchronize = value;
				}
			}
		}

		#endregion

		#region Sort

		/// <summary>
		/// Uses the destination object's Order when it is nonzero and SequenceOrder otherwise, then
		/// negates it so an ascending sort drops higher-ordered objects first. Order 7 gives -7.
		/// </summary>
		public long DropOrder
		{
			get
			{
				long order = (InDestination) ? (DestinationObject as SqlObject).Order : 0;
				order = (order == 0) ? (long)SequenceOrder : order;
				return order * -1;
			}
		}

		/// <summary>
		/// The positive counterpart of DropOrder, using the source object's Order and falling back
		/// to SequenceOrder when that is 0.
		/// </summary>
		public long CreateOrder
		{
			get
			{
				long order = (InSource) ? (SourceObject as SqlObject).Order : 0;
				return order == 0 ? (long)SequenceOrder : order;
			}
		}

		/// <summary>
		/// Check if object need force to drop and recreate
		/// </summary>
		public bool NeedRecreate
		{
			// True only for procedures whose native-compilation setting differs between source and
			// destination. A side that is not a Sql2014Procedure counts as not natively compiled.
			// For procedures both sides are read, and the source and destination getters throw on
			// a missing side.
			get
			{
				switch (ObjectClass)
				{
					case SqlObjClass.Procedure:
						{
							var sourceObject = SqlObjectSource as Sql2014Procedure;
							var destinationObject = SqlObjectDestination as Sql2014Procedure;
							//it`s not supported to change and native compile object, it is necessary to drop and recreate when sync
							bool isNativeCompilSourceObjec = (sourceObject != null && sourceObject.UsesNativeCompilation);
							bool isNativeCompilDestinationObject = (destinationObject != null && destinationObject.UsesNativeCompilation);
							if (isNativeCompilSourceObjec != isNativeCompilDestinationObject)
								return true;

							return false;
						}
					default:
						break;
				}

				return false;
			}
		}

		#endregion

		/// <summary>
		/// EnforceDrop property.
		/// </summary>
		public bool EnforceDrop
		{
			get
			{
				return enforceDrop;
			}
			set
			{
				enforceDrop = value;
			}
		}

		/// <summary>
		/// EnforceCreate property.
		/// </summary>
		public bool EnforceCreate
		{
			get
			{
				return enforceCreate;
			}
			set
			{
				enforceCreate = value;
			}
		}

		/// <summary>
		/// if object is system object for both objects.
		/// </summary>
		public bool IsSystemObject => m_isSystemObject;

		#region Permissions


		/// <summary>
		/// This function will alter owner for specific(obj1/obj2) object.
		/// </summary>
		/// <param name="obj1">Object to modify authorization to.</param>
		/// <param name="obj2">Object to modify authorization to.</param>
		/// <param name="alterScript">Generated alter script.</param>
		/// <returns>True if succeeds.</returns>
		internal virtual bool AlterAuthorization(object obj1, object obj2, out string alterScript)
		{
			// Renders the ALTER AUTHORIZATION text into a string. Schema-scoped objects are
			// skipped when IgnoreAuthorization is set, and server-scoped ones are not. The text is
			// read only when the object reports success, and the method returns true either way.
			alterScript = "";
			if (obj1 is Sql2005SchemaScopedObject sschemaScoped)
			{
				if (CurrentProject.Options.IgnoreAuthorization == false)
				{
					var std = new MemoryStream();
					var sw = new StreamWriter(std, CurrentProject.Options.ScriptEncoding);
					bool ret = sschemaScoped.AlterAuthorization(obj2, sw);
					if (ret)
					{
						sw.Flush();
						ScriptFormatProvider.MemoryStreamToString(std, out alterScript);
					}
					sw.Close();
				}
			}
			else
			{
				if (obj1 is Sql2005ServerScopedObject)
				{
					var std = new MemoryStream();
					var sw = new StreamWriter(std, CurrentProject.Options.ScriptEncoding);
					bool ret = (obj1 as Sql2005ServerScopedObject).AlterAuthorization(sw);
					if (ret)
					{
						sw.Flush();
						ScriptFormatProvider.MemoryStreamToString(std, out alterScript);
					}
					sw.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// This function will alter owner for specific(obj1/obj2) object.
		/// </summary>
		/// <param name="obj1">Object to modify authorization to.</param>
		/// <param name="obj2">Object to modify authorization to.</param>
		/// <param name="alterScript">Output script.</param>
		/// <returns>True if succeeds.</returns>
		internal virtual bool AlterAuthorization(object obj1, object obj2, StreamWriter alterScript)
		{
			// Tries the schema-scoped interface first, then server-scoped, then Sql2005Schema, and
			// returns the result of the first match. An object of none of these types returns true
			// with nothing written. This overload does not consult IgnoreAuthorization.
			if (obj1 is ISql2005SchemaScopedObject sschemaScoped)
			{
				return sschemaScoped.AlterAuthorization(obj2, alterScript);
			}
			if (obj1 is Sql2005ServerScopedObject sserverScoped)
			{
				return sserverScoped.AlterAuthorization(alterScript);
			}
			if (obj1 is Sql2005Schema schema)
			{
				return schema.AlterAuthorization(alterScript);
			}
			return true;
		}

		/// <summary>
		/// This function will drop permissions that have no similiar 
		/// re-presentatives on the other object.
		/// </summary>
		internal void DropDifferentPermission(StreamWriter script)
		{
			// For each destination permission with no equal source permission, as judged by
			// ComparisonHelper.IsPermissionsEqual, adds a drop summary and writes the drop. Only
			// SqlPermission entries are dropped. The check is a nested scan over both lists, and
			// it needs both sides present.
			if (SqlObject1 != null && SqlObject2 != null)
			{
				foreach (SqlSubObject op in SqlObjectDestination.Permissions)
				{
					bool found = false;
					foreach (SqlSubObject np in SqlObjectSource.Permissions)
					{
						if (ComparisonHelper.IsPermissionsEqual(np, op, this))
						{
							found = true;
							break;
						}
					}
					if (found == false)
					{
						if (op is SqlPermission permission)
						{
							string sumary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropPermissionOnFor, SqlObjectDestination.ObjectClassName.ToLower(CultureInfo.InvariantCulture), SqlObjectDestination.QualifiedName, permission.UserName, permission.PermissionTypeText);
							Summary summaryObj = new Summary(sumary, ScriptActionType.Any, SqlObjectDestination);
							CurrentProject.Summaries.Add(summaryObj);
							summaryObj.UpdateSubOrder();

							op.ScriptDrop(script);
						}
					}
				}
			}
		}

		/// <summary>
		/// This function will create the permissions that have no similar 
		/// re-presentatives on the this object.
		/// </summary>
		internal void CreateDifferentPermission(StreamWriter script)
		{
			// The mirror of DropDifferentPermission. Each source permission with no equal
			// destination permission gets an Add summary and its create script.
			if (SqlObject1 != null && SqlObject2 != null)
			{
				foreach (SqlSubObject np in SqlObjectSource.Permissions)
				{
					bool found = false;

					foreach (SqlSubObject kp in SqlObjectDestination.Permissions)
					{
						if (ComparisonHelper.IsPermissionsEqual(np, kp, this))
						{
							found = true;
							break;
						}
					}

					if (!found)
					{
						if (np is SqlPermission permission)
						{
							string sumary = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryAddPermissionOnTo, SqlObjectSource.ObjectClassName.ToLower(CultureInfo.InvariantCulture), SqlObjectSource.QualifiedName, permission.UserName, permission.PermissionTypeText);
							Summary summaryObj = new Summary(sumary, ScriptActionType.Add, SqlObjectSource);
							CurrentProject.Summaries.Add(summaryObj);
							summaryObj.UpdateSubOrder();

							np.ScriptCreate(script);
						}
					}
				}
			}
		}
		#endregion

		static bool InComment(string body, int index)
		{
			if (index < 0 || index >= body.Length)
			{
				return false;
			}

			int lineStartIndex = body.LastIndexOf(Environment.NewLine, index, StringComparison.Ordinal);
			if (lineStartIndex == -1)
			{
				lineStartIndex = 0;
			}

			if (body.IndexOf("--", lineStartIndex, index - lineStartIndex, StringComparison.Ordinal) != -1)
			{
				return true;
			}

			int MultiLineCommenStartInd = body.LastIndexOf("/*", index, StringComparison.Ordinal);
			if (MultiLineCommenStartInd != -1 && body.IndexOf("*/", MultiLineCommenStartInd, index - MultiLineCommenStartInd, StringComparison.Ordinal) == -1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds, ignoring case, the first "with schemabinding" outside a comment; the loop
		/// restarts one character past each hit that lies inside one. If a comma follows after any
		/// whitespace, the phrase minus "with " is removed together with the comma. "WITH
		/// SCHEMABINDING, ENCRYPTION" becomes "WITH", two spaces and "ENCRYPTION". Otherwise the 18
		/// characters of the phrase are removed.
		/// </summary>
		internal static void RemoveSchemaBinding(ref string body)
		{
			int ind = -1;
			do
			{
				ind = ind + 1;
				ind = body.IndexOf("with schemabinding", ind, StringComparison.OrdinalIgnoreCase);
			} while (ind != -1 && InComment(body, ind));

			if (ind != -1)
			{
				int i = ind + 18;
				while (Char.IsWhiteSpace(body, i))
				{
					++i;
				}

				if (body[i] == ',')
				{
					body = body.Remove(ind + 5, i - (ind + 5) + 1);
				}
				else
				{
					body = body.Remove(ind, 18);
				}
			}
		}

		/// <summary>
		/// Preview of definition of object from source.
		/// </summary>
		public override string MasterDdl
		{
			get
			{
				(CurrentProject.Structure as CatalogObject).MasterScripter.Script(ObjectClass, SqlObject1.Owner, SqlObject1.Name, out string ddl);
				return ddl;
			}
		}
		/// <summary>
		/// Preview of definition of object from destination.
		/// </summary>
		public override string TargetDdl
		{
			get
			{
				(CurrentProject.Structure as CatalogObject).TargetScripter.Script(ObjectClass, SqlObject2.Owner, SqlObject2.Name, out string ddl);
				return ddl;
			}
		}

		/// <summary>
		/// Handles one unbind action from a related object. A bound sub-object is dropped in before
		/// and, when this pair is equal or different, recreated in after. A view or function is
		/// scripted as an ALTER without schemabinding, and may be rebound afterwards. The ref
		/// strings are extended, never replaced.
		/// </summary>
		protected void UnbindSchemaBindingObject(ScriptAction action, ref string before, ref string after, ref bool needAdditionalProcessing)
		{
			if (action.SubObject is SqlBoundObject subObject)
			{
				string scr = "";
				subObject.ScriptDrop(out scr);
				before += scr;
				if (this.Equal || this.Different)
				{
					subObject.ScriptCreate(out scr);
					after += scr;
				}
			}
			else
			{
				if (action.ScriptObject != null && action.SqlScriptObject != null &&
					 (action.SqlScriptObject.ObjectClass == SqlObjClass.View || action.SqlScriptObject.ObjectClass == SqlObjClass.Function))
				{
					if (action.SqlScriptObject is SqlCommentedObject sqlCommentObj)
					{
						// Unbinding happens unless the related object exists only in the
						// destination and is included in the sync, and it is also skipped when
						// that object is force dropped.
						if (action.ScriptObject.InDestinationOnly == false || action.ScriptObject.IncludeInSyncScript == false)
						{
							if (action.ScriptObject.enforceDrop == false)
							{
								//perform unbind action - before we need script just alter without schemabinding
								//then perform bind action - before need script create with schemabinding.
								//for view with index the bind action should be perform before the actions for index, 
								//else alter objects with index will end up with error

								bool b = sqlCommentObj.Body.Formater.Options.CheckForExistence;
								// Existence checks are off while the unbind ALTER is scripted, and
								// their value is restored right after.
								sqlCommentObj.Body.Formater.Options.CheckForExistence = false;
								MemoryStream s = new MemoryStream();
								StreamWriter os = new StreamWriter(s);
								sqlCommentObj.Body.ScriptAlter(sqlCommentObj.Body, os);
								os.Flush();
								s.Seek(0, SeekOrigin.Begin);
								string ret = String.Empty;
								ScriptFormatProvider.MemoryStreamToString(s, out ret);
								RemoveSchemaBinding(ref ret);
								// Recorded on this instance, whose Synchronize is running, so its
								// later destination drop leaves out indexes and statistics.
								isUnbinded = true;
								os.Close();
								sqlCommentObj.Body.Formater.Options.CheckForExistence = b;

								//enter script only when unbinding action is perform
								before = before + ret;

								string unbind = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryUnbindingEx, sqlCommentObj.Owner, sqlCommentObj.Name);
								Summary summaryObj = new Summary(unbind, GuiStrings.SummaryUnbinding, sqlCommentObj, null);
								summaryObj.SubOrder = 2;
								// The summary is added with placement argument 1 and SubOrder 2.
								// The project's summary list uses these to decide where it
								// appears.
								CurrentProject.Summaries.Add(summaryObj, 1);

								if (action.ScriptObject != null)
								{
									// Rebinding is added only when the related object is equal, or
									// when its differences include neither ANSI nor Body.
									if (action.ScriptObject.Equal || (!action.ScriptObject.Diff.Get(Db.CatalogObjects.DiffCode.ANSI) && !action.ScriptObject.Diff.Get(Db.CatalogObjects.DiffCode.Body)))
									{
										b = sqlCommentObj.Body.Formater.Options.CheckForExistence;
										sqlCommentObj.Body.Formater.Options.CheckForExistence = false;
										string script = string.Empty;
										bool include = sqlCommentObj.Body.Formater.Options.IncludeError;
										bool useblank = sqlCommentObj.Body.Formater.Options.UseBlankDelimiter;
										sqlCommentObj.Body.Formater.Options.IncludeError = false;
										// Error handling is turned off and the blank delimiter on
										// while the rebind ALTER is scripted. EncloseInExecuteSql
										// then wraps that text, and both flags are restored
										// immediately.
										sqlCommentObj.Body.Formater.Options.UseBlankDelimiter = true;
										sqlCommentObj.Body.ScriptAlter((sqlCommentObj).Body, out script);
										script = sqlCommentObj.Body.Formater.EncloseInExecuteSql(script);
										sqlCommentObj.Body.Formater.Options.IncludeError = include;
										sqlCommentObj.Body.Formater.Options.UseBlankDelimiter = useblank;
										s = new MemoryStream();
										os = new StreamWriter(s);
										if (action.ScriptObject.Equal)
										{
											var sqlView = action.SqlScriptObject as SqlView;
											// Only an equal view with indexes gets them recreated
											// here, appended after the rebind text in the same
											// after script.
											if (sqlView != null && sqlView.Indexes.Count > 0)
											{
												sqlView.ScriptCreateIndexes(os);
											}
										}
										os.Flush();
										s.Seek(0, SeekOrigin.Begin);
										ret = String.Empty;
										ScriptFormatProvider.MemoryStreamToString(s, out ret);
										os.Close();
										sqlCommentObj.Body.Formater.Options.CheckForExistence = b;

										after += script + ret;

										string bind = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryBindingEx, sqlCommentObj.Owner, sqlCommentObj.Name);
										Summary summaryObj1 = new Summary(bind, GuiStrings.SummaryBinding, sqlCommentObj, null);
										summaryObj1.SubOrder = 2;
										CurrentProject.Summaries.Add(summaryObj1, 1);
									}
								}

							}
						}
						// Set for every commented view or function that reaches this point, even
						// when the conditions above added no text.
						needAdditionalProcessing = true;
					}
				}
			}
		}

		/// <summary>
		/// Called with the source as obj1 and the destination as obj2. When the classes match and
		/// the names differ under ordinal comparison, it emits sp_rename on the destination name
		/// under the source owner, because the schema transfer comes first in before_extra. So
		/// source dbo.Orders and destination sales.Order2 rename Order2 in dbo to Orders.
		/// </summary>
		private string GenerateRenameScriptForObject(ISqlObject obj1, ISqlObject obj2)
		{
			var record = string.Empty;

			if ((obj1 != null) && (obj2 != null))
			{
				if ((obj1.ObjectClass == obj2.ObjectClass) &&
					(string.Compare(obj1.Name, obj2.Name, StringComparison.Ordinal) != 0))
				{
					#region REFORM

					record = string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename N'{0}.{1}', N'{2}'{3}",
						SqlHelper.SquareQuoted(obj1.Owner)?.Replace("'", "''"),
						SqlHelper.SquareQuoted(obj2.Name)?.Replace("'", "''"),
						obj1.Name.Replace("'", "''"),
						obj1.Formater.Delimiter);

					#endregion REFORM
					string plgRenameStr = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryRenameTo,
						GetQualifiedName(obj1.Owner, obj2.Name), obj1.Name,
						obj1.ObjectClassName.ToLower(System.Globalization.CultureInfo.InvariantCulture));
					Summary summaryObj = new Summary(plgRenameStr, GuiStrings.SummaryRename, SourceObject as SqlObject, null);
					summaryObj.SubOrder = int.MinValue + 1; //min order should be -2147483647
					CurrentProject.Summaries.Add(summaryObj, -1);

				}
			}
			return record;
		}

		/// <summary>
		/// When the owners differ, moves the destination object into the source's schema. Above
		/// SQL2000 it uses ALTER SCHEMA ... TRANSFER, escaping brackets in the owner identifier. At
		/// SQL2000 or below it uses sp_changeobjectowner, escaping quotes in both string arguments.
		/// Source owner sales with destination dbo.T gives "ALTER SCHEMA [sales] TRANSFER" followed
		/// by the destination's qualified name.
		/// </summary>
		private string GenerateAlterSchemaScriptForObject(ISqlObject obj1, ISqlObject obj2)
		{
			var record = string.Empty;

			if ((obj1 != null) && (obj2 != null))
			{
				if (obj1.ObjectClass == obj2.ObjectClass)
				{
					if ((int)CurrentProject.SynchronizeCompatibilityLevel > (int)ScriptCompatibilityLevel.SQL2000)
					{
						if (string.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
						{
							record = string.Format(CultureInfo.InvariantCulture, "ALTER SCHEMA [{0}] TRANSFER {1}{2}",
								obj1.Owner?.Replace("]", "]]"),
								obj2.QualifiedName,
								obj2.Formater.Delimiter);

							string plgAlterSchemaForTo = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryAlterSchemaForTo, obj2.QualifiedName, obj1.Owner,
								obj1.ObjectClassName.ToLower(CultureInfo.InvariantCulture));

							Summary summaryObj = new Summary(plgAlterSchemaForTo, GuiStrings.SummaryAlterSchema, SqlObjectSource, null);

							summaryObj.SubOrder = int.MinValue; //need to be int MinValue
							CurrentProject.Summaries.Add(summaryObj, -11);
						}
					}
					else
					{
						if (string.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
						{
							#region Reform
							record = string.Format(CultureInfo.InvariantCulture, "EXEC sp_changeobjectowner N'{0}', N'{1}'{2}",
								obj2.QualifiedName?.Replace("'", "''"),
								obj1.Owner?.Replace("'", "''"),
								obj2.Formater.Delimiter);
							#endregion Reform

							string plgChangeOwnerForTo = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryChangeOwnerForTo, obj2.QualifiedName, obj1.Owner,
								obj1.ObjectClassName.ToLower());

							Summary summaryObj = new Summary(plgChangeOwnerForTo, GuiStrings.SummaryChangeOwner, SqlObjectSource, null);

							summaryObj.SubOrder = int.MinValue; //need to be int MinValue
							CurrentProject.Summaries.Add(summaryObj, -11);
						}
					}
				}
			}

			return record;
		}

		internal void GenerateWarningsForExtendedPropertiesAzure()
		{
			// Warns only for Azure destinations, and only when the source has extended properties
			// that the formatter does not ignore.
			if (
				CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
				|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
			{
				if (InSource && SqlObjectSource.ExProperties.Count > 0 && !SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
				{
					CurrentProject.Warnings.Add(WarningType.CannotSyncExtPropertiesToAzure, SqlObjectSource.QualifiedName, SqlObjectSource);
				}
			}
		}

		private static bool UseDecry(ISqlObject obj)
		{
			// Ignores its argument and returns the static CoreProject.UseDecry2005 flag.
			bool res = false;

			if (CoreProject.UseDecry2005)
				res = true;

			return res;
		}

		/// <summary>
		/// Returns SQL synctonization script for specific action.
		/// </summary>
		/// <param name="before">Script executes before alter.</param>
		/// <param name="after">Script executes after alter.</param>
		/// <returns>True if succeeds.</returns>
		public virtual Boolean Synchronize(out string before, out string after)
		{
			// Builds before (drops and pre-alter text) and after (creates and post-alter text) for
			// one object. Control runs through rename and transfer prep, dependent actions, then
			// the drop, create and alter branches. Every exit after the prep goes through
			// restoreNameOwner, which puts back the name and owner the destination borrowed.
			string drop = "";
			string create = "";
			string before_extra = "";
			string destOwner = "";
			string destMappedOwner = "";
			string destName = "";
			bool chang_owner = false;
			before = "";
			after = "";

			#region X-Project-Architecture
			// Copies the type's Order onto its TableTypeObject, so both sort at the same place.
			if ((SqlObjectCore1 != null) && (SqlObjectCore1 is Sql2008Type))
			{
				Sql2008Type sqlType = SqlObjectCore1 as Sql2008Type;
				if (sqlType.TableTypeObject != null)
				{
					sqlType.TableTypeObject.Order = this.SqlObjectCore1.Order;
				}
			}

			if ((SqlObjectCore2 != null) && (SqlObjectCore2 is Sql2008Type))
			{
				Sql2008Type sqlType = SqlObjectCore2 as Sql2008Type;
				if (sqlType.TableTypeObject != null)
				{
					sqlType.TableTypeObject.Order = this.SqlObjectCore2.Order;
				}
			}
			#endregion

			#region RunningWarnings
			// When the warning detector reports false, no script is produced and before and after
			// stay empty.
			if (!WarningDetector.DetectWarnings(this))
			{
				return true;
			}
			#endregion


			#region Sync           

			// Also enters for pairs whose source and destination names differ under ordinal
			// comparison, such as "orders" against "Orders", even when Compare found no
			// difference.
			if (Different || (InBoth && string.Compare(SqlObjectSource.Name, SqlObjectDestination.Name, StringComparison.Ordinal) != 0))
			{
				// Skipped when the object will be dropped and created anyway, whether forced or
				// recreated by AlterHelper.
				if (!(EnforceDrop || EnforceCreate || AlterHelper.IsNotTextualAndWillBeRecreated(this)))
				{
					if (CurrentProject.Options.CheckDifferencesInNameOwner && InBoth)
					{
						// A source without a positive Order inherits the destination's Order
						// before the names are swapped.
						if (SqlObjectSource.Order <= 0)
							SqlObjectSource.Order = SqlObjectDestination.Order;

						// Saved so that restoreNameOwner can put the destination object back after
						// scripting.
						destOwner = SqlObjectDestination.Owner;
						destMappedOwner = SqlObjectDestination.MappedOwner;
						destName = SqlObjectDestination.Name;
						// The transfer goes into before_extra ahead of the rename. before_extra is
						// put in front of before only at restoreNameOwner, so these statements
						// lead the final before script.
						string alterSchemaScript = GenerateAlterSchemaScriptForObject(SqlObjectSource, SqlObjectDestination);
						if (!string.IsNullOrEmpty(alterSchemaScript))
						{
							before_extra = before_extra + alterSchemaScript;
						}
						string renameScript = GenerateRenameScriptForObject(SqlObjectSource, SqlObjectDestination);
						if (!string.IsNullOrEmpty(renameScript))
						{
							before_extra = before_extra + renameScript;
						}

						// The destination is made to look like the source: it takes the source
						// schema, and both sides get the source schema name as MappedOwner.
						// Non-schema-scoped objects copy the source owner instead.
						if (SqlObjectDestination is ISql2005SchemaScopedObject)
						{
							(SqlObjectDestination as ISql2005SchemaScopedObject).Schema = (SqlObjectSource as ISql2005SchemaScopedObject).Schema;

							(SqlObjectSource as ISql2005SchemaScopedObject).MappedOwner = (SqlObjectSource as ISql2005SchemaScopedObject).SchemaName;
							(SqlObjectDestination as ISql2005SchemaScopedObject).MappedOwner = (SqlObjectSource as ISql2005SchemaScopedObject).SchemaName;
						}
						else
						{
							SqlObjectSource.MappedOwner = SqlObjectDestination.Owner = SqlObjectSource.Owner;
						}

						// From here until the chang_owner block at the end, the destination object
						// carries the source name. The early exits in between go to that block.
						SqlObjectDestination.Name = SqlObjectSource.Name;
						chang_owner = true;
					}
				}
			}

			#region Manage Owners

			// With owner management on, warns when the object's owner is neither dbo nor the
			// destination's current user.
			if (CurrentProject.Options.StructureSynchronizationOwners.ManageOwners && CurrentProject.Options.StructureSynchronizationOwners.OwnersIncludingType != IncludingOwners.None)
			{
				SqlObject obj = null;
				if (InDestinationOnly)
					obj = SqlObjectDestination;
				else if (InSource)
					obj = SqlObjectSource;

				if (obj.Owner != "dbo" && obj.Owner != CurrentProject.DestinationDatabase.CurrentUser)
					CurrentProject.Warnings.Add(WarningType.ExcludeOwnersMayFail, obj.QualifiedName, obj);
			}

			#endregion
			string sTempBeforeScript = string.Empty;
			string sTempAfterScript = string.Empty;
			// The project compatibility level, saved here and restored on the last line, after
			// restoreNameOwner.
			var verTemp = CurrentProject.Options.ScriptCompatibility;
			// Walks actions on related objects. Column drops, XML collection unbinds, column adds,
			// whole-object creates and unbinds that UnbindSchemaBindingObject flags all lead to
			// this object's own drop, create and alter branches. If none occurred, control jumps
			// straight to restoreNameOwner.
			if (DependentActions.List.Count > 0)
			{
				bool containsActionsThatRequireEnforceCreate = false;
				foreach (ScriptAction subAction in DependentActions.List.Values)
				{
					switch (subAction.ActionType)
					{
						case ScriptActionType.Drop:
							if (subAction.SubObject != null && subAction.SubObject is SqlColumn)
							{
								containsActionsThatRequireEnforceCreate = true;

								// Column drops are scripted against the source table when the
								// table exists on both sides, and the destination table otherwise,
								// with existence checks forced on for that call.
								if (subAction.ScriptObject is CatalogTable catalogTable && catalogTable.InDestination)
								{
									SqlTable table = catalogTable.InSource ? catalogTable.TableSource : catalogTable.TableDestination;

									bool checkForExistence = subAction.SubObject.Formater.Options.CheckForExistence;
									subAction.SubObject.Formater.Options.CheckForExistence = true;

									before += ColumnsAlterHelper.SyncScriptDrop(table, subAction.SubObject as SqlColumn);

									subAction.SubObject.Formater.Options.CheckForExistence = checkForExistence;
								}
							}
							else if (subAction.SubObject != null)
							{
								// Other sub-objects, and script objects with no sub-object, are
								// dropped plainly into before.
								string scr = "";
								subAction.SubObject.ScriptDrop(out scr);
								before += scr;
							}
							else if (subAction.SqlScriptObject != null)
							{
								string scr = "";
								subAction.SqlScriptObject.ScriptDrop(out scr);
								before += scr;
							}
							break;
						case ScriptActionType.Unbind:
							// Only for XML schema collections. Every destination column bound to
							// the collection held in sourceObject is altered, in
							// sTempBeforeScript, to its definition without the collection, after
							// its XML index is dropped.
							if (objectClass == SqlObjClass.XmlSchemaCollection)
							{
								containsActionsThatRequireEnforceCreate = true;

								if (InBoth)
								{
									Sql2005XmlSchemaCollection sourceObject = SqlObjectDestination as Sql2005XmlSchemaCollection;
									if (subAction.SqlScriptObject != null && subAction.ScriptObject != null && sourceObject != null)
									{
										if (subAction.ScriptObject is CatalogTable outScriptObj)
										{
											if (outScriptObj.InBoth)
											{
												SqlTable destinationTable = outScriptObj.TableDestination;
												if (destinationTable != null)
												{
													List<Sql2005Column> columns = new List<Sql2005Column>();
													List<Sql2005XmlIndex> prim_indexList = new List<Sql2005XmlIndex>();
													foreach (SqlColumn tColumn in destinationTable.Columns)
													{
														if (tColumn is Sql2005Column col)
														{
															if (col.XmlCollectionId == sourceObject.Id)
															{
																columns.Add(col);
															}
														}
													}
													if (columns.Count > 0)
													{
														foreach (Sql2005Column column in columns)
														{
															string collectionName = column.XmlCollectionName;
															// XmlCollectionName is cleared so that
															// column.Definition scripts the column without its
															// collection. The name is restored right after,
															// before the re-typing text is built.
															column.XmlCollectionName = string.Empty;
															Sql2005XmlIndex pIndex = null;
															// Takes the first XML index on the same column id.
															// Only that one is dropped and recreated.
															foreach (Sql2005XmlIndex fi in ((Sql2005Table)destinationTable).XmlIndexes)
															{
																if (fi.ColumnId == column.ColumnId)
																{
																	pIndex = fi;
																	break;
																}
															}

															if (pIndex != null)
															{
																sTempBeforeScript += string.Format(CultureInfo.InvariantCulture, "IF ({0})\r\n", pIndex.ExistsStatement);
																sTempBeforeScript += string.Format(
																	CultureInfo.InvariantCulture, "\tDROP INDEX {0} ON {1}{2}", pIndex.QualifiedName, destinationTable.QualifiedName, column.Formater.Delimiter);

															}

															sTempBeforeScript += string.Format(CultureInfo.InvariantCulture, "IF ({0})\r\n", destinationTable.ExistsStatement);
															sTempBeforeScript += string.Format(CultureInfo.InvariantCulture, "\tALTER TABLE {0}\r\n\tALTER COLUMN {1}{2}", destinationTable.QualifiedName, column.Definition,
																column.Formater.Delimiter);

															column.XmlCollectionName = collectionName;

															#region Enforce Create

															if (outScriptObj.NeedFullRecreate == false && outScriptObj.EnforceDrop == false)
															{
																sTempAfterScript += string.Format(CultureInfo.InvariantCulture, "IF ({0})\r\n", destinationTable.ExistsStatement);
																sTempAfterScript += string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0}\r\n\tALTER COLUMN {1}{2}",
																	destinationTable.QualifiedName, column.Definition, column.Formater.Delimiter);

																if (pIndex != null)
																{
																	// The index is recreated only if it is missing,
																	// inside a BEGIN...END block, with the blank
																	// delimiter on and print statements and comments
																	// off. All three options are restored after
																	// scripting.
																	sTempAfterScript += string.Format(CultureInfo.InvariantCulture, "IF NOT ({0})\r\nBEGIN\r\n", pIndex.ExistsStatement);
																	string indscript = string.Empty;
																	bool ublank = pIndex.Formater.Options.UseBlankDelimiter;
																	pIndex.Formater.Options.UseBlankDelimiter = true;
																	bool spresPrintST = pIndex.Formater.Options.SuppressPrintStatements;
																	pIndex.Formater.Options.SuppressPrintStatements = true;
																	bool SuppCommet = pIndex.Formater.Options.SuppressComments;
																	pIndex.Formater.Options.SuppressComments = true;
																	pIndex.ScriptCreate(out indscript);
																	pIndex.Formater.Options.UseBlankDelimiter = ublank;
																	pIndex.Formater.Options.SuppressComments = SuppCommet;
																	pIndex.Formater.Options.SuppressPrintStatements = spresPrintST;

																	sTempAfterScript += indscript;
																	sTempAfterScript += string.Format(CultureInfo.InvariantCulture, "END\r\nGO\r\n");
																}
															}

															#endregion Enforce Create
														}
													}
												}
											}
										}
									}
								}

								// This break ends the case for XML collections, so
								// UnbindSchemaBindingObject runs only for other classes.
								break;
							}

							UnbindSchemaBindingObject(subAction, ref before, ref after, ref containsActionsThatRequireEnforceCreate);
							break;
						case ScriptActionType.Create:
							// Column adds go to sTempAfterScript, which ends up at the very end of
							// after. Existence checks are forced on for the call.
							if (subAction.SubObject != null && subAction.SubObject is SqlColumn)
							{
								containsActionsThatRequireEnforceCreate = true;

								if (subAction.ScriptObject is CatalogTable outScriptObj && outScriptObj.InDestination)
								{
									SqlTable table = outScriptObj.InSource ? outScriptObj.TableSource : outScriptObj.TableDestination;
									bool suppressWarn = subAction.SubObject.Formater.Options.CheckForExistence;
									subAction.SubObject.Formater.Options.CheckForExistence = true;
									sTempAfterScript += ColumnsAlterHelper.SyncScriptAdd(table, subAction.SubObject as SqlColumn, outScriptObj);
									subAction.SubObject.Formater.Options.CheckForExistence = suppressWarn;
								}
							}
							else if (subAction.SubObject == null && subAction.SqlScriptObject != null)
							{
								containsActionsThatRequireEnforceCreate = true;

								string scr = "";
								bool tmp = subAction.SqlScriptObject.Formater.Options.CheckForExistence;
								subAction.SqlScriptObject.Formater.Options.CheckForExistence = true;
								ScriptCreate(subAction.SqlScriptObject, out scr);
								subAction.SqlScriptObject.Formater.Options.CheckForExistence = tmp;
								after += scr;
							}
							break;
					}
				}

				if (!containsActionsThatRequireEnforceCreate)
				{
					// Jumping here skips the drop, create and alter branches and the sTemp
					// splicing, which are empty on this path.
					goto restoreNameOwner;
				}
			}

			drop = string.Empty;
			create = string.Empty;
			// Drops when the object exists only in the destination, or when it is forced or
			// NeedRecreate. Encrypted commented objects are dropped only when encrypted objects
			// are not treated as different or decryption is on.
			if (InDestinationOnly || (InDestination && (EnforceDrop || NeedRecreate)))
			{
				// check compat
				if (CurrentProject.DestinationDatabase.DbVersion >= DbDatabase.VersionSql2005 ||
					CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
					|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					// if schemas then add it to message collection
					if (SqlObjectDestination is Sql2005Schema schema)
					{
						CurrentProject.Warnings.Add(WarningType.DroppingSchema, schema.QualifiedName, schema);
					}
				}

				bool skip_drop = false;
				// Check if object has encrypt formater - remove for 2005/2008 alwaye use drop createDDL, other's are drop/create
				try
				{
					// Any exception while reading the encryption flag is swallowed and leaves
					// skip_drop false.
					if (SqlObjectDestination is SqlCommentedObject destSqlCommentObj)
					{
						skip_drop = destSqlCommentObj.IsEncripted;
					}
				}
				catch
				{
				}

				if (!skip_drop)
				{
					//before unbind the schemabind
					bool ignore = SqlObjectDestination.Formater.Options.IgnoreIndexes;
					bool ignorestat = SqlObjectDestination.Formater.Options.IgnoreStatistics;
					// After an unbind, the drop text leaves out indexes and statistics. Both
					// options are restored right after.
					if (isUnbinded)
					{
						SqlObjectDestination.Formater.Options.IgnoreIndexes = true;
						SqlObjectDestination.Formater.Options.IgnoreStatistics = true;
					}
					SqlObjectDestination.ScriptDrop(out drop);
					SqlObjectDestination.Formater.Options.IgnoreIndexes = ignore;
					SqlObjectDestination.Formater.Options.IgnoreStatistics = ignorestat;
				}
				else
				{
					// 2005/2008 alter script
					if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || UseDecry(SqlObjectDestination))
					{
						SqlObjectDestination.ScriptDrop(out drop);
					}
				}

				// The drop gets its summary line (comment, PRINT, summary entry), as the column
				// helpers write theirs.
				before = before + (drop.Length > 0 ? SqlObjectDestination.Formater.ProcessSummary(ScriptActionType.Drop, SqlObjectDestination) : string.Empty) + drop;
			}

			// Creates when the object exists only in the source, or when it is forced or
			// NeedRecreate.
			if (InSourceOnly || (InSource && (EnforceCreate || NeedRecreate)))
			{
				var objScCom = SqlObjectSource as SqlCommentedObject;

				if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
					|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					// Assembly modules on Azure skip the create and the later alter branch, and go
					// straight to restoreNameOwner.
					if (SqlObjectSource is ISql2005AssemblyModule)
						goto restoreNameOwner;
				}

				// warning about creating users
				bool userWithCertificate = false;
				if (SqlObjectSource.ObjectClass == SqlObjClass.User)
				{
					if (SqlObjectSource is Sql2005User user)
					{
						if (user.UserTypeCode == Sql2005UserType.UserCert || user.UserTypeCode == Sql2005UserType.UserAsymKey)
						{
							if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
								|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
							{
								CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure, SqlObjectSource.QualifiedName, SqlObjectSource);
								userWithCertificate = true;
							}
						}
					}
					if (!userWithCertificate)
						CurrentProject.Warnings.Add(WarningType.CreateUserWarning, SqlObjectSource.QualifiedName, SqlObjectSource);
				}

				// warning about creating of Application Role
				if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole)
				{
					if (CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
						&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
					{
						CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword, SqlObjectSource.QualifiedName, SqlObjectSource);
					}
				}
				// these actions will be used on Enforce drop and recreate
				// always use useMappedOwners = true, otherwise we will
				// recreate object with old Owner
				if (this.EnforceCreate == true)
				{
					CurrentProject.Options.UseMappedOwners = true;
				}

				if (!userWithCertificate)
				{
					// Unencrypted sources, and objects without a body, are always scripted.
					// Encrypted ones are scripted only when encrypted objects are not treated as
					// different or CoreProject.UseDecry is on.
					if (objScCom == null || objScCom.Body == null || objScCom.Body.IsEncrypted == false)
					{
						ScriptCreate(SqlObjectSource, out create);
					}
					else
					{
						if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || CoreProject.UseDecry)
						{
							ScriptCreate(SqlObjectSource, out create);
						}
					}
				}

				// The create gets its summary line (comment, PRINT, summary entry), as the column
				// helpers write theirs.
				after = after + (create.Length > 0 ? SqlObjectSource.Formater.ProcessSummary(ScriptActionType.Create, SqlObjectSource) : string.Empty) + create;

				// need to return this back to false if in other class will be needed this to have 
				// false value
				CurrentProject.Options.UseMappedOwners = false;
			}

			// Alters only plain differences that are not forced and do not need a recreate.
			if (Different && !EnforceDrop && !EnforceCreate && !NeedRecreate)
			{
				// these actions will be used on Enforce drop and recreate
				// always use useMappedOwners = true, otherwise we will
				// recreate object with old Owner
				CurrentProject.Options.UseMappedOwners = true;

				if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
					|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
				{
					if (SqlObjectSource is ISql2005AssemblyModule)
					{
						goto restoreNameOwner;
					}
				}

				// sk_alter takes the source's encryption flag when the source is a commented
				// object, and the destination's otherwise.
				bool sk_alter = false;

				// Check if object has encrypt formater - remove for 2005/2008 alwaye use drop create DDL, other's are drop/create
				var sSqlCommentObj = SqlObjectSource as SqlCommentedObject;
				var dstSqlCommentObj = SqlObjectDestination as SqlCommentedObject;
				if (sSqlCommentObj != null)
				{
					sk_alter = sSqlCommentObj.IsEncripted;
				}
				else if (dstSqlCommentObj != null)
				{
					sk_alter = dstSqlCommentObj.IsEncripted;
				}

				// Applies only to destinations at 2005 or later. An encrypted source without 2005
				// decryption on the master catalog gets two warnings. An encrypted destination
				// gets only the dependency warning, and only when the source is not a commented
				// object or its body exists and is not encrypted.
				if (CurrentProject.DestinationDatabase.DbVersion >= Db.DbDatabase.VersionSql2005)
				{
					if (sSqlCommentObj != null && sSqlCommentObj.Body != null && sSqlCommentObj.Body.IsEncrypted == true)
					{
						if (CurrentProject.Database1.Catalog.UseDecry2005 == false)
						{
							CurrentProject.Warnings.Add(WarningType.CannotSyncEncrypted2005, sSqlCommentObj.ObjectClassName, sSqlCommentObj.QualifiedName, sSqlCommentObj);
							CurrentProject.Warnings.Add(WarningType.CannotInvestigateDepsForEncrypted2005, sSqlCommentObj.ObjectClassName, sSqlCommentObj.QualifiedName, sSqlCommentObj);
						}
					}

					if (dstSqlCommentObj != null && dstSqlCommentObj.Body != null && dstSqlCommentObj.Body.IsEncrypted == true)
					{
						if (CurrentProject.Database2.Catalog.UseDecry2005 == false)
						{
							if (sSqlCommentObj == null || (sSqlCommentObj != null && sSqlCommentObj.Body != null && sSqlCommentObj.Body.IsEncrypted == false))
							{
								CurrentProject.Warnings.Add(WarningType.CannotInvestigateDepsForEncrypted2005, dstSqlCommentObj.ObjectClassName, dstSqlCommentObj.QualifiedName, dstSqlCommentObj);
							}
						}
					}
				}

				// warning about creating users
				if (SqlObjectSource.ObjectClass == SqlObjClass.User)
				{
					bool userWithCertificateInAzure = false;
					if (SqlObjectSource is Sql2005User user)
					{
						if (user.UserTypeCode == Sql2005UserType.UserCert || user.UserTypeCode == Sql2005UserType.UserAsymKey)
						{
							if (CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzure
								|| CurrentProject.DestinationDatabase.DbVersion == DbDatabase.VersionSqlAzureV12)
							{
								CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure, SqlObjectSource.QualifiedName, SqlObjectSource);
								userWithCertificateInAzure = true;
							}
						}
					}
					if (!userWithCertificateInAzure)
						CurrentProject.Warnings.Add(WarningType.CreateUserWarning, SqlObjectSource.QualifiedName, SqlObjectSource);
				}

				// warning about creating of Application Role
				if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole)
				{
					if (CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzure
						&& CurrentProject.DestinationDatabase.DbVersion != DbDatabase.VersionSqlAzureV12)
					{
						CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword, SqlObjectSource.QualifiedName, SqlObjectSource);
					}
				}
				// handle alter authorization diff
				var sourceDiffCodes = this.Diff.Get();
				// When the owner is the single difference, server-scoped objects and partitions
				// get only an ALTER AUTHORIZATION in after and skip the general alter.
				if (sourceDiffCodes.Length == 1 && sourceDiffCodes[0] == Db.CatalogObjects.DiffCode.Owner)
				{
					if (SqlObjectSource is Sql2005ServerScopedObject)
					{
						AlterAuthorization(SqlObjectSource, SqlObjectDestination, out create);
						after = after + create;
						CurrentProject.Options.UseMappedOwners = false;
						goto restoreNameOwner;
					}
					else
					{
						if (SqlObjectSource.ObjectClass == SqlObjClass.Partition)
						{
							AlterAuthorization(SqlObjectSource, SqlObjectDestination, out create);
							after = after + create;
							CurrentProject.Options.UseMappedOwners = false;
							goto restoreNameOwner;
						}
					}
				}

				// Unencrypted pairs always get the generated alter. Encrypted ones get it under
				// the same rule as the create branch.
				if (!sk_alter)
				{
					// alter script
					ScriptAlter(out drop, out create);
				}
				else
				{
					// 2005/2008 alter script
					if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || CoreProject.UseDecry)
					{
						ScriptAlter(out drop, out create);
					}
				}

				before = before + drop;
				after = after + create;

				// need to return this back to false if in other class will be needed this to have 
				// false value
				CurrentProject.Options.UseMappedOwners = false;
			}


			// XML unbind text goes in front of before, and re-typing text goes after everything
			// produced above.
			before = sTempBeforeScript + before;
			after = after + sTempAfterScript;



			// Undoes the rename prep by restoring the destination's name, owner and MappedOwner.
			// Above SQL2000 it also reattaches a Sql2005Table to the schema object named by the
			// original owner, and it calls RebuildKey once the names are back.
			restoreNameOwner:
			if (chang_owner)
			{
				if (InBoth)
				{
					SqlObjectDestination.MappedOwner = destMappedOwner;
					SqlObjectDestination.Owner = destOwner;
					SqlObjectDestination.Name = destName;

					if ((int)CurrentProject.SynchronizeCompatibilityLevel > (int)ScriptCompatibilityLevel.SQL2000)
					{
						Sql2005Schema scheme = CurrentProject.DestinationDatabase.Catalog.GetObject(SqlObjClass.Schema, destOwner, CurrentProject.Options.IgnoreCaseInNames) as Sql2005Schema;
						Sql2005Table ssh = SqlObjectDestination as Sql2005Table;

						if (scheme != null && ssh != null)
						{
							ssh.Schema = scheme;
						}
					}

					SqlObjectDestination.RebuildKey();
				}
				// before_extra, holding the transfer and rename statements, is placed in front of
				// everything else in before.
				before = before_extra + before;
			}

			// Restores the saved compatibility level on every path after the warning check.
			CurrentProject.Options.ScriptCompatibility = verTemp;
			#endregion

			return true;
		}

		protected event Helper.DelegateOnGenerateAlterScript GenerateAlterScript;

		protected void InitAlterScriptGenerator()
		{
			// Chooses the alter-script delegate for this object; the second ScriptAlter invokes
			// it.
			this.GenerateAlterScript = AlterHelper.CreateAlterScriptHelper(this);
		}

		internal virtual SubObjectsCollection GetMembersCollectionByClassName(string name, SqlObject obj)
		{
			// The base version knows only view indexes. Any other name or class returns null,
			// which MatchTablesMembers treats as nothing to match.
			if (obj.ObjectClass == SqlObjClass.View && name == "Index")
			{
				SqlView view = obj as SqlView;
				if (view != null)
					return view.Indexes;
			}
			return null;
		}

		private Hashtable matchedIndexes;

		public Hashtable MatchedIndexes
		{
			get
			{
				return this.matchedIndexes;
			}
		}

		/// <summary>
		/// Guards MatchMembers, so matching runs once until MatchedMembers is set false again.
		/// </summary>
		bool matchedMembers = false;
		protected bool MatchedMembers
		{
			get
			{
				return matchedMembers;
			}
			set
			{
				matchedMembers = value;
			}
		}

		internal virtual void MatchMembers()
		{
			// Clears the index table, matches view indexes, and marks the work done. Later calls
			// do nothing until the flag is reset.
			if (this.matchedMembers == false)
			{
				FreeMatchedMembers();
				this.MatchTablesMembers(MatchedIndexes, "Index", ComparisonHelper.IsIndexesEqual);
				this.matchedMembers = true;
			}
		}

		internal virtual void FreeMatchedMembers()
		{
			this.MatchedIndexes.Clear();
		}


		/// <summary>
		/// Pairs the sub-objects of the two sides for one collection, and does nothing unless both
		/// sides and both collections exist. Each master member takes the first unmatched target
		/// member it matches, or a same-named target member that matches instead. It gives way when
		/// another master member has that name. Target members left unmatched become target-only
		/// entries.
		/// </summary>
		internal void MatchTablesMembers(Hashtable membersCollection, string collectionClassName, DelegateOnCompareSubObjects onCompare)
		{
			if (this.InBoth == false)
			{
				return;
			}

			SubObjectsCollection collection1 = GetMembersCollectionByClassName(collectionClassName, this.SqlObject1);
			SubObjectsCollection collection2 = GetMembersCollectionByClassName(collectionClassName, this.SqlObject2);

			if ((collection1 == null) || (collection2 == null))
			{
				return;
			}

			foreach (SqlSubObject subobj in collection1)
			{
				subobj.Matched = false;
			}

			foreach (SqlSubObject subobj in collection2)
			{
				subobj.Matched = false;
			}


			// Master X "A" with target Y "B" and Z "A", where both match X: Y is tried first, the
			// names differ, and the same-name search picks Z. So X pairs with Z, and Y becomes
			// target-only.
			foreach (SqlSubObject subobj1 in collection1)
			{
				SqlSubObject subobj2 = null;

				foreach (SqlSubObject mObj in collection2)
				{
					if (mObj.Matched == false)
					{
						// Read as (extended property with equal ExistsStatement) or Matches,
						// because && binds tighter than ||.
						if (subobj1 is SqlExProperty && (subobj1.ExistsStatement == mObj.ExistsStatement) || subobj1.Matches(mObj))
						{
							if (subobj1.Name != mObj.Name)
							{
								foreach (SqlSubObject o in collection2)
								{
									if (subobj1.Name == o.Name && subobj1.Matches(o))
									{
										subobj2 = o;
										break;
									}
								}
							}

							if (subobj2 == null)
							{
								subobj2 = mObj;
								foreach (SqlSubObject o in collection1)
								{
									if (o.Name == mObj.Name && o.Matches(mObj) && o != subobj1)
									{
										subobj2 = null;
										break;
									}
								}
							}

							// When the candidate is kept for another master member of that name,
							// the search stops and this member stays unpaired.
							if (subobj2 == null)
								break;
							subobj2.Matched = true;
							break;
						}
					}
				}

				// subobj2 may be null here, which produces a master-only entry.
				this.CreateInstanceOfSubobject(subobj1, subobj2, membersCollection, onCompare);
			}

			foreach (SqlSubObject o in collection2)
			{
				if (o.Matched == false)
				{
					this.CreateInstanceOfSubobject(null, o, membersCollection, onCompare);
				}
			}
		}

		internal void CreateInstanceOfSubobject(SqlSubObject obj1, SqlSubObject obj2, Hashtable collection, DelegateOnCompareSubObjects onCompare)
		{
			MatchedTablesSubobjects mmscr = new MatchedTablesSubobjects(this, obj1, obj2, onCompare, CurrentProject);
			// Duplicate collection keys are ignored, so the first pair added for a key wins.
			if (collection.ContainsKey(mmscr.CollectionKey) == false)
			{
				collection.Add(mmscr.CollectionKey, mmscr);
			}
		}


		/// <summary>
		/// Generates sql script.
		/// </summary>
		/// <param name="scriptBefore">The script containing changes that need to happen before changing
		/// the schema code</param>
		/// <param name="scriptAfter">The script containing changes using the new schema code</param>
		/// <returns></returns>
		private bool ScriptAlter(out string scriptBefore, out string scriptAfter)
		{
			// Two writers capture before and after separately. Their text is read only when the
			// generator reports success, and otherwise both outputs stay empty.
			scriptBefore = "";
			scriptAfter = "";
			MemoryStream std = new MemoryStream();
			StreamWriter sw = new StreamWriter(std, CurrentProject.Options.ScriptEncoding);
			MemoryStream std1 = new MemoryStream();
			StreamWriter sw1 = new StreamWriter(std1, CurrentProject.Options.ScriptEncoding);

			bool retValue = ScriptAlter(sw, sw1);
			if (retValue)
			{
				sw.Flush();
				sw1.Flush();
				ScriptFormatProvider.MemoryStreamToString(std, out scriptBefore);
				ScriptFormatProvider.MemoryStreamToString(std1, out scriptAfter);
			}
			sw.Close();
			sw1.Close();

			return retValue;
		}

		/// <summary>
		/// Generates sql script for object alteration from master to target.
		/// </summary>
		/// <param name="scriptBefore">The script containing changes that need to happen before changing
		/// the schema code</param>
		/// <param name="scriptAfter">The script containing changes using the new schema code</param>
		/// <returns></returns>
		internal bool ScriptAlter(StreamWriter scriptBefore, StreamWriter scriptAfter)
		{
			// Invokes the delegate set by InitAlterScriptGenerator, so that call must have run
			// first.
			return GenerateAlterScript(this, scriptBefore, scriptAfter);
		}

		/// <summary>
		/// Actions on related objects that Synchronize walks before scripting this object's own
		/// drop, create or alter.
		/// </summary>
		private ScriptActionsList dependentActions = new ScriptActionsList();

		internal ScriptActionsList DependentActions => dependentActions;

		internal bool NeedToIncludeInScriptHeader
		{
			get
			{
				// True for compared items that are included in the sync script and are either not
				// equal or forced in either direction.
				return this.Compared && this.IncludeInSyncScript && (this.Equal == false || this.EnforceCreate == true || this.EnforceDrop == true);
			}
		}

		#region X-Complex                    

		/// <summary>
		/// The combined owner from the constructor, blanked for server-scoped objects, principals,
		/// schemas (except certificates) and stoplists.
		/// </summary>
		string complexOwner = "";
		public override string Owner => complexOwner;

		string owningPrincipal = "";
		public override string OwningPrincipal => owningPrincipal;

		string schema = "";
		public override string Schema => schema;

		string complexName = "";

		public override string Name => complexName;

		/// <summary>
		/// The per-side names return null instead of throwing when that side is missing.
		/// </summary>
		public override string QualifiedName1 => obj1 != null ? SqlObject1.QualifiedName : null;

		public override string QualifiedName2 => obj2 != null ? SqlObject2.QualifiedName : null;

		/// <summary>
		/// The source and destination variants follow the sync direction through SourceObject and
		/// DestinationObject.
		/// </summary>
		public override string QualifiedNameSource => SourceObject != null ? (SourceObject as SqlObject).QualifiedName : null;

		public override string QualifiedNameDestination => DestinationObject != null ? (DestinationObject as SqlObject).QualifiedName : null;

		public override string Name1 => obj1 != null ? SqlObject1.Name : null;

		public override string Name2 => obj2 != null ? SqlObject2.Name : null;

		public override string NameSource => SourceObject != null ? (SourceObject as SqlObject).Name : null;

		public override string NameDestination => DestinationObject != null ? (DestinationObject as SqlObject).Name : null;

		/// <summary>
		/// Per-side owners are reported only for classes that IsSchemaBasedClass accepts, and are
		/// null for all others.
		/// </summary>
		public override string Owner1 => obj1 != null && IsSchemaBasedClass() ? SqlObject1.Owner : null;

		public override string Owner2 => obj2 != null && IsSchemaBasedClass() ? SqlObject2.Owner : null;

		public override string OwnerSource => SourceObject != null && IsSchemaBasedClass() ? (SourceObject as SqlObject).Owner : null;

		public override string OwnerDestination => DestinationObject != null && IsSchemaBasedClass() ? (DestinationObject as SqlObject).Owner : null;


		#endregion

		/// <summary>
		/// Writes the drop for the destination view's fulltext index when the source view has none,
		/// when the differences call for it, or when enforceDrop is set. Equal and destination-only
		/// pairs always drop it. The result is empty when fulltext indexes are ignored or neither
		/// side is a Sql2005View.
		/// </summary>
		public static void DropFulltextIndexes(out string before, bool enforceDrop, CatalogObject obj)
		{
			before = string.Empty;

			if (obj.CurrentProject.Options.IgnoreFullTextIndexes)
			{
				return;
			}

			var bufferedSqliteMemoryStream = new MemoryStream();

			var streamWriterVar = new StreamWriter(bufferedSqliteMemoryStream);

			bool drop = false;

			Sql2005View viewDestinationObject = null;

			if (obj.InDestination)
			{
				viewDestinationObject = obj.SqlObjectDestination as Sql2005View;
			}

			Sql2005View viewSourceObject = null;

			if (obj.InSource)
			{
				viewSourceObject = obj.SqlObjectSource as Sql2005View;
			}

			if ((viewDestinationObject == null) && (viewSourceObject == null))
			{
				return;
			}

			if (obj.Different)
			{
				// A differing view whose only difference is Body drops its index only when
				// UseDropCreateInsteadOfAlter is set.
				drop = (obj.Diff.Get(Db.CatalogObjects.DiffCode.FulltextIndex)
						|| (obj.Diff.Get(Db.CatalogObjects.DiffCode.Body) && obj.CurrentProject.Options.UseDropCreateInsteadOfAlter));
			}
			else if (obj.InDestinationOnly || obj.Equal)
			{
				drop = true;
			}

			if (viewDestinationObject != null)
			{
				if (viewDestinationObject.FulltextIndex != null)
				{
					if (((viewSourceObject != null) && (viewSourceObject.FulltextIndex == null)) || drop || enforceDrop)
					{
						viewDestinationObject.FulltextIndex.ScriptDrop(streamWriterVar);

					}
				}
			}

			streamWriterVar.Flush();
			bufferedSqliteMemoryStream.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(bufferedSqliteMemoryStream, out before);
			streamWriterVar.Close();
		}

		/// <summary>
		/// For commented objects, secondary bodies (Number above 1) get their names rewritten in
		/// place before scripting, then restored from the copies saved in dic. Comments and spaces
		/// are kept during scripting, and names are rewritten in the final text. Any name-rewrite
		/// failure is swallowed and leaves that text as it was.
		/// </summary>
		public static bool ScriptCreate(SqlObject obj, out string script)
		{
			script = string.Empty;
			bool ret;
			if (obj is SqlCommentedObject SQLobject)
			{
				ObjectNameHandlingParameters objNMHn = new ObjectNameHandlingParameters() { Including = IncludingType.None, Delimiter = QuoteType.Square, Rule = DelimitingRule.Default, ObjectOwnerSchema = obj.Owner, ObjectName = obj.Name };
				ObjectNameHandlingParameters dNparams = BodiesHelper.GetObjectNameHandlingParamsForSync(obj, objNMHn);
				// Quotes in the name are doubled only when existence checks are on.
				dNparams.ObjectName = obj.Formater.Options.CheckForExistence ? dNparams.ObjectName.Replace("'", "''") : dNparams.ObjectName;

				Dictionary<int, String> dic = new Dictionary<int, string>();

				if (SQLobject.Bodies.Count > 1)
				{
					foreach (int x in SQLobject.Bodies.AsIDictionary.Keys)
					{
						var Sbody = SQLobject.Bodies.AsIDictionary[x] as SqlBody;
						if (Sbody.Number > 1)
						{
							if (!dic.ContainsKey(x))
							{
								dic.Add(x, Sbody.Body);

								try
								{
									Sbody.Body = ScriptTools.HandleObjectNames(Sbody.Body, dNparams, obj.Formater.Options.AddWithEncryption);
								}
								catch (Exception) { }
							}
						}
					}
				}

				bool ignoreComm = obj.Formater.Options.IgnoreComments;
				bool ignoreSpace = obj.Formater.Options.IgnoreSpace;

				// we need to make sure that comments and space are not ignored here
				// to avoid incomplete unicode remapping
				obj.Formater.Options.IgnoreComments = false;
				obj.Formater.Options.IgnoreSpace = false;

				// get recreate script
				obj.ScriptCreate(out script);

				// reset ignore flags back to original
				obj.Formater.Options.IgnoreComments = ignoreComm;
				obj.Formater.Options.IgnoreSpace = ignoreSpace;


				//set original body in destination/source after ScriptCreate call
				if (dic.Count > 0)//is the body update
				{
					foreach (int x in dic.Keys)
					{
						if (SQLobject.Bodies.AsIDictionary.Contains(x))
						{
							SqlBody Sbody = SQLobject.Bodies.AsIDictionary[x] as SqlBody;
							if (Sbody != null)
							{
								Sbody.Body = dic[x];
							}

						}
					}
				}


				// Comments are cut only with IgnoreComments and create-only output. The database
				// server version picks the comment rules when it is known, and the SQL2005 level
				// otherwise.
				if (obj.Formater.Options.IgnoreComments && obj.Formater.Options.ScriptType == ObjectScriptType.CreateOnly)
				{
					// cut all comments from DDL
					script = BodiesHelper.CutComments(script, BodiesHelper.CommentsCompatibilityLevel(obj.Db != null ? obj.Db.ServerVersion : (int)ScriptCompatibilityLevel.SQL2005));
				}
				try
				{
					script = ScriptTools.HandleObjectNames(script, dNparams, obj.Formater.Options.AddWithEncryption);
				}
				catch (Exception) { }

			}
			else // broker, trigger,..
			{
				// Partitions are scripted with filegroups, and the original IgnoreFileGroups value
				// is put back afterwards.
				bool ignFilegroup = obj.Formater.Options.IgnoreFileGroups;

				if (obj.ObjectClass == SqlObjClass.Partition)
				{
					// this settings should be set to false otherwise there is no fileGroup information for partition
					obj.Formater.Options.IgnoreFileGroups = false;
				}

				ret = obj.ScriptCreate(out script);
				// used when calling xml schema ScriptCreate
				obj.Formater.Options.IgnoreFileGroups = ignFilegroup;
				return ret;
			}
			return true;
		}

		public static bool ScriptCreate(SqlObject obj, StreamWriter script)
		{
			// The stream form scripts first and then rewrites names. Triggers also pass their
			// parent's owner and name. Secondary bodies and the comment and space options are left
			// untouched here.
			if (obj is SqlCommentedObject)
			{
				string Sscript = string.Empty;
				ObjectNameHandlingParameters objParams = new ObjectNameHandlingParameters() { Including = IncludingType.None, Delimiter = QuoteType.Square, Rule = DelimitingRule.Default, ObjectOwnerSchema = obj.Owner, ObjectName = obj.Name };

				obj.ScriptCreate(out Sscript);
				ObjectNameHandlingParameters dNparams = BodiesHelper.GetObjectNameHandlingParamsForSync(obj, objParams);
				dNparams.ObjectName = obj.Formater.Options.CheckForExistence ? dNparams.ObjectName.Replace("'", "''") : dNparams.ObjectName;

				SqlTrigger trigger = obj as SqlTrigger;
				if (obj.ObjectClass == SqlObjClass.Trigger && trigger != null)
				{
					try
					{

						ObjectNameHandlingParameters objTrgParams = new ObjectNameHandlingParameters()
						{
							Including = IncludingType.TriggerWithObject,
							Delimiter = QuoteType.Square,
							Rule = DelimitingRule.Default,
							ObjectOwnerSchema = trigger.Parent.Owner,
							ObjectName = trigger.Parent.Name
						};
						Sscript = ScriptTools.HandleObjectNames(Sscript, dNparams, objTrgParams, obj.Formater.Options.AddWithEncryption, true);
					}
					catch (Exception) { }
				}
				else
				{
					try
					{
						Sscript = ScriptTools.HandleObjectNames(Sscript, dNparams, obj.Formater.Options.AddWithEncryption);
					}
					catch (Exception)
					{

					}
				}
				// write script
				script.Write(Sscript);
				script.Flush();
				return true;

			}

			// broker, triggers,... 
			bool ignFilegroup = obj.Formater.Options.IgnoreFileGroups;

			if (obj.ObjectClass == SqlObjClass.Partition)
			{
				// this settings should be set to false otherwise there is no fileGroup information for partition
				obj.Formater.Options.IgnoreFileGroups = false;
			}

			bool ret = obj.ScriptCreate(script);
			script.Flush();
			// used when calling xml schema ScriptCreate
			obj.Formater.Options.IgnoreFileGroups = ignFilegroup;
			return ret;
		}

		public static bool ScriptCreate(SqlBody obj, ISqlObject parent, StreamWriter script)
		{
			// Rewrites only the body text, using name parameters built from the body's Parent and
			// the given parent's owner and name.
			String Sscript = String.Empty;
			ObjectNameHandlingParameters objParams = new ObjectNameHandlingParameters()
			{
				Including = IncludingType.None,
				Delimiter = QuoteType.Square,
				Rule = DelimitingRule.Default,
				ObjectOwnerSchema = parent.Owner,
				ObjectName = parent.Name
			};
			try
			{
				Sscript = ScriptTools.HandleObjectNames(obj.Body, BodiesHelper.GetObjectNameHandlingParamsForSync(obj.Parent, objParams), obj.Formater.Options.AddWithEncryption);
			}
			catch (Exception)
			{
				// Name handling failures are ignored, and the raw body is written instead.
				Sscript = obj.Body;
			}
			script.Write(Sscript);
			script.Flush();
			return true;
		}

		/// <summary>
		/// The mirror of DropFulltextIndexes for the source view's fulltext index. Equal and
		/// source-only pairs always create it.
		/// </summary>
		public static void CreateFulltextIndexes(out string after, bool enforceCreate, CatalogObject obj)
		{
			after = string.Empty;

			if (obj.CurrentProject.Options.IgnoreFullTextIndexes)
			{
				return;
			}

			var bufferedSqliteMemoryStream = new MemoryStream();

			var streamWriterVar = new StreamWriter(bufferedSqliteMemoryStream);

			bool create = false;

			Sql2005View viewDestinationObject = null;

			if (obj.InDestination)
			{
				viewDestinationObject = obj.SqlObjectDestination as Sql2005View;
			}

			Sql2005View viewSourceObject = null;

			if (obj.InSource)
			{
				viewSourceObject = obj.SqlObjectSource as Sql2005View;
			}

			if ((viewDestinationObject == null) && (viewSourceObject == null))
			{
				return;
			}

			if (obj.Different)
			{
				create = (obj.Diff.Get(Db.CatalogObjects.DiffCode.FulltextIndex)
						  || (obj.Diff.Get(Db.CatalogObjects.DiffCode.Body) && obj.CurrentProject.Options.UseDropCreateInsteadOfAlter));
			}
			else if (obj.InSourceOnly || obj.Equal)
			{
				create = true;
			}

			if (viewSourceObject != null)
			{
				if (viewSourceObject.FulltextIndex != null)
				{
					if (((viewDestinationObject != null) && (viewDestinationObject.FulltextIndex == null)) || create || enforceCreate)
					{
						// At the SQL2008Azure sync level, a warning is added in place of the
						// create text.
						if ((int)obj.CurrentProject.SynchronizeCompatibilityLevel == (int)ScriptCompatibilityLevel.SQL2008Azure)
						{
							obj.CurrentProject.Warnings.Add(WarningType.CannotSyncFulltextIndexToAzure, viewSourceObject.FulltextIndex.Name, viewSourceObject.QualifiedName, viewSourceObject);
						}
						else
						{
							viewSourceObject.FulltextIndex.ScriptCreate(streamWriterVar);
						}
					}
				}
			}

			streamWriterVar.Flush();
			bufferedSqliteMemoryStream.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(bufferedSqliteMemoryStream, out after);
			streamWriterVar.Close();
		}


		/// <summary>
		/// Destination-only objects sort by their negative DropOrder and all others by CreateOrder,
		/// so with positive orders the drops sort first. An argument that is not a CatalogObject,
		/// including null, makes this instance sort after it. Equal keys return 0.
		/// </summary>
		public int CompareTo(object obj)
		{
			CatalogObject that = this;

			if (!(obj is CatalogObject thatCO))
			{
				return 1;
			}

			long thisCOSO = (that.InDestinationOnly)
				? that.DropOrder
				: that.CreateOrder;

			long thatCOSO = (thatCO.InDestinationOnly)
				? thatCO.DropOrder
				: thatCO.CreateOrder;

			if (thisCOSO != thatCOSO)
			{
				// A drop key of -7 against a create key of 3 gives -1, so the drop sorts first.
				return ((thisCOSO >= thatCOSO) ? 1 : -1);
			}
			else
			{
				return 0;
			}
		}
	}


	#endregion
}
