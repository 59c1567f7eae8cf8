/*
 * Builds this table's part of the synchronization script. The rename and schema or owner transfer
 * helpers turn name and owner differences into statements and summary entries. The constraint
 * helpers script a single check or default and flag its matched entry as created or dropped.
 * Synchronize first points the destination object at the source name and owner, then works through
 * dependent actions and the create, drop, alter or recreate branch, and finally restores the
 * destination's name and owner. While it runs it changes shared project and formatter options and
 * resets them afterwards.
 */
namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

using System;
using System.Globalization;
using System.IO;

using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Properties;

public sealed partial class CatalogTable : CatalogObject
{
    /// <summary>
    /// Returns an empty string unless both objects are tables whose names differ. The comparison is
    /// ordinal, so a change of case alone, such as Orders to orders, still produces a rename. On a
    /// rename it also adds a summary entry with order 1.
    /// </summary>
    private string GenerateRenameScriptForTable(ISqlObject obj1, ISqlObject obj2)
    {
        string script = string.Empty;

        // The old name is qualified with the source owner, not the destination owner. Synchronize
        // runs the schema or owner transfer before this rename, so by the time the rename runs the
        // table already sits under the source owner. Single quotes are doubled because each part
        // is placed inside an N'...' string literal.
        if(obj1 != null && obj2 != null &&
            obj1.ObjectClass == SqlObjClass.Table && obj2.ObjectClass == SqlObjClass.Table &&
            string.Compare(obj1.Name, obj2.Name, StringComparison.Ordinal) != 0)
        {
            // script
            script = string.Format(CultureInfo.InvariantCulture,
                "EXEC sp_rename N'{0}.{1}', N'{2}'{3}",
                SqlHelper.SquareQuoted(obj1.Owner).Replace("'", "''"),
                SqlHelper.SquareQuoted(obj2.Name).Replace("'", "''"),
                obj1.Name.Replace("'", "''"),
                obj1.Formater.Delimiter);

            // summary            
            string message = string.Format(CultureInfo.InvariantCulture,
                GuiStrings.SummaryRenameTableTo,
                GetQualifiedName(obj1.Owner, obj2.Name),
                obj1.Name);

            // The summary names the table by its destination name under the source owner, and the
            // message also gets the new source name.
            Comments.Summary summary = new Comments.Summary(message, GuiStrings.SummaryRename, TableSource, null);
            summary.UpdateSubOrder();
            CurrentProject.Summaries.Add(summary, 1);
        }

        return script;
    }

