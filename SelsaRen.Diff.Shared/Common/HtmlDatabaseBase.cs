/*
 * Base class for database-structure HTML reports. It adds the structure report options and a
 * two-column table of object classes shared by all instances. GetDataSource turns a comparison
 * side's source description into a type label and a display string.
 */
using System;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;


using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine.Db;

namespace SelsaRen.Diff.Shared.Common
{
    public  abstract class HtmlDatabaseBase:HtmlBase
    {
        #region Variables
        /// <summary>
        /// The reported object classes: column 0 those of SQL Server 2000, column 1 the later ones
        /// (read for SQL Server 2005 compatible projects only); None marks an empty slot.
        /// </summary>
        internal static SqlObjClass[,] SqlClasses = BuildSqlClasses();

        /// <summary>
        /// Column 1 joins the 2005, 2008, 2012 and 2016 class lists in that order. The table has as
        /// many rows as the longer of the two columns. In the shorter column, the extra rows keep
        /// the enum's default value. For example, 30 classes in column 0 and 45 in column 1 give a
        /// 45x2 table, and rows 30 to 44 of column 0 are unset.
        /// </summary>
        private static SqlObjClass[,] BuildSqlClasses()
        {
            var later = new System.Collections.Generic.List<SqlObjClass>(Engine.Helper.DiffBaseClass.SQL2005Classes);
            later.AddRange(Engine.Helper.DiffBaseClass.SQL2008Classes);
            later.AddRange(Engine.Helper.DiffBaseClass.SQL2012Classes);
            later.AddRange(Engine.Helper.DiffBaseClass.SQL2016Classes);
            SqlObjClass[] first = Engine.Helper.DiffBaseClass.SQL2000Classes;
            var classes = new SqlObjClass[Math.Max(first.Length, later.Count), 2];
            for (int i = 0; i < first.Length; i++)
            {
                classes[i, 0] = first[i];
            }
            for (int i = 0; i < later.Count; i++)
            {
                classes[i, 1] = later[i];
            }
            return classes;
        }

        /// <summary>
        /// Assigned once by the constructor and exposed to subclasses through SO.
        /// </summary>
        private readonly StructureHtmlOptions m_sho = null;

        #endregion

        protected HtmlDatabaseBase(StructureHtmlOptions sho,IProgressInfo pi):base(pi)
        {
            
            m_sho = sho;
        }
        #region Properties

        protected StructureHtmlOptions SO
        {
            get
            {
                return m_sho;
            }
        }
        #endregion
        #region Implementation

        protected static bool GetDataSource(DiffDatabaseInfo dbi, out string strDBType,out string strDBInfo)
        {
            // Each known source type sets both out strings and returns true. For example, a
            // database source gives "[server].[database]", and a source-control source gives the
            // repository and project labels from HtmlReport, each followed by its bracketed value.
            DiffDataSourceType dst = dbi.DiffSourceType;

            switch (dst)
            {
                case DiffDataSourceType.Database:
                    {
                        strDBType = "Database";
                        strDBInfo = SquareQuoted(dbi.ServerName) + "." + SquareQuoted(dbi.DatabaseName);
                        return true;
                    }
                case DiffDataSourceType.Snapshot:
                {
                    strDBType = "Snapshot";
                    strDBInfo = dbi.SnapshotFilename;
                    return true;
                }
                case DiffDataSourceType.Backup:
                {
                    strDBType = "Backup";
                    strDBInfo = dbi.DatasourceDisplayName;
                    return true;
                }

                case DiffDataSourceType.SourceControl:
                {
                    strDBType = "Source control";
                    strDBInfo = HtmlReport.Repository + SquareQuoted(dbi.Repository) +", "+HtmlReport.Project + SquareQuoted(dbi.ProjectPath);
                    return true;
                }
                case DiffDataSourceType.ScriptFolder:
                {
                    strDBType = "Script folder"; 
                    strDBInfo = dbi.LocalScriptPath;
                    return true;
                }
            }

            // Any other source type leaves both strings empty and returns false, so callers can
            // skip the source line.
            strDBType = strDBInfo = "";
            return false;
        }
        
     #endregion
    }
}
