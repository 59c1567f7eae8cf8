using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using Xunit;

namespace SelsaRen.Tests.Common
{
    /// <summary>
    /// The script folder layout: the paths the exporters and the synchronization to a script
    /// folder write objects to, and the map kept in the options file.
    /// </summary>
    public class DbTypeToFileNameMapTests
    {
        [Fact]
        public void BuildsTheScriptPathOfAnObjectFromTheFolderAndFileNamePatterns()
        {
            DbTypeToFileNameMapItem tables = new DbTypeToFileNameMapItem(SqlObjClass.Table, "Tables");

            // The default style writes Folder\owner.name.sql. An empty owner drops the owner and
            // its dot, and a null owner and name give the folder alone.
            Assert.Equal(@"Tables\dbo.Orders.sql", tables.BuildFileName(FileNameEncodingStyle.Default, "", "", "dbo", "Orders"));
            Assert.Equal(@"Tables\Orders.sql", tables.BuildFileName("", "", "", "Orders"));
            Assert.Equal("Tables", tables.BuildFileName("srv", "db", null, null));
            // The default style replaces '/' with '_' and keeps '#'. The escaped style
            // percent-encodes both characters as hex.
            Assert.Equal(@"Tables\dbo.a_b#c.sql", tables.BuildFileName(FileNameEncodingStyle.Default, "", "", "dbo", "a/b#c"));
            Assert.Equal(@"Tables\dbo.a%2Fb%23c.sql", tables.BuildFileName(FileNameEncodingStyle.Escaped, "", "", "dbo", "a/b#c"));

            // Without a subfolder the Folder pattern is not used:
            // "{database}.{owner}.{objectname}" with db, dbo and Orders gives db.dbo.Orders.sql at
            // the top.
            tables.WriteToSubfolder = false;
            tables.Folder = "{database}";
            tables.FileName = "{database}.{owner}.{objectname}";
            Assert.Equal("db.dbo.Orders.sql", tables.BuildFileName("srv", "db", "dbo", "Orders"));

            // Perforce gets the escaped style and Git the default one.
            Assert.Equal(FileNameEncodingStyle.Escaped, DbTypeToFileNameMapItem.GetEncodingStyle(new ScConnectionInfo { SourceControlType = "Perforce" }));
            Assert.Equal(FileNameEncodingStyle.Default, DbTypeToFileNameMapItem.GetEncodingStyle(new ScConnectionInfo { SourceControlType = "Git" }));
        }

        /// <summary>Holds the map as the options do: the setter copies into a map that is never replaced.</summary>
        public class OptionsHolder
        {
            /// <summary>
            /// The map is static, so a holder made by the serializer shares it. The setter copies
            /// into it, so references to the map stay valid after a load.
            /// </summary>
            private static readonly DbTypeToFileNameMap s_map = CreateMap();

            public DbTypeToFileNameMap Map
            {
                get { return s_map; }
                set { s_map.InitFrom(value); }
            }
        }

        private static DbTypeToFileNameMap CreateMap()
        {
            DbTypeToFileNameMap map = new DbTypeToFileNameMap();
            map.Add(new DbTypeToFileNameMapItem(SqlObjClass.Table, "Tables"));
            map.Add(new DbTypeToFileNameMapItem(SqlObjClass.View, "Views"));
            return map;
        }

        [Fact]
        public void TheMapSurvivesTheOptionsFileAndResetsToItsDefaults()
        {
            OptionsHolder holder = new OptionsHolder();
            holder.Map[SqlObjClass.View].Folder = "My Views";
            // The map can be indexed by object type or by folder name.
            holder.Map["Views"].IsIncluded = false;
            XmlSerializer serializer = new XmlSerializer(typeof(OptionsHolder));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, holder);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text.ToString());
            // The second child is View, the second item added in CreateMap.
            XmlElement view = (XmlElement)doc.DocumentElement["Map"].ChildNodes[1];
            Assert.Equal("View", view.GetAttribute("Type"));
            Assert.Equal("My Views", view.GetAttribute("Folder"));

            holder.Map.Reset();
            Assert.Equal("Views", holder.Map[SqlObjClass.View].Folder);
            // The result of Deserialize is not used. Its effect shows in the shared static map,
            // and the item count staying at 2 shows that the load copies into the items rather
            // than adding more.
            serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("My Views", holder.Map[SqlObjClass.View].Folder);
            Assert.False(holder.Map[SqlObjClass.View].IsIncluded);
            Assert.True(holder.Map[SqlObjClass.Table].IsIncluded);
            Assert.Equal(2, holder.Map.Items.Count);
        }
    }
}
