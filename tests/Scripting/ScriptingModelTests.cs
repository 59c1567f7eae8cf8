using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using Xunit;

namespace SelsaRen.Tests.Scripting
{
    /// <summary>
    /// The SQL object model as the comparison engine loads it: a script folder parsed into the
    /// catalog, the T-SQL the objects script themselves as, and the snapshot round trip.
    /// </summary>
    public class ScriptingModelTests : IDisposable
    {
        private readonly string m_folder;

        public ScriptingModelTests()
        {
            // Each test gets a fresh class instance, so every test writes its scripts into a
            // folder of its own that Dispose removes with everything in it.
            m_folder = Path.Combine(Path.GetTempPath(), "scr_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private global::SelsaRen.Common.Scripting.Scripting LoadFolder(params string[] scripts)
        {
            List<string> files = new List<string>();
            for (int i = 0; i < scripts.Length; i++)
            {
                // Files are numbered in argument order, so callers control the order in which
                // scripts reach the catalog.
                string f = Path.Combine(m_folder, "f" + i + ".sql");
                File.WriteAllText(f, scripts[i]);
                files.Add(f);
            }
            List<string> errors = new List<string>();
            // Parse errors are only collected here; the Assert.Empty below turns any of them into
            // a test failure instead of a partly loaded catalog.
            MetadataSource source = new MetadataSource(files) { OnParseError = errors.Add };
            // The snapshot test expects this name to come back after a round trip.
            source.Description.Name = "Db";
            global::SelsaRen.Common.Scripting.Scripting catalog = new global::SelsaRen.Common.Scripting.Scripting();
            catalog.Init(source);
            catalog.Reload();
            Assert.Empty(errors);
            return catalog;
        }

        /// <summary>
        /// Customers uses bracketed names, an inline key, COLLATE, varchar(max) and an extended
        /// property, while Orders below uses unbracketed names and separate ALTER, INDEX and GRANT
        /// batches, so both styles get parsed.
        /// </summary>
        private const string Customers =
            "CREATE TABLE [dbo].[Customers] (\r\n [Id] int NOT NULL CONSTRAINT [PK_Customers] PRIMARY KEY,\r\n [Name] nvarchar(50) COLLATE Latin1_General_CI_AS NOT NULL,\r\n [Note] varchar(max) NULL\r\n)\r\nGO\r\n"
            + "EXEC sp_addextendedproperty N'MS_Description', N'People who order', N'SCHEMA', N'dbo', N'TABLE', N'Customers', NULL, NULL\r\nGO\r\n";

        private const string Orders =
            "CREATE TABLE dbo.Orders (Id int IDENTITY(1,1) NOT NULL, CustomerId int NOT NULL, Total decimal(10, 2) NULL CONSTRAINT DF_Orders_Total DEFAULT (0),\r\n"
            + " CONSTRAINT PK_Orders PRIMARY KEY CLUSTERED (Id))\r\nGO\r\n"
            + "ALTER TABLE dbo.Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES dbo.Customers (Id) ON DELETE CASCADE\r\nGO\r\n"
            + "CREATE NONCLUSTERED INDEX IX_Orders_Customer ON dbo.Orders (CustomerId DESC) INCLUDE (Total)\r\nGO\r\n"
            + "GRANT SELECT ON dbo.Orders TO [public]\r\nGO\r\n";

        private const string View =
            "SET QUOTED_IDENTIFIER ON\r\nGO\r\nCREATE VIEW dbo.BigOrders AS SELECT Id, Total FROM dbo.Orders WHERE Total > 100\r\nGO\r\n";

        [Fact]
        public void ScriptFolderLoadsTablesKeysAndModules()
        {
            global::SelsaRen.Common.Scripting.Scripting catalog = LoadFolder(Customers, Orders, View);

            Assert.Equal(2, catalog.Tables.Count);
            // The lowercase "orders" still has to find the table created as dbo.Orders.
            SqlTable orders = (SqlTable)catalog.GetObject(SqlObjClass.Table, "dbo", "orders", true);
            Assert.Equal(new[] { "Id", "CustomerId", "Total" }, orders.Columns.Items.Select(c => c.Name));
            SqlColumn id = (SqlColumn)orders.Columns[0];
            Assert.True(id.IsIdentity);
            Assert.False(id.IsNullable);
            SqlColumn total = (SqlColumn)orders.Columns[2];
            Assert.Equal("decimal", total.NativeTypeName);
            Assert.Equal(10, total.Precision);
            Assert.Equal(2, total.Scale);
            Assert.Equal("(0)", total.DefaultConstraint.Body);
            Assert.Equal("PK_Orders", orders.PrimaryKey.Name);
            SqlForeignKey fk = (SqlForeignKey)orders.ForeignKeys[0];
            // Catalog keys take the form class.schema.name, and the key must point at the
            // catalog's own instance, not a copy.
            Assert.Same(catalog.Tables["Table.dbo.Customers"], fk.RefTable);
            Assert.Equal(SqlReferentialAction.Cascade, fk.DeleteActionType);
            Assert.Single(orders.Indexes.Items);
            Assert.Single(orders.Permissions.Items);

            SqlTable customers = (SqlTable)catalog.Tables["Table.dbo.Customers"];
            SqlColumn name = (SqlColumn)customers.Columns[1];
            // nvarchar(50) gives MaxLength 100 in bytes, at two bytes per character, and Length 50
            // in characters.
            Assert.Equal(100, name.MaxLength);
            Assert.Equal(50, name.Length);
            // varchar(max) has length -1.
            Assert.Equal(-1, ((SqlColumn)customers.Columns[2]).Length);
            Assert.Equal("People who order", ((SqlExProperty)customers.ExProperties[0]).Value);
            Assert.Equal(1, customers.ScriptIndex);
            // The foreign key is also linked back from the referenced table.
            Assert.Same(fk, customers.References[0]);

            SqlView view = (SqlView)catalog.Views[0];
            Assert.Equal("BigOrders", view.Name);
            // The view body keeps the source text as written, unbracketed, rather than rescripted
            // text.
            Assert.StartsWith("CREATE VIEW dbo.BigOrders AS", view.Body.Body);
            Assert.Equal(3, view.ScriptIndex);
        }

        [Fact]
        public void TableScriptsItsCreateAndParsesBackToTheSameTable()
        {
            global::SelsaRen.Common.Scripting.Scripting catalog = LoadFolder(Customers, Orders);
            SqlTable orders = (SqlTable)catalog.GetObject(SqlObjClass.Table, "dbo", "Orders", true);

            string script;
            Assert.True(orders.ScriptCreate(out script));
            Assert.Contains("CREATE TABLE [dbo].[Orders]", script);
            // Rescripting brackets every name and type and writes IDENTITY with a space after the
            // comma, whatever the source spelling.
            Assert.Contains("[Id] [int] IDENTITY(1, 1) NOT NULL", script);
            Assert.Contains("[Total] [decimal](10, 2) NULL CONSTRAINT [DF_Orders_Total] DEFAULT (0)", script);
            Assert.Contains("CONSTRAINT [PK_Orders] PRIMARY KEY CLUSTERED ([Id])", script);
            Assert.Contains("CREATE NONCLUSTERED INDEX [IX_Orders_Customer] ON [dbo].[Orders] ([CustomerId] DESC) INCLUDE ([Total])", script);
            // The key is scripted as a separate ALTER TABLE with WITH CHECK, although the source
            // had no WITH CHECK.
            Assert.Contains("ALTER TABLE [dbo].[Orders] WITH CHECK ADD CONSTRAINT [FK_Orders_Customers] FOREIGN KEY ([CustomerId]) REFERENCES [dbo].[Customers] ([Id]) ON DELETE CASCADE", script);
            Assert.Contains("GRANT SELECT ON [dbo].[Orders] TO [public]", script);

            string customersScript;
            // Customers is scripted and loaded first so the reloaded foreign key can resolve its
            // referenced table.
            catalog.Tables["Table.dbo.Customers"].ScriptCreate(out customersScript);
            global::SelsaRen.Common.Scripting.Scripting again = LoadFolder(customersScript, script);
            SqlTable orders2 = (SqlTable)again.GetObject(SqlObjClass.Table, "dbo", "Orders", true);
            string script2;
            orders2.ScriptCreate(out script2);
            // Script, parse, then script again must give the same text, character for character.
            Assert.Equal(script, script2);

            string drop;
            orders.ScriptDrop(out drop);
            // The drop script ends with a GO batch line and CRLF line ends.
            Assert.Equal("DROP TABLE [dbo].[Orders]\r\nGO\r\n", drop);
        }

        [Fact]
        public void SnapshotLoadsBackIntoTheSameObjects()
        {
            global::SelsaRen.Common.Scripting.Scripting catalog = LoadFolder(Customers, Orders, View);
            // Set after loading, so only the snapshot can carry it over.
            catalog.Description.ServerName = "srv";

            global::SelsaRen.Common.Scripting.Scripting loaded = new global::SelsaRen.Common.Scripting.Scripting();
            using (MemoryStream ms = new MemoryStream())
            {
                catalog.CreateSnapshot2(ms);
                // The stream must be rewound, or loading would start reading at the end of what
                // was just written.
                ms.Position = 0;
                loaded.LoadSnapshot(ms);
            }

            Assert.Equal("Db", loaded.Description.Name);
            Assert.Equal("srv", loaded.Description.ServerName);
            // Keys must match in the same order, not just as a set.
            Assert.Equal(catalog.Objects.Items.Select(o => o.Key), loaded.Objects.Items.Select(o => o.Key));
            foreach (ISqlObject o in catalog.Objects)
            {
                ISqlObject l = loaded.Objects[o.Key];
                Assert.Equal(o.GetType(), l.GetType());
                string s1, s2;
                o.ScriptCreate(out s1);
                l.ScriptCreate(out s2);
                Assert.Equal(s1, s2);
            }
            // Snapshot references must resolve to the loaded objects, not to the catalog the
            // snapshot came from.
            SqlForeignKey fk = (SqlForeignKey)((SqlTable)loaded.Tables["Table.dbo.Orders"]).ForeignKeys[0];
            Assert.Same(loaded.Tables["Table.dbo.Customers"], fk.RefTable);
        }

        [Fact]
        public void SnapshotOfAnotherFormatIsRejected()
        {
            global::SelsaRen.Common.Scripting.Scripting catalog = new global::SelsaRen.Common.Scripting.Scripting();
            // The XML is well formed and shaped like a snapshot, but it names a type that is not
            // an SQL object, so the rejection comes from its content.
            using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<snapshot><database dbname=\"x\" dbversion=\"1\" serverversion=\"1\"><object type=\"System.String\"/></database></snapshot>")))
            {
                Assert.Throws<FormatException>(() => { catalog.LoadSnapshot(ms); });
            }
        }
    }
}

