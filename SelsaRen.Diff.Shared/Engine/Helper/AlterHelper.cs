/*
 * Writes the SQL change statements for one compared catalog object that exists in both databases
 * but differs. CreateAlterScriptHelper looks at the object's class and returns one of the static
 * generators, and every generator takes the object and two writers. The scriptBefore writer mostly
 * receives drops of the destination's extended properties, permissions, members or the whole
 * object, and scriptAfter receives alters, re-creations and the source's restored properties.
 * Specialised generators write a targeted ALTER when the recorded difference codes allow it;
 * otherwise they call GenerateAlterScriptObject, which scripts metadata-only changes or a full
 * drop and create. Many generators register a summary entry through the formatter's ProcessSummary
 * and flush the writer before the statement text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using SelsaRen.Common.Scripting;

using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Holds only static members. It is abstract and its constructor is protected, so no instance
    /// is created outside a derived type.
    /// </summary>
    abstract class AlterHelper
    {
        #region Constructor

        /// <summary>
        /// Empty. It is protected only so that the class cannot be instantiated directly.
        /// </summary>
        protected AlterHelper()
        {
        }
        #endregion //#Constructor

        #region Other methods
        /// <summary>
        /// Creates sql alter statement scripting handler
        /// </summary>
        /// <param name="obj">Catalog object for which to create handler</param>
        /// <returns><see cref="DelegateOnGenerateAlterScript"/></returns>
        internal static DelegateOnGenerateAlterScript CreateAlterScriptHelper(CatalogObject obj)
        {
            // The generator is chosen by ObjectClass alone. Any class not listed below falls to
            // GenerateAlterScriptObject, the generic metadata-or-drop/create routine.
            switch (obj.ObjectClass)
            {
                // Functions, procedures, defaults and rules share the body-based generator. That
                // generator sends rules and defaults back to drop and create, so in effect only
                // functions and procedures can be altered in place.
                case SqlObjClass.Function: //1
                case SqlObjClass.StoredProcedure: //16
                case SqlObjClass.Default: //64
                case SqlObjClass.Rule: //128
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptCommentedObject);

                case SqlObjClass.View: //4
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptView);

                case SqlObjClass.UserType: //4096
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptDataType);

                // Triggers get their own generator. It reuses the body-based one and then adds the
                // enable/disable state and the firing order.
                case SqlObjClass.Trigger: // 256
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptTrigger);

                case SqlObjClass.Role: //32
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptRole);

                case SqlObjClass.User: //8192
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptUser);

                case SqlObjClass.RemoteServiceBinding: //2147483648
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptRemoteServiceBinding);

                case SqlObjClass.Service: //4194304
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptService);

                case SqlObjClass.Queue: //16777216
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptQueue);

                case SqlObjClass.MessageType: //33554432
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptMessageType);

                // DDL triggers also reuse the body-based generator, then add their disabled state.
                case SqlObjClass.DdlTrigger: //524288
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptDDLTrigger);

                case SqlObjClass.FulltextStopList: //17179869184
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptFulltextStopList);

                default:
                    return new DelegateOnGenerateAlterScript(GenerateAlterScriptObject);
            }
        }

        /// <summary>
        /// Determines whether object differs in more than textless members, so it has to be recreated instead of altered
        /// </summary>
        /// <param name="obj">Catalog object for which we determine whether it will be recreated or altered</param>
        /// <returns>True if object will be recreated, otherwise false</returns>
        internal static bool IsNotTextualAndWillBeRecreated(CatalogObject obj)
        {
            // Only an object present on both sides can be altered or recreated. Anything missing
            // from one side returns false at the end.
            if (obj.InBoth)
            {
                // The recreate decision is made only for procedures, functions and triggers.
                if (obj.ObjectClass == SqlObjClass.StoredProcedure || obj.ObjectClass == SqlObjClass.Function || obj.ObjectClass == SqlObjClass.Trigger)
                {
                    // Only assembly modules on either side are checked further. T-SQL modules of
                    // these classes return false here, matching the alter path taken by
                    // GenerateAlterScriptCommentedObject.
                    if (obj.SqlObject1 is ISql2005AssemblyModule || obj.SqlObject2 is ISql2005AssemblyModule)
                    {
                        bool extendedProperties = obj.Diff.Get(DiffCode.ExtendedProperties);
                        bool permissions = obj.Diff.Get(DiffCode.Permissions);
                        bool owner = obj.Diff.Get(DiffCode.Owner);

                        // The count of all recorded difference codes is what rules out other
                        // changes alongside these three flags. Example: {Permissions, Owner} gives
                        // a count of 2 with a matching pair, so the method returns false.
                        // {Permissions, Body} gives a count of 2 but no pair of metadata flags
                        // matches, so it returns true.
                        int numDifferences = obj.Diff.Get().Length;

                        // Check only textless differences
                        if ((numDifferences == 1) &&
                            (extendedProperties || permissions || owner))
                        {
                            // A single difference that is owner, permissions or extended
                            // properties keeps the module. Example: {Owner} returns false.
                            return false; //alter
                        }

                        // Check only textless differences
                        if (numDifferences == 2)
                        {
                            // Any two of the three metadata flags, with nothing else recorded,
                            // also keep the module.
                            if ((permissions && extendedProperties) ||
                                (permissions && owner) ||
                                (owner && extendedProperties))
                            {
                                return false; //alter
                            }
                        }

                        // Check only textless differences
                        if (numDifferences == 3 && owner && extendedProperties && permissions)
                        {
                            // All three metadata flags and no other difference code.
                            return false; //alter
                        }

                        // Any other mix, for example one that includes a body change, means the
                        // assembly module is dropped and created.
                        return true; //recreate
                    }
                }
            }

            // Reached for objects missing on one side, for other classes and for non-assembly
            // modules.
            return false;//alter
        }

        /// <summary>
        /// Generates alter script for object which can't be alter just create and/or drop
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptObject(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            // A null object or an object not in both databases writes nothing and reports false.
            if (obj == null)
            {
                return false;
            }

            // An object that does not differ also writes nothing and reports false.
            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Source is the desired state and destination the current one. Destination items are
            // dropped into scriptBefore and source items are created into scriptAfter.
            SqlObject obj1 = obj.SqlObjectSource;
            SqlObject obj2 = obj.SqlObjectDestination;

            bool extendedProperties = obj.Diff.Get(DiffCode.ExtendedProperties);
            bool permissions = obj.Diff.Get(DiffCode.Permissions);
            bool owner = obj.Diff.Get(DiffCode.Owner);

            // Each branch below matches an exact set of metadata-only differences, because it
            // requires the count to equal the number of flags it tests. Any extra difference code
            // therefore falls through to the full drop and create at the end. Example:
            // {ExtendedProperties, Body} matches no branch, so the object is dropped and
            // recreated.
            DiffCode[] differences = obj.Diff.Get();

            int numDifferences = differences.Length;

            // Extended properties only: the destination's are dropped before, the source's are
            // created after, and the Azure extended-property warning hook is called.
            if (numDifferences == 1 && extendedProperties)
            {
                obj2.DropExProperties(scriptBefore);
                obj1.CreateExProperties(scriptAfter);
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // Permissions only: every destination permission is dropped and every source
            // permission is scripted. The specialised generators instead use the
            // DropDifferentPermission/CreateDifferentPermission pair.
            if (numDifferences == 1 && permissions)
            {
                obj2.DropPermissions(scriptBefore);
                obj1.ScriptCreatePermissions(scriptAfter);
                return true;
            }

            // Owner only: nothing goes to scriptBefore.
            if (numDifferences == 1 && owner)
            {
                // The owner change is written only when the script compatibility value is 90 or
                // more. Below that, this owner-only case writes nothing but still returns true.
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(obj1, obj2, scriptAfter);
                }
                return true;
            }

            // Drops go to scriptBefore and creates go to scriptAfter. All removals therefore run
            // before all additions, whatever the call order within this block.
            if (numDifferences == 2 && permissions && extendedProperties)
            {
                obj2.DropExProperties(scriptBefore);
                obj1.CreateExProperties(scriptAfter);
                obj2.DropPermissions(scriptBefore);
                obj1.ScriptCreatePermissions(scriptAfter);
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // Permissions and owner, with no extended property change and therefore no Azure
            // warning.
            if (numDifferences == 2 && permissions && owner)
            {
                obj2.DropPermissions(scriptBefore);
                obj1.ScriptCreatePermissions(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(obj1, obj2, scriptAfter);
                }
                return true;
            }

            // Owner and extended properties. The owner change keeps the same compatibility
            // threshold as the owner-only case.
            if (numDifferences == 2 && owner && extendedProperties)
            {
                obj2.DropExProperties(scriptBefore);
                obj1.CreateExProperties(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(obj1, obj2, scriptAfter);
                }
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // All three metadata differences: this combines the steps of the single-flag cases.
            if (numDifferences == 3 && owner && extendedProperties && permissions)
            {
                obj2.DropExProperties(scriptBefore);
                obj1.CreateExProperties(scriptAfter);
                obj2.DropPermissions(scriptBefore);
                obj1.ScriptCreatePermissions(scriptAfter);
                if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                {
                    obj.AlterAuthorization(obj1, obj2, scriptAfter);
                }
                obj.GenerateWarningsForExtendedPropertiesAzure();
                return true;
            }

            // For any other set of differences, the create is written only when the drop was
            // written. If ScriptDrop reports false, no create is attempted and false is returned.
            if (obj2.ScriptDrop(scriptBefore))
            {
                obj.GenerateWarningsForExtendedPropertiesAzure();
                // The Azure warning hook runs before the create. Its result is the method's
                // result.
                return CatalogObject.ScriptCreate(obj1, scriptAfter);
            }

            return false;
        }

        /// <summary>
        /// Determines whether object can be scripted in alter way. Some function are encrypted and cannot be altered
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="obj1">Source object</param>
        /// <param name="obj2">Destination object</param>
        /// <returns>True in cases where is posible to alter object</returns>
        static bool AlterableFunctions(CatalogObject obj, SqlCommentedObject obj1, SqlCommentedObject obj2)
        {
            // Function are alterable except encrypted functions in case when class was changed from non-encrypted to encrypted
            if (obj.ObjectClass == SqlObjClass.Function &&
                obj1.ObjectClassCodeEx != obj2.ObjectClassCodeEx)
            {
                // Returning false makes GenerateAlterScriptCommentedObject take the drop/create
                // path for this function.
                return false;
            }
            // Every non-function object, and any function whose ObjectClassCodeEx is unchanged, is
            // alterable.
            return true;
        }

        /// <summary>
        ///  Generates alter script for commented object with bodies, which can be scrpted in alter way.
        ///  Some function are encrypted and some object cannot be altered
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptCommentedObject(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be SqlCommentedObject, which carries the Bodies collection the alter
            // path compares.
            SqlCommentedObject sobj1 = obj.SqlObjectSource as SqlCommentedObject;
            SqlCommentedObject sobj2 = obj.SqlObjectDestination as SqlCommentedObject;
            if (sobj1 == null || sobj2 == null)
            {
                // A side of another type writes nothing and reports false.
                return false;
            }

            //use drop/create for CLR objects
            if (sobj1 is ISql2005AssemblyModule || sobj2 is ISql2005AssemblyModule)
            {
                // Assembly modules skip the alter path below. The generic routine either scripts
                // their metadata-only changes or drops and creates them.
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            // The in-place alter needs every condition here: the drop/create option off, at least
            // as many source bodies as destination bodies, a class other than rule or default, an
            // alterable function change, and equal names. Example: a source with one body and a
            // destination with two fails the count test and is dropped and created.
            if (!obj.CurrentProject.Options.UseDropCreateInsteadOfAlter &&
                sobj1.Bodies.Count >= sobj2.Bodies.Count &&
                obj.ObjectClass != SqlObjClass.Rule &&
                obj.ObjectClass != SqlObjClass.Default &&
                 AlterableFunctions(obj, sobj1, sobj2) &&
                 sobj1.Name == sobj2.Name)
            {
                // remove extended properties and permissions for alter purpose
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    // Dropping an ExtendedProperty and creating it with a different name fails for Sql 2005+.
                    // Set the LevelValueName of the Extended Property to the new LevelValueName.
                    object level1Name = null;

                    // Triggers and DDL triggers are excluded from the temporary rename, so their
                    // properties are dropped under the names already stored.
                    if (sobj2.ExProperties.Count > 0 && sobj2.ObjectClass != SqlObjClass.Trigger && sobj2.ObjectClass != SqlObjClass.DdlTrigger)
                    {
                        // Only the first property's Level1Name is saved. Every property is then
                        // pointed at the destination's current name for the drop statements.
                        SqlExProperty expr = sobj2.ExProperties[0] as SqlExProperty;
                        if (expr != null)
                        {
                            level1Name = expr.Level1Name;
                        }
                        foreach (SqlExProperty ex in sobj2.ExProperties)
                        {
                            ex.Level1Name = sobj2.Name;
                        }
                    }
                    // The drop statements are written while the temporary names are in place, so
                    // they reference the destination object's present name.
                    sobj2.DropExProperties(scriptBefore);
                    // When the names were replaced above, every property gets back the saved name,
                    // including any that had a different name before; if the first entry was not a
                    // SqlExProperty, the restored value is null.
                    if (sobj2.ExProperties.Count > 0 && sobj2.ObjectClass != SqlObjClass.Trigger && sobj2.ObjectClass != SqlObjClass.DdlTrigger)
                    {
                        foreach (SqlExProperty ex in sobj2.ExProperties)
                        {
                            ex.Level1Name = level1Name;
                        }
                    }
                }


                // Only permissions that differ are dropped before the alter. The matching
                // CreateDifferentPermission runs after the bodies.
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                // script alter bodies
                bool alterBodies = obj.Diff.Get(DiffCode.Body);
                // An ANSI difference alone is enough to script the bodies. It is also passed as
                // alterEqualBodies, so bodies that compared equal are still rewritten after the
                // ANSI settings.
                bool alterAnsi = obj.Diff.Get(DiffCode.ANSI);

                if (alterBodies || alterAnsi)
                {
                    // ScriptAnsi output and the summary text returned by ProcessSummary are
                    // written ahead of every body statement.
                    sobj1.ScriptAnsi(scriptAfter);
                    scriptAfter.Write(sobj1.Formater.ProcessSummary(ScriptActionType.Alter, sobj1));

                    // The last entry in the project's summary list has its sub-order updated. With
                    // an empty list, or a last entry that is not a Summary, this is skipped.
                    if (obj.CurrentProject.Summaries.Summaries.Count > 0)
                    {
                        Summary sum = obj.CurrentProject.Summaries.Summaries.GetByIndex(obj.CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                        if (sum != null)
                        {
                            sum.UpdateSubOrder();
                        }
                    }

                    scriptAfter.Flush();

                    if (sobj1.MappedOwner != null && (sobj1.Owner != sobj1.MappedOwner))
                    {
                        ScriptAlterBodies(obj, sobj1.Bodies, sobj2.Bodies, scriptAfter, obj.CurrentProject.Options, alterAnsi);
                    }
                    else
                    {
                        ScriptAlterBodies(obj, sobj1.Bodies, sobj2.Bodies, scriptAfter, obj.CurrentProject.Options, alterAnsi);
                    }

                }

                // Permissions and extended properties are restored only after the body statements,
                // mirroring the drops written to scriptBefore.
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    // The source's properties are recreated under its own names, not the temporary
                    // names used for the drop.
                    sobj1.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }

                if (obj.Diff.Get(DiffCode.Owner))
                {
                    // Unlike the generic generator, this path also writes the owner change when
                    // the compatibility level is Azure.
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90 || obj.CurrentProject.Options.ScriptCompatibility == ScriptCompatibilityLevel.Azure)
                    {
                        obj.AlterAuthorization(sobj1, sobj2, scriptAfter);
                    }
                }
            }
            else
            {
                // A failed alter precondition goes to the generic routine for metadata-only
                // scripting or drop and create.
                if (sobj1.MappedOwner != null && (sobj1.Owner != sobj1.MappedOwner))
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            // True means the alter path ran, including when no difference flag wrote anything.
            return true;
        }

        /// <summary>
        /// Scripts alter for objects' bodies for each possible script action type(if exists on first or second object)
        /// </summary>
        /// <param name="co">Catalog object for each bodies are scripted</param>
        /// <param name="bodies1">Collection of bodies from first object</param>
        /// <param name="bodies2">Collection of bodies from second object</param>
        /// <param name="script">Stream where to write</param>
        /// <param name="options">Project optionf for formating any output</param>
        /// <param name="alterEqualBodies">True if should alter even when bodies are not different</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool ScriptAlterBodies(CatalogObject co, ObjectsCollection bodies1, ObjectsCollection bodies2, StreamWriter script, Options.Options options, bool alterEqualBodies)
        {
            // Null collections return false. Empty collections write nothing and return true.
            if (bodies1 == null || bodies2 == null)
                return false;

            // Builds the union of body keys, source keys first and then destination keys not yet
            // seen. A body present on only one side is still visited, and each key is visited
            // once.
            ArrayList list = new ArrayList();

            foreach (object obj in bodies1.AsIDictionary.Keys)
            {
                if (!list.Contains(obj))
                {
                    list.Add(obj);
                }
            }

            foreach (object obj in bodies2.AsIDictionary.Keys)
            {
                if (!list.Contains(obj))
                {
                    list.Add(obj);
                }
            }

            // For each key, a side without that key gives a null body, and the single-body
            // overload turns that into a create or a drop.
            foreach (object obj in list)
            {
                SqlBody body1 = null;
                if (bodies1.Contains(obj))
                    body1 = bodies1[obj] as SqlBody;

                SqlBody body2 = null;
                if (bodies2.Contains(obj))
                    body2 = bodies2[obj] as SqlBody;

                // When both sides have the body and a comparison result exists, the body is
                // scripted only if it is marked different or alterEqualBodies is true. Example: a
                // key present in both, with DifferentBodies false and alterEqualBodies false,
                // writes nothing.
                if (body1 != null && body2 != null && co.DifferentBodies.ContainsKey(obj))
                {
                    if (co.DifferentBodies[obj] == true || alterEqualBodies == true)
                    {
                        ScriptAlterBodies(body1, body2, script, options);
                    }
                }
                else
                {
                    // A body on one side only, or on both sides with no DifferentBodies entry, is
                    // always passed on. The single-body overload then decides between create, drop
                    // and alter.
                    ScriptAlterBodies(body1, body2, script, options);
                }
            }

            // Individual body results are not checked, so this returns true once both collections
            // are present.
            return true;
        }

        /// <summary>
        /// Scripts alter body for one possible type(if exists on first or second object)
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <param name="script">Stream where to write</param>
        /// <param name="options">Project optionf for formating any output</param>
        /// <returns>True in case of success, otherwise false</returns>
        public static bool ScriptAlterBodies(SqlBody obj1, SqlBody obj2, StreamWriter script, Options.Options options)
        {
            // Nothing to script when both bodies are absent; this counts as success.
            if (obj1 == null && obj2 == null)
            {
                return true;
            }

            // The formatter and the parent checks come from the source body when it exists,
            // otherwise from the destination body.
            SqlBody base_obj = obj1 == null ? obj2 : obj1;
            IScriptFormatProvider formater = base_obj.Formater;

            // With drop/create on, or for a rule or default parent, nothing is written and true is
            // returned. In this file those cases take the object-level drop and create instead.
            if (options.UseDropCreateInsteadOfAlter == false &&
                base_obj.Parent.ObjectClass != SqlObjClass.Rule &&
                base_obj.Parent.ObjectClass != SqlObjClass.Default)
            {
                // DROP CREATE
                if (obj2 == null)
                {
                    // Body only in the source: created under its parent.
                    CatalogObject.ScriptCreate(obj1, obj1.Parent, script);
                }
                else if (obj1 == null)
                {
                    // Body only in the destination: dropped.
                    obj2.ScriptDrop(script);
                }
                else
                {
                    // ALTER PROCEDURE/FUNCTION
                    string s = BodiesHelper.OptedBody(obj1, ObjectScriptType.Alter);

                    // When CheckForExistence is on, the parent's existence check is written first
                    // and the statement is wrapped by EncloseInExecuteSql. Otherwise the text is
                    // written directly.
                    if (formater.Options.CheckForExistence)
                    {
                        obj1.Parent.ScriptCheckBeforeDrop(script);
                        script.Write(formater.EncloseInExecuteSql(BodiesHelper.ReplaceCreateByAlter(s)));
                    }
                    else
                    {
                        script.Write(BodiesHelper.ReplaceCreateByAlter(s));
                    }
                }

                // The formatter delimiter follows each create, drop or alter written in this
                // block.
                script.Write(formater.Delimiter);
                script.Flush();
            }
            return true;
        }

        /// <summary>
        /// Generates alter script for data type
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptDataType(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be SqlDataType, otherwise nothing is written and false is returned.
            SqlDataType dt1 = obj.SqlObjectSource as SqlDataType;
            SqlDataType dt2 = obj.SqlObjectDestination as SqlDataType;
            if (dt1 == null || dt2 == null)
            {
                return false;
            }

            // In-place changes are used only when the type definitions match and columns, primary
            // key, unique and check constraints are unchanged. Then only bound objects,
            // permissions, extended properties and owner are scripted.
            if ((ComparisonHelper.IsTypeDefsEqual(dt1, dt2))
                && (!obj.Diff.Get(DiffCode.Columns))
                && (!obj.Diff.Get(DiffCode.PrimaryKey))
                && (!obj.Diff.Get(DiffCode.Unique))
                && (!obj.Diff.Get(DiffCode.CheckConstraints))
            )
            {
                // script extended properties
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    dt2.DropExProperties(scriptBefore);
                }
                // In the bound default and rule steps below, the destination's binding is dropped
                // before and the source's is created after, each only when that side has one.
                // Example: a rule difference where only the destination has a rule writes just the
                // drop. Rules are created before defaults.
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                // script non existent bound defaults
                if (obj.Diff.Get(DiffCode.BoundDefault) &&
                    dt2.BoundDefault != null)
                    dt2.BoundDefault.ScriptDrop(scriptBefore);

                // script non existent bound rules
                if (obj.Diff.Get(DiffCode.BoundRule) &&
                    dt2.BoundRule != null)
                    dt2.BoundRule.ScriptDrop(scriptBefore);

                // create new bound rules
                if (obj.Diff.Get(DiffCode.BoundRule) &&
                    dt1.BoundRule != null)
                    dt1.BoundRule.ScriptCreate(scriptAfter);

                // create new bound defaults
                if (obj.Diff.Get(DiffCode.BoundDefault) &&
                    dt1.BoundDefault != null)
                    dt1.BoundDefault.ScriptCreate(scriptAfter);

                // Permissions and properties are restored after the bound objects, mirroring the
                // drops at the top of this block.
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    dt1.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }

                if (obj.Diff.Get(DiffCode.Owner))
                {
                    // As for commented objects, Azure also gets the owner change.
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90 || obj.CurrentProject.Options.ScriptCompatibility == ScriptCompatibilityLevel.Azure)
                    {
                        obj.AlterAuthorization(dt1, dt2, scriptAfter);
                    }
                }
            }
            else
            {
                // When the formatter targets a newer compatibility level than the destination
                // database's version, and that version is neither Azure nor Synapse, the formatter
                // level is lowered to the database version for the drop and create.
                if ((dt2.Db != null) && (dt2.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005) && (dt2.Db.Version < (int)ScriptCompatibilityLevel.Sql2005) && (dt2.Db.Version != (int)ScriptCompatibilityLevel.Azure) && (dt2.Db.Version != (int)ScriptCompatibilityLevel.Synapse))
                {
                    ScriptCompatibilityLevel save = dt2.Formater.Options.ScriptCompatibility;
                    dt2.Formater.Options.ScriptCompatibility = (ScriptCompatibilityLevel)dt2.Db.Version;
                    bool res = GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                    // The original compatibility level is put back on the shared formatter options
                    // before the result is returned.
                    dt2.Formater.Options.ScriptCompatibility = save;
                    return res;
                }
                else
                {
                    // Otherwise drop and create run at the current compatibility level.
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
            }

            // True after the in-place steps. The drop/create branches return their own result.
            return true;
        }

        /// <summary>
        /// Generates alter script for role
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptRole(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both role objects come from the catalog object's source and destination sides.
            SqlRole role1 = obj.SqlObjectSource as SqlRole;
            SqlRole role2 = obj.SqlObjectDestination as SqlRole;
            if (role1 == null || role2 == null)
            {
                // A side that is not a SqlRole is handed to the generic generator rather than
                // failing.
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            // For application roles, only a default schema difference at a synchronize
            // compatibility value of 90 or more is altered. Any other application role change goes
            // to drop and create.
            if ((role1.ObjectClass == SqlObjClass.ApplicationRole || role2.ObjectClass == SqlObjClass.ApplicationRole))
            {
                if ((int)obj.CurrentProject.SynchronizeCompatibilityLevel >= 90 && obj.Diff.Get(DiffCode.DefaultSchema))
                {
                    //save order of the first application role that was changed
                    //this order will not be updated for the summary item creation so we reuse it
                    //in order toest the order for the alter statement as well
                    long modifiedRoleOrder = role2.Order;

                    // The destination role's Order is set to the catalog object's CreateOrder only
                    // for the ProcessSummary call, then restored.
                    role2.Order = obj.CreateOrder;
                    role2.Formater.ProcessSummary(ScriptActionType.Alter, role2);

                    role2.Order = modifiedRoleOrder;

                    role1.ScriptCheckBeforeDrop(scriptAfter);
                    // The statement names the destination role and takes the default schema from
                    // the source, cast to Sql2005Role. ScriptCheckBeforeDrop output comes first,
                    // and the delimiter and flush follow.
                    scriptAfter.Write("ALTER APPLICATION ROLE {0}{1}{2}WITH DEFAULT_SCHEMA={3}", role2.QualifiedName, role1.Formater.Cr, role1.Formater.Tab, role1.Formater.SquareQuoted((role1 as Sql2005Role).DefaultSchemaName));
                    scriptAfter.Write(role1.Formater.Delimiter);
                    scriptAfter.Flush();
                }
                else
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
            }

            // An application role altered above continues here, so its extended properties,
            // permissions, members and owner are also processed.
            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                role2.DropExProperties(scriptBefore);
            }
            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.DropDifferentPermission(scriptBefore);
            }

            bool scriptSummary;

            scriptSummary = false;
            // Each destination member value that is not a key of the source's Members is removed
            // in scriptBefore. The dbo member of db_owner is skipped.
            foreach (string member2 in role2.Members.Values)
            {
                if (!(role1.Members.ContainsKey(member2)))
                {
                    if (!(member2 == "dbo" && role1.Name == "db_owner"))
                    {
                        // The DropMember summary is recorded once, before the first removal.
                        // scriptSummary then also decides whether a delimiter closes the removals.
                        if (!scriptSummary)
                        {
                            role1.Formater.ProcessSummary(ScriptActionType.DropMember, role1);
                        }
                        scriptBefore.Write("EXEC sp_droprolemember @rolename=N{0}, @membername =N{1}{2}", role1.Formater.SqlQuoted(role1.Name), role1.Formater.SqlQuoted(member2), role1.Formater.Cr);
                        scriptSummary = true;
                    }
                }
            }
            if (scriptSummary)
            {
                scriptBefore.Write(role1.Formater.Delimiter);
            }
            scriptBefore.Flush(); // Added "flush" so role members can be scripted in proper order


            scriptSummary = false;
            // Mirror loop: each source member value missing from the destination's keys is added
            // in scriptAfter, again skipping dbo in db_owner.
            foreach (string member1 in role1.Members.Values)
            {
                if (!(role2.Members.ContainsKey(member1)))
                {
                    if (!(member1 == "dbo" && role1.Name == "db_owner"))
                    {
                        if (!scriptSummary)
                        {
                            // The AddMember summary is recorded against the destination role,
                            // while the drop summary above uses the source role.
                            role2.Formater.ProcessSummary(ScriptActionType.AddMember, role2);
                        }
                        // Formatting with InvariantCulture keeps the statement text independent of
                        // the current culture.
                        scriptAfter.Write(string.Format(CultureInfo.InvariantCulture, "EXEC sp_addrolemember @rolename=N{0}, @membername =N{1}{2}", role1.Formater.SqlQuoted(role1.Name), role1.Formater.SqlQuoted(member1), role1.Formater.Cr));
                        scriptSummary = true;
                    }
                }
            }

            // The owner change goes into the same batch as the added members, ahead of the
            // delimiter. It names the destination role and the source's owning principal.
            if (obj.Diff.Get(DiffCode.Owner))
            {
                role2.Formater.ProcessSummary(ScriptActionType.ChangeOwner, role2);
                scriptAfter.Write(string.Format(CultureInfo.InvariantCulture, "ALTER AUTHORIZATION ON ROLE::[{0}] TO [{1}]{2}", role2.Name, role1.OwningPrincipalName, role1.Formater.Cr));
            }

            // The delimiter is written only when members were added, so an owner change with no
            // added members is not followed by one here.
            if (scriptSummary)
            {
                scriptAfter.Write(role1.Formater.Delimiter);
            }
            scriptAfter.Flush();


            // Permissions and extended properties are recreated after the members and the owner.
            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.CreateDifferentPermission(scriptAfter);
            }
            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                role1.CreateExProperties(scriptAfter);
            }

            return true;
        }


        /// <summary>
        /// Generates alter script for user
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptUser(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Only Sql2005User objects are altered. Any other user object goes to the generic
            // drop/create path.
            Sql2005User user1 = obj.SqlObjectSource as Sql2005User;
            Sql2005User user2 = obj.SqlObjectDestination as Sql2005User;
            if (user1 == null || user2 == null)
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            // A difference in user type or login is not handled here and goes to drop and create.
            if ((user1.UserType != user2.UserType) || (user1.Login != user2.Login))
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                user2.DropExProperties(scriptBefore);
            }
            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.DropDifferentPermission(scriptBefore);
            }
            // A default schema difference is the only ALTER USER written. It names the destination
            // user and takes the default schema from the source, after any ScriptCheckBeforeDrop
            // output.
            if (obj.Diff.Get(DiffCode.DefaultSchema) && user1.UserType == user2.UserType && user1.Login == user2.Login)
            {
                user2.Formater.ProcessSummary(ScriptActionType.Alter, user2);
                user1.ScriptCheckBeforeDrop(scriptAfter);
                scriptAfter.Write("ALTER USER {0}{1}{2}WITH DEFAULT_SCHEMA={3}", user2.QualifiedName, user1.Formater.Cr, user1.Formater.Tab, user1.Formater.SquareQuoted(user1.DefaultSchemaName));
                scriptAfter.Write(user1.Formater.Delimiter);
                scriptAfter.Flush();
            }

            // Permissions and extended properties are restored after the ALTER USER statement.
            if (obj.Diff.Get(DiffCode.Permissions))
            {
                obj.CreateDifferentPermission(scriptAfter);
            }
            if (obj.Diff.Get(DiffCode.ExtendedProperties))
            {
                user1.CreateExProperties(scriptAfter);
                obj.GenerateWarningsForExtendedPropertiesAzure();
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for trigger
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptTrigger(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // A side that is not a SqlTrigger writes nothing and reports false.
            SqlTrigger trg1 = obj.SqlObjectSource as SqlTrigger;
            SqlTrigger trg2 = obj.SqlObjectDestination as SqlTrigger;
            if ((trg1 == null || trg2 == null))
            {
                return false;
            }

            DiffCode[] differences = obj.Diff.Get();
            int numDifferences = differences.Length;

            // When the disabled state is the only difference, only the enable/disable statement is
            // written, with no body alter.
            if (obj.Diff.Get(DiffCode.Disabled) && numDifferences == 1)
            {
                trg1.ScriptDisabledState(scriptAfter, true);
            }
            else
            {


                // Otherwise the body-based generator runs first. If it fails, no order or state
                // statements follow.
                if (!GenerateAlterScriptCommentedObject(obj, scriptBefore, scriptAfter))
                {
                    return false;
                }


                // A source trigger set to fire first or last for any action has its order scripted
                // against the destination trigger, even when Order is not among the differences.
                if ((trg1.IsFirstDelete || trg1.IsFirstInsert || trg1.IsFirstUpdate ||
                   trg1.IsLastDelete || trg1.IsLastInsert || trg1.IsLastUpdate))
                {
                    if (!obj.Diff.Get(DiffCode.Order))
                    {
                        // for synchronize - add missing destination order
                        trg1.ScriptTriggerOrder(scriptAfter, true, trg2);
                    }
                }

                // With drop/create on, the body-based generator took its drop and create route,
                // and the Disabled and Order differences are not scripted here.
                if (!obj.CurrentProject.Options.UseDropCreateInsteadOfAlter)
                {
                    if (obj.Diff.Get(DiffCode.Disabled))
                    {
                        trg1.ScriptDisabledState(scriptAfter, true);
                    }

                    // Order differences are scripted with the destination trigger passed for
                    // comparison.
                    if (obj.Diff.Get(DiffCode.Order))
                    {
                        trg1.ScriptTriggerOrder(scriptAfter, true, trg2);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for view
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptView(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Each side is cast to SqlView. A side of another type writes nothing and reports
            // false.
            SqlView v1 = obj.SqlObjectSource as SqlView;
            SqlView v2 = obj.SqlObjectDestination as SqlView;
            if ((!(v1 is SqlView)) || (!(v2 is SqlView)))
            {
                return false;
            }


            // Views are altered in place unless drop/create is on or the names differ.
            if (!obj.CurrentProject.Options.UseDropCreateInsteadOfAlter && v1.Name == v2.Name)
            {
                // alter
                // remove extended properties and permissions for alter purpose
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    // Dropping an ExtendedProperty and creating it with a different name fails for Sql 2005+.
                    // Set the LevelValueName of the Extended Property to the new LevelValueName.
                    object level1Name = null;

                    // This is the same rename-drop-restore of extended property names as for
                    // commented objects, but it is applied to every view that has properties.
                    if (v2.ExProperties.Count > 0)
                    {
                        SqlExProperty expr = v2.ExProperties[0] as SqlExProperty;
                        if (expr != null)
                        {
                            level1Name = expr.Level1Name;
                        }
                        foreach (SqlExProperty ex in v2.ExProperties)
                        {
                            ex.Level1Name = v2.Name;
                        }
                    }
                    v2.DropExProperties(scriptBefore);
                    if (v2.ExProperties.Count > 0)
                    {
                        foreach (SqlExProperty ex in v2.ExProperties)
                        {
                            ex.Level1Name = level1Name;
                        }
                    }
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }
                // Destination statistics are dropped only for a Statistics difference on an object
                // that is not unbinded.
                if (obj.Diff.Get(DiffCode.Statistics) && !obj.isUnbinded)
                {
                    v2.ScriptDropStatistics(scriptBefore);
                }

                // drop indexes, check constraints and default
                obj.MatchMembers();

                // MatchMembers fills MatchedIndexes before it is read. A destination index is
                // dropped if it differs from its match or exists only in the destination, and
                // unbinded objects skip these drops.
                if (obj.Diff.Get(DiffCode.Indexes) && !obj.isUnbinded)
                    foreach (MatchedTablesSubobjects mso in obj.MatchedIndexes.Values)
                        if (mso.Different || (mso.InDestinationOnly && mso.SubObjDestination != null))
                            mso.SubObjDestination.ScriptDrop(scriptBefore);

                // scriptBodies records that the body alter already created all source indexes and
                // statistics, so the later index and statistics blocks skip them and do not script
                // them twice.
                bool scriptBodies = false;

                // script alter bodies
                bool alterBodies = obj.Diff.Get(DiffCode.Body);
                bool alterAnsi = obj.Diff.Get(DiffCode.ANSI);

                if (alterBodies || alterAnsi)
                {
                    v1.ScriptAnsi(scriptAfter);
                    scriptAfter.Write(v1.Formater.ProcessSummary(ScriptActionType.Alter, v1));

                    if (obj.CurrentProject.Summaries.Summaries.Count > 0)
                    {
                        Summary sum = obj.CurrentProject.Summaries.Summaries.GetByIndex(obj.CurrentProject.Summaries.Summaries.Count - 1) as Summary;
                        if (sum != null)
                        {
                            sum.UpdateSubOrder();
                        }
                    }

                    scriptAfter.Flush();
                    // After the ALTER VIEW, every source index and every source statistic is
                    // created, not only the ones that differ.
                    ScriptAlterBodies(obj, v1.Bodies, v2.Bodies, scriptAfter, obj.CurrentProject.Options, alterAnsi);
                    v1.ScriptCreateIndexes(scriptAfter);
                    v1.ScriptCreateStatistics(scriptAfter);
                    scriptBodies = true;
                }

                //create different indexes and constraints
                if (obj.Diff.Get(DiffCode.Indexes) || obj.isUnbinded)
                {
                    if (!scriptBodies)
                        foreach (MatchedTablesSubobjects mso in obj.MatchedIndexes.Values)
                            if (mso.Different || (mso.InSourceOnly && mso.SubObjSource != null))
                                mso.SubObjSource.ScriptCreate(scriptAfter);
                }
                // Statistics are recreated in full when they differ or the object is unbinded,
                // unless the body alter already did it.
                if (obj.Diff.Get(DiffCode.Statistics) || obj.isUnbinded)
                {
                    if (!scriptBodies)
                        v1.ScriptCreateStatistics(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    v1.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }

                if (obj.Diff.Get(DiffCode.Owner))
                {
                    // The owner change here has no Azure clause, unlike commented objects and data
                    // types.
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    {
                        obj.AlterAuthorization(v1, v2, scriptAfter);
                    }
                }
            }
            else
            {
                if (v1.MappedOwner != null && (v1.Owner != v1.MappedOwner))
                {
                    return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
                }
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for message type
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptMessageType(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2005MessageType, otherwise false is returned without output.
            Sql2005MessageType mt1 = obj.SqlObjectSource as Sql2005MessageType;
            Sql2005MessageType mt2 = obj.SqlObjectDestination as Sql2005MessageType;
            if ((mt1 == null || mt2 == null))
            {
                return false;
            }

            // Only a Validation difference is altered in place. Any other set, including
            // metadata-only differences without Validation, goes to drop and create.
            if (obj.Diff.Get(DiffCode.Validation))
            {
                // script extended properties
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    mt2.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                // script alter message type diffrences
                if (obj.Diff.Get(DiffCode.Validation))
                {
                    // The summary text is written and flushed before the existence check and the
                    // ALTER statement.
                    scriptAfter.Write(mt2.Formater.ProcessSummary(ScriptActionType.Alter, mt2));
                    scriptAfter.Flush();
                    mt1.ScriptCheckBeforeDrop(scriptAfter);
                    // The statement names the destination's qualified name, and the validation
                    // values come from the source.
                    scriptAfter.Write("ALTER MESSAGE TYPE {0}", mt2.QualifiedName);
                    // VALIDATION uses the source's text, followed by the source's XML schema
                    // collection name when it has one.
                    scriptAfter.Write("{0}{1}VALIDATION = {2}", mt1.Formater.Cr, mt1.Formater.Tab, mt1.ValidationText);
                    if (mt1.XmlSchemaCollection != null)
                    {
                        scriptAfter.Write(" {0}", mt1.XmlSchemaCollection.QualifiedName);
                    }
                    scriptAfter.Write(mt1.Formater.Delimiter);
                    scriptAfter.Flush();
                }

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }

                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    mt1.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }

                if (obj.Diff.Get(DiffCode.Owner))
                {
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    {
                        obj.AlterAuthorization(mt1, mt2, scriptAfter);
                    }
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for remote service binding
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptRemoteServiceBinding(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2005RemoteServiceBinding, otherwise false is returned without
            // output.
            Sql2005RemoteServiceBinding rsb1 = obj.SqlObjectSource as Sql2005RemoteServiceBinding;
            Sql2005RemoteServiceBinding rsb2 = obj.SqlObjectDestination as Sql2005RemoteServiceBinding;
            if ((rsb1 == null || rsb2 == null))
            {
                return false;
            }

            // The binding is altered only when the remote principal or the anonymous setting
            // changed and the remote service did not. Otherwise it is dropped and created.
            if ((obj.Diff.Get(DiffCode.RemotePrincipal) || obj.Diff.Get(DiffCode.Anonymous)) && !obj.Diff.Get(DiffCode.RemoteService))
            {
                // script extended properties
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    rsb2.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                scriptAfter.Write(rsb2.Formater.ProcessSummary(ScriptActionType.Alter, rsb2));
                scriptAfter.Flush();

                rsb1.ScriptCheckBeforeDrop(scriptAfter);
                scriptAfter.Write("ALTER REMOTE SERVICE BINDING {0}", rsb1.QualifiedName);
                // Builds the WITH clause from USER and ANONYMOUS, putting a comma only when both
                // are present. Example: both differ gives WITH USER = <principal>, ANONYMOUS = ON.
                scriptAfter.Write("{0}{1}WITH", rsb1.Formater.Cr, rsb1.Formater.Tab);
                if (obj.Diff.Get(DiffCode.RemotePrincipal))
                {
                    // The user is the source's remote principal.
                    scriptAfter.Write(" USER = {0}", rsb1.RemotePrincipal.QualifiedName);
                }
                if (obj.Diff.Get(DiffCode.Anonymous))
                {
                    if (obj.Diff.Get(DiffCode.RemotePrincipal))
                    {
                        scriptAfter.Write(",");
                    }
                    // ANONYMOUS takes the source's IsAnonymousOn flag.
                    scriptAfter.Write(" ANONYMOUS = {0}", rsb1.IsAnonymousOn ? "ON" : "OFF");
                }
                scriptAfter.Write(rsb1.Formater.Delimiter);
                scriptAfter.Flush();

                // Permissions, extended properties and owner follow the ALTER in the same order as
                // the other generators.
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    rsb1.CreateExProperties(scriptAfter);
                    obj.GenerateWarningsForExtendedPropertiesAzure();
                }
                if (obj.Diff.Get(DiffCode.Owner))
                {
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    {
                        obj.AlterAuthorization(rsb1, rsb2, scriptAfter);
                    }
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }
            return true;
        }

        /// <summary>
        /// Returns true if service contians given contract
        /// </summary>
        /// <param name="service">Service that is supposed to contain contract</param>
        /// <param name="contract">Contract that service should contain</param>
        /// <returns>True if service contains contract, otherwise false</returns>
        static bool ServiceContainsContract(Sql2005Service service, Sql2005Contract contract)
        {
            // A null contract is never contained. Otherwise the service's contracts are scanned,
            // skipping null entries, until ComparisonHelper.IsContractsEqual accepts one, and an
            // empty list gives false.
            if (contract == null)
            {
                return false;
            }

            foreach (Sql2005ContractInService conv in service.Contracts)
            {
                if (conv != null && conv.Contract != null && ComparisonHelper.IsContractsEqual(contract, conv.Contract))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Generates alter script for service
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptService(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2005Service, otherwise false is returned without output.
            Sql2005Service srv1 = obj.SqlObjectSource as Sql2005Service;
            Sql2005Service srv2 = obj.SqlObjectDestination as Sql2005Service;
            if ((srv1 == null || srv2 == null))
            {
                return false;
            }

            // The service is altered only when its queue or contracts differ. Other difference
            // sets go to drop and create.
            if (obj.Diff.Get(DiffCode.Queue) || obj.Diff.Get(DiffCode.Contracts))
            {
                // script extended properties
                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    srv2.DropExProperties(scriptBefore);
                }
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                scriptAfter.Write(srv2.Formater.ProcessSummary(ScriptActionType.Alter, srv2));
                scriptAfter.Flush();

                srv1.ScriptCheckBeforeDrop(scriptAfter);
                // The ALTER SERVICE statement names the source's qualified name.
                scriptAfter.Write("ALTER SERVICE {0}", srv1.QualifiedName);
                if (obj.Diff.Get(DiffCode.Queue))
                {
                    // ON QUEUE uses the source service's queue.
                    scriptAfter.Write("{0}{1}ON QUEUE {2}", srv1.Formater.Cr, srv1.Formater.Tab, srv1.Queue.QualifiedName);
                }

                if (obj.Diff.Get(DiffCode.Contracts))
                {
                    // Contracts on the destination but not the source become DROP CONTRACT, then
                    // contracts on the source but not the destination become ADD CONTRACT, all in
                    // one comma-separated list in parentheses. Example: destination {A, B} and
                    // source {B, C} give (DROP CONTRACT A, ADD CONTRACT C).
                    StringBuilder contractsSb = new StringBuilder("");
                    foreach (Sql2005ContractInService conv in srv2.Contracts)
                    {
                        if (conv != null && conv.Contract != null && !(ServiceContainsContract(srv1, conv.Contract)))
                        {
                            if (contractsSb.Length > 0)
                            {
                                contractsSb.Append(", ");
                            }
                            contractsSb.AppendFormat("DROP CONTRACT {0}", conv.Contract.QualifiedName);
                        }
                    }
                    foreach (Sql2005ContractInService conv in srv1.Contracts)
                    {
                        if (conv != null && conv.Contract != null && !(ServiceContainsContract(srv2, conv.Contract)))
                        {
                            if (contractsSb.Length > 0)
                            {
                                contractsSb.Append(", ");
                            }
                            contractsSb.AppendFormat("ADD CONTRACT {0}", conv.Contract.QualifiedName);
                        }
                    }
                    scriptAfter.Write("{0}{1}({2})", srv1.Formater.Cr, srv1.Formater.Tab, contractsSb.ToString());
                }

                // One delimiter ends the whole ALTER SERVICE statement, whichever clauses were
                // written.
                scriptAfter.Write(srv1.Formater.Delimiter);
                scriptAfter.Flush();

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }

                if (obj.Diff.Get(DiffCode.ExtendedProperties))
                {
                    srv1.CreateExProperties(scriptAfter);
                }

                if (obj.Diff.Get(DiffCode.Owner))
                {
                    if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                    {
                        obj.AlterAuthorization(srv1, srv2, scriptAfter);
                    }
                }
            }
            else
            {
                return GenerateAlterScriptObject(obj, scriptBefore, scriptAfter);
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for queue
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptQueue(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2005Queue, otherwise false is returned without output.
            Sql2005Queue q1 = obj.SqlObjectSource as Sql2005Queue;
            Sql2005Queue q2 = obj.SqlObjectDestination as Sql2005Queue;
            if ((q1 == null || q2 == null))
            {
                return false;
            }

            // A DataSpace difference always leads to drop and create. Otherwise status, retention,
            // activation or poison message handling differences are altered.
            if (!obj.Diff.Get(DiffCode.DataSpace))
            {
                if (obj.Diff.Get(DiffCode.Status) || obj.Diff.Get(DiffCode.Retention) ||
                    obj.Diff.Get(DiffCode.Activation) || obj.Diff.Get(DiffCode.PoisonMessageHandling))
                {
                    // script extended properties
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        q2.DropExProperties(scriptBefore);
                    }
                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.DropDifferentPermission(scriptBefore);
                    }

                    //alter enqueue/dequeue
                    scriptAfter.Write(q2.Formater.ProcessSummary(ScriptActionType.Alter, q2));
                    scriptAfter.Flush();

                    q1.ScriptCheckBeforeDrop(scriptAfter);
                    scriptAfter.Write("ALTER QUEUE {0} WITH", q1.QualifiedName);

                    // delimiter is empty before the first option and a comma after it. Example:
                    // Status and Retention differ, giving WITH, then STATUS = ON and ,RETENTION =
                    // OFF, each on its own indented line.
                    string delimiter = "";
                    if (obj.Diff.Get(DiffCode.Status))
                    {
                        // STATUS takes the source queue's enqueue flag.
                        scriptAfter.Write("{0}{1}STATUS = {2}", q1.Formater.Cr, q1.Formater.Tab, (q1.IsEnqueueEnabled ? "ON" : "OFF"));
                        delimiter = ",";
                    }

                    if (obj.Diff.Get(DiffCode.Retention))
                    {
                        scriptAfter.Write("{3}{0}{1}RETENTION = {2}", q1.Formater.Cr, q1.Formater.Tab, q1.IsRetentionEnabled ? "ON" : "OFF", delimiter);
                        delimiter = ",";
                    }

                    // poison message handling
                    Sql2012Queue pmhQueue = obj.SqlObjectSource as Sql2012Queue;
                    // Poison message handling is written only when the source is a Sql2012Queue
                    // and the difference is recorded.
                    if (pmhQueue != null)
                    {
                        if (obj.Diff.Get(DiffCode.PoisonMessageHandling))
                        {
                            scriptAfter.Write("{3}{0}{1}POISON_MESSAGE_HANDLING (STATUS = {2})", q1.Formater.Cr, q1.Formater.Tab, pmhQueue.IsPoisonMessageHandlingEnabled ? "ON" : "OFF", delimiter);
                            delimiter = ",";
                        }
                    }

                    if (obj.Diff.Get(DiffCode.Activation))
                    {
                        // An empty source activation procedure name writes ACTIVATION (DROP).
                        // Otherwise only sub-options that differ from the destination are listed,
                        // with del as the comma inside the parentheses.
                        if (q1.ActivationProcedure.Length > 0)
                        {
                            scriptAfter.Write("{2}{0}{1}ACTIVATION (", q1.Formater.Cr, q1.Formater.Tab, delimiter);
                            string del = "";
                            if (q1.IsActivationEnabled != q2.IsActivationEnabled)
                            {
                                // Example: only MaxReaders differs, so ACTIVATION ( holds just
                                // MAX_QUEUE_READERS = <source value> before the closing
                                // parenthesis.
                                scriptAfter.Write("{0}{1}{2}STATUS = {3}", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab, q1.IsActivationEnabled ? "ON" : "OFF");
                                del = ",";
                            }
                            if (q1.ActivationProcedure != q2.ActivationProcedure)
                            {
                                scriptAfter.Write("{4}{0}{1}{2}PROCEDURE_NAME = {3}", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab, q1.ActivationProcedure, del);
                                del = ",";
                            }
                            if (q1.MaxReaders != q2.MaxReaders)
                            {
                                scriptAfter.Write("{4}{0}{1}{2}MAX_QUEUE_READERS = {3}", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab, q1.MaxReaders.ToString(CultureInfo.InvariantCulture), del);
                                del = ",";
                            }
                            // EXECUTE AS is written when exactly one side has a principal, or when
                            // both have one and CaseOptedEqualNames finds the names different.
                            if ((q1.ExecuteAsPrincipal == null && q2.ExecuteAsPrincipal != null) ||
                                (q1.ExecuteAsPrincipal != null &&
                                 (q2.ExecuteAsPrincipal == null || !q1.Formater.CaseOptedEqualNames(q1.ExecuteAsPrincipal.Name, q2.ExecuteAsPrincipal.Name))))
                            {
                                // The owner principal identifier writes OWNER. Otherwise the
                                // quoted source principal name is written, if the source has one.
                                if (q1.ExecuteAsPrincipalId == (int)DBPrincipalIdentifiers.Owner)
                                {
                                    scriptAfter.Write("{4}{0}{1}{2}EXECUTE AS {3}", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab, "OWNER", del);
                                }
                                else
                                    if (q1.ExecuteAsPrincipal != null)
                                {
                                    scriptAfter.Write("{4}{0}{1}{2}EXECUTE AS {3}", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab, q1.Formater.SqlQuoted(q1.ExecuteAsPrincipal.Name), del);
                                }
                            }
                            scriptAfter.Write("{0}{1}{2})", q1.Formater.Cr, q1.Formater.Tab, q1.Formater.Tab);
                        }
                        else
                        {
                            scriptAfter.Write("{2}{0}{1}ACTIVATION (DROP)", q1.Formater.Cr, q1.Formater.Tab, delimiter);
                        }
                    }

                    // One delimiter ends the whole ALTER QUEUE statement.
                    scriptAfter.Write(q1.Formater.Delimiter);
                    scriptAfter.Flush();

                    if (obj.Diff.Get(DiffCode.Permissions))
                    {
                        obj.CreateDifferentPermission(scriptAfter);
                    }
                    // Properties are restored and the Azure warning hook is called after the
                    // ALTER.
                    if (obj.Diff.Get(DiffCode.ExtendedProperties))
                    {
                        q1.CreateExProperties(scriptAfter);
                        obj.GenerateWarningsForExtendedPropertiesAzure();
                    }

                    if (obj.Diff.Get(DiffCode.Owner))
                    {
                        if ((int)obj.CurrentProject.Options.ScriptCompatibility >= 90)
                        {
                            obj.AlterAuthorization(q1, q2, scriptAfter);
                        }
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

        /// <summary>
        /// Generates alter script for DDL trigger
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptDDLTrigger(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2005DDLTrigger, otherwise false is returned without output.
            Sql2005DDLTrigger trg1 = obj.SqlObjectSource as Sql2005DDLTrigger;
            Sql2005DDLTrigger trg2 = obj.SqlObjectDestination as Sql2005DDLTrigger;
            if ((trg1 == null || trg2 == null))
            {
                return false;
            }

            DiffCode[] differences = obj.Diff.Get();
            int numDifferences = differences.Length;

            // When the disabled state is the only difference, only ScriptDisabledState is written.
            if (obj.Diff.Get(DiffCode.Disabled) && numDifferences == 1)
            {
                trg1.ScriptDisabledState(scriptAfter, true);
            }
            else
            {
                // scriptDisabled records whether the Disabled difference was scripted after the
                // alter.
                bool scriptDisabled = false;

                // The body-based generator runs first. If it fails, nothing more is written.
                if (!GenerateAlterScriptCommentedObject(obj, scriptBefore, scriptAfter))
                {
                    return false;
                }

                if (!obj.CurrentProject.Options.UseDropCreateInsteadOfAlter)
                {
                    if (obj.Diff.Get(DiffCode.Disabled))
                    {
                        trg1.ScriptDisabledState(scriptAfter, true);
                        scriptDisabled = true;
                    }
                }

                // When the Disabled difference was not scripted, a source trigger that is disabled
                // still gets ScriptDisabledState written after the body step, including on the
                // drop/create path.
                if (!scriptDisabled)
                {
                    if (trg1.IsDisabled)
                    {
                        trg1.ScriptDisabledState(scriptAfter, true);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Generates alter script for fulltext stop list
        /// </summary>
        /// <param name="obj">Catalog object for which to generate alter script</param>
        /// <param name="scriptBefore">Stream for script excecuted before all</param>
        /// <param name="scriptAfter">Stream for script excecuted after all</param>
        /// <returns>True in case of success, otherwise false</returns>
        static bool GenerateAlterScriptFulltextStopList(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (obj == null)
            {
                return false;
            }

            if (!obj.InBoth || !obj.Different)
            {
                return false;
            }

            // Both sides must be Sql2008FullTextStopList, otherwise false is returned without
            // output.
            Sql2008FullTextStopList sl1 = obj.SqlObjectSource as Sql2008FullTextStopList;
            Sql2008FullTextStopList sl2 = obj.SqlObjectDestination as Sql2008FullTextStopList;
            if ((sl1 == null || sl2 == null))
            {
                return false;
            }

            // Without an owner difference, stop words are synchronised statement by statement. An
            // owner difference drops and recreates the whole stop list.
            if (!obj.Diff.Get(DiffCode.Owner))
            {
                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.DropDifferentPermission(scriptBefore);
                }

                if (obj.Diff.Get(DiffCode.StopWord))
                {
                    // Source words missing from the destination are added, matched on language id
                    // and ordinal text. Example: source has ('the', language 1) and destination
                    // has ('the', language 2), which gives one ADD for language 1 and one DROP for
                    // language 2.
                    foreach (Sql2008StopWord w1 in sl1.StopWords)
                    {
                        bool found = false;
                        foreach (Sql2008StopWord w2 in sl2.StopWords)
                        {
                            if (w1.LanguageId == w2.LanguageId && string.Equals(w1.StopWord, w2.StopWord, StringComparison.Ordinal))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // Each ADD is a separate ALTER FULLTEXT STOPLIST statement ending in a
                            // semicolon, flushed immediately.
                            scriptAfter.Write("{0}ALTER FULLTEXT STOPLIST {1}{0}{2}ADD {3} LANGUAGE {4};", sl1.Formater.Cr, sl1.QualifiedName, sl1.Formater.Tab, sl1.Formater.SqlQuoted(w1.StopWord), w1.LanguageId);
                            scriptAfter.Flush();
                        }
                    }

                    // Destination words missing from the source are then dropped, using the same
                    // match on language and ordinal text.
                    foreach (Sql2008StopWord w2 in sl2.StopWords)
                    {
                        bool found = false;
                        foreach (Sql2008StopWord w1 in sl1.StopWords)
                        {
                            if (w2.LanguageId == w1.LanguageId && string.Equals(w1.StopWord, w2.StopWord, StringComparison.Ordinal))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            scriptAfter.Write("{0}ALTER FULLTEXT STOPLIST {1}{0}{2}DROP {3} LANGUAGE {4};", sl2.Formater.Cr, sl2.QualifiedName, sl2.Formater.Tab, sl2.Formater.SqlQuoted(w2.StopWord), w2.LanguageId);
                            scriptAfter.Flush();
                        }
                    }
                }

                // The formatter delimiter follows the stop word statements and is written even
                // when none were produced.
                scriptAfter.Write(sl1.Formater.Delimiter);
                scriptAfter.Flush();

                if (obj.Diff.Get(DiffCode.Permissions))
                {
                    obj.CreateDifferentPermission(scriptAfter);
                }
            }
            else
            {
                // The create is written only when the drop was scripted.
                if (sl2.ScriptDrop(scriptBefore))
                {
                    return CatalogObject.ScriptCreate(sl1, scriptAfter);
                }

            }
            return true;
        }
        #endregion //#Other methods
    }
}
