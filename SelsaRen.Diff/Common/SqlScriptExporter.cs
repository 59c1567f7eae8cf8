/*
 * Builds one T-SQL script that creates the data dictionary tables and then fills them with the
 * current comparison, and can run that script against a chosen database. The static Export method
 * writes the embedded schema DDL, then one INSERT into SchemaComparisonJob. For each compared
 * catalog object it adds a SchemaComparisonDetails row, plus SchemaComparisonObjectDiffs and
 * SchemaComparisonWarnings rows for objects that have a second side. SQL variables hold the job ID
 * and the current details-row ID, so the generated statements must keep their order and batch
 * boundaries. ExportToDatabase writes the script to a temporary file, hands it to ScriptExecutor
 * and deletes the file afterwards. SqlScriptExportHelper turns each value into a quoted,
 * comma-terminated SQL literal or NULL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Generate script that create database schama for supporting SelsaRen Diff reports and exporting schema comparison jobs
    /// </summary>
    internal class SqlScriptExporter
    {
        // DataDictionary schema DDL location
        private const string s_sqlScriptFullPath = "SelsaRen.Diff.Scripts.datadictionary_schema.sql";
        // File name for storing exported script
        private string fileName = System.IO.Path.Combine(SelsaRen.Diff.UI.Commons.TemporaryPath, "exportSQL.sql");
        /// <summary>
        /// The three fields are used only by ExportToDatabase, to build the ScriptExecutor and
        /// choose the target database; Export reads its data from the application's current project
        /// instead.
        /// </summary>
        private DiffProject diffProject;
        private SelsaRen.Diff.Engine.CoreProject coreProject;
        private SelsaRen.Common.Db.IDatabaseInfo dbInfo;

        /// <summary>
        /// Only stores the references; nothing is validated or exported until ExportToDatabase is
        /// called.
        /// </summary>
        public SqlScriptExporter(DiffProject diffProject, SelsaRen.Diff.Engine.CoreProject coreProject, SelsaRen.Common.Db.IDatabaseInfo dbInfo)
        { 
            this.diffProject = diffProject;
            this.coreProject = coreProject;
            this.dbInfo = dbInfo;
        }

        /// <summary>
        /// Export Schema Comparison Tables Script
        /// </summary>
        /// <param name="fileName">Full path name and file name of exported file</param>
        static internal void Export(string fileName)
        {
            // Create sql script for exporting Schema Comparison jobs result
            StringBuilder sb = new StringBuilder();

            #region DataDictionary Schema

            // Read script from assembly
            using (StreamReader s = new StreamReader(ResourcesHelper.GetEmbeddedResource(s_sqlScriptFullPath)))
            {
                // The schema DDL goes first, so the tables exist before any INSERT below runs
                // against them.
                sb.Append(s.ReadToEnd());
            }
            sb.AppendLine(Environment.NewLine);

            #endregion

            #region Script export

            #region SchemaComparisonJob

            // Each column list starts at index 1, skipping the first name (the row's own ID
            // column), so the database assigns that value. For s_table1 this leaves 28 columns,
            // and the values appended below must match them one for one and in the same order.
            sb.Append("INSERT INTO [dbo].[SchemaComparisonJob](");
            for (int i = 1; i < s_table1.Count; i++)
            {
                sb.Append(s_table1[i]);
                // Adds a separator after every name except the last, so the list has no trailing
                // comma.
                if (i < s_table1.Count - 1)
                {
                    sb.Append(", ");
                }
            }
            sb.Append(") VALUES (");

            // Taken from the application-wide current project and options, not from the instance
            // fields, because this method is static.
            CoreProject project = SelsaRen.Diff.UI.Commons.CurrentProject;
            Options options = SelsaRen.Diff.UI.Commons.CurrentProjectOptions;

            // The source type is written as its enum name in quotes and is never NULL.
            sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(project.Database1.DatabaseInfo.DiffSourceType.ToString()));
            sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(project.Database2.DatabaseInfo.DiffSourceType.ToString()));

            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database1.DatabaseInfo.ServerName));
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database1.ServerVersion));
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database1.DatabaseInfo.UserName));
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database1.DatabaseInfo.DatabaseName));

            // Source control columns are filled only when the source side is SourceControl; for
            // every other source type all four get SQL NULL.
            bool isComparingWithSC = project.Database1.DatabaseInfo.DiffSourceType ==
                                         DiffDataSourceType.SourceControl;
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isComparingWithSC,project.Database1.DatabaseInfo.SourceControlType));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isComparingWithSC,project.Database1.DatabaseInfo.Repository));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isComparingWithSC,project.Database1.DatabaseInfo.UserName));
            // When the condition holds, this writes the quoted text 'NULL' rather than an SQL
            // NULL.
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isComparingWithSC,"NULL")); //repository version

            // The backup path column gets the quoted text 'NULL' for a Backup source and SQL NULL
            // otherwise, so it never holds a real path.
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup, "NULL"));
            // The folder and snapshot columns carry a value only for the matching source type, and
            // SQL NULL for any other type.
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder,
                project.Database1.DatabaseInfo.CustomScriptsFolderLocation));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database1.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot,
                project.Database1.DatabaseInfo.SnapshotFilename));

            // These destination values mirror the source block above, in the same column order.
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database2.DatabaseInfo.ServerName));
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database2.ServerVersion));
            // The destination user name column always receives the quoted text 'NULL', not the
            // project's user name.
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull("NULL"));
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(project.Database2.DatabaseInfo.DatabaseName));

            bool isDestinationComparingWithSC = project.Database2.DatabaseInfo.DiffSourceType ==
                                         DiffDataSourceType.SourceControl;
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDestinationComparingWithSC,project.Database2.DatabaseInfo.SourceControlType));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDestinationComparingWithSC,project.Database2.DatabaseInfo.Repository));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDestinationComparingWithSC,project.Database2.DatabaseInfo.UserName));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(isDestinationComparingWithSC,"NULL")); //repository version

            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup, "NULL"));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder,
                project.Database2.DatabaseInfo.CustomScriptsFolderLocation));
            sb.Append(SqlScriptExportHelper.GetStringIfTrue(
                project.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot,
                project.Database2.DatabaseInfo.SnapshotFilename));
            // The project options are stored as their XML text, or SQL NULL if that text is null.
            sb.Append(SqlScriptExportHelper.GetNullStringIfNull(options.AsXmlString));

            ProductInfo parser = ProductInfo.Instance;
            // Builds the ToolVersion value from the product name and zero-padded version parts,
            // for example product P, version 3.1.25 gives 'P 0003.01.0025'.
            sb.Append(string.Format("'{0} {1:0000}.{2:00}.{3:0000}', ", 
                parser.ProductName, parser.Version.Major, parser.Version.Minor, parser.Version.Build));
            // The job's SyncScript column gets the quoted text 'NULL', and ModificationTime is set
            // by the server clock.
            sb.Append("'NULL', ");
            sb.Append("GETDATE());");
            sb.AppendLine(Environment.NewLine);
            // GO separates the job INSERT from the batch that follows, which declares the
            // variables used by every later row.
            sb.AppendLine("GO");
            sb.AppendLine(Environment.NewLine);

            // The job ID is read after the GO from the table's current identity, so the
            // variable is declared in the new batch; every later INSERT refers to it and must stay
            // in this same batch.
            sb.AppendLine("DECLARE @ComparisonJobID int");
            sb.AppendLine("SELECT @ComparisonJobID = IDENT_CURRENT('[dbo].[SchemaComparisonJob]')");
            sb.AppendLine(Environment.NewLine);

            // Declared once and reassigned for each object that gets child rows, so diffs and
            // warnings always point at the most recent details row.
            sb.AppendLine("DECLARE @AffectedObjectID int");
            #endregion

            // Only objects marked Compared produce rows; the rest of the catalog is skipped.
            foreach (CatalogObject cO in project.Catalog)
            {
                #region SchemaComparisonDetails

                if (cO.Compared)
                {
                    sb.Append("INSERT INTO [dbo].[SchemaComparisonDetails](");
                    // The details table loses its own ID column here, leaving 13 columns that
                    // match the 13 values below.
                    for (int i = 1; i < s_table2.Count; i++)
                    {
                        sb.Append(s_table2[i]);
                        if (i < s_table2.Count - 1)
                        {
                            sb.Append(", ");
                        }
                    }
                    sb.Append(") VALUES (");

                    // Ties every details row to the job inserted in the first batch.
                    sb.Append("@ComparisonJobID, ");
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(cO.ObjectType));
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(cO.Name1));
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(cO.Name2));
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(cO.Owner1));
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(cO.Owner2));
                    // An object missing on one side gets -1 as that side's ID, checked through the
                    // SqlObjectCore property before SqlObject is read.
                    sb.Append((cO.SqlObjectCore1 != null ? cO.SqlObject1.Id : -1) + ", ");
                    sb.Append((cO.SqlObjectCore2 != null ? cO.SqlObject2.Id : -1) + ", ");
                    // The checks go in this order, so an object flagged both Different and
                    // InMasterOnly is stored as "<>". If none of the flags is set it stays "=".
                    var diffType = "=";
                    if (cO.Different)
                    {
                        diffType = "<>";
                    }
                    else if (cO.InMasterOnly)
                    {
                        diffType = ">";
                    }
                    else if (cO.InTargetOnly)
                    {
                        diffType = "<";
                    }

                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(diffType));
                    // A missing side gets an empty quoted string for its DDL, not SQL NULL.
                    sb.Append(
                        cO.SqlObjectCore1 != null
                            ? SqlScriptExportHelper.GetNullStringIfNull(cO.FullDDL1)
                            : SqlScriptExportHelper.GetNullStringIfNull(string.Empty));
                    sb.Append(
                        cO.SqlObjectCore2 != null
                            ? SqlScriptExportHelper.GetNullStringIfNull(cO.FullDDL2)
                            : SqlScriptExportHelper.GetNullStringIfNull(string.Empty));
                    //a bit of mess with newlines
                    var formatter = cO.SqlObjectCore1 != null ? cO.SqlObjectCore1.Formater : cO.SqlObjectCore2.Formater;
                    // Normalises every line break to the formatter's Cr sequence. If Cr is "\r\n",
                    // the text "a\r\nb\rc\nd" becomes "a\nb\rc\nd", then "a\nb\nc\nd", and finally
                    // "a\r\nb\r\nc\r\nd".
                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(
                        cO.SyncScript.Replace(formatter.Cr, "\n")
                            .Replace("\r", "\n").Replace("\n", formatter.Cr)));
                    sb.Append("GETDATE());");
                    sb.AppendLine(Environment.NewLine);

                    #endregion

                    // Only objects that have a second side get an @AffectedObjectID and child
                    // rows; objects present only on the first side end at their details row.
                    if (cO.SqlObjectCore2 != null)//affected object
                    {
                        #region SchemaComparisonObjectDiffs

                        // @AffectedObjectID is taken from the details row just inserted.
                        sb.AppendLine("SELECT @AffectedObjectID = SCOPE_IDENTITY()");
                        sb.AppendLine(Environment.NewLine);

                        // Difference rows are written only for objects flagged Different. Each
                        // description returned by the diff becomes one row.
                        if (cO.Different)//if store differences
                        {
                            foreach (var diff in cO.Diff.GetDescriptions())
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

                                sb.Append("@AffectedObjectID, ");
                                // The same object IDs as the details row are repeated here, with
                                // -1 for a missing side.
                                sb.Append((cO.SqlObjectCore1 != null ? cO.SqlObject1.Id : -1) + ", ");
                                sb.Append((cO.SqlObjectCore2 != null ? cO.SqlObject2.Id : -1) + ", ");
                                // The description is always quoted and never NULL, with embedded
                                // quotes doubled.
                                sb.Append(SqlScriptExportHelper.GetInSingleQuotesAndComma(diff));
                                sb.Append("GETDATE());");
                                sb.AppendLine(Environment.NewLine);
                            }
                        }
                        #endregion

                        #region SchemaComparisonWarnings
                        // Warnings reuse @AffectedObjectID, which holds this object's details row.
                        var warnings = project.Warnings.GetWarningsByObject(cO.SqlObject2);
                        // Warnings are looked up by the second-side object. Only those whose
                        // ObjectName equals the object's second qualified name are written.
                        if (warnings.Length >= 1)
                        {
                            foreach (Warning exportedWarning in warnings)
                            {                                
                                if (exportedWarning.ObjectName.Equals(cO.QualifiedName2))
                                {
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
                                    sb.Append("@AffectedObjectID, ");
                                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(exportedWarning.ObjectName));
                                    // Both the priority text and its integer form are stored, and
                                    // the integer is written as a quoted string.
                                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(exportedWarning.Priority));
                                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(exportedWarning.IntPriority.ToString()));
                                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(exportedWarning.Caption));
                                    sb.Append(SqlScriptExportHelper.GetNullStringIfNull(exportedWarning.Description));
                                    sb.Append("GETDATE());");
                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            // The closing GO ends the batch that holds @ComparisonJobID and @AffectedObjectID.
            sb.AppendLine("GO");
            sb.AppendLine(Environment.NewLine);
            
            #endregion

            // The file is overwritten if it already exists. Only errors from the write itself are
            // caught and shown to the user; a failure to open the file is not caught here.
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                try
                {
                    sw.Write(sb.ToString());
                }
                catch (Exception ex)
                {

                    MetroMessage.Exception(null, ex);
                }
                finally
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        #region Object Definition
        //Table [SchemaComparisonJob]
        static List<string> s_table1 = new List<string>()
        {
            "[ComparisonJobID]",
            "[SourceTypeDescription]",
            "[DestinationTypeDescription]",

            "[SourceServer]",
            "[SourceServerVersion]",
            "[SourceUsername]",
            "[SourceDatabase]",
            
            "[SourceScType]",
            "[SourceScRepo]",
            "[SourceScUser]",
            "[SourceScRepoVersion]",

            "[SourceBackupPath]",
            "[SourceScriptFolder]",
            "[SourceSnapshot]",

            "[DestinationServer]",
            "[DestinationServerVersion]",
            "[DestinationUsername]",
            "[DestinationDatabase]",
            
            "[DestinationScType]",
            "[DestinationScRepo]",
            "[DestinationScUser]",
            "[DestinationScRepoVersion]",

            "[DestinationBackupPath]",
            "[DestinationScriptFolder]",
            "[DestinationSnapshot]",

            "[Options]",
            "[ToolVersion]",
            "[SyncScript]",
            "[ModificationTime]"
        };

        //Table [SchemaComparisonDetails]
        static List<string> s_table2 = new List<string>()
        {
            "[ObjectID]",
            "[ComparisonJobID]",
            
            "[ObjectType]",

            "[ObjectName1]",
            "[ObjectName2]",
            "[ObjectOwner1]",
            "[ObjectOwner2]",
            "[ObjectID1]",
            "[ObjectID2]",

            "[DiffType]",

            "[SourceDDL]",
            "[DestinationDDL]",
            
            "[SyncScript]",
            "[ModificationTime]"
        };

        //Table [SchemaComparisonWarnings]
        static List<string> s_table3 = new List<string>()
        {
            "[WarningID]",
            "[AffectedObjectID]",

            "[AffectedObjectName]",

            "[WarningLevelDescription]",
            "[WarningLevel]",
            
            "[WarningCaption]",
            "[WarningDescription]",

            "[ModificationTime]"
        };

        //Table [SchemaComparisonObjectDiffs]
        static List<string> s_table4 = new List<string>()
        {
            "[ObjectDiffID]",
            "[AffectedObjectID]",

            "[ObjectID1]",
            "[ObjectID2]",

            "[DiffDescription]",

            "[ModificationTime]"
        };
        #endregion

        #region Export to database
        /// <summary>
        /// Export to database
        /// </summary>
        internal void ExportToDatabase()
        {
            // Export must finish writing the file before the executor reads it from the same path.
            Export(this.fileName);
            ScriptExecutor executor = new ScriptExecutor(this.diffProject, this.coreProject, this.fileName);
            bool exportSuccessful = executor.ExecuteFullScriptFromFile(this.dbInfo);
            // The success message appears only when the script ran successfully and the
            // application is in GUI mode.
            if (exportSuccessful && CoreProject.IsGuiMode)
            {
                MetroMessage.Info(null, GuiStrings.ExportToDbSuccess);
            }
            // The temporary file is deleted whether or not the execution succeeded, provided the
            // executor call returns normally.
            if (System.IO.File.Exists(this.fileName))
            {
                System.IO.File.Delete(this.fileName);
            }
        }
        #endregion
    }

    /// <summary>
    /// Store data for SQL script exporter
    /// </summary>
    internal class SqlScriptExportHelper
    {
        /// <summary>
        /// Encapsulate Data in Single Quotes (escaping embedded quotes) and append comma at the end of the string
        /// </summary>
        /// <param name="s">String for encapsulating in single quotes</param>
        internal static string GetInSingleQuotesAndComma(string s)
        {
            // Doubles embedded single quotes, so O'Brien becomes "'O''Brien', ". A null string
            // formats as empty and yields "'', " rather than NULL.
            return String.Format("'{0}', ", s == null ? s : s.Replace("'", "''"));
        }

        /// <summary>
        /// Check if Object is null and return NULL, or string encapsulated in single quotes
        /// and comma at the end of string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static string GetNullStringIfNull(object obj)
        {
            // Any non-null value is turned into text with ToString and quoted. An empty string
            // therefore gives "'', ", not NULL.
            if (obj != null)
            {
                return GetInSingleQuotesAndComma(obj.ToString());
            }

            // The unquoted NULL keeps the trailing comma, so callers can chain values the same way
            // as quoted ones.
            return "NULL, ";
        }

        /// <summary>
        /// Return string if boolean is true, if boolean is not true or obj is null than return NULL
        /// </summary>
        /// <param name="condition">Boolean to check if true</param>
        /// <param name="obj">Object to return if Boolean is true</param>
        internal static string GetStringIfTrue(bool condition, object obj)
        {
            // Yields SQL NULL when the condition is false, even if obj has a value, and also when
            // obj is null under a true condition.
            if (!condition || obj == null)
            {
                return "NULL, ";
            }

            return GetInSingleQuotesAndComma(obj.ToString());
        }
    }
}
