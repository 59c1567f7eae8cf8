using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Reads a live database through SQL Server's catalog views (SQL Server 2005 and later): one
    /// query per kind, values passed as parameters.
    /// </summary>
    public partial class SqlMetadataSource : IMetadataSource
    {
        /// <summary>
        /// The connection is not owned here. Load opens it when it is not open, and this class
        /// never closes or disposes it.
        /// </summary>
        private readonly SqlConnection m_connection;
        private readonly DatabaseDescription m_description = new DatabaseDescription();
        /// <summary>
        /// Maps the object_id of every object that went through Register. Columns, constraints,
        /// parameters, trigger events, permissions and object extended properties attach only
        /// through this map. Kinds added with AddObject alone (schemas, principals, types,
        /// assemblies and others) therefore never receive them.
        /// </summary>
        private Dictionary<int, SqlObject> m_byObjectId;

        /// <summary>The command timeout of the catalog queries, in seconds.</summary>
        public static int ExecutionTimeout { get; set; } = 600;

        /// <summary>
        /// A source that reads through the connection (opened when needed).
        /// </summary>
        public SqlMetadataSource(SqlConnection connection)
        {
            m_connection = connection;
        }

        /// <summary>The description of the database, read on load.</summary>
        public DatabaseDescription Description
        {
            get { return m_description; }
        }

        /// <summary>True for the system objects when they are loaded too.</summary>
        public bool LoadSystemObjects { get; set; }

        #region queries

        private void Query(string sql, Action<SqlDataReader> row)
        {
            using (SqlCommand cmd = new SqlCommand(sql, m_connection))
            {
                cmd.CommandTimeout = ExecutionTimeout;
                cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@system", SqlDbType.Bit) { Value = LoadSystemObjects });
                try
                {
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // A conversion error inside a row, such as an invalid cast or an Int32
                            // overflow, becomes ReloadingErrorException. Any other exception from
                            // row passes through unchanged.
                            try
                            {
                                row(r);
                            }
                            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException)
                            {
                                throw new ReloadingErrorException("The metadata of the database could not be read: " + ex.Message, ex);
                            }
                        }
                    }
                }
                catch (SqlException ex) when (ex.Number == 229)
                {
                    // SQL Server error 229 becomes NotEnoughRightsException; other SqlExceptions
                    // pass through unchanged.
                    throw new NotEnoughRightsException("The login has not enough rights to read the metadata of the database: " + ex.Message, ex);
                }
            }
        }

        private static string S(SqlDataReader r, string column)
        {
            object v = r[column];
            // NULL reads as null; any other value is converted with the invariant culture.
            return v is DBNull ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static int I(SqlDataReader r, string column)
        {
            object v = r[column];
            // NULL reads as 0. A value outside Int32 throws OverflowException, which Query wraps.
            return v is DBNull ? 0 : Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static bool B(SqlDataReader r, string column)
        {
            object v = r[column];
            // NULL reads as false.
            return !(v is DBNull) && Convert.ToBoolean(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        /// <summary>
        /// Reads the database: its description, then each kind of object.
        /// </summary>
        public void Load(Scripting catalog, SqlObjClass onlyClass)
        {
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }
            // A fresh map for each Load, so ids from an earlier load never match.
            m_byObjectId = new Dictionary<int, SqlObject>();
            // serverversion is the major product version times ten: "15.0.2000.5" gives 15, which
            // becomes 150. level is the database's compatibility level.
            Query("SELECT DB_NAME() AS name, CAST(SERVERPROPERTY('ServerName') AS nvarchar(256)) AS server, "
                + "CAST(DATABASEPROPERTYEX(DB_NAME(), 'Collation') AS nvarchar(256)) AS collation, d.compatibility_level AS level, "
                + "CAST(PARSENAME(CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)), 4) AS int) * 10 AS serverversion "
                + "FROM sys.databases d WHERE d.database_id = DB_ID()", r =>
            {
                m_description.Name = S(r, "name");
                m_description.ServerName = S(r, "server");
                m_description.Collation = S(r, "collation");
                m_description.Version = I(r, "level");
                m_description.ServerVersion = I(r, "serverversion");
                // Any "_CI" in the collation name counts, as in SQL_Latin1_General_CP1_CI_AS. A
                // null collation reads as case-sensitive.
                m_description.IsCaseInsensitive = (m_description.Collation ?? string.Empty).IndexOf("_CI", StringComparison.OrdinalIgnoreCase) >= 0;
            });
            // The description is copied before any object is read.
            catalog.Description.CopyFrom(m_description);
            IScriptingOptions options = catalog.FormatProvider.Options;
            // With onlyClass None, every class the options allow is loaded. A named onlyClass
            // loads only that class, even when options.Load turns it off. A null options.Load
            // allows every class.
            Func<SqlObjClass, bool> wanted = c => (onlyClass == SqlObjClass.None || onlyClass == c) && (options.Load == null || options.Load[c] || onlyClass == c);

            // The order matters. Tables and modules are registered before LoadOtherKinds, whose
            // trigger events look triggers up in m_byObjectId. Permissions and extended properties
            // come last so they can reach every registered object.
            if (wanted(SqlObjClass.Schema)) LoadSchemas(catalog);
            // Wanting either class loads both users and roles.
            if (wanted(SqlObjClass.User) || wanted(SqlObjClass.Role)) LoadPrincipals(catalog);
            if (wanted(SqlObjClass.Type)) LoadTypes(catalog);
            if (wanted(SqlObjClass.Table)) LoadTables(catalog);
            LoadModules(catalog, wanted);
            if (wanted(SqlObjClass.Synonym)) LoadSynonyms(catalog);
            LoadOtherKinds(catalog, wanted);
            // Sequences are read only from servers reporting 110 or more, which is major version
            // 11 and later.
            if (wanted(SqlObjClass.Sequence) && m_description.ServerVersion >= 110) LoadSequences(catalog);
            // Permissions and extended properties are read regardless of onlyClass and the
            // options.
            LoadPermissions();
            LoadExtendedProperties(catalog);
            catalog.IncrementProgress(m_description.Name);
        }

        private void Register(Scripting catalog, SqlObject obj, int objectId)
        {
            catalog.AddObject(obj);
            m_byObjectId[objectId] = obj;
            // The cancel check runs only for objects that pass through here, not for the kinds
            // added with AddObject alone.
            catalog.CheckCancel();
        }

        private void LoadSchemas(Scripting catalog)
        {
            // AND binds before OR. With @system 0 this keeps schemas below 16384 other than sys,
            // INFORMATION_SCHEMA and guest, plus those from 16400 up. Ids 16384 to 16399 come only
            // with @system 1, and they are the ones marked as system below.
            Query("SELECT s.schema_id, s.name, p.name AS owner FROM sys.schemas s JOIN sys.database_principals p ON p.principal_id = s.principal_id "
                + "WHERE @system = 1 OR s.schema_id < 16384 AND s.name NOT IN ('sys', 'INFORMATION_SCHEMA', 'guest') OR s.schema_id >= 16400", r =>
            {
                Sql2005Schema s = new Sql2005Schema { Id = I(r, "schema_id"), Name = S(r, "name"), OwningPrincipalName = S(r, "owner") };
                s.IsSystemObject = s.Id >= 16384 && s.Id < 16400;
                catalog.AddObject(s);
            });
        }

        private void LoadPrincipals(Scripting catalog)
        {
            // Without @system, principal ids up to 4, fixed roles and public are left out. login
            // is null for a user whose sid matches no server login.
            Query("SELECT p.principal_id, p.name, p.type, p.default_schema_name, l.name AS login, p.is_fixed_role FROM sys.database_principals p "
                + "LEFT JOIN sys.server_principals l ON l.sid = p.sid WHERE p.type IN ('S', 'U', 'G', 'C', 'K', 'E', 'X', 'R', 'A') "
                + "AND (@system = 1 OR p.principal_id > 4 AND p.is_fixed_role = 0 AND p.name <> 'public')", r =>
            {
                string type = S(r, "type");
                SqlObject o;
                // R and A become roles. Every other listed type becomes a user, with E and X
                // falling through to External.
                if (type == "R" || type == "A")
                {
                    o = new Sql2005Role { IsApplicationRole = type == "A", RoleType = type, DefaultSchemaName = S(r, "default_schema_name") };
                }
                else
                {
                    Sql2005User u = new Sql2005User { Login = S(r, "login"), UserType = type, DefaultSchemaName = S(r, "default_schema_name") };
                    u.IsWindowsUser = type == "U";
                    u.IsWindowsGroup = type == "G";
                    u.UserTypeCode = type == "U" ? Sql2005UserType.WindowsUser : type == "G" ? Sql2005UserType.WindowsGroup
                        : type == "C" ? Sql2005UserType.UserCert : type == "K" ? Sql2005UserType.UserAsymKey : type == "S" ? Sql2005UserType.SqlUser : Sql2005UserType.External;
                    o = u;
                }
                o.Id = I(r, "principal_id");
                o.Name = S(r, "name");
                catalog.AddObject(o);
            });
            // Memberships are read for all roles. A row whose role is not in the catalog, such as
            // a fixed role left out above, is skipped by the null check.
            Query("SELECT r.name AS role, m.name AS member FROM sys.database_role_members rm JOIN sys.database_principals r ON r.principal_id = rm.role_principal_id "
                + "JOIN sys.database_principals m ON m.principal_id = rm.member_principal_id", r =>
            {
                (catalog.GetObject(SqlObjClass.Role, string.Empty, S(r, "role"), true) as SqlRole)?.AddMember(S(r, "member"));
            });
        }

        private void LoadTypes(Scripting catalog)
        {
            // The self-join on system_type_id supplies the base type's name. Only user-defined
            // types are read.
            Query("SELECT t.user_type_id, t.name, SCHEMA_NAME(t.schema_id) AS owner, b.name AS base, t.max_length, t.precision, t.scale, t.is_nullable, "
                + "t.is_table_type, t.is_assembly_type FROM sys.types t LEFT JOIN sys.types b ON b.user_type_id = t.system_type_id WHERE t.is_user_defined = 1", r =>
            {
                Sql2008Type t = new Sql2008Type
                {
                    Id = I(r, "user_type_id"), Name = S(r, "name"), Owner = S(r, "owner"), NativeType = S(r, "base"), MaxLength = I(r, "max_length"),
                    Precision = I(r, "precision"), Scale = I(r, "scale"), AllowNulls = B(r, "is_nullable"), IsTableType = B(r, "is_table_type"),
                    IsAssemblyType = B(r, "is_assembly_type"),
                };
                catalog.AddObject(t);
            });
        }

        private void LoadTables(Scripting catalog)
        {
            // index_id below 2 picks the heap or the clustered index, giving one row per table,
            // and its data space is the table's filegroup.
            Query("SELECT t.object_id, t.name, SCHEMA_NAME(t.schema_id) AS owner, t.is_ms_shipped, ds.name AS filegroup, lob.name AS lobgroup, t.lock_escalation_desc "
                + "FROM sys.tables t LEFT JOIN sys.indexes i ON i.object_id = t.object_id AND i.index_id < 2 LEFT JOIN sys.data_spaces ds ON ds.data_space_id = i.data_space_id "
                + "LEFT JOIN sys.data_spaces lob ON lob.data_space_id = t.lob_data_space_id WHERE @system = 1 OR t.is_ms_shipped = 0", r =>
            {
                Sql2017Table t = new Sql2017Table
                {
                    Id = I(r, "object_id"), Name = S(r, "name"), Owner = S(r, "owner"), IsSystemObject = B(r, "is_ms_shipped"),
                    FileGroupName = S(r, "filegroup"), FileGroupImageName = S(r, "lobgroup"), LockEscalation = S(r, "lock_escalation_desc"),
                };
                Register(catalog, t, t.Id);
            });
            // The join to sys.tables limits this to table columns, and ORDER BY adds them in
            // column_id order.
            Query("SELECT c.object_id, c.column_id, c.name, TYPE_NAME(c.system_type_id) AS native, c.system_type_id, c.user_type_id, TYPE_NAME(c.user_type_id) AS usertype, "
                + "SCHEMA_NAME(ut.schema_id) AS usertypeowner, c.max_length, c.precision, c.scale, c.is_nullable, c.is_identity, c.is_rowguidcol, c.is_computed, c.collation_name, "
                + "CAST(ic.seed_value AS int) AS seed, CAST(ic.increment_value AS int) AS incr, ic.is_not_for_replication, cc.definition AS computed, cc.is_persisted, "
                + "c.is_sparse, c.is_column_set, c.is_filestream FROM sys.columns c JOIN sys.tables t ON t.object_id = c.object_id JOIN sys.types ut ON ut.user_type_id = c.user_type_id "
                + "LEFT JOIN sys.identity_columns ic ON ic.object_id = c.object_id AND ic.column_id = c.column_id "
                + "LEFT JOIN sys.computed_columns cc ON cc.object_id = c.object_id AND cc.column_id = c.column_id ORDER BY c.object_id, c.column_id", r =>
            {
                SqlTable table;
                // Columns of tables that were not registered, such as system tables with @system
                // 0, are skipped. The constraint queries below do the same.
                if (!TryTable(I(r, "object_id"), out table))
                {
                    return;
                }
                Sql2016Column c = new Sql2016Column
                {
                    ColumnId = I(r, "column_id"), Name = S(r, "name"), NativeTypeName = S(r, "native"), NativeTypeId = I(r, "system_type_id"),
                    UserTypeId = I(r, "user_type_id"), MaxLength = I(r, "max_length"), Precision = I(r, "precision"), Scale = I(r, "scale"),
                    IsNullable = B(r, "is_nullable"), IsIdentity = B(r, "is_identity"), IsRowGuidCol = B(r, "is_rowguidcol"), IsComputed = B(r, "is_computed"),
                    Collation = S(r, "collation_name"), IdentSeed = I(r, "seed"), IdentIncr = I(r, "incr"), IsIdentityNotForReplication = B(r, "is_not_for_replication"),
                    ComputedText = S(r, "computed"), IsPersisted = B(r, "is_persisted"), IsSparse = B(r, "is_sparse"), IsColumnSet = B(r, "is_column_set"),
                    IsFilestream = B(r, "is_filestream"),
                };
                // The user type's name and owner are set only when the column's type differs from
                // its system type.
                if (c.UserTypeId != c.NativeTypeId)
                {
                    c.UserTypeName = S(r, "usertype");
                    c.UserTypeOwner = S(r, "usertypeowner");
                }
                if (c.NativeTypeId == 240)
                {
                    c.NativeTypeId = c.UserTypeId;
                }
                table.AddColumn(c);
            });
            // Needs the tables registered, and runs before the foreign keys.
            LoadIndexes();
            // STUFF(... FOR XML PATH('')) joins the column names in constraint_column_id order and
            // drops the leading comma, so ",A,B" becomes "A,B". cols and refcols line up by
            // position.
            Query("SELECT fk.object_id, fk.parent_object_id, fk.name, OBJECT_SCHEMA_NAME(fk.referenced_object_id) AS refowner, OBJECT_NAME(fk.referenced_object_id) AS refname, "
                + "fk.delete_referential_action, fk.update_referential_action, fk.is_disabled, fk.is_not_trusted, fk.is_not_for_replication, "
                + "STUFF((SELECT ',' + COL_NAME(k.parent_object_id, k.parent_column_id) FROM sys.foreign_key_columns k WHERE k.constraint_object_id = fk.object_id ORDER BY k.constraint_column_id FOR XML PATH('')), 1, 1, '') AS cols, "
                + "STUFF((SELECT ',' + COL_NAME(k.referenced_object_id, k.referenced_column_id) FROM sys.foreign_key_columns k WHERE k.constraint_object_id = fk.object_id ORDER BY k.constraint_column_id FOR XML PATH('')), 1, 1, '') AS refcols "
                + "FROM sys.foreign_keys fk", r =>
            {
                SqlTable table;
                if (!TryTable(I(r, "parent_object_id"), out table))
                {
                    return;
                }
                SqlForeignKey fk = new SqlForeignKey
                {
                    Id = I(r, "object_id"), Name = S(r, "name"), RefTableOwner = S(r, "refowner"), RefTableName = S(r, "refname"),
                    DeleteActionType = (SqlReferentialAction)I(r, "delete_referential_action"), UpdateActionType = (SqlReferentialAction)I(r, "update_referential_action"),
                    IsDisabled = B(r, "is_disabled"), WithNoCheck = B(r, "is_not_trusted"), NotForReplication = B(r, "is_not_for_replication"),
                };
                // The cascade flags are derived from the action codes read above.
                fk.DeleteCascade = fk.DeleteActionType == SqlReferentialAction.Cascade;
                fk.UpdateCascade = fk.UpdateActionType == SqlReferentialAction.Cascade;
                table.ForeignKeys.Add(fk);
                foreach (string c in (S(r, "cols") ?? string.Empty).Split(','))
                {
                    fk.FKColumns.Add(new Sql2008OrderColumn(c, false));
                }
                foreach (string c in (S(r, "refcols") ?? string.Empty).Split(','))
                {
                    fk.RefColumns.Add(new Sql2008OrderColumn(c, false));
                }
            });
            Query("SELECT cc.object_id, cc.parent_object_id, cc.name, cc.definition, cc.is_disabled, cc.is_not_trusted, cc.is_not_for_replication FROM sys.check_constraints cc", r =>
            {
                SqlTable table;
                if (TryTable(I(r, "parent_object_id"), out table))
                {
                    table.Checks.Add(new SqlCheckConstraint
                    {
                        Id = I(r, "object_id"), Name = S(r, "name"), Body = S(r, "definition"), IsDisabled = B(r, "is_disabled"),
                        WithNoCheck = B(r, "is_not_trusted"), NotForReplication = B(r, "is_not_for_replication"),
                    });
                }
            });
            Query("SELECT dc.object_id, dc.parent_object_id, dc.name, dc.definition, COL_NAME(dc.parent_object_id, dc.parent_column_id) AS col FROM sys.default_constraints dc", r =>
            {
                SqlTable table;
                if (TryTable(I(r, "parent_object_id"), out table))
                {
                    table.Defaults.Add(new SqlDefaultConstraint { Id = I(r, "object_id"), Name = S(r, "name"), Body = S(r, "definition"), ColumnName = S(r, "col") });
                }
            });
        }

        /// <summary>
        /// Returns false when the id is unknown or when the registered object is not a table.
        /// </summary>
        private bool TryTable(int objectId, out SqlTable table)
        {
            SqlObject o;
            table = m_byObjectId.TryGetValue(objectId, out o) ? o as SqlTable : null;
            return table != null;
        }

        private void LoadIndexes()
        {
            // Keyed as "object_id.index_id", for example "1205.2". The first query fills it and
            // the second reads it.
            Dictionary<string, SqlSubObject> byKey = new Dictionary<string, SqlSubObject>();
            Query("SELECT i.object_id, i.index_id, i.name, i.type, i.is_unique, i.is_primary_key, i.is_unique_constraint, i.fill_factor, i.is_padded, "
                + "i.ignore_dup_key, i.allow_row_locks, i.allow_page_locks, i.has_filter, i.filter_definition, ds.name AS filegroup "
                + "FROM sys.indexes i JOIN sys.tables t ON t.object_id = i.object_id LEFT JOIN sys.data_spaces ds ON ds.data_space_id = i.data_space_id "
                + "WHERE i.type IN (1, 2, 5, 6)", r =>
            {
                SqlTable table;
                if (!TryTable(I(r, "object_id"), out table))
                {
                    return;
                }
                SqlSubObject x;
                if (B(r, "is_primary_key") || B(r, "is_unique_constraint"))
                {
                    // Primary keys and unique constraints become constraints, not indexes.
                    SqlIndexedConstraint k = B(r, "is_primary_key") ? (SqlIndexedConstraint)new Sql2014PrimaryKey() : new SqlUnique();
                    (B(r, "is_primary_key") ? table.PrimaryKeys : table.Uniques).Add(k);
                    x = k;
                }
                else
                {
                    Sql2014Index ix = new Sql2014Index { IsUnique = B(r, "is_unique"), HasFilter = B(r, "has_filter"), FilterDefinition = S(r, "filter_definition") };
                    ix.IsColumnstoreIndex = I(r, "type") >= 5;
                    table.Indexes.Add(ix);
                    x = ix;
                }
                x.Id = I(r, "index_id");
                x.Name = S(r, "name");
                x.IsClustered = I(r, "type") == 1 || I(r, "type") == 5;
                x.FillFactor = I(r, "fill_factor");
                x.IsPadIndex = B(r, "is_padded");
                x.IgnoreDupKeys = B(r, "ignore_dup_key");
                x.AllowRowLocks = B(r, "allow_row_locks");
                x.AllowPageLocks = B(r, "allow_page_locks");
                x.FileGroupName = S(r, "filegroup");
                byKey[I(r, "object_id") + "." + x.Id] = x;
            });
            Query("SELECT ic.object_id, ic.index_id, COL_NAME(ic.object_id, ic.column_id) AS name, ic.is_descending_key, ic.is_included_column "
                + "FROM sys.index_columns ic ORDER BY ic.object_id, ic.index_id, ic.key_ordinal, ic.index_column_id", r =>
            {
                SqlSubObject x;
                // Columns of indexes not loaded above are skipped.
                if (!byKey.TryGetValue(I(r, "object_id") + "." + I(r, "index_id"), out x))
                {
                    return;
                }
                Sql2008OrderColumn c = new Sql2008OrderColumn(S(r, "name"), B(r, "is_descending_key"));
                SqlIndex ix = x as SqlIndex;
                SqlIndexedConstraint k = x as SqlIndexedConstraint;
                if (B(r, "is_included_column"))
                {
                    (ix != null ? ix.IncludedColumns : k.IncludedColumns).Add(c);
                }
                else
                {
                    (ix != null ? ix.Columns : k.Columns).Add(c);
                }
            });
        }

        private void LoadModules(Scripting catalog, Func<SqlObjClass, bool> wanted)
        {
            // Only kinds with a row in sys.sql_modules come back. A NULL definition marks the
            // module as encrypted.
            Query("SELECT o.object_id, o.name, SCHEMA_NAME(o.schema_id) AS owner, o.type, o.is_ms_shipped, m.definition, m.uses_ansi_nulls, m.uses_quoted_identifier, "
                + "m.is_schema_bound, o.parent_object_id, OBJECT_SCHEMA_NAME(o.parent_object_id) AS parentowner, OBJECT_NAME(o.parent_object_id) AS parentname, "
                + "CAST(OBJECTPROPERTY(o.object_id, 'ExecIsTriggerDisabled') AS bit) AS disabled "
                + "FROM sys.objects o JOIN sys.sql_modules m ON m.object_id = o.object_id WHERE o.type IN ('V', 'P', 'FN', 'IF', 'TF', 'TR', 'D', 'R') "
                + "AND (@system = 1 OR o.is_ms_shipped = 0)", r =>
            {
                // The type code is padded to two characters, for example "V " for a view, so it is
                // trimmed.
                string type = S(r, "type").Trim();
                SqlCommentedObject m;
                switch (type)
                {
                    case "V": m = new Sql2014View(); break;
                    case "P": m = new Sql2014Procedure(); break;
                    case "TR": m = new Sql2014Trigger { ParentOwner = S(r, "parentowner"), ParentName = S(r, "parentname"), IsDisabled = B(r, "disabled") }; break;
                    case "D": m = new Sql2005Default(); break;
                    case "R": m = new Sql2005Rule(); break;
                    // FN, IF and TF all become functions; ObjectClassCodeEx keeps the code that
                    // tells them apart.
                    default: m = new Sql2014Function(); break;
                }
                // A module of an unwanted class is never registered, so its parameters, events,
                // permissions and properties are skipped too.
                if (!wanted(m.ObjectClass))
                {
                    return;
                }
                m.Id = I(r, "object_id");
                m.Name = S(r, "name");
                m.Owner = S(r, "owner");
                m.ObjectClassCodeEx = type;
                m.IsSystemObject = B(r, "is_ms_shipped");
                m.IsAnsiNullsOn = B(r, "uses_ansi_nulls");
                m.IsQuotedIdentifierOn = B(r, "uses_quoted_identifier");
                m.IsSchemaBound = B(r, "is_schema_bound");
                string definition = S(r, "definition");
                // BodyText stays null for an encrypted module.
                m.IsEncripted = definition == null;
                m.BodyText = definition;
                Register(catalog, m, m.Id);
            });
            // ORDER BY keeps parameters in parameter_id order.
            Query("SELECT p.object_id, p.parameter_id, p.name, TYPE_NAME(p.system_type_id) AS native, p.system_type_id, TYPE_NAME(p.user_type_id) AS usertype, "
                + "p.user_type_id, p.max_length, p.precision, p.scale, p.is_output, p.is_readonly, p.has_default_value FROM sys.parameters p "
                + "JOIN sys.objects o ON o.object_id = p.object_id WHERE (@system = 1 OR o.is_ms_shipped = 0) ORDER BY p.object_id, p.parameter_id", r =>
            {
                SqlObject o;
                SqlCommentedObject m = m_byObjectId.TryGetValue(I(r, "object_id"), out o) ? o as SqlCommentedObject : null;
                if (m == null)
                {
                    return;
                }
                Sql2005Parameter prm = new Sql2005Parameter
                {
                    Name = S(r, "name"), ColumnId = I(r, "parameter_id"), NativeTypeName = S(r, "native"), NativeTypeId = I(r, "system_type_id"),
                    UserTypeId = I(r, "user_type_id"), MaxLength = I(r, "max_length"), Precision = I(r, "precision"), Scale = I(r, "scale"),
                    IsOutput = B(r, "is_output"), IsReadOnly = B(r, "is_readonly"), HasDefaultValue = B(r, "has_default_value"),
                };
                if (prm.UserTypeId != prm.NativeTypeId)
                {
                    prm.UserTypeName = S(r, "usertype");
                }
                // On a function, parameter_id 0 is the return value rather than a parameter.
                if (prm.ColumnId == 0 && m is SqlFunction f)
                {
                    f.ReturnParameter = prm;
                }
                else
                {
                    m.Parameters.Add(prm);
                }
            });
            if (wanted(SqlObjClass.DdlTrigger))
            {
                // parent_class 0 selects the triggers defined on the database.
                Query("SELECT t.object_id, t.name, t.is_disabled, m.definition FROM sys.triggers t JOIN sys.sql_modules m ON m.object_id = t.object_id WHERE t.parent_class = 0", r =>
                {
                    Sql2012DdlTrigger t = new Sql2012DdlTrigger { Id = I(r, "object_id"), Name = S(r, "name"), IsDisabled = B(r, "is_disabled"), BodyText = S(r, "definition") };
                    Register(catalog, t, t.Id);
                });
            }
        }

        private void LoadOtherKinds(Scripting catalog, Func<SqlObjClass, bool> wanted)
        {
            // Runs whichever classes are wanted, but events reach only triggers registered
            // earlier. Event types other than INSERT, UPDATE and DELETE are ignored.
            Query("SELECT te.object_id, te.type_desc, te.is_first, te.is_last FROM sys.trigger_events te", r =>
            {
                SqlObject o;
                SqlTrigger t = m_byObjectId.TryGetValue(I(r, "object_id"), out o) ? o as SqlTrigger : null;
                if (t == null)
                {
                    return;
                }
                string ev = S(r, "type_desc");
                bool first = B(r, "is_first"), last = B(r, "is_last");
                if (ev == "INSERT") { t.IsFirstInsert = first; t.IsLastInsert = last; }
                else if (ev == "UPDATE") { t.IsFirstUpdate = first; t.IsLastUpdate = last; }
                else if (ev == "DELETE") { t.IsFirstDelete = first; t.IsLastDelete = last; }
            });
            if (wanted(SqlObjClass.Assembly))
            {
                // One row per file, in file_id order. The first row creates the assembly and later
                // rows only add files. An assembly with no file row is still created, without
                // files.
                Query("SELECT a.assembly_id, a.name, a.clr_name, a.permission_set_desc, a.is_visible, f.file_id, f.name AS filename, f.content "
                    + "FROM sys.assemblies a LEFT JOIN sys.assembly_files f ON f.assembly_id = a.assembly_id WHERE @system = 1 OR a.is_user_defined = 1 ORDER BY a.assembly_id, f.file_id", r =>
                {
                    Sql2008Assembly a = catalog.GetObject(SqlObjClass.Assembly, string.Empty, S(r, "name"), true) as Sql2008Assembly;
                    if (a == null)
                    {
                        a = new Sql2008Assembly { Id = I(r, "assembly_id"), Name = S(r, "name"), ClrName = S(r, "clr_name"), PermissionSet = S(r, "permission_set_desc"), IsVisible = B(r, "is_visible") };
                        catalog.AddObject(a);
                    }
                    if (!(r["content"] is DBNull))
                    {
                        a.Files.Add(new Sql2005AssemblyFile { FileId = I(r, "file_id"), Name = S(r, "filename"), Content = (byte[])r["content"] });
                        // File 1 names the manifest.
                        if (I(r, "file_id") == 1)
                        {
                            a.ManifestFileName = S(r, "filename");
                        }
                    }
                });
            }
            if (wanted(SqlObjClass.XmlSchemaCollection))
            {
                Query("SELECT c.xml_collection_id, c.name, SCHEMA_NAME(c.schema_id) AS owner, CAST(XML_SCHEMA_NAMESPACE(SCHEMA_NAME(c.schema_id), c.name) AS nvarchar(max)) AS definition "
                    + "FROM sys.xml_schema_collections c WHERE c.xml_collection_id > 1", r =>
                {
                    catalog.AddObject(new Sql2005XmlSchemaCollection { Id = I(r, "xml_collection_id"), Name = S(r, "name"), Owner = S(r, "owner"), Definition = S(r, "definition") });
                });
            }
            if (wanted(SqlObjClass.PartitionFunction))
            {
                // One row per boundary value. Because of the LEFT JOIN, a function with no
                // boundary values is still created. Style 121 gives dates a fixed text form.
                Query("SELECT pf.function_id, pf.name, pf.boundary_value_on_right, TYPE_NAME(pp.system_type_id) AS type, pp.max_length, pp.precision, pp.scale, "
                    + "CONVERT(nvarchar(4000), rv.value, 121) AS value, SQL_VARIANT_PROPERTY(rv.value, 'BaseType') AS basetype FROM sys.partition_functions pf "
                    + "JOIN sys.partition_parameters pp ON pp.function_id = pf.function_id LEFT JOIN sys.partition_range_values rv ON rv.function_id = pf.function_id "
                    + "ORDER BY pf.function_id, rv.boundary_id", r =>
                {
                    Sql2005PartitionFunction f = catalog.GetObject(SqlObjClass.PartitionFunction, string.Empty, S(r, "name"), true) as Sql2005PartitionFunction;
                    if (f == null)
                    {
                        string type = S(r, "type");
                        // Uses precision for decimal and numeric, and max_length in bytes for
                        // every other type.
                        int prec = type == "decimal" || type == "numeric" ? I(r, "precision") : I(r, "max_length");
                        f = new Sql2005PartitionFunction { Id = I(r, "function_id"), Name = S(r, "name"), BoundaryValueOnRight = B(r, "boundary_value_on_right") };
                        // For nvarchar(50), max_length is 100, which is halved to 50. A length of
                        // 0 or -1 is left as it is.
                        f.TypeStatement = ScriptFormatProvider.Default.BuildTypeStatement(type, (type ?? string.Empty).StartsWith("n", StringComparison.Ordinal) && prec > 0 ? prec / 2 : prec, I(r, "scale"), false, false);
                        catalog.AddObject(f);
                    }
                    string value = S(r, "value");
                    if (value != null)
                    {
                        string basetype = S(r, "basetype") ?? string.Empty;
                        // Character, date, time and uniqueidentifier boundaries are written as
                        // N'...' with quotes doubled, so it's becomes N'it''s'. Other values stay
                        // bare.
                        bool quoted = basetype.Contains("char") || basetype.Contains("date") || basetype.Contains("time") || basetype == "uniqueidentifier";
                        f.BoundaryValues.Add(new Sql2008OrderColumn(quoted ? "N'" + value.Replace("'", "''") + "'" : value, false));
                    }
                });
            }
            if (wanted(SqlObjClass.PartitionScheme))
            {
                // The inner joins give one row per destination filegroup, in destination_id order,
                // and the filegroups are appended in that order. A scheme with no destination row
                // is not read.
                Query("SELECT ps.data_space_id, ps.name, pf.name AS func, fg.name AS filegroup FROM sys.partition_schemes ps JOIN sys.partition_functions pf ON pf.function_id = ps.function_id "
                    + "JOIN sys.destination_data_spaces dds ON dds.partition_scheme_id = ps.data_space_id JOIN sys.filegroups fg ON fg.data_space_id = dds.data_space_id "
                    + "ORDER BY ps.data_space_id, dds.destination_id", r =>
                {
                    Sql2005PartitionScheme ps = catalog.GetObject(SqlObjClass.PartitionScheme, string.Empty, S(r, "name"), true) as Sql2005PartitionScheme;
                    if (ps == null)
                    {
                        ps = new Sql2005PartitionScheme { Id = I(r, "data_space_id"), Name = S(r, "name"), PartitionFunctionName = S(r, "func") };
                        catalog.AddObject(ps);
                    }
                    ps.FileGroups.Add(new Sql2008OrderColumn(S(r, "filegroup"), false));
                });
            }
            if (wanted(SqlObjClass.FullTextCatalog))
            {
                Query("SELECT c.fulltext_catalog_id, c.name, c.is_default, c.is_accent_sensitivity_on, p.name AS owner FROM sys.fulltext_catalogs c "
                    + "LEFT JOIN sys.database_principals p ON p.principal_id = c.principal_id", r =>
                {
                    catalog.AddObject(new Sql2008FulltextCatalog
                    {
                        Id = I(r, "fulltext_catalog_id"), Name = S(r, "name"), IsDefault = B(r, "is_default"),
                        IsAccentSensitivityOn = B(r, "is_accent_sensitivity_on"), OwningPrincipalName = S(r, "owner"),
                    });
                });
            }
            if (wanted(SqlObjClass.MessageType))
            {
                // Without @system, ids up to 65535 are left out. The contract and service queries
                // below use the same limit.
                Query("SELECT mt.message_type_id, mt.name, mt.validation_desc, x.name AS xmlcollection FROM sys.service_message_types mt "
                    + "LEFT JOIN sys.xml_schema_collections x ON x.xml_collection_id = mt.xml_collection_id WHERE @system = 1 OR mt.message_type_id > 65535", r =>
                {
                    catalog.AddObject(new Sql2005MessageType { Id = I(r, "message_type_id"), Name = S(r, "name"), ValidationText = S(r, "validation_desc"), XmlSchemaCollectionName = S(r, "xmlcollection") });
                });
            }
            if (wanted(SqlObjClass.Contract))
            {
                // The inner join leaves out contracts with no message type usage.
                Query("SELECT c.service_contract_id, c.name, mt.message_type_id, mt.name AS messagetype, u.is_sent_by_initiator, u.is_sent_by_target FROM sys.service_contracts c "
                    + "JOIN sys.service_contract_message_usages u ON u.service_contract_id = c.service_contract_id JOIN sys.service_message_types mt ON mt.message_type_id = u.message_type_id "
                    + "WHERE @system = 1 OR c.service_contract_id > 65535", r =>
                {
                    Sql2005Contract c = catalog.GetObject(SqlObjClass.Contract, string.Empty, S(r, "name"), true) as Sql2005Contract;
                    if (c == null)
                    {
                        c = new Sql2005Contract { Id = I(r, "service_contract_id"), Name = S(r, "name") };
                        catalog.AddObject(c);
                    }
                    c.MessageTypes.Add(new Sql2005MessageTypeInContract
                    {
                        Name = S(r, "messagetype"), MessageTypeId = I(r, "message_type_id"), IsSentByInitiator = B(r, "is_sent_by_initiator"), IsSentByTarget = B(r, "is_sent_by_target"),
                    });
                });
            }
            if (wanted(SqlObjClass.Queue))
            {
                Query("SELECT q.object_id, q.name, SCHEMA_NAME(q.schema_id) AS owner, q.is_activation_enabled, q.is_enqueue_enabled, q.is_retention_enabled, q.is_receive_enabled, "
                    + "q.max_readers, q.activation_procedure, q.execute_as_principal_id, p.name AS executeas, q.is_poison_message_handling_enabled "
                    + "FROM sys.service_queues q LEFT JOIN sys.database_principals p ON p.principal_id = q.execute_as_principal_id WHERE @system = 1 OR q.is_ms_shipped = 0", r =>
                {
                    // A NULL activation procedure is stored as an empty string. Queues are
                    // registered so their permissions can reach them.
                    Sql2012Queue q = new Sql2012Queue
                    {
                        Id = I(r, "object_id"), Name = S(r, "name"), Owner = S(r, "owner"), IsActivationEnabled = B(r, "is_activation_enabled"),
                        IsEnqueueEnabled = B(r, "is_enqueue_enabled"), IsRetentionEnabled = B(r, "is_retention_enabled"), IsReceiveEnabled = B(r, "is_receive_enabled"),
                        MaxReaders = I(r, "max_readers"), ActivationProcedure = S(r, "activation_procedure") ?? string.Empty, ExecuteAsPrincipalId = I(r, "execute_as_principal_id"),
                        ExecuteAsPrincipalName = S(r, "executeas"), IsPoisonMessageHandlingEnabled = B(r, "is_poison_message_handling_enabled"),
                    };
                    Register(catalog, q, q.Id);
                });
            }
            if (wanted(SqlObjClass.Service))
            {
                // The LEFT JOINs give one row per contract, plus one row for a service that has
                // none. The null check below keeps that service's contract list empty.
                Query("SELECT s.service_id, s.name, OBJECT_SCHEMA_NAME(s.service_queue_id) AS queueowner, OBJECT_NAME(s.service_queue_id) AS queue, c.name AS contract "
                    + "FROM sys.services s LEFT JOIN sys.service_contract_usages u ON u.service_id = s.service_id LEFT JOIN sys.service_contracts c ON c.service_contract_id = u.service_contract_id "
                    + "WHERE @system = 1 OR s.service_id > 65535", r =>
                {
                    Sql2005Service sv = catalog.GetObject(SqlObjClass.Service, string.Empty, S(r, "name"), true) as Sql2005Service;
                    if (sv == null)
                    {
                        sv = new Sql2005Service { Id = I(r, "service_id"), Name = S(r, "name"), QueueOwner = S(r, "queueowner"), QueueName = S(r, "queue") };
                        catalog.AddObject(sv);
                    }
                    if (S(r, "contract") != null)
                    {
                        sv.Contracts.Add(new Sql2005ContractInService { Name = S(r, "contract") });
                    }
                });
            }
            if (wanted(SqlObjClass.Route))
            {
                // Without @system, the route named AutoCreatedLocal is left out.
                Query("SELECT r.route_id, r.name, r.remote_service_name, r.broker_instance, r.lifetime, r.address, r.mirror_address FROM sys.routes r WHERE @system = 1 OR r.name <> 'AutoCreatedLocal'", r =>
                {
                    Sql2005Route route = new Sql2005Route
                    {
                        Id = I(r, "route_id"), Name = S(r, "name"), RemoteServiceName = S(r, "remote_service_name"), BrokerInstance = S(r, "broker_instance"),
                        Address = S(r, "address"), MirrorAddress = S(r, "mirror_address"),
                    };
                    // A NULL lifetime leaves Lifetime unset.
                    if (!(r["lifetime"] is DBNull))
                    {
                        route.Lifetime = (DateTime)r["lifetime"];
                    }
                    catalog.AddObject(route);
                });
            }
        }

        private void LoadSynonyms(Scripting catalog)
        {
            // Read regardless of @system.
            Query("SELECT s.object_id, s.name, SCHEMA_NAME(s.schema_id) AS owner, s.base_object_name FROM sys.synonyms s", r =>
            {
                Sql2005Synonym s = new Sql2005Synonym { Id = I(r, "object_id"), Name = S(r, "name"), Owner = S(r, "owner"), BaseObjectName = S(r, "base_object_name") };
                Register(catalog, s, s.Id);
            });
        }

        private void LoadSequences(Scripting catalog)
        {
            // Values are cast to text so that any numeric sequence type keeps its digits.
            Query("SELECT s.object_id, s.name, SCHEMA_NAME(s.schema_id) AS owner, TYPE_NAME(s.system_type_id) AS native, s.system_type_id, s.precision, "
                + "CAST(s.start_value AS nvarchar(64)) AS startv, CAST(s.increment AS nvarchar(64)) AS incr, CAST(s.minimum_value AS nvarchar(64)) AS minv, "
                + "CAST(s.maximum_value AS nvarchar(64)) AS maxv, s.is_cycling, s.is_cached, s.cache_size FROM sys.sequences s", r =>
            {
                Sql2012Sequence s = new Sql2012Sequence
                {
                    Id = I(r, "object_id"), Name = S(r, "name"), Owner = S(r, "owner"), NativeTypeName = S(r, "native"), NativeTypeId = I(r, "system_type_id"),
                    Precision = I(r, "precision"), StartValue = S(r, "startv"), Increment = S(r, "incr"), MinimumValue = S(r, "minv"), MaximumValue = S(r, "maxv"),
                    IsCycling = B(r, "is_cycling"), IsCached = B(r, "is_cached"), CacheSize = I(r, "cache_size"),
                };
                Register(catalog, s, s.Id);
            });
        }

        private void LoadPermissions()
        {
            // Class 1 rows belong to objects or their columns, and only registered objects receive
            // them.
            Query("SELECT p.major_id, p.permission_name, p.state_desc, u.name AS grantee, g.name AS grantor, COL_NAME(p.major_id, p.minor_id) AS col "
                + "FROM sys.database_permissions p JOIN sys.database_principals u ON u.principal_id = p.grantee_principal_id "
                + "JOIN sys.database_principals g ON g.principal_id = p.grantor_principal_id WHERE p.class = 1", r =>
            {
                SqlObject o;
                if (m_byObjectId.TryGetValue(I(r, "major_id"), out o))
                {
                    // When col is not null, the column list is that name in brackets, such as
                    // [Price]. Name joins state, permission and grantee, as in "GRANT SELECT
                    // AppRole".
                    o.Permissions.Add(new SqlPermission
                    {
                        PermissionTypeText = S(r, "permission_name"), PermissionStateText = S(r, "state_desc"), UserName = S(r, "grantee"),
                        GrantorName = S(r, "grantor"), ColumnsList = S(r, "col") == null ? null : "[" + S(r, "col") + "]",
                        Name = S(r, "state_desc") + " " + S(r, "permission_name") + " " + S(r, "grantee"),
                    });
                }
            });
        }

        private void LoadExtendedProperties(Scripting catalog)
        {
            // Class 0 properties belong to the database and class 1 to objects and their columns;
            // other classes are not read.
            Query("SELECT ep.class, ep.major_id, ep.minor_id, ep.name, CAST(ep.value AS nvarchar(max)) AS value, OBJECT_SCHEMA_NAME(ep.major_id) AS owner, "
                + "OBJECT_NAME(ep.major_id) AS objname, COL_NAME(ep.major_id, ep.minor_id) AS colname FROM sys.extended_properties ep WHERE ep.class IN (0, 1)", r =>
            {
                SqlExProperty p = new SqlExProperty { Name = S(r, "name"), Value = S(r, "value") };
                // Database properties go to the catalog's list and get no level names.
                if (I(r, "class") == 0)
                {
                    catalog.ExProperties.Add(p);
                    return;
                }
                SqlObject o;
                // Properties on objects that were not registered are dropped.
                if (!m_byObjectId.TryGetValue(I(r, "major_id"), out o))
                {
                    return;
                }
                p.Level0Type = "SCHEMA";
                p.Level0Name = S(r, "owner");
                // Any other registered kind is given the type OBJECT.
                p.Level1Type = o is SqlTable ? "TABLE" : o is SqlView ? "VIEW" : o is SqlProcedure ? "PROCEDURE" : o is SqlFunction ? "FUNCTION" : o is SqlTrigger ? "TRIGGER" : "OBJECT";
                p.Level1Name = S(r, "objname");
                // A property becomes column-level only when minor_id is above 0 and a column name
                // is found; otherwise it stays on the object.
                if (I(r, "minor_id") > 0 && S(r, "colname") != null)
                {
                    p.Level2Type = "COLUMN";
                    p.Level2Name = S(r, "colname");
                }
                o.ExProperties.Add(p);
            });
        }
    }
}
