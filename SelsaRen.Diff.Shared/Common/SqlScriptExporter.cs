/*
 * Builds a T-SQL script that stores the current schema comparison in four tables, then runs that
 * script against a database. Export reads an embedded schema script and appends one job INSERT,
 * one details INSERT for each compared catalog object, and diff and warning INSERTs. These rows
 * are linked through variables filled by SCOPE_IDENTITY, and the result is written to a file.
 * ExportToDatabase calls Export on a temporary file, executes it with ScriptExecutor on the
 * connection given to the constructor, and then deletes the file. The static column lists set the
 * order in which SqlScriptExportHelper's value fragments must be appended.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using System.Collections.Generic;
namespace SelsaRen.Diff.Shared.Common
{
    internal class SqlScriptExporter
    {
        #region Parameters

        /// <summary>
        /// These three fields are read only by ExportToDatabase to build the ScriptExecutor; the
        /// exported data itself comes from Commons.CurrentProject inside the static Export.
        /// </summary>
        DiffProject diffProject;
        CoreProject coreProject;
        BaseConnectionInfo dbInfo;

        /// <summary>
        /// This is the embedded resource name of the script whose text is copied to the start of
        /// every export.
        /// </summary>
        private const string s_sqlScriptFullPath = "SelsaRen.Diff.Shared.Scripts.datadictionary_schema.sql";
        /// <summary>
        /// This is the instance target path used by ExportToDatabase; the static Export writes to
        /// whatever path it is given, and its parameter of the same name hides this field.
        /// </summary>
        string fileName = Path.Combine(Commons.TemporaryPath, "exportSQL.sql");

        #endregion

        #region Constructor

        public SqlScriptExporter(DiffProject diffProject, CoreProject coreProject, BaseConnectionInfo dbInfo)
        {
            this.diffProject = diffProject;
            this.coreProject = coreProject;
            this.dbInfo = dbInfo;
        }

        #endregion

        #region Public

        /// <summary>
        /// The single StringBuilder collects the schema script, the job row and all per-object rows
        /// in order. The result overwrites fileName.
        /// </summary>
        internal static void Export(string fileName)
        {
            StringBuilder sb = new StringBuilder();

            // The schema script comes first, so every table it defines exists before the INSERTs
            // below run.
            using (StreamReader reader = new StreamReader(ResourcesHelper.GetEmbeddedResource(s_sqlScriptFullPath)))
            {
                sb.Append(reader.ReadToEnd());
            }

            sb.AppendLine(Environment.NewLine);

            sb.Append("INSERT INTO [dbo].[SchemaComparisonJob](");
            // Index 0 of each column list is never written, because every loop starts at 1. A
            // separator goes between names but not after the last one, so s_table1 yields 28
            // names.
            for (int i = 1; i < s_table1.Count; i++)
            {
                sb.Append(s_table1[i]);
                if (i < s_table1.Count - 1)
                {
                    sb.Append(", ");
                }
            }

            // The values come from the globally current project and options, not from a project
            // passed in, which lets this static method run without an instance.
            CoreProject coreProject = SelsaRen.Diff.Shared.UI.Commons.CurrentProject;
            SelsaRen.Diff.Shared.Engine.Options.Options coreProjectOptions = SelsaRen.Diff.Shared.UI.Commons.CurrentProjectOptions;


            sb.Append(") VALUES (");
            // Each helper call returns one value followed by ", ". Its position must match the
            // column at the same index of s_table1, so a new column needs both a list entry and a
            // value at the same place.
            sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(coreProject.Database1.DatabaseInfo.DiffSourceType.ToString())); // dataSource	
            sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(coreProject.Database2.DatabaseInfo.DiffSourceType.ToString()));//, dataSourceText
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database1.DatabaseInfo.ServerName));//, srcServer
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database1.ServerVersion));//, srcServerVersion
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database1.DatabaseInfo.UserName));//, srcUser
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database1.DatabaseInfo.DatabaseName));//, srcDb

            //if value is "Source Control" add additional fields which be populated
            bool isSrcSourceControl = coreProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl;
            // These fields hold text only when the source is source control. Otherwise
            // GetStringIfTrue emits an unquoted NULL, so a folder-based source gets NULL for all
            // four of them.
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isSrcSourceControl, coreProject.Database1.DatabaseInfo.SourceControlType));//, srcScType
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isSrcSourceControl, coreProject.Database1.DatabaseInfo.Repository));//, srcScRepo
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isSrcSourceControl, coreProject.Database1.DatabaseInfo.UserName));//, srcScUser
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isSrcSourceControl, "NULL"));//, srcScRepoVer
            // Only the one field that matches the source type can be non-null. For example, a
            // Snapshot source fills srcSnapshotFile, while srcBackupFile and srcScriptsFolder
            // become NULL.
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup, "NULL"));//, srcBackupFile
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder, coreProject.Database1.DatabaseInfo.CustomScriptsFolderLocation));//, srcScriptsFolder
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot, coreProject.Database1.DatabaseInfo.SnapshotFilename));//, srcSnapshotFile

            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database2.DatabaseInfo.ServerName));//, destServer
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database2.ServerVersion));//, destServerVersion
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull("NULL"));//, destUser
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProject.Database2.DatabaseInfo.DatabaseName));//, destDb

            //if value is "Source Control" add additional fields which be populated
            bool isDstSourceControl = coreProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl;
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDstSourceControl, coreProject.Database2.DatabaseInfo.SourceControlType));//, destScType
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDstSourceControl, coreProject.Database2.DatabaseInfo.Repository));//, destScRepo
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDstSourceControl, coreProject.Database2.DatabaseInfo.UserName));//, destScUser
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDstSourceControl, "NULL"));//, destScRepoVer
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup, "NULL"));//, destBackupFile
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder, coreProject.Database2.DatabaseInfo.CustomScriptsFolderLocation));//, destScriptsFolder
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(coreProject.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot, coreProject.Database2.DatabaseInfo.SnapshotFilename));//, destSnapshotFile
            // The project options are stored as their XML string form, quoted, with any single
            // quotes doubled.
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(coreProjectOptions.AsXmlString));//, optionsXml

            ProductInfo prodInfo = ProductInfo.Instance;
            // Version parts are zero-padded. For example, Major 5, Minor 3 and Build 12 give "Name
            // 0005.03.0012".
            sb.Append(string.Format("'{0} {1:0000}.{2:00}.{3:0000}', ", prodInfo.ProductName, prodInfo.Version.Major, prodInfo.Version.Minor, prodInfo.Version.Build));//, version
            sb.Append("'NULL', ");//, syncScript
            // GETDATE() is the last value and closes both the value list and the statement, which
            // is why it carries no trailing comma.
            sb.Append("GETDATE());");//, modTime
            sb.AppendLine(Environment.NewLine);

            // @ComparisonJobID must be read with SCOPE_IDENTITY() in the same batch, straight
            // after the job insert.
            sb.AppendLine(Environment.NewLine);

            // The job id is kept in a variable so each details row can point back to this job. The
            // variable lasts only within one batch, so no GO may come between here and the final
            // GO.
            sb.AppendLine("DECLARE @ComparisonJobID int");
            sb.AppendLine("SELECT @ComparisonJobID = SCOPE_IDENTITY()");

            sb.AppendLine(Environment.NewLine);
            // This variable is declared once and then set again after each details INSERT, so each
            // diff or warning row refers to the most recent details row.
            sb.AppendLine("DECLARE @AffectedObjectID int");

            // Objects that were not compared produce no rows at all.
            foreach (CatalogObject catalogObject in coreProject.Catalog)
            {
                if (catalogObject.Compared)
                {
                    sb.Append("INSERT INTO [dbo].[SchemaComparisonDetails](");
                    for (int i = 1; i < s_table2.Count; i++)
                    {
                        sb.Append(s_table2[i]);
                        if (i < s_table2.Count - 1)
                        {
                            sb.Append(", ");
                        }
                    }

                    sb.Append(") VALUES (");

                    // This fills the second column of s_table2, linking the row to the job
                    // inserted above.
                    sb.Append("@ComparisonJobID, ");
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.ObjectType));//objectType
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.Name1));//objectName1
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.Name2));//objectName2
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.Owner1));//objectOwner1
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.Owner2));//objectOwner2
                    // The id is -1 when SqlObjectCore1 is null, that is, when the object has no
                    // first-side counterpart.
                    sb.Append((catalogObject.SqlObjectCore1 != null ? catalogObject.SqlObject1.Id : -1) + ", ");//objectID1
                    sb.Append((catalogObject.SqlObjectCore2 != null ? catalogObject.SqlObject2.Id : -1) + ", ");//objectID2

                    // The checks run in order, so Different wins over InMasterOnly, and
                    // InMasterOnly wins over InTargetOnly. If none of the flags is set, the object
                    // is recorded as equal with "=".
                    string diffType = "=";
                    if (catalogObject.Different)
                    {
                        diffType = "<>";
                    }
                    else if (catalogObject.InMasterOnly)
                    {
                        diffType = ">";
                    }
                    else if (catalogObject.InTargetOnly)
                    {
                        diffType = "<";
                    }

                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(diffType));//diffType
                    // When a side has no core object, its DDL is written as an empty quoted
                    // string, not as NULL, because GetNullStringIfNull receives string.Empty.
                    sb.Append(catalogObject.SqlObjectCore1 != null ? SqlScriptExportHelper.GetNullStringIfNull(catalogObject.FullDDL1) : SqlScriptExportHelper.GetNullStringIfNull(string.Empty));//srcDDL
                    sb.Append(catalogObject.SqlObjectCore2 != null ? SqlScriptExportHelper.GetNullStringIfNull(catalogObject.FullDDL2) : SqlScriptExportHelper.GetNullStringIfNull(string.Empty));//destDDL

                    // The formatter comes from the first side when it exists, otherwise from the
                    // second side.
                    IScriptFormatProvider formater = catalogObject.SqlObjectCore1 != null ? catalogObject.SqlObjectCore1.Formater : catalogObject.SqlObjectCore2.Formater;
                    // Every line ending is made the formatter's Cr. Replacing Cr first keeps a
                    // CRLF from being split by the "\r" step into two newlines. For example, if Cr
                    // is "\r\n", then "a\r\nb\rc" becomes "a\nb\nc" and finally "a\r\nb\r\nc".
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(catalogObject.SyncScript.Replace(formater.Cr, "\n").Replace("\r", "\n").Replace("\n", formater.Cr)));//syncScript
                    sb.Append("GETDATE());");//modTime
                    sb.AppendLine(Environment.NewLine);
                    // This captures the details row just inserted, and it must come before any
                    // diff or warning insert.
                    sb.AppendLine("SELECT @AffectedObjectID = SCOPE_IDENTITY()");
                    sb.AppendLine(Environment.NewLine);

                    // Diff and warning rows are written only when the object exists on the second
                    // side, because the warning lookup uses SqlObject2.
                    if (catalogObject.SqlObjectCore2 != null)
                    {
                        if (catalogObject.Different)
                        {
                            // Each description string becomes its own row in
                            // SchemaComparisonObjectDiffs.
                            string[] diffs = catalogObject.Diff.GetDescriptions();
                            foreach (string diff in diffs)
                            {
                                sb.Append("INSERT INTO [dbo].[SchemaComparisonObjectDiffs](");
                                for (int i = 1; i < s_table4.Count; i++)
                                {
                                    sb.Append(s_table4[i]);
                                    if (i < s_table4.Count - 1)
                                    {
                                        sb.Append(", ");
                                    }
                                }
                                sb.Append(") VALUES (");
                                // @AffectedObjectID holds the id of this object's details row.
                                sb.Append("@AffectedObjectID, ");
                                // Inside this branch SqlObjectCore2 is always non-null, so only
                                // objectID1 can fall back to -1.
                                sb.Append((catalogObject.SqlObjectCore1 != null ? catalogObject.SqlObject1.Id : -1) + ", ");//objectID1
                                sb.Append((catalogObject.SqlObjectCore2 != null ? catalogObject.SqlObject2.Id : -1) + ", ");//objectID2
                                sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(diff));//diffDescription
                                sb.Append("GETDATE());");//modTime
                                sb.AppendLine(Environment.NewLine);
                            }
                        }

                        // Warnings are looked up by the second-side object. The ObjectName check
                        // below then narrows them down to this object's qualified name.
                        Warning[] warnings = coreProject.Warnings.GetWarningsByObject(catalogObject.SqlObject2);
                        if (warnings.Length >= 1)
                        {
                            foreach (Warning warning in warnings)
                            {
                                // Only warnings whose ObjectName equals QualifiedName2 are
                                // written. Any other warning is skipped before its INSERT starts.
                                if (!warning.ObjectName.Equals(catalogObject.QualifiedName2))
                                    continue;
                                sb.Append("INSERT INTO [dbo].[SchemaComparisonWarnings](");
                                for (int i = 1; i < s_table3.Count; i++)
                                {
                                    sb.Append(s_table3[i]);
                                    if (i < s_table3.Count - 1)
                                    {
                                        sb.Append(", ");
                                    }
                                }
                                sb.Append(") VALUES (");
                                // The warning INSERT has no trailing line break, so consecutive
                                // warning statements share one line and are separated only by
                                // their semicolons.
                                sb.Append("@AffectedObjectID, ");//affectedObjectId
                                sb.Append(SqlScriptExportHelper.GetNullStringIfNull(warning.ObjectName));//affectedObjectName
                                sb.Append(SqlScriptExportHelper.GetNullStringIfNull(warning.Priority));//warningLvLDescription
                                // The numeric priority is written as a quoted string like any
                                // other text value.
                                sb.Append(SqlScriptExportHelper.GetNullStringIfNull(warning.IntPriority.ToString()));//warningLvl
                                sb.Append(SqlScriptExportHelper.GetNullStringIfNull(warning.Caption));//warningCaption
                                sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(warning.Description));//warningDescription
                                sb.Append("GETDATE());");//modTime
                            }
                        }
                    }
                }
            }

            // A single GO ends the batch that holds all the variable declarations and the INSERTs
            // that use them.
            sb.AppendLine("GO");
            sb.AppendLine(Environment.NewLine);

            // A write failure is shown to the user and not rethrown, so Export returns normally
            // and its caller goes on to use the file.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                try
                {
                    writer.Write(sb.ToString());
                }
                catch (Exception ex)
                {
                    MetroMessage.Exception(null, ex);
                }
                finally
                {
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// The temporary script is built from the current project, run through the stored
        /// connection, and then removed.
        /// </summary>
        internal void ExportToDatabase()
        {
            Export(fileName);

            var executor = new ScriptExecutor(diffProject, coreProject, fileName);
            // The success message appears only when execution reports true and the application is
            // in GUI mode. A false result shows nothing here.
            if (executor.ExecuteFullScriptFromFile(dbInfo) && CoreProject.IsGuiMode)
            {
                MetroMessage.Info(null, Properties.GuiStrings.ExportToDbSuccess);
            }

            // The file is deleted whether or not execution succeeded, as long as it exists.
            if (File.Exists(fileName))
                File.Delete(fileName);
        }
        #endregion

        #region List

        /// <summary>
        /// These are column names for SchemaComparisonJob. Index 0 is the row key and is never
        /// written; its value is read back through SCOPE_IDENTITY. Entries 1 to 28 must match the
        /// 28 values appended in Export, in order.
        /// </summary>
        private static List<string> s_table1 = new List<string>()
        {   "[ComparisonJobID]", //0
            "[SourceTypeDescription]", //1
            "[DestinationTypeDescription]", //2
            "[SourceServer]", //3
            "[SourceServerVersion]", //4
            "[SourceUsername]", //5
            "[SourceDatabase]", //6
            "[SourceScType]", //7
            "[SourceScRepo]", //8
            "[SourceScUser]", //9
            "[SourceScRepoVersion]", //10
            "[SourceBackupPath]", //11
            "[SourceScriptFolder]", //12
            "[SourceSnapshot]", //13
            "[DestinationServer]", //14
            "[DestinationServerVersion]", //15
            "[DestinationUsername]", //16
            "[DestinationDatabase]", //17
            "[DestinationScType]", //18
            "[DestinationScRepo]", //19
            "[DestinationScUser]", //20
            "[DestinationScRepoVersion]", //21
            "[DestinationBackupPath]", //22
            "[DestinationScriptFolder]", //23
            "[DestinationSnapshot]", //24
            "[Options]", //25
            "[ToolVersion]", //26
            "[SyncScript]", //27
            "[ModificationTime]" //28
        };

        private static List<string> s_table2 = new List<string>()
        {   "[ObjectID]", //0
            "[ComparisonJobID]", //1
            "[ObjectType]", //2
            "[ObjectName1]", //3
            "[ObjectName2]", //4
            "[ObjectOwner1]", //5
            "[ObjectOwner2]", //6
            "[ObjectID1]", //7
            "[ObjectID2]", //8
            "[DiffType]", //9
            "[SourceDDL]", //10
            "[DestinationDDL]", //11
            "[SyncScript]", //12
            "[ModificationTime]" //13
        };

        private static List<string> s_table3 = new List<string>()
        {   "[WarningID]", //0
            "[AffectedObjectID]", //1
            "[AffectedObjectName]", //2
            "[WarningLevelDescription]", //3
            "[WarningLevel]", //4
            "[WarningCaption]", //5
            "[WarningDescription]", //6
            "[ModificationTime]" //7
        };

        private static List<string> s_table4 = new List<string>()
        {   "[ObjectDiffID]", //0
            "[AffectedObjectID]", //1
            "[ObjectID1]", //2
            "[ObjectID2]", //3
            "[DiffDescription]", //4
            "[ModificationTime]" //5
        };

        #endregion
    }

    /// <summary>
    /// Each method returns one SQL value literal that ends with ", ", so callers can concatenate
    /// the results and close the list with a final value of their own.
    /// </summary>
    internal class SqlScriptExportHelper
    {
        /// <summary>
        /// Single quotes are doubled, so O'Brien becomes "'O''Brien', ". A null string gives "'', "
        /// because null interpolates as empty text.
        /// </summary>
        internal static string GetInSingleQuotesAndComma(string s)
        {
            return $"'{s?.Replace("'", "''")}', ";
        }

        /// <summary>
        /// Return 'value' if string is not null. Return NULL if object is null.
        /// </summary>
        /// <param name="obj">object</param>
        internal static string GetNullStringIfNull(object obj)
        {
            // Only a null object becomes an unquoted SQL NULL. Any other value, even an empty
            // string, becomes a quoted literal.
            if (obj == null)
            {
                return "NULL, ";
            }
            var s = obj.ToString();
            return GetInSingleQuotesAndComma(s);
        }

        /// <summary>
        /// A false condition gives NULL even for a non-null value, and a null value gives NULL even
        /// when the condition is true.
        /// </summary>
        internal static string GetStringIfTrue(bool condition, object obj)
        {

            if (obj == null || !condition)
            {
                return "NULL, ";
            }
            var s = obj.ToString();
            return GetInSingleQuotesAndComma(s);
        }
    }

}
