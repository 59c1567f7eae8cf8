/*
 * Generates the change scripts for a catalog object that exists in both compared databases and
 * differs, so that the destination ends up matching the source. CreateAlterScriptHelper picks a
 * handler for the object's class, and each handler reads the object's Diff flags to decide whether
 * a targeted ALTER can express the change. When it cannot, the handler hands off to
 * GenerateAlterScriptObject, which fixes property-only differences in place and otherwise drops
 * the destination object and creates the source one. Every handler writes to two writers:
 * scriptBefore collects removals that must run first, and scriptAfter collects the ALTER or CREATE
 * text and the re-created extended properties, permissions and ownership. Project options steer
 * the choices, and the data-type handler briefly changes the formatter's ScriptCompatibility
 * around one call.
 */
using System.Globalization;
using System.IO;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.Compare;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Holds only static members, so it is never instantiated and serves purely as a container for
    /// the handler selector and the per-class handlers.
    /// </summary>
    internal abstract class AlterHelper
    {
        /// <summary>
        /// Returns the delegate that scripts the change for the given object's class. Stored
        /// procedures, functions, rules and table types share the commented-object handler, and
        /// several classes have their own handlers. Every class not listed, including those mapped
        /// here explicitly to GenerateAlterScriptObject, ends up with the generic drop-and-create
        /// fallback. For example, a ServiceQueue gets GenerateAlterScriptQueue, while a Credential
        /// gets GenerateAlterScriptObject.
        /// </summary>
        internal static DelegateOnGenerateAlterScript CreateAlterScriptHelper(CatalogObject obj)
        {
            switch (obj.ObjectClass)
            {
                case SqlObjClass.StoredProc:
                case SqlObjClass.Rule:
                case SqlObjClass.TableType:
                    return GenerateAlterScriptCommentedObject;
                case SqlObjClass.DataType:
                    return GenerateAlterScriptDataType;
                case SqlObjClass.AssemblyType:
                    return GenerateAlterScriptObject;
                case SqlObjClass.Trigger:
                    return GenerateAlterScriptTrigger;
                case SqlObjClass.View:
                    return GenerateAlterScriptView;
                case SqlObjClass.Partition:
                    return GenerateAlterScriptObject;
                case SqlObjClass.User:
                    return GenerateAlterScriptUser;
                case SqlObjClass.AppRole:
                    return GenerateAlterScriptObject;
                case SqlObjClass.Role:
                    return GenerateAlterScriptRole;
                case SqlObjClass.MessageType:
                    return GenerateAlterScriptMessageType;
                case SqlObjClass.PartitionScheme:
                    return GenerateAlterScriptObject;
                case SqlObjClass.RemoteServiceBinding:
                    return GenerateAlterScriptRemoteServiceBinding;
                case SqlObjClass.Service:
                    return GenerateAlterScriptService;
                case SqlObjClass.ServiceQueue:
                    return GenerateAlterScriptQueue;
                case SqlObjClass.Assembly:
                    return GenerateAlterScriptObject;
                case SqlObjClass.Default:
                    return GenerateAlterScriptObject;
                case SqlObjClass.Function:
                    return GenerateAlterScriptCommentedObject;
                case SqlObjClass.DDLTrigger:
                    return GenerateAlterScriptDDLTrigger;
                case SqlObjClass.EventNotification:
                    return GenerateAlterScriptObject;
                case SqlObjClass.ServerTrigger:
                    return GenerateAlterScriptObject;
                case SqlObjClass.ServerRole:
                    return GenerateAlterScriptObject;
                case SqlObjClass.ServerLogin:
                    return GenerateAlterScriptObject;
                case SqlObjClass.Credential:
                    return GenerateAlterScriptObject;
                case SqlObjClass.CryptographicProvider:
                    return GenerateAlterScriptObject;
                case SqlObjClass.FullTextStopList:
                    return GenerateAlterScriptFulltextStopList;
                case SqlObjClass.SearchPropertyList:
                    return GenerateAlterScriptObject;
            }
            // Any class the switch does not name lands here and gets the generic handler, so
            // adding a class needs no change here unless it needs special ALTER handling.
            return GenerateAlterScriptObject;
        }

        // Checks if NOT textural and will be recreated in MSSQL server 2005
        internal static bool IsNotTextualAndWillBeRecreated(CatalogObject obj)
        {
            // Only procedures, functions and triggers present on both sides are examined. Every
            // other object, and any module that is not assembly-backed, yields false.
            if (obj.InBoth && (obj.ObjectClass == SqlObjClass.StoredProc || obj.ObjectClass == SqlObjClass.Function || obj.ObjectClass == SqlObjClass.Trigger))
            {
                // Only assembly-backed modules, on either side, count here. Their decision then
                // mirrors the in-place cases of GenerateAlterScriptObject: the answer is false
                // exactly when every differing code is one of extended properties, permissions or
                // owner.
                if (obj.SqlObject1 is ISql2005AssemblyModule || obj.SqlObject2 is ISql2005AssemblyModule)
                {
                    // These three flags are read once and then combined with the total count of
                    // differences to prove that no other code differs.
                    bool differentExtendedProperties = obj.Diff.Get(DiffCode.ExtendedProperties);
                    bool differentPermissions = obj.Diff.Get(DiffCode.Permissions);
                    bool differentOwner = obj.Diff.Get(DiffCode.Owner);

                    // This is the number of differing codes. Comparing it with how many of the
                    // three flags are set shows whether anything else changed. For example,
                    // {Owner, Body} gives a count of 2, but no pair of the three flags matches, so
                    // the method returns true.
                    int differentPropertiesCount = obj.Diff.Get().Length;
                    if (differentPropertiesCount == 1 &&
                        ((differentExtendedProperties) ||
                        (differentPermissions) ||
                        (differentOwner))
                       )
                        return false;
                    // With two differences, any two of the three property flags means nothing
                    // structural changed, so the object is not rebuilt.
                    if (differentPropertiesCount == 2)
                    {
                        if ((differentPermissions && differentExtendedProperties) ||
                            (differentPermissions && differentOwner) ||
                            (differentOwner && differentExtendedProperties))
                            return false;
                    }
                    if (differentPropertiesCount == 3 &&
                        differentOwner && differentExtendedProperties && differentPermissions)
                        return false;

                    // Some other code, such as a body or definition change, differs. The generic
                    // handler will drop and recreate this module.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Serves as the generic handler and as the fallback for every specialised handler. When
        /// the differences are only some combination of extended properties, permissions and owner
        /// (the seven combinations below), it scripts just those changes. Any other difference
        /// drops the destination in scriptBefore and creates the source in scriptAfter. It returns
        /// false when nothing applies or the drop could not be scripted.
        /// </summary>
        private static bool GenerateAlterScriptObject(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            // Objects missing from one side, or identical on both, are not this method's concern.
            // Creates and drops of one-sided objects are handled elsewhere.
            if (! obj.InBoth || ! obj.Different ) return false;
            
            SqlObject source = obj.SqlObjectSource;
            SqlObject target = obj.SqlObjectDestination;

            bool extendedProperties;
            bool permissions;
            bool changedOwner;

            extendedProperties = obj.Diff.Get(DiffCode.ExtendedProperties);
            permissions = obj.Diff.Get(DiffCode.Permissions);
            changedOwner = obj.Diff.Get(DiffCode.Owner);
            // This is the array of every differing code. Its length, together with the three
            // flags, selects which branch below applies.
            DiffCode[] differences = obj.Diff.Get();
            int differencesCount = differences.Length;
            // A count of 1 with this flag set means extended properties are the only difference.
            // The destination's properties are removed before the main script, and the source's
            // are added after it.
            if (differencesCount == 1 && extendedProperties)
            {
                target.DropExProperties(scriptBefore);
                source.CreateExProperties(scriptAfter);
                // The Azure warning is raised after every path that touches extended properties,
                // so warnings stay in step with the script.
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }
            if (differencesCount == 1 && permissions)
            {

                target.DropPermissions(scriptBefore);
                source.ScriptCreatePermissions(scriptAfter);
                return true;
            }

            // An owner-only change is written as an authorization change, and only at script
            // compatibility 90 or above. Below that, nothing is written, yet true is still
            // returned, so the object is not rebuilt either.
            if (differencesCount == 1 && changedOwner)
            {
                // The enum is cast to int so its numeric level can be compared with 90.
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
                return true;
            }

            // The two-flag branches repeat the single-flag actions for each flag set. Drops go to
            // scriptBefore and re-creates go to scriptAfter, in the same order as the single-flag
            // branches.
            if (differencesCount == 2 && permissions && extendedProperties)
            {

                target.DropExProperties(scriptBefore);
                source.CreateExProperties(scriptAfter);
                target.DropPermissions(scriptBefore);
                source.ScriptCreatePermissions(scriptAfter);
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            if (differencesCount == 2 && permissions && changedOwner)
            {
                target.DropPermissions(scriptBefore);
                source.ScriptCreatePermissions(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
                return true;
            }

            if (differencesCount == 2 && changedOwner && extendedProperties)
            {

                target.DropExProperties(scriptBefore);
                source.CreateExProperties(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // All three property differences at once are still handled without recreating the
            // object.
            if (differencesCount == 3 && changedOwner && extendedProperties && permissions)
            {

                target.DropExProperties(scriptBefore);
                source.CreateExProperties(scriptAfter);
                target.DropPermissions(scriptBefore);
                source.ScriptCreatePermissions(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // This is reached for any other mix, for example {Permissions, Body}: the count is 2,
            // but no pair branch matches. The source is created only if the drop of the
            // destination was actually scripted. Otherwise false is returned and scriptAfter is
            // left untouched.
            if (target.ScriptDrop(scriptBefore))
            {
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return CatalogObject.ScriptCreate(source, scriptAfter);
            }
            
            return false;
        }
        #region CommentedObject

        /// <summary>
        /// Can alter script for sql 2000 functions
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns>bool</returns>
        private static bool AlterableFunctions(CatalogObject obj, SqlCommentedObject obj1, SqlCommentedObject obj2)
        {
            // Objects that are not functions always pass.
            if (obj.ObjectClass != SqlObjClass.Function)
                return true;

            // For functions, ALTER is allowed only when both sides have the same
            // ObjectClassCodeEx. Any mismatch sends the caller down the drop-and-create path.
            if (obj1.ObjectClassCodeEx != obj2.ObjectClassCodeEx)
                return false;
            return true;
        }

        /// <summary>
        /// Generates alter script for commentedObject
        /// </summary>
        /// <param name="obj">CatalogueObject</param>
        /// <param name="scriptBefore">StreamWriter</param>
        /// <param name="scriptAfter">StreamWriter</param>
        /// <returns>bool</returns>
        private static bool GenerateAlterScriptCommentedObject(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            SqlCommentedObject source = obj.SqlObjectSource as SqlCommentedObject;
            SqlCommentedObject target = obj.SqlObjectDestination as SqlCommentedObject;

            // If either side is not a commented object, nothing is written and false is returned.
            if (source == null || target == null)
                return false;

            // Modules backed by an assembly have no text body to alter. The generic handler
            // rebuilds them unless only extended properties, permissions or owner differ.
            if (source is ISql2005AssemblyModule || target is ISql2005AssemblyModule)
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);

            // An ALTER is attempted only when all of these hold: drop-create is not forced, the
            // source has at least as many bodies as the target, the class is neither Rule nor
            // TableType, function kinds match, and the names are equal. For example, with the
            // option off, a function with one body on each side, equal ObjectClassCodeEx and the
            // same name goes down the ALTER path. Renaming the object sends it to drop-and-create.
            if (! obj.CurrentProject.Options.UseDropCreateInsteadOfAlter
                && source.Bodies.Count >= target.Bodies.Count
                && obj.ObjectClass != SqlObjClass.Rule
                && obj.ObjectClass != SqlObjClass.TableType
                && AlterableFunctions(obj, source, target)
                && source.Name == target.Name
                )
            {
                bool bodiesCreated;
                bool bodiesAltered;
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    // Before dropping, every destination property's Level1Name is pointed at the
                    // destination object's name, so the drop statements name the object as it
                    // exists now. Afterwards, all of them are set back to the first property's
                    // original Level1Name. Triggers and DDL triggers skip both rewrites.
                    object level1Name = null;
                    if (target.ExProperties.Count > 0
                        && target.ObjectClass != SqlObjClass.Trigger
                        && target.ObjectClass != SqlObjClass.DDLTrigger)
                    {
                        SqlExProperty exProperty = target.ExProperties[0] as SqlExProperty;
                        if (exProperty != null)
                        {
                            level1Name = exProperty.Level1Name;
                        }
                        foreach (SqlExProperty property in target.ExProperties)
                        {
                            property.Level1Name = target.Name;
                        }
                    }

                    // Dropping must happen between the rename and the restore, because
                    // DropExProperties reads Level1Name while it writes.
                    target.DropExProperties(scriptBefore);

                    if (target.ExProperties.Count > 0
                        && target.ObjectClass != SqlObjClass.Trigger
                        && target.ObjectClass != SqlObjClass.DDLTrigger)
                    {
                        foreach (SqlExProperty property in target.ExProperties)
                        {
                            property.Level1Name = level1Name;
                        }
                    }

                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    // Only the permission differences are removed here. CreateDifferentPermission
                    // re-adds the source side after the bodies have been written.
                    obj.DropDifferentPermission(scriptBefore);
                }

                // A body or ANSI difference causes the bodies to be rewritten. bodiesAltered holds
                // the ANSI flag and is passed as alterEqualBodies, so an ANSI-only change
                // re-alters every body, even those whose text matches, and the new settings are
                // written ahead of them.
                bodiesCreated = obj.Diff.Get(DiffCode.Body);
                bodiesAltered = obj.Diff.Get(DiffCode.ANSI);
                if (bodiesCreated || bodiesAltered)
                {
                    // The session settings must precede the ALTER text, because they are written
                    // into the same script ahead of the summary and bodies.
                    source.ScriptAnsi(scriptAfter);

                    scriptAfter.Write(source.Formater.ProcessSummary(ScriptActionType.AlterObject, source));
                    // When summaries exist, the most recently recorded one gets UpdateSubOrder.
                    // This keeps the summary list ordered for the alter that was just described.
                    if (obj.CurrentProject.Summaries.Summaries.Count > 0)
                    {
                        Summary summary = obj.CurrentProject.Summaries.Summaries.GetByIndex(obj.CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                        if (summary != null) summary.UpdateSubOrder();
                    }
                    // Buffered text is pushed to the stream before ScriptAlterBodies appends to
                    // the same writer.
                    scriptAfter.Flush();

                    if (source.MappedOwner != null && source.Owner != source.MappedOwner)
                    {
                       ScriptAlterBodies(obj, source.Bodies, target.Bodies, scriptAfter, obj.CurrentProject.Options, bodiesAltered);
                    }
                    else
                      ScriptAlterBodies(obj, source.Bodies, target.Bodies, scriptAfter, obj.CurrentProject.Options, bodiesAltered);

                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    source.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }
                // Owner changes are written at compatibility 90 or above, or at the Managed level.
                // At any other level the owner difference is silently left out.
                if (obj.Diff.Get(DiffCode.Owner)
                    && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90
                    || (int)obj.CurrentProject.Options.ScriptCompatibility == (int)ScriptCompatibilityLevel.Managed)
                   )
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }

            }
            else
            {
                if (source.MappedOwner != null)
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }

                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            // The ALTER path reports success even when no flag produced any text.
            return true;
        }

        /// <summary>
        /// Walks the union of body keys from both sides: source keys first, then any keys only the
        /// target has, each kept once and in first-seen order. A pair is scripted when one side is
        /// missing, when DifferentBodies has no entry for the key, when that entry is true, or when
        /// alterEqualBodies is set. For example, source keys {1, 2}, target {1} and DifferentBodies
        /// {1: false}: key 1 is skipped unless alterEqualBodies is set, and key 2 is created. It
        /// returns false only when either collection is null.
        /// </summary>
        private static bool ScriptAlterBodies(CatalogObject co, ObjectsCollection bodies1, ObjectsCollection bodies2, StreamWriter script, Options.Options options, bool alterEqualBodies)
        {
            if (bodies1 == null || bodies2 == null) return false;
            // Contains-before-Add removes duplicate keys while keeping their order, so each body
            // is scripted once.
            System.Collections.ArrayList keys = new System.Collections.ArrayList();
            foreach (object key in bodies1.AsIDictionary.Keys) if ( ! keys.Contains(key)) keys.Add(key);
            foreach (object key in bodies2.AsIDictionary.Keys) if ( ! keys.Contains(key)) keys.Add(key);
            foreach (object key in keys)
            {
                SqlBody part1 = null;
                // Entries that are missing, or that are not SqlBody, become null. The single-pair
                // overload then treats them as a one-sided body.
                if (bodies1.Contains(key)) part1 = bodies1[key] as SqlBody;
                SqlBody part2 = null;
                if (bodies2.Contains(key)) part2 = bodies2[key] as SqlBody;

                if (part1 == null || part2 == null || ! co.DifferentBodies.ContainsKey(key) || co.DifferentBodies[key] || alterEqualBodies)
                    ScriptAlterBodies(part1, part2, script, options);
            }

            return true;
        }
        /// <summary>
        /// Scripts one body pair. A body only in the source is created, a body only in the target
        /// is dropped, and a body on both sides is altered. Nothing is written when drop-create is
        /// forced, or when the parent is a rule or table type, because those are rebuilt whole. Two
        /// nulls, and every other case, return true.
        /// </summary>
        public static bool ScriptAlterBodies(SqlBody obj1, SqlBody obj2, StreamWriter script, Options.Options options)
        {
            if ( obj1 == null && obj2 == null ) return true;
            // Whichever side is present supplies the formatter and the parent class checks. This
            // avoids dereferencing the missing side.
            SqlBody source = obj1 == null ? obj2 : obj1;
            IScriptFormatProvider formater = source.Formater;
            if ( ! options.UseDropCreateInsteadOfAlter
                && source.Parent.ObjectClass != SqlObjClass.Rule
                && source.Parent.ObjectClass != SqlObjClass.TableType
               )
            {
                if (obj2 == null)
                {
                    CatalogObject.ScriptCreate(obj1, obj1.Parent, script);
                }
                else if (obj1 == null)
                {
                    obj2.ScriptDrop(script);
                }
                else { // alter
                    // The source body's definition is fetched in ALTER form, and CREATE is then
                    // replaced by ALTER in its text. When CheckForExistence is on, the parent's
                    // existence check is written first and the statement is passed through the
                    // formatter's EncloseInExecuteSql, so it can sit after that check.
                    string definition = BodiesHelper.OptedBody(obj1, ObjectScriptType.ALTER, true);
                    if ( formater.Options.CheckForExistence)
                    {
                        obj1.Parent.ScriptCheckBeforeDrop(script);
                        script.Write(formater.EncloseInExecuteSql(BodiesHelper.ReplaceCreateByAlter(definition)));
                    }
                    else
                    {
                        script.Write(BodiesHelper.ReplaceCreateByAlter(definition));
                    }
                }
                // Every body statement, whether create, drop or alter, ends with the formatter's
                // delimiter and is flushed, so each one forms its own batch.
                script.Write(formater.Delimiter);
                script.Flush();
            }
            return true;
        }
        #endregion

        #region DataType
        /// <summary>
        /// Alter scripting for different objects of type
        /// </summary>
        /// <param name="obj">CatalogueObject</param>
        /// <param name="scriptBefore">StreamWriter</param>
        /// <param name="scriptAfter">StreamWriter</param>
        /// <returns>bool</returns>
        private static bool GenerateAlterScriptDataType(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            SqlDataType source = obj.SqlObjectSource as SqlDataType;
            SqlDataType target = obj.SqlObjectDestination as SqlDataType;

            if (source == null || target == null)
                return false;

            // The definition itself cannot be altered, so these checks guarantee that only
            // attached items differ before the in-place path is taken.
            if (ComparisonHelper.IsTypeDefsEqual(source, target)
                && ! obj.Diff.Get(DiffCode.Columns)
                && ! obj.Diff.Get(DiffCode.PrimaryKey)
                && ! obj.Diff.Get(DiffCode.Unique)
                && ! obj.Diff.Get(DiffCode.CheckConstraints)
                )
            {
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    target.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                // The destination's bound default and rule are dropped in scriptBefore, and the
                // source's are bound again in scriptAfter. If the source has none, only the drop
                // is written. Defaults are dropped before rules and re-created after them.
                if (obj.Diff.Get(DiffCode.BoundDefault) && target.BoundDefault != null)
                {
                    target.BoundDefault.ScriptDrop(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.BoundRule) && target.BoundRule != null)
                {
                    target.BoundRule.ScriptDrop(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.BoundRule) && source.BoundRule != null)
                {
                    source.BoundRule.ScriptCreate(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.BoundDefault) && source.BoundDefault != null)
                {
                    source.BoundDefault.ScriptCreate(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    source.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }
                if (obj.Diff.Get(DiffCode.Owner)
                        && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90
                        || (int)obj.CurrentProject.Options.ScriptCompatibility == (int)ScriptCompatibilityLevel.Managed)
                    )
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
            }
            else if(target.Db != null 
                    && target.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.SQLServer2005
                    && target.Db.Version < 90
                    && target.Db.Version != (int)ScriptCompatibilityLevel.Managed
                    && target.Db.Version != (int)ScriptCompatibilityLevel.SQLAzure)
           {
               // The formatter's compatibility is changed only for the duration of this one call
               // and then restored. The cast relies on Db.Version values being numerically the
               // same as ScriptCompatibilityLevel values.
               ScriptCompatibilityLevel saveCompatibility = target.Formater.Options.ScriptCompatibility;
               target.Formater.Options.ScriptCompatibility = (ScriptCompatibilityLevel)target.Db.Version;               
               bool alterResult = GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
               target.Formater.Options.ScriptCompatibility = saveCompatibility;
               return alterResult;               
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }

        #endregion

        #region Role

        /// <summary>
        /// Alter script for different roles
        /// </summary>
        /// <param name="obj">CatalogueObject</param>
        /// <param name="scriptBefore">StreamWriter</param>
        /// <param name="scriptAfter">StreamWriter</param>
        /// <returns>bool</returns>
        private static bool GenerateAlterScriptRole(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            SqlRole source = obj.SqlObjectSource as SqlRole;
            SqlRole target = obj.SqlObjectDestination as SqlRole;

            if (source == null || target == null)
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);

            if (source.ObjectClass == SqlObjClass.AppRole || target.ObjectClass == SqlObjClass.AppRole)
            {
                if (((int)obj.CurrentProject.SynchronizeCompatibilityLevel >= 90) && (obj.Diff.Get(DiffCode.DefaultSchema)))
                {
                    // The summary is recorded while the target carries the object's CreateOrder,
                    // and the original order is restored afterwards. Here the text that
                    // ProcessSummary returns is discarded rather than written.
                    long saveTargetOrder = target.Order;

                    target.Order = obj.CreateOrder;
                    target.Formater.ProcessSummary(ScriptActionType.AlterObject, target);
                    target.Order = saveTargetOrder;
                    source.ScriptCheckBeforeDrop(scriptAfter);
                    // Placeholders: {0} is the destination role's qualified name, {1} and {2} are
                    // the formatter's line break and tab, and {3} is the source's default schema
                    // in square quotes. The source is cast to Sql2005Role to read that schema.
                    scriptAfter.Write
                        ("ALTER APPLICATION ROLE {0}{1}{2}WITH DEFAULT_SCHEMA={3}", target.QualifiedName, source.Formater.Cr, source.Formater.Tab, source.Formater.SquareQuoted((source as Sql2005Role).DefaultSchemaName)); //Alter schema
                    scriptAfter.Write(source.Formater.Delimiter);
                    scriptAfter.Flush();
                }
                else
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
            }

            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                target.DropExProperties(scriptBefore);
            }

            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.DropDifferentPermission(scriptBefore);
            }

            bool memberDropped = false;
            // Any member of the destination that is missing from the source is removed in
            // scriptBefore. The lookup passes a member value to ContainsKey, so the Members
            // dictionaries must be keyed by the same name strings they store.
            foreach(string member in target.Members.Values)
                if ( ! source.Members.ContainsKey(member))
                {
                    // The pairing of dbo with db_owner is skipped in both directions, so that
                    // membership is never dropped or added.
                    if ( ! (member == "dbo" && source.Name == "db_owner") )
                    {
                        // The drop-members summary is recorded once, before the first removal. All
                        // removals then share a single delimiter written after the loop.
                        if ( ! memberDropped ) source.Formater.ProcessSummary(ScriptActionType.DropRoleMembers, source);
                        scriptBefore.Write("EXEC sp_droprolemember @rolename=N{0}, @membername =N{1}{2}", source.Formater.SqlQuoted(source.Name), source.Formater.SqlQuoted(member), source.Formater.Cr);
                        memberDropped = true;
                    }
                }
            // The delimiter appears only if at least one member was dropped. Flush runs
            // regardless.
            if ( memberDropped ) scriptBefore.Write(source.Formater.Delimiter);
            scriptBefore.Flush();


            bool memberAdded = false;
            // This is the mirror of the drop loop: source members absent from the destination are
            // added in scriptAfter. The statement is formatted with the invariant culture.
            foreach(string member in source.Members.Values)
                if ( ! target.Members.ContainsKey(member))
                {
                    if ( ! (member == "dbo" && source.Name == "db_owner") )
                    {
                        if (!memberAdded) target.Formater.ProcessSummary(ScriptActionType.AddRoleMemebers, target);
                        scriptAfter.Write
                            (string.Format(  CultureInfo.InvariantCulture, "EXEC sp_addrolemember @rolename=N{0}, @membername =N{1}{2}", source.Formater.SqlQuoted(source.Name), source.Formater.SqlQuoted(member), source.Formater.Cr));
                        memberAdded = true;
                    }
                }

            // For roles, the owner change is written with no compatibility check. It names the
            // destination role in brackets and the source's OwningPrincipalName.
            if (obj.Diff.Get(DiffCode.Owner))
            {
                target.Formater.ProcessSummary(ScriptActionType.AlterObjectOwner, target);
                scriptAfter.Write(
                    string.Format(CultureInfo.InvariantCulture, "ALTER AUTHORIZATION ON ROLE::[{0}] TO [{1}]{2}", target.Name, source.OwningPrincipalName, source.Formater.Cr)
                );               
            }

            if (memberAdded) scriptAfter.Write(source.Formater.Delimiter);
            scriptAfter.Flush();

            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.CreateDifferentPermission(scriptAfter);
            }
            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                source.CreateExProperties(scriptAfter);
            }
            return true;
        }

        #endregion

        #region Users

        /// <summary>
        /// Handles database users. If the casts fail, or if the user type or login differs, the
        /// generic handler drops and recreates the user. Otherwise only extended properties,
        /// permissions and a default-schema change are scripted here. An owner difference on this
        /// path produces no statement.
        /// </summary>
        private static bool GenerateAlterScriptUser(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005User source = obj.SqlObjectSource as Sql2005User;
            Sql2005User target = obj.SqlObjectDestination as Sql2005User;

            if (source == null || target == null) return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
               
            if (source.UserType != target.UserType
                || source.Login != target.Login
                )
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                target.DropExProperties(scriptBefore);
            }

            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.DropDifferentPermission(scriptBefore);
            }

            if (obj.Diff.Get(DiffCode.DefaultSchema)
                && source.UserType == target.UserType
                && source.Login == target.Login
               )
            {
                target.Formater.ProcessSummary(ScriptActionType.AlterObject, target); 
                source.ScriptCheckBeforeDrop(scriptAfter);
                // Placeholders: {0} is the destination user's qualified name, {1} and {2} are the
                // line break and tab, and {3} is the source default schema in square quotes. The
                // statement is preceded by the source's existence check.
                scriptAfter.Write
                    ("ALTER USER {0}{1}{2}WITH DEFAULT_SCHEMA={3}", target.QualifiedName, source.Formater.Cr, source.Formater.Tab, source.Formater.SquareQuoted(source.DefaultSchemaName));                    //Alter schema
                scriptAfter.Write(source.Formater.Delimiter);
                scriptAfter.Flush();
            }

            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.CreateDifferentPermission(scriptAfter);
            }
            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                source.CreateExProperties(scriptAfter);
                obj.GenerateWarningsForExtendedPropertiesAzure();
            }
            return true;
        }
        #endregion

        #region Trigger
        /// <summary>
        /// Handles DML triggers. When Disabled is the only difference, just the enable or disable
        /// state is written. Otherwise the commented-object handler scripts the body, or the drop
        /// and create, first, and its failure stops everything with false. After that, trigger
        /// order and disabled state are applied.
        /// </summary>
        private static bool GenerateAlterScriptTrigger(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            SqlTrigger source = obj.SqlObjectSource as SqlTrigger;
            SqlTrigger target = obj.SqlObjectDestination as SqlTrigger;

            if (source == null || target == null) return false;
            DiffCode[] differences = obj.Diff.Get();
            int differencesCount = differences.Length;
            if ( obj.Diff.Get(DiffCode.Disabled) && differencesCount == 1)
            {
                source.ScriptDisabledState(scriptAfter, true);
            }
            else
            {
                if ( ! GenerateAlterScriptCommentedObject(obj, scriptBefore, scriptAfter)) return false;
                // If the source has any first or last position, that position is written again
                // after the body script whenever Order is not itself a difference. This restores
                // the position after the trigger has been rewritten.
                if ( source.IsFirstDelete || source.IsFirstInsert || source.IsFirstUpdate || source.IsLastDelete || source.IsLastInsert || source.IsLastUpdate)
                {
                    if( ! obj.Diff.Get(DiffCode.Order))
                    {
                        source.ScriptTriggerOrder(scriptAfter, true, target);
                    }
                }
                // Explicit Disabled and Order differences are scripted only when drop-create is
                // not forced. For example, with diffs {Body, Order} and the option off, the body
                // is altered and then the order is written once, here.
                if ( ! obj.CurrentProject.Options.UseDropCreateInsteadOfAlter)
                {
                    if ( obj.Diff.Get(DiffCode.Disabled))
                    {
                        source.ScriptDisabledState(scriptAfter, true);
                    }
                    if ( obj.Diff.Get(DiffCode.Order))
                    {
                        source.ScriptTriggerOrder(scriptAfter, true, target);
                    }
                }
            }
            return true;
        }

        #endregion

        #region View

        /// <summary>
        /// Handles views. When drop-create is not forced and the names match, it alters in place.
        /// Dependents are removed in scriptBefore: extended properties, permission differences,
        /// statistics, and changed or destination-only indexes. Then ANSI settings, bodies, indexes
        /// and statistics go to scriptAfter, followed by permissions, extended properties and
        /// owner. A renamed view, or a forced drop-create, goes through the generic handler.
        /// </summary>
        private static bool GenerateAlterScriptView(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            SqlView source = obj.SqlObjectSource as SqlView;
            SqlView target = obj.SqlObjectDestination as SqlView;

            if (source == null || target == null) return false;

            if (! obj.CurrentProject.Options.UseDropCreateInsteadOfAlter
                && source.Name == target.Name)
            {
                bool bodiesCreated;
                bool bodiesAltered;
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    object level1Name = null;
                    // This is the same Level1Name swap as in the commented-object handler:
                    // properties point at the destination name while they are dropped, then all
                    // are reset to the first property's original value. Views apply it without any
                    // class exclusion.
                    if (target.ExProperties.Count > 0)
                    {
                        SqlExProperty exProperty = target.ExProperties[0] as SqlExProperty;
                        if (exProperty != null)
                        {
                            level1Name = exProperty.Level1Name;
                        }
                        foreach (SqlExProperty property in target.ExProperties)
                        {
                            property.Level1Name = target.Name;
                        }
                    }

                    target.DropExProperties(scriptBefore);

                    if (target.ExProperties.Count > 0)
                    {
                        foreach (SqlExProperty property in target.ExProperties)
                        {
                            property.Level1Name = level1Name;
                        }
                    }
                }

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                // Statistics are dropped only when they differ and isUnbinded is false. When
                // isUnbinded is set, the code further down recreates them.
                if (obj.Diff.Get(DiffCode.Statistics) && ! obj.isUnbinded)
                {
                    target.ScriptDropStatistics(scriptBefore);
                }

                // This must run before MatchedIndexes is read, both in the drop loop here and in
                // the create loop further down.
                obj.MatchMembers();
                if (obj.Diff.Get(DiffCode.Indexes) && ! obj.isUnbinded)
                    foreach ( MatchedTablesSubobjects matchedIndex in obj.MatchedIndexes.Values)
                    {
                        // Because && binds tighter than ||, an index is dropped when it is
                        // Different, or when it exists only in the destination and its destination
                        // object is not null.
                        if (matchedIndex.Different || matchedIndex.InDestinationOnly && matchedIndex.SubObjDestination != null)
                        {
                            matchedIndex.SubObjDestination.ScriptDrop(scriptBefore);
                        }
                    }

                // bodiesAltered holds the Body flag. skipStatistics holds the ANSI flag and is
                // passed as alterEqualBodies, so an ANSI change re-alters every body even when the
                // text is equal.
                bodiesCreated = false;
                bodiesAltered = obj.Diff.Get(DiffCode.Body);
                bool skipStatistics = obj.Diff.Get(DiffCode.ANSI);
                if ( bodiesAltered || skipStatistics)
                {

                    source.ScriptAnsi(scriptAfter);
                    scriptAfter.Write(source.Formater.ProcessSummary(ScriptActionType.AlterObject, source));
                    if (obj.CurrentProject.Summaries.Summaries.Count > 0)
                    {
                        Summary summary = obj.CurrentProject.Summaries.Summaries.GetByIndex(obj.CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                        if (summary != null) summary.UpdateSubOrder();
                    }
                    scriptAfter.Flush();
                    ScriptAlterBodies(obj, source.Bodies, target.Bodies, scriptAfter, obj.CurrentProject.Options, skipStatistics);

                    // After a body rewrite, all source indexes and statistics are created.
                    // bodiesCreated then stops the per-index and statistics code below from
                    // creating them a second time.
                    source.ScriptCreateIndexes(scriptAfter);
                    source.ScriptCreateStatistics(scriptAfter);
                    bodiesCreated = true;
                }
				// When isUnbinded is set, indexes and statistics are recreated even without their
				// own Diff flags. Without a body rewrite, only indexes that are Different, or that
				// exist only in the source with a non-null source object, are created.
				if ((obj.Diff.Get(DiffCode.Indexes)) || (obj.isUnbinded))
				{
					// alter indexes
					if( ! bodiesCreated ) // indexes are created with body
						foreach (MatchedTablesSubobjects matchedIndex in obj.MatchedIndexes.Values)
						{
							if ((matchedIndex.Different) ||
								((matchedIndex.InSourceOnly) && (matchedIndex.SubObjSource != null)))
							{
								matchedIndex.SubObjSource.ScriptCreate(scriptAfter);
							}
						}
				}
				if ((obj.Diff.Get(DiffCode.Statistics)) || (obj.isUnbinded))
				{
					// alter Statistics
					if( ! bodiesCreated ) // statistics are created with body
						source.ScriptCreateStatistics(scriptAfter);
				}
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    source.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }

                // For views, the owner change needs compatibility 90 or above. Unlike the
                // commented-object handler, the Managed level is not accepted here.
                if (obj.Diff.Get(DiffCode.Owner)
                    && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                   )
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }

            }
            else
            {
                if (source.MappedOwner != null)
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }
        #endregion

        #region MessageType

        /// <summary>
        /// Handles Service Broker message types. When validation differs, an ALTER MESSAGE TYPE
        /// statement is written, together with permission, extended-property and owner changes. Any
        /// change without a validation difference is rebuilt by the generic handler.
        /// </summary>
        private static bool GenerateAlterScriptMessageType(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005MessageType source = obj.SqlObjectSource as Sql2005MessageType;
            Sql2005MessageType target = obj.SqlObjectDestination as Sql2005MessageType;

            if (source == null || target == null) return false;
            if (obj.Diff.Get(DiffCode.Validation))
            {
                // other states can not be altered
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    target.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Validation))
                {
                    scriptAfter.Write(target.Formater.ProcessSummary(ScriptActionType.AlterObject, target));
                    scriptAfter.Flush();

                    source.ScriptCheckBeforeDrop(scriptAfter);
                    scriptAfter.Write("ALTER MESSAGE TYPE {0}", target.QualifiedName);
                    // The source's ValidationText is written exactly as it stands. When the source
                    // has an XML schema collection, its qualified name follows after a space.
                    scriptAfter.Write("{0}{1}VALIDATION = {2}", source.Formater.Cr, source.Formater.Tab, source.ValidationText);
                    if (source.XmlSchemaCollection != null)
                    {
                        scriptAfter.Write(" {0}", source.XmlSchemaCollection.QualifiedName);
                    }
                    scriptAfter.Write(source.Formater.Delimiter);
                    scriptAfter.Flush();
                }

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    source.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }
                if (obj.Diff.Get(DiffCode.Owner)
                        && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    )
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }

        #endregion

        #region RemoteServiceBinding

        /// <summary>
        /// Handles remote service bindings. A changed remote principal or anonymous setting is
        /// altered in place, provided the remote service name is unchanged. A remote-service
        /// change, or any difference without those two flags, goes to the generic handler.
        /// </summary>
        private static bool GenerateAlterScriptRemoteServiceBinding(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005RemoteServiceBinding source = obj.SqlObjectSource as Sql2005RemoteServiceBinding;
            Sql2005RemoteServiceBinding target = obj.SqlObjectDestination as Sql2005RemoteServiceBinding;

            if (source == null || target == null) return false;
            if (obj.Diff.Get(DiffCode.RemotePrincipal) || obj.Diff.Get(DiffCode.Anonymous))
            {
                if ( ! obj.Diff.Get(DiffCode.RemoteService))
                {
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        target.DropExProperties(scriptBefore);
                    }
                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.DropDifferentPermission(scriptBefore);
                    }
                    scriptAfter.Write(target.Formater.ProcessSummary(ScriptActionType.AlterObject, target));
                    scriptAfter.Flush();
                    source.ScriptCheckBeforeDrop(scriptAfter);
                    scriptAfter.Write("ALTER REMOTE SERVICE BINDING {0}", source.QualifiedName);
                    scriptAfter.Write("{0}{1}WITH", source.Formater.Cr, source.Formater.Tab);
                    // Only the differing options appear in the WITH clause. For example, when both
                    // differ the output is "WITH USER = x, ANONYMOUS = ON", and a comma is written
                    // only when USER came before.
                    if (obj.Diff.Get(DiffCode.RemotePrincipal))
                        scriptAfter.Write(" USER = {0}", (source.RemotePrincipal as ISqlObject).QualifiedName);
                    if (obj.Diff.Get(DiffCode.Anonymous))
                    {
                        if (obj.Diff.Get(DiffCode.RemotePrincipal))
                            scriptAfter.Write(",");
                        scriptAfter.Write(" ANONYMOUS = {0}", source.IsAnonymousOn ? "ON" : "OFF");
                    }
                    scriptAfter.Write(source.Formater.Delimiter);
                    scriptAfter.Flush();

                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.CreateDifferentPermission(scriptAfter);
                    }
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        source.CreateExProperties(scriptAfter);
                        obj.GenerateWarningsForExtendedPropertiesAzure();
                    }
                    if (obj.Diff.Get(DiffCode.Owner)
                        && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    )
                    {
                        obj.AlterAuthorization(source, target, scriptAfter);
                    }
                }
                else
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }
        #endregion

        #region Service

        /// <summary>
        /// Performs a linear search of the service's contracts using
        /// ComparisonHelper.IsContractsEqual. A null contract is never contained, and null entries,
        /// or entries without a contract, are skipped.
        /// </summary>
        private static bool ServiceContainsContract(Sql2005Service service, Sql2005Contract contract)
        {
            if (contract == null) return false;
            foreach(Sql2005ContractInService cs in service.Contracts)
                if (cs != null && cs.Contract != null
                    && ComparisonHelper.IsContractsEqual(contract, cs.Contract))
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Handles Service Broker services. A queue or contract difference becomes one ALTER
        /// SERVICE statement. The queue clause takes the source queue, and the contract list is
        /// built as the difference between the two sides. All other differences go to the generic
        /// handler.
        /// </summary>
        private static bool GenerateAlterScriptService(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005Service source = obj.SqlObjectSource as Sql2005Service;
            Sql2005Service target = obj.SqlObjectDestination as Sql2005Service;

            if (source == null || target == null) return false;
            if (obj.Diff.Get(DiffCode.Queue) || obj.Diff.Get(DiffCode.Contracts))
            {
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    target.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                scriptAfter.Write(target.Formater.ProcessSummary(ScriptActionType.AlterObject, target));
                scriptAfter.Flush();
                source.ScriptCheckBeforeDrop(scriptAfter);
                scriptAfter.Write("ALTER SERVICE {0}", source.QualifiedName);
                if( obj.Diff.Get(DiffCode.Queue))
                    scriptAfter.Write("{0}{1}ON QUEUE {2}", source.Formater.Cr, source.Formater.Tab, source.Queue.QualifiedName);
                if( obj.Diff.Get(DiffCode.Contracts))
                {
                    // Destination contracts absent from the source are dropped first, then source
                    // contracts absent from the destination are added, all joined by commas inside
                    // parentheses. For example, target {A, B} and source {B, C} give "(DROP
                    // CONTRACT A, ADD CONTRACT C)".
                    System.Text.StringBuilder contractsClause = new System.Text.StringBuilder("");
                    foreach(Sql2005ContractInService cs in target.Contracts)
                        if (cs != null && cs.Contract != null && ! ServiceContainsContract(source, cs.Contract))
                        {
                            if (contractsClause.Length > 0) contractsClause.Append(", ");
                            contractsClause.AppendFormat("DROP CONTRACT {0}", cs.Contract.QualifiedName);
                        }
                    foreach(Sql2005ContractInService cs in source.Contracts)
                        if (cs != null && cs.Contract != null && ! ServiceContainsContract(target, cs.Contract))
                        {
                            if (contractsClause.Length > 0) contractsClause.Append(", ");
                            contractsClause.AppendFormat("ADD CONTRACT {0}", cs.Contract.QualifiedName);
                        }
                    scriptAfter.Write("{0}{1}({2})", source.Formater.Cr, source.Formater.Tab, contractsClause.ToString());
                }
                scriptAfter.Write(source.Formater.Delimiter);
                scriptAfter.Flush();

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    source.CreateExProperties(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.Owner)
                    && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                )
                {
                    obj.AlterAuthorization(source, target, scriptAfter);
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }
        #endregion

        #region ServiceQueue
        /// <summary>
        /// Handles Service Broker queues. A data-space change, or a difference outside status,
        /// retention, activation and poison-message handling, goes to the generic handler.
        /// Otherwise one ALTER QUEUE ... WITH statement lists just the changed options, wrapped by
        /// permission, extended-property and owner changes.
        /// </summary>
        private static bool GenerateAlterScriptQueue(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005Queue source = obj.SqlObjectSource as Sql2005Queue;
            Sql2005Queue target = obj.SqlObjectDestination as Sql2005Queue;

            if (source == null || target == null) return false;
            // if dataspace has changed then this object must to be recreated - it will be done automaticaly
            if (! obj.Diff.Get(DiffCode.DataSpace)
                
               )
            {
                if ( obj.Diff.Get(DiffCode.Status)
                   || obj.Diff.Get(DiffCode.Retention)
                   || obj.Diff.Get(DiffCode.Activation)
                   || obj.Diff.Get(DiffCode.PoisonMessageHandling)
                    )
                {
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        target.DropExProperties(scriptBefore);
                    }
                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.DropDifferentPermission(scriptBefore);
                    }
                    scriptAfter.Write(target.Formater.ProcessSummary(ScriptActionType.AlterObject, target));
                    scriptAfter.Flush();
                    source.ScriptCheckBeforeDrop(scriptAfter);
                    scriptAfter.Write("ALTER QUEUE {0} WITH", source.QualifiedName);
                    // The separator is written before each clause after the first. For example,
                    // when both status and retention differ, the output is "WITH", then a line
                    // "STATUS = ON", then ",", then a line "RETENTION = OFF".
                    string separator = "";
                    if (obj.Diff.Get(DiffCode.Status))
                    {
                        scriptAfter.Write("{0}{1}STATUS = {2}", source.Formater.Cr, source.Formater.Tab, source.IsEnqueueEnabled ? "ON" : "OFF");
                        separator = ",";
                    }
                    if (obj.Diff.Get(DiffCode.Retention))
                    {
                        scriptAfter.Write("{3}{0}{1}RETENTION = {2}", source.Formater.Cr, source.Formater.Tab, source.IsRetentionEnabled ? "ON" : "OFF", separator);
                        separator = ",";
                    }
                    // Poison-message handling is written only when the source is a Sql2012Queue.
                    // For other queue types, that flag produces no clause.
                    Sql2012Queue source2012 = source as Sql2012Queue;
                    if (source2012 != null && obj.Diff.Get(DiffCode.PoisonMessageHandling))
                    {
                        scriptAfter.Write("{3}{0}{1}POISON_MESSAGE_HANDLING (STATUS = {2})", source.Formater.Cr, source.Formater.Tab, source2012.IsPoisonMessageHandlingEnabled ? "ON" : "OFF", separator);
                        separator = ",";
                    }
                    if (obj.Diff.Get(DiffCode.Activation))
                    {
                        // A non-empty activation procedure yields ACTIVATION ( ... ) listing only
                        // the sub-options that differ between the two sides, with separator2
                        // restarting the comma logic inside the parentheses. An empty procedure
                        // yields ACTIVATION (DROP).
                        if (source.ActivationProcedure.Length > 0)
                        {
                            scriptAfter.Write("{2}{0}{1}ACTIVATION (", source.Formater.Cr, source.Formater.Tab, separator);
                            string separator2 = "";
                            if (source.IsActivationEnabled != target.IsActivationEnabled)
                            {
                                scriptAfter.Write("{0}{1}{2}STATUS = {3}", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab, source.IsActivationEnabled ? "ON" : "OFF");
                                separator2 = ",";
                            }
                            if (source.ActivationProcedure != target.ActivationProcedure)
                            {
                                scriptAfter.Write("{4}{0}{1}{2}PROCEDURE_NAME = {3}", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab, source.ActivationProcedure, separator2);
                                separator2 = ",";
                            }
                            if (source.MaxReaders != target.MaxReaders)
                            {
                                scriptAfter.Write("{4}{0}{1}{2}MAX_QUEUE_READERS = {3}", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab, source.MaxReaders.ToString(CultureInfo.InvariantCulture), separator2);
                                separator2 = ",";
                            }
                            // The execute-as principal counts as changed when exactly one side has
                            // one, or when both do but their names differ under the formatter's
                            // case rules.
                            if ((source.ExecuteAsPrincipal == null && target.ExecuteAsPrincipal != null) || (source.ExecuteAsPrincipal != null && target.ExecuteAsPrincipal == null) ||
                                (source.ExecuteAsPrincipal != null && target.ExecuteAsPrincipal != null && !source.Formater.CaseOptedEqualNames(((ISqlObject)source.ExecuteAsPrincipal).Name, ((ISqlObject)target.ExecuteAsPrincipal).Name)))
                            {
                                // An ExecuteAsPrincipalId of -2 is written as EXECUTE AS OWNER.
                                // Otherwise the source principal's quoted name is used. If the
                                // source has no principal, no EXECUTE AS clause is written.
                                if (source.ExecuteAsPrincipalId == -2)
                                {
                                    scriptAfter.Write("{4}{0}{1}{2}EXECUTE AS {3}", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab,
                                    "OWNER", separator2);
                                }
                                else if (source.ExecuteAsPrincipal != null)
                                {
                                    scriptAfter.Write("{4}{0}{1}{2}EXECUTE AS {3}", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab,
                                        source.Formater.SqlQuoted(((ISqlObject)source.ExecuteAsPrincipal).Name), separator2);
                                }
                            }
                            scriptAfter.Write("{0}{1}{2})", source.Formater.Cr, source.Formater.Tab, source.Formater.Tab);
                        }
                        else
                        {
                            scriptAfter.Write("{2}{0}{1}ACTIVATION (DROP)", source.Formater.Cr, source.Formater.Tab, separator);
                        }
                    }
                    scriptAfter.Write(source.Formater.Delimiter);
                    scriptAfter.Flush();

                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.CreateDifferentPermission(scriptAfter);
                    }
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        source.CreateExProperties(scriptAfter);
                        obj.GenerateWarningsForExtendedPropertiesAzure();
                    }
                    if (obj.Diff.Get(DiffCode.Owner)
                        && ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    )
                    {
                        obj.AlterAuthorization(source, target, scriptAfter);
                    }
                }
                else
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }

        #endregion

        #region DDLTrigger
        /// <summary>
        /// Handles DDL triggers. When Disabled is the only difference, just the state is written.
        /// Otherwise the commented-object handler runs first, and its failure returns false. The
        /// disabled state is then written when it differs and drop-create is not forced. If that
        /// did not happen but the source trigger is disabled, the state is written anyway, so the
        /// rewritten trigger ends up disabled like the source.
        /// </summary>
        private static bool GenerateAlterScriptDDLTrigger(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2005DDLTrigger source = obj.SqlObjectSource as Sql2005DDLTrigger;
            Sql2005DDLTrigger target = obj.SqlObjectDestination as Sql2005DDLTrigger;

            if (source == null || target == null) return false;
            DiffCode[] differences = obj.Diff.Get();
            int differencesCount = differences.Length;
            if ( obj.Diff.Get(DiffCode.Disabled) && differencesCount == 1)
            {
                source.ScriptDisabledState(scriptAfter, true);
            }
            else
            {
                bool disabledChanged = false;
                if ( ! GenerateAlterScriptCommentedObject(obj, scriptBefore, scriptAfter)) return false;
                if ( ! obj.CurrentProject.Options.UseDropCreateInsteadOfAlter)
                {
                    if ( obj.Diff.Get(DiffCode.Disabled))
                    {
                        source.ScriptDisabledState(scriptAfter, true);
                        disabledChanged = true;
                    }
                }
                if ( ! disabledChanged)
                {
                    if ( source.IsDisabled)
                    {
                        source.ScriptDisabledState(scriptAfter, true);
                    }
                }
            }
            return true;
        }
        #endregion

        #region FullTextStopList

        /// <summary>
        /// Handles full-text stop lists. An owner difference drops and recreates the list. If the
        /// drop is not scripted, nothing is created and true is still returned. Otherwise
        /// permission differences are scripted, and stop-word differences become individual ADD and
        /// DROP statements in scriptAfter, with additions before removals, closed by one delimiter.
        /// </summary>
        private static bool GenerateAlterScriptFulltextStopList(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null) return false;
            if (! obj.InBoth || ! obj.Different ) return false;

            Sql2008FullTextStopList source = obj.SqlObjectSource as Sql2008FullTextStopList;
            Sql2008FullTextStopList target = obj.SqlObjectDestination as Sql2008FullTextStopList;

            if (source == null || target == null) return false;
            if ( ! obj.Diff.Get(DiffCode.Owner))
            {
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.StopWord))
                {
                    // Stop words match only on an equal language id and an ordinally equal word,
                    // which is case-sensitive. For example, a source {("and", 1), ("the", 1)}
                    // against a target {("the", 1), ("the", 2)} adds "and" for language 1 and
                    // drops "the" for language 2.
                    foreach(Sql2008StopWord sw in source.StopWords)
                    {
                        bool found = false;
                        foreach(Sql2008StopWord tsw in target.StopWords)
                        {
                            if (sw.LanguageId == tsw.LanguageId 
                                && string.Equals(sw.StopWord, tsw.StopWord, System.StringComparison.Ordinal)
                                )
                            {
                                found = true;
                                break;
                            }
                        }
                        if ( ! found)
                        {
                            // {0} is the formatter's line break, used both before the statement
                            // and before its clause. Each statement ends with its own semicolon
                            // and is flushed straight away.
                            scriptAfter.Write("{0}ALTER FULLTEXT STOPLIST {1}{0}{2}ADD {3} LANGUAGE {4};",
                                source.Formater.Cr, 
                                source.QualifiedName,
                                source.Formater.Tab,
                                source.Formater.SqlQuoted(sw.StopWord),
                                sw.LanguageId
                                );
                            scriptAfter.Flush();
                        }
                    }
                    foreach(Sql2008StopWord sw in target.StopWords)
                    {
                        bool found = false;
                        foreach(Sql2008StopWord tsw in source.StopWords)
                        {
                            if (tsw.LanguageId == sw.LanguageId 
                                && string.Equals(tsw.StopWord, sw.StopWord, System.StringComparison.Ordinal)
                                )
                            {
                                found = true;
                                break;
                            }
                        }
                        if ( ! found)
                        {
                            // Drops use the destination's formatter and qualified name, but are
                            // still written to scriptAfter, following the additions.
                            scriptAfter.Write("{0}ALTER FULLTEXT STOPLIST {1}{0}{2}DROP {3} LANGUAGE {4};",
                                target.Formater.Cr, 
                                target.QualifiedName,
                                target.Formater.Tab,
                                target.Formater.SqlQuoted(sw.StopWord),
                                sw.LanguageId
                                );
                            scriptAfter.Flush();
                        }
                    }
                }
                // The delimiter is written even when the stop-word flag is not set, closing
                // whatever this path produced.
                scriptAfter.Write(source.Formater.Delimiter);
                scriptAfter.Flush();

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
            }
            else
            {
                if (target.ScriptDrop(scriptBefore))
                {
                    return CatalogObject.ScriptCreate(source, scriptAfter);
                }
            }
            return true;
        }
        #endregion
    }
}