    /// <summary>
    /// Returns the statement that moves the destination table to the source's schema or owner, or
    /// an empty string when both already match.
    /// </summary>
    private string GenerateAlterSchemaScriptForTable(ISqlObject obj1, ISqlObject obj2)
    {
        string script = string.Empty;

        Sql2005Table obj1Sql2005 = obj1 as Sql2005Table;
        Sql2005Table obj2Sql2005 = obj2 as Sql2005Table;

        if(obj1 != null && obj2 != null &&
            obj1.ObjectClass == SqlObjClass.Table && obj2.ObjectClass == SqlObjClass.Table)
        {
            // ALTER SCHEMA ... TRANSFER is used only above compatibility level 80 when both
            // objects are Sql2005Table. In every other case, including level 90 with a different
            // object type, the older sp_changeobjectowner branch is used.
            if((int)CurrentProject.SynchronizeCompatibilityLevel > 80 &&
                obj1Sql2005 != null && obj2Sql2005 != null)
            {
                // The target schema goes inside square brackets, so any "]" in its name is
                // doubled. The ordinal comparison means schemas that differ only in case are still
                // transferred.
                if(string.Compare(obj1Sql2005.SchemaName, obj2Sql2005.SchemaName, StringComparison.Ordinal) != 0)
                {
                    // script
                    script = string.Format(CultureInfo.InvariantCulture,
                        "ALTER SCHEMA [{0}] TRANSFER {1}{2}", obj1Sql2005.SchemaName.Replace("]", "]]"), obj2Sql2005.QualifiedName, obj2Sql2005.Formater.Delimiter);

                    // summary
                    string message = string.Format(CultureInfo.InvariantCulture,
                        GuiStrings.SummaryAlterSchemaForTo, "table",
                    GetQualifiedName(obj2Sql2005.Owner, obj2Sql2005.Name), obj1Sql2005.SchemaName);

                    // Only the ALTER SCHEMA branch records a summary entry. The
                    // sp_changeobjectowner branch returns its script without one.
                    Comments.Summary summary = new Comments.Summary(message, GuiStrings.SummaryAlterSchema, TableSource, null);
                    summary.UpdateSubOrder();
                    CurrentProject.Summaries.Add(summary, 1);
                }
            }
            else
            {
                // The object is named by its destination qualified name and the new owner is the
                // source owner. Both go into string literals, so single quotes are doubled.
                if(string.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
                {
                    script = string.Format(CultureInfo.InvariantCulture,
                        "EXEC sp_changeobjectowner N'{0}', N'{1}'{2}",
                        obj2.QualifiedName.Replace("'", "''"),
                        obj1.Owner.Replace("'", "''"),
                        obj2.Formater.Delimiter);
                }
            }
        }

        return script;
    }

    /// <summary>
    /// Returns the type of changes for the column by its name.
    /// </summary>
    /// <param name="columnName">Name of the column for which the difference type is request.</param>
    /// <returns>Type of change between the source column and destination column.</returns>
    private TypeOfChange GetColumnTypeOfChange(string columnName)
    {
        // A linear scan that returns the first matched pair whose destination column has the given
        // name, compared without regard to case. Pairs that exist only in the source never match,
        // so a source-only column gives None.
        foreach(MatchedColumns matchedColumns in MatchedColumns.Values)
        {
            if(matchedColumns.InDestination &&
                string.Compare(matchedColumns.ColumnDestination.Name, columnName, StringComparison.OrdinalIgnoreCase) == 0)

            {
                return matchedColumns.TypeOfChanging;
            }
        }

        return TypeOfChange.None;
    }
        
    /// <summary>
    /// Scripts the creation of one constraint and, for a check or default, flags its matched entry
    /// as Created. Other subobject kinds are scripted without any flag.
    /// </summary>
    internal string ScriptCreateConstraint(SqlSubObject c)
    {
        // The matched members are refreshed before the check and default lists are searched.
        MatchMembers();

        c.ScriptCreate(out string script);

        if(c is SqlCheckConstraint)
        {
            // When no matching entry is found the flag is simply not set, and the script is still
            // returned.
            MatchedTablesSubobjects subObject = GetMatchedSubObjectBySqlSubObject(c, MatchedChecks, true);
            if(subObject != null)
            {
                subObject.Created = true;
            }
        }
        else if(c is SqlDefaultConstraint)
        {
            MatchedTablesSubobjects subObject = GetMatchedSubObjectBySqlSubObject(c, MatchedDefaults, true);
            if(subObject != null)
            {
                subObject.Created = true;
            }
        }
        return script;
    }
    
    /// <summary>
    /// Mirror of ScriptCreateConstraint: it scripts a drop and sets Droped on the matched check or
    /// default entry, when one exists.
    /// </summary>
    internal string ScriptDropConstraint(SqlSubObject c)
    {
        MatchMembers();

        c.ScriptDrop(out string script);

        if(c is SqlCheckConstraint)
        {
            MatchedTablesSubobjects subObject = GetMatchedSubObjectBySqlSubObject(c, MatchedChecks, true);
            if(subObject != null)
            {
                subObject.Droped = true;
            }
        }
        else if(c is SqlDefaultConstraint)
        {
            MatchedTablesSubobjects subObject = GetMatchedSubObjectBySqlSubObject(c, MatchedDefaults, true);
            if(subObject != null)
            {
                subObject.Droped = true;
            }
        }
        return script;
    }
 

    /// <summary>
    /// Produces the table's part of the sync script. Output goes to three parts: before (drops and
    /// preparation), after (creates and restores) and fkPart. The method always returns true. When
    /// only dependent objects need work, the table's own steps are skipped and just those scripts,
    /// with the rename and schema-binding parts, are returned.
    /// </summary>
    public bool Synchronize(out string before, out string after, out string fkPart,
        ScriptActionsList dropFK, ScriptActionsList createFK)
    {
        // All three outputs start empty. Any later branch may add to them, and if no branch
        // applies they stay in this state apart from the dependent and history parts.
        before = "";
        after = "";
        fkPart = "";
        // The history table's parts are gathered separately and merged in at fixed places after
        // the main branches.
        string beforeHistory = "";
        string afterHistory = "";
        string fkPartHistory = "";
        string beforePart = "";
        string schemaBindingPart = "";
        string originalOwner = "";
        string originalMappedOwner = "";
        string originalName = "";
        string script;
        bool enableSystemVersioning = false;
        // Versioning is re-enabled later only when the source is a system-versioned Sql2016Table
        // that exists in the source.
        Sql2016Table tableSrcAsSql2016 = InSource ? TableSource as Sql2016Table : null;
        if(tableSrcAsSql2016 != null) 
        {
            if(tableSrcAsSql2016.IsSystemVersioned == true) 
            {
                enableSystemVersioning = true;
            }
        }
        bool disableSystemVersioning = false;
        // Versioning is disabled later only when the destination table exists and is
        // system-versioned.
        Sql2016Table tableDestAsSql2016 = InDestination ? TableDestination as Sql2016Table : null;
        if(tableDestAsSql2016 != null)
        {
            if(tableDestAsSql2016.IsSystemVersioned == true)
            {
                disableSystemVersioning = true;
            }
        }

        // A history table is synchronized only when this table exists on both sides. Its own
        // rename, drop and create steps come back in the three history strings.
        if(HistoryTable != null && InBoth == true)
        {
            HistoryTable.Synchronize(out beforeHistory, out afterHistory, out fkPartHistory,
                dropFK, createFK);
        }

        // Name and owner differences are scripted up front. The destination object then
        // temporarily takes the source's name and owner, so later steps write the source identity.
        // The values saved here are put back at restoreNameOwner.
        if(CurrentProject.Options.CheckDifferencesInNameOwner && InBoth)
        {
            // A source order of zero or less takes the destination's order, so the object keeps
            // its place in the sequence.
            if(SqlObjectSource.Order <= 0)
            {
                SqlObjectSource.Order = SqlObjectDestination.Order;
            }

            originalOwner = SqlObjectDestination.Owner;
            originalMappedOwner = SqlObjectDestination.MappedOwner;
            originalName = SqlObjectDestination.Name;

            // The schema transfer must be queued before the rename, because the rename statement
            // qualifies the old name with the source owner.
            string s = GenerateAlterSchemaScriptForTable(SqlObjectSource, SqlObjectDestination);
            if(!string.IsNullOrEmpty(s))
            {
                beforePart += s;
            }

            string r = GenerateRenameScriptForTable(SqlObjectSource, SqlObjectDestination);
            if(!string.IsNullOrEmpty(r))
            {
                beforePart += r;
            }

            // For two Sql2005Table objects the destination takes the source's schema object and
            // both mapped owners become the source schema name. Otherwise a chained assignment
            // sets both the destination owner and the source mapped owner to the source owner.
            if(SqlObjectDestination is Sql2005Table && SqlObjectSource is Sql2005Table)
            {
                (SqlObjectDestination as Sql2005Table).Schema = (SqlObjectSource as Sql2005Table).Schema;
                SqlObjectSource.MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
                SqlObjectDestination.MappedOwner = (SqlObjectSource as Sql2005Table).SchemaName;
            }
            else
            {
                SqlObjectSource.MappedOwner = SqlObjectDestination.Owner = SqlObjectSource.Owner;
            }

            // After this line the destination key no longer matches its real name. RebuildKey at
            // the restore step brings it back in line.
            SqlObjectDestination.Name = SqlObjectSource.Name;
        }

        if(CurrentProject.Options.StructureSynchronizationOwners.ManageOwners == true &&
            CurrentProject.Options.StructureSynchronizationOwners.OwnersIncludingType != IncludingOwners.None)
        {
            // Comment is supposed to use mapped owners when used with CollectionType.DestinationChanged
            // but it's better to see them in source owner's in any case.
            // This number of check is for better performance, instead of checking for each if there are
            // mapped owners defined.
            SqlObject tmpObjAttachedToTheComment = null;

            // The warning is tied to the destination object for a destination-only table and to
            // the source object otherwise.
            if(InDestinationOnly)
            {
                tmpObjAttachedToTheComment = SqlObjectDestination;
            }
            else if(InSource)
            {
                tmpObjAttachedToTheComment = SqlObjectSource;
            }

            // Report only if we are not in plain simple cases. Mostly is about non dbo tables
            if(tmpObjAttachedToTheComment.Owner != "dbo" && tmpObjAttachedToTheComment.Owner != CurrentProject.DestinationDatabase.CurrentUser)
            {
                CurrentProject.Warnings.Add(WarningType.ExcludeOwnersMayFail, tmpObjAttachedToTheComment.QualifiedName, tmpObjAttachedToTheComment);
            }
        }
        
        // Dependent scripts collect separately. dependentBefore goes ahead of the main before part
        // and dependentAfter ahead of the main after part.
        string dependentBefore = string.Empty;
        string dependentAfter = string.Empty;
        // for unbinding dependencies upon the table and the its columns also        
        if(DependentActions.List.Count > 0)
        {
            // This is the same as !Different || !NeedFullRecreate. Dependent actions are skipped
            // only when the table differs and will be fully recreated.
            if((Different && !NeedFullRecreate) || !Different)
            {
                // needAdditionalProcessing stays true only if no dependent action settled the table. When it is
                // cleared, the table's own sync is skipped and only the dependent, rename and
                // schema-binding scripts become the result.
                bool needAdditionalProcessing = true;

                foreach(ScriptAction action in DependentActions.List.Values)
                {
                    switch(action.ActionType)
                    {
                        case ScriptActionType.SchemaBindSet:
                            // A schema-bound object that depends on the table is dropped first. It
                            // is recreated afterwards only when the table is Equal or Different
                            // and the bound object is matched.
                            SqlBoundObject boundObject = action.SubObject as SqlBoundObject;
                            if(boundObject != null)
                            {
                                MatchMembers();

                                boundObject.ScriptDrop(out script);
                                dependentBefore += script;

                                if(Equal || Different)
                                {
                                    if(boundObject.Matched)
                                    {
                                        boundObject.ScriptCreate(out script);
                                        dependentAfter += script;
                                    }
                                }

                                // Handling a bound object settles the table. The table's own
                                // branches are then skipped through the goto below.
                                needAdditionalProcessing = false;
                            }
                            else
                            {
                                // For other subobjects the helper may add to schemaBindingPart and
                                // to after, and may clear needAdditionalProcessing through the ref
                                // arguments.
                                UnbindSchemaBindingObject(action, ref schemaBindingPart, ref after, ref needAdditionalProcessing);
                            }
                            break;

                        case ScriptActionType.Create:
                            if(action.SubObject != null)
                            {
                                string str;
                                // A column added to a table goes through the column helper. Any
                                // other subobject is treated as a constraint, so checks and
                                // defaults are also flagged as Created.
                                SqlColumn col = action.SubObject as SqlColumn;
                                SqlTable table = action.SqlScriptObject as SqlTable;

                                if(table != null && col != null)
                                {
                                    str = ColumnsAlterHelper.SyncScriptAdd(table, col, this);
                                }
                                else
                                {
                                    str = ScriptCreateConstraint(action.SubObject);
                                }

                                dependentAfter += str;
                            }
                            else
                            {
                                // With no subobject, the whole dependent object is created. Create
                                // actions never clear needAdditionalProcessing.
                                action.SqlScriptObject.ScriptCreate(out script);
                                dependentAfter += script;
                            }

                            break;

                        case ScriptActionType.Drop:
                            if(action.SubObject != null)
                            {
                                string str = "";
                                // catalogTable is the catalog entry that owns the action, which
                                // can be a different table from this one.
                                SqlColumn col = action.SubObject as SqlColumn;
                                SqlTable table = action.SqlScriptObject as SqlTable;
                                CatalogTable catalogTable = action.ScriptObject as CatalogTable;

                                if(table != null && col != null)
                                {
                                    bool skipUnnecessaryDrop = false;

                                    if(action.ActionType == ScriptActionType.Drop)
                                    {
                                        // If that table already has a destination column of this
                                        // name whose change flags include Drop, no separate drop
                                        // is written for it here.
                                        foreach(MatchedColumns curCol in catalogTable.MatchedColumns.Values)
                                        {
                                            if(curCol.InDestination == true &&
                                                string.Compare(curCol.ColumnDestination.Name, col.Name,
                                                    StringComparison.OrdinalIgnoreCase) == 0 &&
                                                (curCol.TypeOfChanging & TypeOfChange.Drop) == TypeOfChange.Drop)
                                            {
                                                skipUnnecessaryDrop = true;
                                                break;
                                            }
                                        }
                                    }

                                    if(skipUnnecessaryDrop == false)
                                    {
                                        str = ColumnsAlterHelper.SyncScriptDrop(table, col);
                                    }
                                }
                                else
                                {
                                    // Non-column subobjects are dropped as constraints, which also
                                    // sets Droped on a matched check or default.
                                    str = ScriptDropConstraint(action.SubObject);
                                }

                                dependentBefore += str;
                            }
                            else
                            {
                                // With no subobject, the whole dependent object is dropped, and
                                // the script goes into dependentBefore.
                                action.SqlScriptObject.ScriptDrop(out script);
                                dependentBefore += script;
                            }
                            break;

                        case ScriptActionType.Alter:
                            // Column alters are skipped for a table that exists only in the
                            // destination. str1 collects the steps that run before the change and
                            // str2 the steps that run after it.
                            if(action.SubObject != null && !InDestinationOnly)
                            {
                                string str1 = "";
                                string str2 = "";
                                SqlColumn col = action.SubObject as SqlColumn;
                                SqlTable table = action.SqlScriptObject as SqlTable;

                                if(table != null && col != null)
                                {
                                    // We have to check here is it alterable or not.
                                    // If it is alterable we will not send this warning
                                    SqlColumn matchedColumn = null;

                                    // The warning is raised only when the table differs, the
                                    // column has a matched source column, and the two native types
                                    // are not castable to each other.
                                    if(Different == true)
                                    {
                                        foreach(MatchedColumns curCol in MatchedColumns.Values)
                                        {
                                            if(curCol.InDestination == true && curCol.ColumnDestination == col && curCol.InSource == true)
                                            {
                                                matchedColumn = curCol.ColumnSource;
                                                break;
                                            }
                                        }

                                        if(matchedColumn != null)
                                        {
                                            if(CastableDataTypes.AreCastableDataTypes((SqlDataTypes)col.NativeTypeId, (SqlDataTypes)matchedColumn.NativeTypeId)
                                                == false)
                                            {
                                                CurrentProject.Warnings.Add(WarningType.AlteringColumnMayFail, col.Name, table.QualifiedName, table);
                                            }
                                        }
                                    }

                                    MatchMembers();

                                    // Bound defaults and rules on the column are dropped first, so
                                    // the column can be altered. Their scripts are written to a
                                    // memory stream and read back as str1.
                                    MemoryStream stream = new MemoryStream();
                                    StreamWriter sw = new StreamWriter(stream);
                                    DropTablesMember(CurrentProject.Options.IgnoreBoundDefaults, col, MatchedBoundDefaults, sw);
                                    DropTablesMember(CurrentProject.Options.IgnoreBoundRules, col, MatchedBoundRules, sw);

                                    sw.Flush();
                                    stream.Seek(0, SeekOrigin.Begin);
                                    ScriptFormatProvider.MemoryStreamToString(stream, out str1);
                                    sw.Close();

                                    // The formatter's user-defined-type setting is saved here and
                                    // restored after both alter scripts are built.
                                    bool backIgnoreUDT = col.Formater.Options.IgnoreUserDefinedDataTypes;

                                    try
                                    {
                                        // The sign modifier is -1 only while this alter is
                                        // scripted. The finally block sets it to 1, not to its
                                        // previous value, even when the alter throws.
                                        CurrentProject.Summaries.ActionSignModifier = -1;

                                        TypeOfChange typeOfChange = GetColumnTypeOfChange(col.Name);
                                        // The column is altered here only when its own change
                                        // flags lack Alter. The alter is written with user-defined
                                        // types ignored, so it uses the base type.
                                        if((typeOfChange & TypeOfChange.Alter) != TypeOfChange.Alter)
                                        {
                                            col.Formater.Options.IgnoreUserDefinedDataTypes = true;
                                            str1 += ColumnsAlterHelper.SyncScriptAlterColumn(this, table, col, null);
                                        }
                                    }
                                    finally
                                    {
                                        CurrentProject.Summaries.ActionSignModifier = 1;
                                    }

                                    if(Equal || Different)
                                    {
                                        // When user-defined types were not originally ignored, a
                                        // second alter is written with the type restored. This
                                        // happens when the type is included in the sync from the
                                        // source or excluded on the destination side.
                                        if(backIgnoreUDT == false)
                                        {
                                            col.Formater.Options.IgnoreUserDefinedDataTypes = false;

                                            CatalogObject catObjSrcType = GetCatalogObjectByName(col.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.UserDefinedType), true);
                                            CatalogObject catObjDstType = GetCatalogObjectByName(col.UserTypeName, CurrentProject.Structure.CollectionByType(SqlObjClass.UserDefinedType), false);
                                            if((catObjSrcType != null && catObjSrcType.IncludeInSyncScript == true) ||
                                                (catObjDstType != null && catObjDstType.IncludeInSyncScript == false))
                                            {
                                                str2 = ColumnsAlterHelper.SyncScriptAlterColumn(this, table, col, null);
                                            }
                                        }
                                    }
                                    
                                    col.Formater.Options.IgnoreUserDefinedDataTypes = backIgnoreUDT;

                                    stream = new MemoryStream();
                                    sw = new StreamWriter(stream);

                                    // Bound defaults and rules are recreated from the matched
                                    // source column, so the column ends with the source's
                                    // bindings. When there is no source match, nothing is
                                    // recreated.
                                    MatchedColumns matchColOfDstCol = GetMatchedColumnBySqlSubObject(col, action.InSource);
                                    if(matchColOfDstCol != null && matchColOfDstCol.InSource == true)
                                    {
                                        SqlColumn sourceColumn = matchColOfDstCol.SubObjSource as SqlColumn;
                                        CreateTablesMember(CurrentProject.Options.IgnoreBoundDefaults, sourceColumn, MatchedBoundDefaults, sw);
                                        CreateTablesMember(CurrentProject.Options.IgnoreBoundRules, sourceColumn, MatchedBoundRules, sw);
                                    }

                                    sw.Flush();
                                    stream.Seek(0, SeekOrigin.Begin);
                                    string tmpStr = string.Empty;
                                    ScriptFormatProvider.MemoryStreamToString(stream, out tmpStr);
                                    sw.Close();

                                    str2 += tmpStr;
                                }

                                dependentBefore += str1;
                                dependentAfter += str2;

                                // An alter settles the table only when the table is not Different.
                                // For a different table the normal sync still runs after the
                                // dependent steps.
                                if(Different != true)
                                {
                                    needAdditionalProcessing = false;
                                }
                            }
                            break;
                    }
                }

                if(!needAdditionalProcessing)
                {
                    // The jump skips warnings and all table branches but still restores the name
                    // and owner and prepends the dependent parts.
                    goto restoreNameOwner;
                }
            }
        }

        // Version-specific and general warnings are collected before any branch writes a script.
        GenerateWarningsForTable2000();
        GenerateWarningsForTable2008();
        GenerateWarningsForTable2011();
        GenerateWarningsForTableAzure();
        GenerateWarningsForTable2014();
        WarningDetector.DetectWarnings(this);

        // For the two destination DbVersion values checked here, a source file table ends the
        // method at this point.
        if(CurrentProject.DestinationDatabase.DbVersion == -110 ||
            CurrentProject.DestinationDatabase.DbVersion == -120)
        {
            if(InSource)
            {
                Sql2012Table tableSrcAsSql2012 = TableSource as Sql2012Table;

                if(tableSrcAsSql2012 != null && tableSrcAsSql2012.IsFileTable)
                {
                    // WE will go out because there is no any synchronize operation that must be done.
                    return true;
                }
            }
        }

        if(Different && !EnforceDrop && !EnforceCreate)
        {
            // Mapped owners are on only while the different-table scripts are built, and are
            // always turned back off in the finally block. The optional callback runs first and
            // gets this table and the project.
            CurrentProject.Options.UseMappedOwners = true;
            if(additionalTableProcessing != null)
            {
                additionalTableProcessing(this, CurrentProject);
            }
            
            try
            {
                // if recreating we decide here what to skip or add
                if(NeedFullRecreate)
                {
                    // A full recreate may use a rename, as CanUseRename allows. Otherwise the
                    // table is altered in place after the members are matched again.
                    FullRecreateTable(out before, out after, out fkPart, CanUseRename, dropFK, createFK);
                }
                else
                {
                    // if altering on the fly we add always if required so unchanged constraints should not be
                    // added if column changed so we do not send columns ignoring setting to the procedure
                    MatchMembers();
                    SyncLightCase(out before, out after, out fkPart, dropFK, createFK);
                }
            }
            finally
            {
                CurrentProject.Options.UseMappedOwners = false;
            }
        }
        else if(InDestinationOnly)
        {
            // Before the table is dropped, its extended properties and the foreign keys that
            // reference it are queued in dropFK.
            CurrentProject.Warnings.Add(WarningType.TableDataLoss, TableDestination.Name, TableDestination);

            DropExProperties(dropFK);
            DropDependentForeignKeys(dropFK);

            // Each formatter setting is saved, turned on so the DROP script leaves out those
            // parts, and restored right after the drop is scripted.
            bool ignoreFks = TableDestination.Formater.Options.IgnoreForeignKeys;
            TableDestination.Formater.Options.IgnoreForeignKeys = true;
            var ignoreEx = TableDestination.Formater.Options.IgnoreExtendedProperties;
            TableDestination.Formater.Options.IgnoreExtendedProperties = true;
            // disable to skip constraints which will be deleted automatically
            bool ignoreChecks = TableDestination.Formater.Options.IgnoreChecks;
            TableDestination.Formater.Options.IgnoreChecks = true;
            bool ignoreDefaults = TableDestination.Formater.Options.IgnoreDefaults;
            TableDestination.Formater.Options.IgnoreDefaults = true;
            bool ignoreUniques = TableDestination.Formater.Options.IgnoreUniques;
            TableDestination.Formater.Options.IgnoreUniques = true;
            bool ignorePrimaryKeys = TableDestination.Formater.Options.IgnorePrimaryKeys;
            TableDestination.Formater.Options.IgnorePrimaryKeys = true;

            ScriptDrop(TableDestination, out before);
            // The drop gets its summary line, as the column helpers write theirs.
            before = TableDestination.Formater.ProcessSummary(ScriptActionType.Drop, TableDestination) + before;

            TableDestination.Formater.Options.IgnoreForeignKeys = ignoreFks;
            TableDestination.Formater.Options.IgnoreExtendedProperties = ignoreEx;
            TableDestination.Formater.Options.IgnoreChecks = ignoreChecks;
            TableDestination.Formater.Options.IgnoreDefaults = ignoreDefaults;
            TableDestination.Formater.Options.IgnoreUniques = ignoreUniques;
            TableDestination.Formater.Options.IgnorePrimaryKeys = ignorePrimaryKeys;

            UpdateTriggerObjectsActionForDropTable();
        }
        else if(InSourceOnly)
        {
            // The CREATE script leaves out foreign keys, checks and extended properties, which are
            // queued into createFK afterwards. File tables skip the foreign keys.
            bool ignoreFks = TableSource.Formater.Options.IgnoreForeignKeys;
            TableSource.Formater.Options.IgnoreForeignKeys = true;
            bool ignoreChecks = TableSource.Formater.Options.IgnoreChecks;
            TableSource.Formater.Options.IgnoreChecks = true;
            var ignoreEx = TableSource.Formater.Options.IgnoreExtendedProperties;
            TableSource.Formater.Options.IgnoreExtendedProperties = true;
            TableSource.ScriptCreate(out after, out fkPart);
            // The create gets its summary line, as the column helpers write theirs.
            after = TableSource.Formater.ProcessSummary(ScriptActionType.Create, TableSource) + after;
            TableSource.Formater.Options.IgnoreForeignKeys = ignoreFks;
            TableSource.Formater.Options.IgnoreChecks = ignoreChecks;
            TableSource.Formater.Options.IgnoreExtendedProperties = ignoreEx;

            if((TableSource as Sql2012Table) != null && (TableSource as Sql2012Table).IsFileTable)
            {
                // FIle table does not have any FKS or uniques.
                CreateChecks(createFK);
                CreateExProperties(createFK);
            }
            else
            {
                CreateForeignKeys(createFK);
                CreateChecks(createFK);
                CreateExProperties(createFK);
            }
        }
        else if(EnforceDrop && EnforceCreate)
        {
            // Recreation is forced here. Unlike the different-table branch, renaming is not
            // allowed, so false is passed in its place.
            if(EnforceCreate)
            {
                CurrentProject.Options.UseMappedOwners = true;
            }

            try
            {
                FullRecreateTable(out before, out after, out fkPart, false, dropFK, createFK);
            }
            finally
            {
                CurrentProject.Options.UseMappedOwners = false;
            }
        }

        // History steps are placed so that the history table's before steps follow the table's
        // own. Its after and foreign key steps come ahead of the table's.
        before += beforeHistory;
        after = afterHistory + after;
        fkPart = fkPartHistory + fkPart;
        bool refreshHistory = false;
        if(HistoryTable != null && InBoth == true)
        {
            // Possible that one does not have system versioning but one contains PK
            refreshHistory = Diff.Get(CatalogObjects.DiffCode.SystemVersioning) || Diff.Get(CatalogObjects.DiffCode.PrimaryKey);
            SqlPrimaryKey primaryKey = TableDestination.PrimaryKey;
            if(primaryKey != null && HasChangedNotRenamedColumn(primaryKey.Columns) == true)
            {
                refreshHistory = true;
            }
            if(refreshHistory == true)
            {
                // Disabling versioning is put at the front of before, ahead of the table and
                // history drops. The dependent and schema-binding parts added at the end still
                // come earlier.
                if(disableSystemVersioning == true)
                {
                    // script
                    MemoryStream stream = new MemoryStream();
                    StreamWriter sw = new StreamWriter(stream);

                    DisableHistory(sw, TableDestination);

                    sw.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    string str = string.Empty;
                    ScriptFormatProvider.MemoryStreamToString(stream, out str);
                    sw.Close();
                    before = str + before;
                }

                // Re-enabling is appended to after, but not when the table is fully recreated.
                if(enableSystemVersioning == true && tableSrcAsSql2016 != null && !NeedFullRecreate)
                {
                    // script
                    MemoryStream stream = new MemoryStream();
                    StreamWriter sw = new StreamWriter(stream);

                    EnableHistory(sw, tableSrcAsSql2016, TableDestination);

                    sw.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    string str = string.Empty;
                    ScriptFormatProvider.MemoryStreamToString(stream, out str);
                    sw.Close();
                    after += str;
                }
            }

        }

        #region Changed to renamed
        
        // We can not see any actual changes after compare since we must change it to normal state after sync for not 
        // seeing that renamed object
        restoreNameOwner:
        if(CurrentProject.Options.CheckDifferencesInNameOwner)
        {
            // The destination object gets back the name, owner and mapped owner saved earlier.
            // This keeps later comparisons from seeing the temporary rename as a change.
            if(InBoth)
            {
                SqlObjectDestination.MappedOwner = originalMappedOwner;
                SqlObjectDestination.Owner = originalOwner;
                SqlObjectDestination.Name = originalName;

                // Above compatibility level 80, the schema object is looked up again by the
                // original owner in the destination catalog, and it is restored only when it and
                // the table are found.
                if((int)CurrentProject.SynchronizeCompatibilityLevel > 80)
                {
                    Sql2005Schema schema = CurrentProject.DestinationDatabase.Catalog.GetObject(SqlObjClass.Schema, originalOwner, CurrentProject.Options.IgnoreCaseInNames)
                                                as Sql2005Schema;
                    Sql2005Table tab = SqlObjectDestination as Sql2005Table;
                    if(schema != null && tab != null)
                    {
                        tab.Schema = schema;
                    }
                }

                // The key is rebuilt because the name and owner changed twice during this call.
                SqlObjectDestination.RebuildKey();
            }

            // The schema transfer and rename lead the dependent drops, so those drops use the
            // source name.
            dependentBefore = beforePart + dependentBefore;
        }
        #endregion

        // The final before order is the schema-binding part, then the transfer and rename, then
        // the dependent drops, then the table's own before part. Dependent creates lead the after
        // part.
        before = schemaBindingPart + dependentBefore + before;
        after = dependentAfter + after;

        return true;
    }

    /// <summary>
    /// The main part is written straight into the stream and the after part is appended once
    /// SyncScriptTable returns, followed by a flush.
    /// </summary>
    public override void BuildSyncScript(StreamWriter script)
    {
        SyncScriptTable(script, out string afterScript);
        script.Write(afterScript);
        script.Flush();
    }

    /// <summary>
    /// Compares only the native type names, case-sensitively. For example, int against bigint gives
    /// true, while varchar(10) against varchar(50) gives false because both names are varchar.
    /// </summary>
    private static bool NeedToCastColumn(MatchedColumns column)
    {
        if(column.ColumnDestination.NativeTypeName != column.ColumnSource.NativeTypeName)
        {
            return true;
        }
        
        return false;
    }

}
