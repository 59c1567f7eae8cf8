/*
 * Partial of StructureCatalog that turns the objects checked in a comparison into synchronization
 * scripts, raises warnings and errors about those objects beforehand, saves and restores selection
 * and filter state as XML, and logs comparison details. Each SynchronizeCollection overload first
 * counts the checked, sync-allowed objects to decide whether to report progress, then walks the
 * collection, checking for cancellation as it goes, and collects each object's script. The scripts
 * go straight to a stream, into a SortedList keyed by drop or create order, or into before and
 * after lists keyed the same way. SynchronizeTypes runs the type, credential and assembly warnings
 * first and switches to a special path when the destination is older than Sql2005. Most
 * IMatchedObjectsCollection, ICollection and IEnumerable members forward to Objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using static SelsaRen.Diff.Shared.UI.Commons;
using GuiStrings = SelsaRen.Diff.Shared.Properties.GuiStrings;
using strings = SelsaRen.Diff.Shared.Properties.strings;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        #region internal impl.

        /// <summary>
        /// Checks every checked procedure's dependencies against the catalog; in GUI mode each
        /// dependency missing from the catalog becomes a warning, while outside GUI mode the first
        /// missing one ends the whole run with an exception.
        /// </summary>
        private void GenerateWarningsForInvalidObjectsInProcs()
        {
            // With the ignore-invalid-objects option on, nothing is checked and no warnings or
            // exceptions come from here.
            if (CurrentProject.Options.IgnoreInvalidObjects)
                return;

            //Go through the catalog and check
            //all PROC object that are checked
            //for sync
            foreach(CatalogObject obj in Objects)
            {
                // Only procedures that were compared, are allowed to sync and are included in the
                // script are checked; all other objects are skipped.
                if(obj.ObjectClass == SqlObjClass.Proc && obj.Compared && 
                    AllowSync(obj) && obj.IncludeInSyncScript)
                {
                    // An object present in both databases is read from the source side; only
                    // destination-only procedures use the destination object, and the dependencies
                    // below come from the same database.
                    SqlObject sqlObj = null;
                    if (obj.InSource)
                        sqlObj = obj.SqlObjectSource;
                    else
                        sqlObj = obj.SqlObjectDestination;

                    DependencyArray depArray = null;
                    if (obj.InSource)
                        depArray = CurrentProject.SourceDatabase.GetObjectDependencies(sqlObj);
                    else
                        depArray = CurrentProject.DestinationDatabase.GetObjectDependencies(sqlObj);

                    // A null dependency array means there is nothing to check for this procedure.
                    if(depArray != null)
                    {
                        //Go through all dependencies
                        //that PROC has
                        foreach (Dependency dep in depArray)
                        {
                            //if dependency is not found in the catalog
                            //then this PROC has invalid object
                            if (GetCatalogObjectFromDependency(dep) == null)
                            {
                                // The dependency is shown as its SquareQuoted name, prefixed with
                                // "[schema]." when a schema is known; for schema sales the text
                                // starts with "[sales].".
                                string d = SqlHelper.SquareQuoted(dep.ObjectName);
                                if (!string.IsNullOrEmpty(dep.SchemaName))
                                    d = string.Format("[{0}].{1}", dep.SchemaName, d);

                                string msg = string.Format(GuiStrings.ProcHasInvalidObject, (obj.InSource ? obj.QualifiedName1 : obj.QualifiedName2), d);
                                // A dependency counts as a system object when flagged so or when
                                // its schema is INFORMATION_SCHEMA in any letter case, since the
                                // schema is upper-cased before comparing; "information_schema"
                                // matches too. It only matters when the project ignores system
                                // objects, and a null schema is turned into an empty string first.
                                bool ignoreSystem = (dep.IsSystemObject || (dep.SchemaName ?? string.Empty).ToUpper().Equals("INFORMATION_SCHEMA")) && CurrentProjectOptions.IgnoreSystemObjects;
                                // The GUI path collects a high-priority warning tied to the
                                // procedure and keeps looping, so one procedure can raise several
                                // warnings.
                                if (CoreProject.IsGuiMode)
                                {
                                    if (ignoreSystem)
                                    {
                                        // When the missing object was skipped as a system object,
                                        // the message adds how to include system objects in the
                                        // comparison.
                                        msg = string.Concat(msg, "\r\n", "Uncheck the System objects option under the Ignore comparison options in the Options tab to include system objects in the comparison and synchronization");
                                    }
                                    Warning warn = new Warning(msg);
                                    warn.Priority = WarningPriority.High;
                                    warn.SrcObject = sqlObj;
                                    warn.ObjectName = sqlObj.QualifiedName;
                                    CurrentProject.Warnings.Add(warn);
                                }
                                else
                                {
                                    // Outside GUI mode the added hint names the command-line
                                    // switch to change: the system-objects setting when system
                                    // objects were ignored, otherwise the switch that ignores
                                    // invalid objects.
                                    if (ignoreSystem)
                                    {
                                        msg = string.Concat(msg, "\r\n", "Remove the iso value from the /ignore_general switch to include system objects in the comparison and synchronization");
                                    }
                                    else
                                    {
                                        msg = string.Concat(msg, "\r\n", "Invalid object is recognized. Use /ignore_general:iio switch in order to ignore invalid objects");
                                    }

                                    // Throwing exit code 17 here stops the check at the first
                                    // invalid dependency, so later procedures are not examined.
                                    throw new CliException(17, msg);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Delegate kept in a backing field for code elsewhere in the class; this property only
        /// stores and returns it.
        /// </summary>
        public StructureCatalog.DelegateAddModificationScript AddModificationScript
        {
            get { return addModificationScript; }
            set { addModificationScript = value; }
        }


        /// <summary>
        /// Second stored delegate of the same type, kept separately from AddModificationScript.
        /// </summary>
        public StructureCatalog.DelegateAddModificationScript AddModificationScriptOnStart
        {
            get { return addModificationScriptOnStart; }
            set { addModificationScriptOnStart = value; }
        }

        #endregion

        #region Public


        #region IStructureCatalog interface

        /// <summary>
        /// All catalog objects across every object class; the forwarding members below delegate to
        /// it.
        /// </summary>
        public IMatchedObjectsCollection Objects => objects;

        public string DifferencesFilterAsXml
        {
            // Joins each collection's own filter fragment inside a DiffFilterByCollection root;
            // the setter reads this layout back.
            get
            {
                StringBuilder result = new StringBuilder("<DiffFilterByCollection>\r\n");
                foreach (IStructureCollection dict in CollectionsByObjectClass.Values) {
                    result.Append(dict.DifferencesFilterAsXml);
                }
                result.Append("</DiffFilterByCollection>");
                return result.ToString();
            }
            set
            {
                // A null or empty value leaves every collection's filter unchanged; any other text
                // must be well-formed XML, or LoadXml throws.
                if (string.IsNullOrEmpty(value))
                    return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                // Each child of the root is one collection's filter, found by its ObjectClass
                // attribute; children without that attribute are skipped.
                foreach (XmlElement elm in doc.DocumentElement.ChildNodes)
                {
                    if (!elm.HasAttribute("ObjectClass")) {
                        continue;
                    }

                    // The attribute holds the numeric SqlObjClass value, parsed as ulong; when the
                    // class has no matching collection the element is ignored.
                    var sqlObjClass = (SqlObjClass)ulong.Parse(elm.GetAttribute("ObjectClass"));
                    object obj = CollectionByType(sqlObjClass);
                    if (obj is IStructureCollection collection)
                    {
                        collection.DifferencesFilterAsXml = elm.OuterXml;
                    }
                }
            }
        }

        public string SyncMessage
        {
            get { return syncMessage; }
            set { syncMessage = value; }
        }

        /// <summary>
        /// Streaming overload: writes each checked, sync-allowed object's script straight into the
        /// given writer, in the collection's enumeration order.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, StreamWriter script)
        {
            int index = 0;
            // A null or empty collection writes nothing and reports no progress.
            if (null != dict && dict.Count > 0)
            {
                // Saved synchronization scripts by checked objects
                int countCheckedObjects = 0;
                // This counting pass only decides whether a progress message is shown; the scripts
                // themselves come from the second pass.
                foreach (CatalogObject cobject in dict)
                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                        countCheckedObjects++;

                if (countCheckedObjects > 0 && CoreProject.IsGuiMode)
                {
                    CurrentProject.Message(string.Format(strings.Synchronizing, dict.Caption));
                }

                index = 0;
                foreach (CatalogObject cobject in dict)
                {
                    // Cancellation is checked before the 1st, 101st, 201st and later objects,
                    // counting every object and not only checked ones, which keeps the cost low on
                    // large collections.
                    if ((index++ % 100) == 0)
                        CurrentProject.CheckCancel();

                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                    {
                        currentProject.UpdateTotalProgress();
                        if (CoreProject.IsGuiMode) {
                            currentProject.UpdateProgress(string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.Synchronizing, cobject.QualifiedNameSource != null ? cobject.QualifiedNameSource : cobject.QualifiedNameDestination));
                        }

                        // The object appends its own script to the shared writer, so output order
                        // follows collection order.
                        cobject.BuildSyncScript(script);
                    }
                }
            }
        }

        /// <summary>
        /// Ordered overload: builds each object's script into its own string and stores it in the
        /// sorted list under the object's DropOrder or CreateOrder, so later output follows those
        /// orders rather than collection order.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList<long, string> scripts, bool generateDrop)
        {
            int index = 0;
            if (null != dict && dict.Count > 0)
            {
                // Saved synchronization scripts by checked objects
                int countCheckedObjects = 0;
                foreach (CatalogObject cobject in dict)
                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                        countCheckedObjects++;

                if (countCheckedObjects > 0 && CoreProject.IsGuiMode) {
                    CurrentProject.Message(string.Format(strings.Synchronizing, dict.Caption));
                }

                index = 0;
                foreach (CatalogObject cobject in dict)
                {
                    if ((index++ % 100) == 0)
                        CurrentProject.CheckCancel();

                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                    {
                        // The drop pass handles only destination-only objects; the create pass
                        // handles everything else. Calling this twice, once with each flag, covers
                        // every checked object exactly once.
                        if ((generateDrop && cobject.InDestinationOnly) || (!generateDrop && !cobject.InDestinationOnly))
                        {
                            currentProject.UpdateTotalProgress();
                            if (CoreProject.IsGuiMode) {
                                currentProject.UpdateProgress(string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.Synchronizing, cobject.QualifiedNameSource != null ? cobject.QualifiedNameSource : cobject.QualifiedNameDestination));
                            }

                            // The summary count is taken before scripting so that summaries added
                            // by BuildSyncScript can be found afterwards.
                            int summaryCount = CurrentProject.Summaries.Count;

                            // Each object writes into a fresh memory stream so its script can be
                            // stored on its own under its order key.
                            MemoryStream mem = new MemoryStream();
                            StreamWriter scriptStr = new StreamWriter(mem);
                            cobject.BuildSyncScript(scriptStr);
                            // Flushing before rewinding is needed, or text still buffered in the
                            // writer would be missing from the string read back.
                            scriptStr.Flush();

                            mem.Seek(0, SeekOrigin.Begin);
                            ScriptFormatProvider.MemoryStreamToString(mem, out string result);
                            scriptStr.Close();

                            // The order key must be unique within the list, since SortedList.Add
                            // throws on a duplicate key.
                            long order;
                            if (generateDrop) 
                            {
                                scripts.Add(cobject.DropOrder, result);
                                order = cobject.DropOrder;
                            }
                            else
                            {
                                scripts.Add(cobject.CreateOrder, result);
                                order = cobject.CreateOrder;
                            }

                            // Summaries added while this object was scripted get the same order as
                            // its script. With 5 summaries before and 7 after, indices 6 and 5 get
                            // TopOrder set to this object's order.
                            if (CurrentProject.Summaries.Count > summaryCount)
                            {
                                for (int i = CurrentProject.Summaries.Count - 1; i >= summaryCount; i--)
                                {
                                    Summary summary = currentProject.Summaries.Summaries.GetByIndex(i) as Summary;
                                    summary.TopOrder = order;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Before/after overload: each object returns its own before and after text from
        /// Synchronize, stored under DropOrder and CreateOrder.
        /// </summary>
        private void SynchronizeCollection(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
        {
            int index = 0;
            if (null != dict && dict.Count > 0)
            {
                // Saved synchronization scripts by checked objects
                int countCheckedObjects = 0;
                foreach (CatalogObject cobject in dict)
                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                        countCheckedObjects++;

                // Unlike the other overloads, this writes the count to the log whether or not the
                // GUI is running.
                if (countCheckedObjects > 0) {
                    Logger.Info($"Synchronizing {countCheckedObjects} {dict.Caption}");
                }

                index = 0;
                foreach (CatalogObject cobject in dict)
                {
                    if ((index++ % 100) == 0)
                        CurrentProject.CheckCancel();

                    if (cobject.IncludeInSyncScript && AllowSync(cobject))
                    {
                        currentProject.UpdateTotalProgress();
                        if (CoreProject.IsGuiMode) {
                            currentProject.UpdateProgress(string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.Synchronizing, cobject.QualifiedNameSource != null ? cobject.QualifiedNameSource : cobject.QualifiedNameDestination));
                        }

                        // Either output may be null or empty, meaning the object has nothing for
                        // that phase.
                        cobject.Synchronize(out string syncBefore, out string syncAfter);

                        // When two objects share a DropOrder, only the first one's before-script
                        // is kept and the later one is silently dropped.
                        if (null != syncBefore && syncBefore.Length > 0 && !scriptBefore.ContainsKey(cobject.DropOrder))
                            scriptBefore.Add(cobject.DropOrder, syncBefore);

                        // The same rule holds for after-scripts keyed by CreateOrder: the first
                        // object with a given key wins.
                        if (null != syncAfter && syncAfter.Length > 0 && !scriptAfter.ContainsKey(cobject.CreateOrder))
                            scriptAfter.Add(cobject.CreateOrder, syncAfter);
                    }
                }
            }
        }
        /// <summary>
        /// Warns about checked source types that the chosen synchronize compatibility level cannot
        /// receive, and about assembly types that would duplicate ones already in the destination.
        /// </summary>
        private void GenerateWarningsForTypes()
        {
            // In 2000 mode types do not exist - so compare might not succeed
            if(currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2005 || currentProject.SynchronizeCompatibilityLevel ==ScriptCompatibilityLevel.Sql2019Azure)
            {
                IMatchedObjectsCollection types = CollectionByType(SqlObjClass.Type);
                foreach (CatalogObject obj in types)
                {
                    if(obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2005Type typeObj = obj.SqlObjectSource as Sql2005Type;
                        if (typeObj != null)
                        {
                            if(typeObj.IsAssemblyType)
                            {
                                if (currentProject.SynchronizeCompatibilityLevel ==ScriptCompatibilityLevel.Sql2019Azure)
                                    currentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, SqlHelper.BuildQualifiedName(typeObj.Owner, typeObj.Name), typeObj);
                                else
                                    currentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, SqlHelper.BuildQualifiedName(typeObj.Owner, typeObj.Name), typeObj);
                            }
                        }
                    }
                }
            }
            else // 2005
            {
                // At Sql2005 and above, except Sql2019Azure, a checked source assembly type is
                // matched against unchecked destination assembly types; system objects are left
                // out of both lists.
                IMatchedObjectsCollection dict = CollectionByType(SqlObjClass.Type);

                //create two lists - source & target
                List<Sql2005Type> resultsSource = new List<Sql2005Type>();
                List<Sql2005Type> resultsDestination = new List<Sql2005Type>();
                foreach (CatalogObject obj in dict)
                {
                    //checked, not from system & in source
                    if ((obj.IncludeInSyncScript) && (!obj.IsSystemObject ) && obj.InSource)
                    {
                        Sql2005Type typeObj = obj.SqlObjectSource as Sql2005Type;
                        if (typeObj != null)
                        {
                            if (typeObj.IsAssemblyType)
                                resultsSource.Add(typeObj);
                        }
                    }
                    //unchecked, not from system & in target
                    if ((!obj.IncludeInSyncScript) && (!obj.IsSystemObject) && obj.InDestination)
                    {
                        Sql2005Type typeObj = obj.SqlObjectDestination as Sql2005Type;
                        if (typeObj != null)
                        {
                            if (typeObj.IsAssemblyType)
                                resultsDestination.Add(typeObj);
                        }
                    }
                }
                //match sources with targets
                if (resultsDestination.Count > 0 && resultsSource.Count > 0)
                {
                    // Each source and destination pair with the same assembly name and class adds
                    // its own warning, so one source type that matches two destination types gives
                    // two warnings.
                    foreach (Sql2005Type sourceObj in resultsSource)
                    {
                        foreach (Sql2005Type destinationObj in resultsDestination)
                        {
                            if (sourceObj.AssemblyName == destinationObj.AssemblyName && sourceObj.AssemblyClass == destinationObj.AssemblyClass)
                                currentProject.Warnings.Add(WarningType.CreatingDuplicateClrType, sourceObj.QualifiedName, sourceObj.AssemblyClass, sourceObj);
                        }
                    }
                }

            }//end 2005
        }
        /// <summary>
        /// Below Sql2008, adds a warning for each checked source credential whose ProviderName is
        /// null or empty.
        /// </summary>
        private void GenerateWarningsForCredentials2008()
        {
            if(currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008)
            {
                IMatchedObjectsCollection credentials = CollectionByType(SqlObjClass.Credential);
                foreach (CatalogObject obj in credentials)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2008Credential credentialObj = obj.SqlObjectSource as Sql2008Credential;
                        if (credentialObj != null)
                        {
                            if (string.IsNullOrEmpty(credentialObj.ProviderName))
                                currentProject.Warnings.Add(WarningType.CredentialProviderNameIsNotSupportedIn2005, credentialObj.QualifiedName, credentialObj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Below Sql2008, and not at Sql2019Azure, every checked source table type gets a warning.
        /// </summary>
        private void GenerateWarningsForTypes2008()
        {
            // In 2000 and 2005 mode types do not exist - so compare might not succeed
            if(currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008 && currentProject.SynchronizeCompatibilityLevel != ScriptCompatibilityLevel.Sql2019Azure)
            {
                IMatchedObjectsCollection types = CollectionByType(SqlObjClass.Type);
                foreach (CatalogObject obj in types)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        Sql2008Type typeObj = obj.SqlObjectSource as Sql2008Type;
                        if (typeObj != null)
                        {
                            if (typeObj.IsTableType)
                                currentProject.Warnings.Add(WarningType.CannotSyncTableTypeTo2005, typeObj.QualifiedName, typeObj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Below Sql2008, warns about one checked source assembly found by name.
        /// </summary>
        private void GenerateWarnings2008()
        {
            if (currentProject.SynchronizeCompatibilityLevel < ScriptCompatibilityLevel.Sql2008)
            {
                IMatchedObjectsCollection assemblies = CollectionByType(SqlObjClass.Assembly08);

                foreach (CatalogObject obj in assemblies)
                {
                    if (obj.IncludeInSyncScript && obj.InSource)
                    {
                        var assembly08 = obj.SqlObjectSource as Sql2008Assembly;
                        // The name test uses == and is therefore exact and case-sensitive; the
                        // warning uses the source-side name.
                        if (assembly08 != null && obj.Name == "Microsoft.SqlServer.Types")
                            currentProject.Warnings.Add(WarningType.MicrosoftSqlServerTypesAssemblyCouldNotBeScripted, obj.NameSource, assembly08);
                    }
                }
            }
        }

        /// <summary>
        /// Scripts the type collection into the before and after lists, choosing the special
        /// older-destination path or the general before/after overload.
        /// </summary>
        private void SynchronizeTypes(IMatchedObjectsCollection dict, SortedList scriptBefore, SortedList scriptAfter)
        {
            // Warnings are raised before any type is scripted, so they are in place even when
            // scripting is cancelled part way.
            GenerateWarningsForTypes();
            GenerateWarningsForTypes2008();
            GenerateWarnings2008();

            // The special path is taken only when the destination's DbVersion, compared as an int
            // with the compatibility enum, is below Sql2005, is neither Azure level, and the
            // script compatibility option is Sql2005 or higher.
            if(currentProject.DestinationDatabase.DbVersion < (int)ScriptCompatibilityLevel.Sql2005 && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.Sql2019Azure && currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.Sql2022Azure && currentProject.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                // Special synchronization for Types here
                // We need to synchronize types in a different way when we synchronize with a Sql2000 database
                if (null != dict && dict.Count > 0)
                {
                    int countCheckedObjects = 0;
                    foreach (CatalogObject cobject in dict)
                    {
                        if (cobject.IncludeInSyncScript && AllowSync(cobject)) {
                            countCheckedObjects++;
                        }
                    }

                    if (countCheckedObjects > 0 && CoreProject.IsGuiMode)
                    {
                        CurrentProject.Message(string.Format(strings.Synchronizing, dict.Caption));
                    }

                    // This path differs from SynchronizeCollection: it skips AllowSync, filters
                    // out system objects instead, checks for cancellation on every object and
                    // updates progress even outside GUI mode.
                    foreach (CatalogObject cobject in dict)
                    {
                        CurrentProject.CheckCancel();
                        if (cobject.IncludeInSyncScript && (!cobject.IsSystemObject))
                        {
                            currentProject.UpdateTotalProgress();
                            currentProject.UpdateProgress(string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.Synchronizing, cobject.QualifiedNameSource != null ? cobject.QualifiedNameSource : cobject.QualifiedNameDestination));

                            // We need to temporarily switch compability level in order to support assembly types on schema compare
                            ScriptCompatibilityLevel savedCompatibility = currentProject.Options.ScriptCompatibility;
                            // For a source assembly type the script compatibility is set to the
                            // destination's version for the duration of this object's Synchronize
                            // call, and set back to the saved value right afterwards.
                            if (cobject.InSource)
                            {
                                Sql2005Type type = cobject.SqlObjectSource as Sql2005Type;
                                if (type != null)
                                {
                                    if (type.IsAssemblyType)
                                        currentProject.Options.ScriptCompatibility = (ScriptCompatibilityLevel) currentProject.DestinationDatabase.DbVersion;
                                }
                            }

                            // Synchronize has to run between the switch and the restore, so the
                            // type's script is produced at the destination's level.
                            cobject.Synchronize(out string syncBefore, out string syncAfter);

                            if (null != syncBefore && syncBefore.Length > 0)
                            {
                                // Here Add runs without a ContainsKey check, so each type's
                                // DropOrder and CreateOrder must be unique among the scripted
                                // types.
                                scriptBefore.Add(cobject.DropOrder, syncBefore);
                            }

                            if (null != syncAfter && syncAfter.Length > 0)
                            {
                                scriptAfter.Add(cobject.CreateOrder, syncAfter);
                            }

                            // The restore uses the same condition as the switch, so the option is
                            // only reset where it was changed.
                            if (cobject.InSource)
                            {
                                Sql2005Type type = cobject.SqlObjectSource as Sql2005Type;
                                if (type != null)
                                {
                                    // This restores the value saved before the switch.
                                    if (type.IsAssemblyType)
                                        currentProject.Options.ScriptCompatibility = savedCompatibility;
                                }
                            }
                        }
                    } // foreach
                } // if
            }
            else
            {
                // Outside the special case, types go through the same before/after overload as
                // other collections.
                this.SynchronizeCollection(dict, scriptBefore, scriptAfter);
            }
        }

        /// <summary>
        /// Decides whether an object class can be scripted at a compatibility level: the two Azure
        /// levels defer to CompatibilityHelper, and below Sql2005 a fixed set of classes is
        /// rejected.
        /// </summary>
        private static bool IsObjectTypeCompatible(SqlObjClass objClass, ScriptCompatibilityLevel compatibility)
        {
            // The Azure levels return here, before the numeric comparison below, so the Sql2005
            // list never applies to them.
            if (compatibility == ScriptCompatibilityLevel.Sql2019Azure)
                return CompatibilityHelper.IsTypeAzureCompatible(objClass);
            else if (compatibility == ScriptCompatibilityLevel.Sql2022Azure)
                return CompatibilityHelper.IsTypeAzureV12Compatible(objClass);

            // Below Sql2005 the named classes and the classes given as raw enum values are
            // rejected; all other classes are allowed.
            if (compatibility < ScriptCompatibilityLevel.Sql2005)
            {
                if (objClass == SqlObjClass.Assembly08 || // added in SQL 2008
                    objClass == SqlObjClass.StoreProcedureExtended ||
                    objClass == SqlObjClass.Synonym ||
                    objClass == SqlObjClass.Credential ||
                    objClass == SqlObjClass.CryptoKey ||
                    objClass == SqlObjClass.Certificate ||
                    objClass == (SqlObjClass)35184372088832L ||
                    objClass == (SqlObjClass)70368744177664L ||
                    objClass == (SqlObjClass)33554432L ||
                    objClass == (SqlObjClass)17179869184L ||
                    objClass == (SqlObjClass)1048576L ||
                    objClass == (SqlObjClass)2097152L ||
                    objClass == (SqlObjClass)16777216L ||
                    objClass == (SqlObjClass)2147483648L ||
                    objClass == (SqlObjClass)8388608L ||
                    objClass == (SqlObjClass)16384L ||
                    objClass == (SqlObjClass)4194304L ||
                    objClass == (SqlObjClass)131072L ||
                    objClass == (SqlObjClass)8796093022208L ||
                    objClass == (SqlObjClass)17592186044416L ||
                    objClass == (SqlObjClass)32768L
                    )
                {
                    return false;
                }
            }

            // Every level from Sql2005 up that is not Azure accepts every class.
            return true;
        }

        /// <summary>
        /// Builds the header text for a script: the rollback or synchronization description, then
        /// one block per object class listing the objects that belong in the header.
        /// </summary>
        private string SynchronizationObjectList(bool isRollback)
        {
            var sb = new StringBuilder();

            if (isRollback)
                sb.Append(strings.RollbackScriptDescription);
            else
                sb.Append(strings.SchemaSynchronizationScriptForObjects);

            // Keys come from CollectionsByObjectClass, so classes appear in that dictionary's
            // enumeration order; a class with no matching collection is skipped.
            foreach (SqlObjClass objClass in CollectionsByObjectClass.Keys)
            {
                var sbObjs = new StringBuilder();
                IMatchedObjectsCollection structureCollection = CollectionByType(objClass);

                if(structureCollection != null)
                {
                    foreach(CatalogObject catalogObj in structureCollection)
                    {
                        if(catalogObj.NeedToIncludeInScriptHeader)
                        {
                            if(sbObjs.Length > 0)
                                sbObjs.Append(", ");

                            sbObjs.Append(catalogObj.FriendlyFullName);
                        }
                    }

                    // Classes with no header objects add nothing. A class with two objects gives
                    // "\r\n    tables:\r\n        A, B\r\n", with the caption in lower case and
                    // names joined by ", ".
                    if (sbObjs.Length > 0)
                        sb.AppendFormat("\r\n    {0}:\r\n        {1}\r\n", structureCollection.Caption.ToLower(), sbObjs);
                }
            }

            sb.Append("\r\n");
            return sb.ToString();
        }
        #endregion

        #region IMatchedObjectsCollection interface

        public bool SetCheck(bool check) => Objects.SetCheck(check);

        /// <summary>
        /// Only compared objects that differ get the new state; equal and uncompared objects keep
        /// theirs. The method always returns true.
        /// </summary>
        public bool SetCheckForSynchronize(bool check)
        {
            foreach (IMatchedObject item in Objects)
            {
                if (item.Compared && !item.Equal)
                    item.CheckedForSynchronize = check;
            }

            return true;
        }

        public bool CompareAll
        {
            // Reading is not supported and always throws; setting pushes the value down to every
            // collection.
            get => throw new DiffApplicationException(strings.PropertyCheckAllBeforeCompareNotSupported);
            set
            {
                foreach (IMatchedObjectsCollection col in CollectionsByObjectClass.Values)
                    col.CompareAll = value;
            }
        }

        /// <summary>
        /// The members from here to the end of the interface region forward to Objects without
        /// extra logic.
        /// </summary>
        public bool Contains(string key) => Objects.Contains(key);
        public bool Contains(string type, string owner, string name) => Objects.Contains(type, owner, name);
        public bool Contains(string owner, string name) => Objects.Contains(owner, name);
        public bool Add(IMatchedObject obj) => Objects.Add(obj);
        public bool Remove(string key) => Objects.Remove(key);
        public bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after) => Objects.Synchronize(before, after);
        public bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after, bool useSequenceOrder) => Objects.Synchronize(before, after, useSequenceOrder);
        public SelsaRen.Diff.Shared.Engine.Db.IMatchedObject this[string key] { set => Objects[key] = value; get => Objects[key]; }
        public SelsaRen.Diff.Shared.Engine.Db.IMatchedObject this[int key] { set => Objects[key] = value; get => Objects[key]; }
        public IDictionary AsIDictionary => Objects.AsIDictionary;
        public ICollection AsICollection => Objects.AsICollection;
        public bool SetCheck(string owner, string name, bool check) => Objects.SetCheck(owner, name, check);
        public bool ReverseCheck() => Objects.ResetCheckedForComparison();

        public bool HasObjectsToCompare => Objects.HasObjectsToCompare;

        /// <summary>
        /// True as soon as any object is included in the sync script; the scan stops at the first
        /// one found.
        /// </summary>
        public bool HasObjectsToSynchronize
        {
            get
            {
                foreach (ComparedObject item in Objects)
                {
                    if (item.IncludeInSyncScript)
                        return true;
                }

                return false;
            }
        }
        #endregion IMatchedObjectsCollection interface

        /// <summary>
        /// Properties for all objects:
        /// </summary>
        /// <param name="checkedAsXml"></param>
        public void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0)
        {
            // A null or empty profile leaves the current selection unchanged.
            if (string.IsNullOrEmpty(checkedAsXml))
                return;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);

                // Each child of the profile root is handled on its own: OptionGroup updates the
                // load options, any other child goes to every collection.
                foreach (XmlElement elm in doc.DocumentElement.ChildNodes)
                {
                    // Simple version - check or uncheck properties for all Foreach SqlObjClass
                    if (elm.Name == "OptionGroup")
                    {
                        // The whole profile text, not just this element, is handed to the load
                        // options.
                        currentProject.Options.Load.AsXml = checkedAsXml;
                    }
                    else 
                    {
                        // Every collection receives the same element and decides whether it
                        // applies to it.
                        foreach (SqlObjClass type in CollectionsByObjectClass.Keys)
                        {
                            this[type].UpdateSelection(elm.OuterXml, ignoreNewObjects);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including badly formed XML, is replaced by one
                // DiffApplicationException saying the selection profile could not be read.
                throw new DiffApplicationException(strings.CouldNotReadSelectionProfile);
            }
        }

        /// <summary>
        /// Properties for all objects:
        /// </summary>
        public string CheckedAsXml
        {
            // Writes the format that UpdateSelection reads: a SelectionProfile root, the load
            // options XML, then each collection's check state.
            get
            {
                StringBuilder sb = new StringBuilder("");
                // CatalogType records the runtime type name of this catalog, so a subclass writes
                // its own name.
                sb.AppendFormat("<SelectionProfile CatalogType=\"{0}\">\r\n", GetType().Name);

                // Save OptionGroup:
                sb.Append(currentProject.Options.Load.AsXml);

                foreach (SqlObjClass type in CollectionsByObjectClass.Keys)
                {
                    sb.Append(this[type].CheckedAsXml);
                }

                sb.AppendFormat("</SelectionProfile>\r\n");

                return sb.ToString();
            }
        }

        #region ICollection Members

        /// <summary>
        /// ICollection and IEnumerable members forward to Objects as well.
        /// </summary>
        public void CopyTo(Array array, int index) => Objects.CopyTo(array, index);
        public int Count => Objects.Count;
        public object SyncRoot => Objects.SyncRoot;
        public bool IsSynchronized => Objects.IsSynchronized;

        #endregion ICollection Members

        #region IEnumerable Members

        public IEnumerator GetEnumerator() => Objects.GetEnumerator();

        #endregion IEnumerable Members

        public void Include(string[] regExps) => Objects.Include(regExps);

        public void Exclude(string[] regExps) => Objects.Exclude(regExps);

        public void DisconnectAll()
        {
            // Closes both database connections; Database1 is closed before Database2.
            CurrentProject.Database1.CloseConnection();
            CurrentProject.Database2.CloseConnection();
        }

        /// <summary>
        /// Dispose()
        /// </summary>
        public void Dispose()
        {
            // Follows the standard dispose pattern: Dispose(true), then no finalizer run for this
            // instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// Logs source and destination details, then the comparison counts taken from the project's
        /// catalog.
        /// </summary>
        private void LogComparingDetails()
        {
            LogDatabaseInfo(currentProject.Database1);
            LogDatabaseInfo(currentProject.Database2);

            Logger.Info(strings.ObjectsHaveBeenCompared + ":");
            // Counts use the "n0" format, so 12345 prints as "12,345" under an English culture,
            // with no decimals.
            Logger.Info("\tNumber of objects that are checked for comparison: {0}", currentProject.Catalog.CountCheckedForComparison.ToString("n0"));
            Logger.Info("\tNumber of objects only in source: {0}", currentProject.Catalog.CountMasterOnly.ToString("n0"));
            Logger.Info("\tNumber of objects only in destination: {0}", currentProject.Catalog.CountTargetOnly.ToString("n0"));
            Logger.Info("\tNumber of objects that are different: {0}", currentProject.Catalog.CountDiffer.ToString("n0"));
            Logger.Info("\tNumber of objects that are equal: {0}", currentProject.Catalog.CountEqual.ToString("n0"));
            Logger.Info("\tNumber of objects that are check for synchronization: {0}", currentProject.Catalog.CountCheckedForSynchronize.ToString("n0"));
        }

        /// <summary>
        /// Logs a header and the details for one side's data source; any exception is swallowed, so
        /// logging never breaks a comparison.
        /// </summary>
        private void LogDatabaseInfo(DatabaseMetadataCatalog dbCatalog)
        {
            try
            {
                if (dbCatalog.IsSource)
                    Logger.Info("Source info:");
                else
                    Logger.Info("Destination info:");

                // Only database, snapshot, source control and script folder sources log details;
                // the combined Database|Snapshot value and Backup log only the header.
                switch (dbCatalog.DatabaseInfo.DiffSourceType)
                {
                    case DiffDataSourceType.Database:
                        LogDbInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.Snapshot:
                        LogSnapshotInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.SourceControl:
                        LogScInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.ScriptFolder:
                        LogScriptFolderInfo(dbCatalog);
                        break;
                    case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                        break;
                    case DiffDataSourceType.Backup:
                        break;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Logs the snapshot path and size only when the file exists; otherwise just the source
        /// type line is written.
        /// </summary>
        private void LogSnapshotInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Snapshot");

            if (File.Exists(dbCatalog.DatabaseInfo.SnapshotFilename))
            {
                Logger.Info("\tSnapshot file name: '{0}'", dbCatalog.DatabaseInfo.SnapshotFilename);
                // Size is whole kilobytes by integer division: a 1,536-byte file shows as 1 KB,
                // and files under 1,024 bytes as 0.
                Logger.Info("\tSnapshot file size: {0} KB", (new FileInfo(dbCatalog.DatabaseInfo.SnapshotFilename).Length / 1024).ToString("n0"));
            }
        }
        /// <summary>
        /// Logs the folder path and total size only when the directory exists.
        /// </summary>
        private void LogScriptFolderInfo(DatabaseMetadataCatalog dbCatalog)
        {
            Logger.Info("\tSource type: Script folder");
            if (Directory.Exists(dbCatalog.ScriptFolderInfo.FolderPath))
            {
                Logger.Info("\tDirectory file path: '{0}'", dbCatalog.ScriptFolderInfo.FolderPath);

                var dirInfo = new DirectoryInfo(dbCatalog.ScriptFolderInfo.FolderPath);
                // The folder size from GetScriptFolderSize is cut down to whole kilobytes the same
                // way as the snapshot size.
                Logger.Info("\tDirectory size: {0} KB", (GetScriptFolderSize(dirInfo) / 1024).ToString("n0"));
            }
        }

        #endregion
    }
}