namespace SelsaRen.Tests.Scripting
{
    using SelsaRen.Common.Dependency;

    /// <summary>
    /// The dependency parser and expression trees the engine orders and compares with.
    /// </summary>
    public class DependencyParserTests
    {
        [Fact]
        public void ParsedScriptLinksObjectsAndTheirDependencies()
        {
            string file = Path.GetTempFileName();
            try
            {
                // The procedure names V without a schema and calls dbo.Missing, which is never
                // created.
                File.WriteAllText(file, "CREATE TABLE dbo.T (Id int NOT NULL)\r\nGO\r\nCREATE VIEW dbo.V AS SELECT Id FROM dbo.T\r\nGO\r\n"
                    + "CREATE PROCEDURE dbo.P AS SELECT * FROM V; EXEC dbo.Missing\r\nGO\r\n");
                global::SelsaRen.Common.Scripting.Scripting catalog = new global::SelsaRen.Common.Scripting.Scripting();
                catalog.Init(new MetadataSource(new[] { file }));
                catalog.Reload();
                // Set after Reload and before scripting, so the owner markers end up in the text
                // the parser reads.
                catalog.FormatProvider.Options.AddOwnerCommentForParser = true;
                string script = string.Concat(catalog.Objects.Items.Select(o => { string s; o.ScriptCreate(out s); return s; }));
                Assert.Contains("/*@object View.dbo.V*/", script);

                ServerParser parser = new ServerParser();
                parser.ConnectToDatabases(new IScripting[] { catalog });
                using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(script)))
                {
                    parser.ParseScript(ms, "Db");
                }
                List<ParsedObject> parsed = parser.GetAllParsedObjects();
                ParsedObject view = parsed.Single(p => p.ObjectName == "V");
                // Parsed objects must map to the catalog's own instances.
                Assert.Same(catalog.Views[0], view.ScripterSqlObject);
                Assert.Same(catalog.Tables[0], view.Dependencies.Single().ScripterSqlObject);
                Assert.Equal(ItemClass.Table, view.Dependencies.Single().ObjectType);
                ParsedObject proc = parsed.Single(p => p.ObjectName == "P");
                Assert.Equal(new[] { "V", "Missing" }, proc.Dependencies.Select(d => d.ObjectName));
                // An unresolved dependency is still listed, only without a catalog object.
                Assert.Null(proc.Dependencies.Single(d => d.ObjectName == "Missing").ScripterSqlObject);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExpressionTreesIgnoreParenthesesSpacingAndNameCase()
        {
            // The fully bracketed, parenthesised form and the plain form must build equal trees,
            // while a different constant or function name must not.
            ExpressionNode a = ServerParser.ScriptTools.GetExpressionTree("(([Qty]*(2))+[dbo].[f]([Price]))");
            Assert.Equal(a, ServerParser.ScriptTools.GetExpressionTree("qty * 2 + dbo.F(price)"));
            Assert.NotEqual(a, ServerParser.ScriptTools.GetExpressionTree("qty * 3 + dbo.F(price)"));
            Assert.NotEqual(a, ServerParser.ScriptTools.GetExpressionTree("qty * 2 + dbo.G(price)"));
            ExpressionNode check = ServerParser.ScriptTools.GetExpressionTree("([Qty]>(0) AND [Price] IS NOT NULL)");
            Assert.Equal(check, ServerParser.ScriptTools.GetExpressionTree("Qty > 0 and Price is not null"));
            // The root's children are the two comparisons; the Qty identifier sits one level below
            // them.
            Assert.Contains(check.Childs.SelectMany(c => c.Childs), n => n is IdentifierNode i && i.ColumnName == "Qty");
        }
    }
}
