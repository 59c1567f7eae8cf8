using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using System;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Filters;
using SelsaRen.Diff.Engine.Sync;
using SelsaRen.Diff.Engine.Exceptions;
using SelsaRen.Diff.Engine.SourceControl;
using SelsaRen.Common.SC;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common;
using SelsaRen.Common.Db;

namespace SelsaRen.Diff.Engine
{
   /// <summary>
   /// Defines base class for all db html reports.
   /// </summary>
   public abstract class HtmlDatabaseBase : HtmlBase
   {
      private readonly StructureHtmlOptions m_sho;

      #region Fields

      /// <summary>
      /// The DB class names.
      /// </summary>
      internal static SqlObjClass[,] SqlClasses;

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance.
      /// </summary>
      /// <param name="sho">The options for structure html reports.</param>
      /// <param name="pi">The progress info.</param>
      protected HtmlDatabaseBase(StructureHtmlOptions sho, IProgressInfo pi)
         : base(pi)
      {
         m_sho = sho;
      }

      #endregion

      #region Properties

      /// <summary>
      /// The options for structure html reports.
      /// </summary>
      protected StructureHtmlOptions SO => m_sho;

      #endregion

      #region Methods

      /// <summary>
      /// Gets the type and metadata object for the specified database.
      /// </summary>
      /// <param name="dbi">The database info.</param>
      /// <param name="strDBType">Type of the database.</param>
      /// <param name="strDBInfo">The data base info object.</param>
      /// <returns><see langword="true"/> if data source was detected;
      /// otherwise <see langword="false"/>.</returns>
      protected static bool GetDataSource(IDiffDatabaseInfo dbi, 
         out string strDBType, out string strDBInfo)
      {
         // Produces the label and location text shown for one side of a comparison in the report
         // header.
         switch (dbi.DiffSourceType)
         {
            case DiffDataSourceType.Database:
               strDBType = "Database";
               // A database is shown as [server].[database].
               strDBInfo = SquareQuoted(dbi.ServerName) + "." + SquareQuoted(dbi.DatabaseName);
               break;
            case DiffDataSourceType.Snapshot:
               strDBType = "Snapshot";
               strDBInfo = dbi.SnapshotFilename;
               break;
            case DiffDataSourceType.Backup:
               strDBType = "Backup";
               // A backup is described by its backup file, as elsewhere in the program.
               strDBInfo = dbi.DatasourceDisplayName;
               break;
            case DiffDataSourceType.SourceControl:
               strDBType = "Source control";
               // The source control and script folder cases cast dbi to a more specific interface;
               // an object of this source type that does not implement it throws
               // InvalidCastException.
               strDBInfo = HtmlReport.Repository + SquareQuoted(((ISCConnectionInfo)dbi).Repository) + ", " +
               HtmlReport.Project + SquareQuoted(((ISCConnectionInfo)dbi).ProjectPath);
               break;
            case DiffDataSourceType.ScriptFolder:
               strDBType = "Script folder";
               strDBInfo = ((IScriptFolderDatasource)dbi).LocalScriptPath;
               break;
            // Unknown source types still assign both out values, as C# requires, and report
            // failure through the return value.
            default:
               strDBType = strDBInfo = "";
               return false;
         }

         return true;
      }

      #endregion
   }
}
