/*
 * Reads a saved comparison project file and exposes display data for its two data sources. The
 * factory creates one accessor per file path and supplies the compare captions. The accessor's
 * constructor loads the XML, decides whether it is a package project, and resolves display names
 * for both sides. Package projects use their PackageLogon sections; all others use the logon
 * sections parsed into ds1 and ds2. The image, type and detail members then branch on the package
 * flag and otherwise on each side's DiffSourceType.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;


namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Each call builds a new accessor; nothing is cached between file paths.
    /// </summary>
    public class DefaultProjectAccessorFactory : IProjectAccessorFactory2
    {
        #region IProjectAccessorFactory Members

        public ProjectAccessor GetProjectAccessor(string filePath)
        {
            ProjectAccessor projectAccessor = new DefaultProjectAccessor(filePath);
            return projectAccessor;
        }

        public string ProcessedTitle
        {
            get
            {
                // Caption texts come from the ControlStrings resources.
                return ControlStrings.ComparedColon;
            }
        }

        public string ProcessNowText
        {
            get
            {
                return ControlStrings.CompareNow;
            }
        }
        #endregion
    }

    /// <summary>
    /// ds1 and ds2 are only filled for non-package projects. For package projects they keep their
    /// default DiffSession state.
    /// </summary>
    internal class DefaultProjectAccessor : ProjectAccessor
    {
        /// <summary>
        /// Set once in the constructor and read by every image, type and detail member.
        /// </summary>
        bool m_isPackageDatasource;
        readonly string database;
        readonly string database2;
        readonly DiffDatabaseInfo ds1 = new DiffSession();
        readonly DiffDatabaseInfo ds2 = new DiffSession();

        #region public DefaultProjectAccessor(string filePath)
        /// <summary>
        /// Load errors are swallowed here, and reading continues from xe. For non-package projects,
        /// each name is first taken from the logon section's raw attributes, then overwritten by
        /// the name built from the parsed DiffSession. The raw attribute name remains only when
        /// parsing throws.
        /// </summary>
        public DefaultProjectAccessor(string filePath)
        {
            try
            {
                LoadFromFile(filePath);
            }
            catch (Exception)
            {
            }
            var attr = xe.GetAttribute("IsPackageProject");

            // Only the exact text "1" marks a package project; a missing attribute or any other
            // value leaves the flag false.
            if (!string.IsNullOrEmpty(attr) && attr.Equals("1"))
                m_isPackageDatasource = true;

            if (m_isPackageDatasource)
            {
                // Without a PackageLogon section the name stays null for that side.
                var packageLogon = xe["PackageLogon"];
                if (packageLogon != null)
                    database = Engine.SSIS.SSISConnection.GetPackages2(packageLogon);

                packageLogon = xe["PackageLogon2"];
                if (packageLogon != null)
                    database2 = Engine.SSIS.SSISConnection.GetPackages2(packageLogon);
            }
            else
            {
                // if this fails, no big deal, it just won't show the datasource name
                try
                {
                    database = GetDataSourceName(XS_LOGON);
                    database2 = GetDataSourceName(XS_LOGON2);
                }
                catch (Exception)
                {
                }
                var logon = xe[XS_LOGON];
                if (logon != null)
                {
                    try
                    {
                        // Fills ds1 from the logon section's Database child.
                        DiffSession.ParseDatabaseInfoXml(ds1, logon["Database"], false, false);
                        // Replaces the attribute-based name set above with one built from the
                        // parsed data.
                        database = GetDataSourceName(ds1);
                    }
                    catch (Exception)
                    { }
                }

                logon = xe[XS_LOGON2];

                if (logon != null)
                {
                    try
                    {
                        // Same as the first side, filling ds2 from the second logon section.
                        DiffSession.ParseDatabaseInfoXml(ds2, logon["Database"], false, false);
                        database2 = GetDataSourceName(ds2);
                    }
                    catch (Exception)
                    { }
                }
            }
        }
        #endregion

        /// <summary>
        /// Only the Version value is written here.
        /// </summary>
        public override void FillProjectDocument()
        {
            Version = "3";
        }

        /// <summary>
        /// The product of the projects the program writes, whose root element is "AlneTorProject".
        /// </summary>
        protected override string ProductName => "AlneTor";

        #region public string Database
        /// <summary>
        /// May be null for a package project without a PackageLogon section.
        /// </summary>
        public override string Database
        {
            get { return database; }
        }
        #endregion

        #region public string Database2
        public override string Database2
        {
            get { return database2; }
        }
        #endregion

        #region private string GetDataSourceName(string sectionName)
        /// <summary>
        /// Joins the ServerName and DatabaseName attributes of the section's first child. Example:
        /// "SQL01" and "Sales" give "SQL01.Sales"; only ServerName gives "SQL01."; only
        /// DatabaseName gives "Sales". A missing section or any error yields an empty string.
        /// </summary>
        string GetDataSourceName(string sectionName)
        {
            var logon = this.xe[sectionName];

            if (logon != null)
            {
                try
                {
                    var serverName = logon.FirstChild.Attributes["ServerName"];
                    var databaseName = logon.FirstChild.Attributes["DatabaseName"];

                    return (serverName == null ? string.Empty : serverName.Value + ".") + (databaseName == null ? string.Empty : databaseName.Value);
                }
                catch (Exception)
                { }
            }
            return string.Empty;
        }
        #endregion

        #region private string GetDataSourceName(DiffDatabaseInfo dbi)
        /// <summary>
        /// Builds the side's display name from the field that matches its source type. Types with
        /// no case yield an empty string.
        /// </summary>
        static string GetDataSourceName(DiffDatabaseInfo dbi)
        {
            StringBuilder res = new StringBuilder();
            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    res.Append(dbi.ServerName);
                    res.Append(".");
                    res.Append(dbi.DatabaseName);
                    break;
                case DiffDataSourceType.SourceControl:
                    res.Append(dbi.Server);
                    break;
                case DiffDataSourceType.ScriptFolder:
                    res.Append(dbi.LocalScriptPath);
                    break;
                case DiffDataSourceType.Snapshot:
                    res.Append(dbi.SnapshotFilename);
                    break;
                // The combined Database and Snapshot flag value is matched as its own case and
                // yields an empty name.
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    break;
                case DiffDataSourceType.Backup:
                    if (dbi.BackupInfo != null)
                    {
                        res.Append(dbi.DatasourceDisplayName);
                    }
                    // Long backup names keep their first and last 20 characters. Example: a
                    // 60-character name becomes 20 + 3 + 20 = 43 characters.
                    if (res.ToString().Length > 45)
                        res = new StringBuilder(res.ToString().Substring(0, 20) + "..." + 
                            res.ToString().Substring(res.ToString().Length - 20, 20));
                    break;
                default:
                    break;
            }

            return res.ToString();
        }
        #endregion

        #region public override Image Datasource2Image
        /// <summary>
        /// Package projects show the same package icon for both sides.
        /// </summary>
        public override Image Datasource2Image
        {
            get
            {
                if (m_isPackageDatasource)
                    return ImageHelper.Instance[ImageHelper.Png16.PACKAGE];

                return GridSource.GetDataSourceTypeImage(ds2.DiffSourceType);
            }
        }
        #endregion
        #region public override Image DatasourceImage
        public override Image DatasourceImage
        {
            get
            {
                if (m_isPackageDatasource)
                    return ImageHelper.Instance[ImageHelper.Png16.PACKAGE];

                return GridSource.GetDataSourceTypeImage(ds1.DiffSourceType);
            }
        }
        #endregion
        #region public override int DatasourceImageIndex1
        public override int DatasourceImageIndex1
        {
            get
            {
                // Package projects use a fixed index instead of the type-based lookup.
                if (m_isPackageDatasource)
                    return 88;

                return (int)GridSource.GetDataSourceTypeImageIndex(ds1.DiffSourceType);
            }
        }
        #endregion

        #region public override int DatasourceImageIndex2
        public override int DatasourceImageIndex2
        {
            get
            {
                if (m_isPackageDatasource)
                    return 88;

                return (int) GridSource.GetDataSourceTypeImageIndex(ds2.DiffSourceType);
            }
        }
        #endregion

        #region public override int DatasourceLargeImageIndex1
        public override int DatasourceLargeImageIndex1
        {
            get
            {
                // Package projects use a fixed large-image index instead of the type-based lookup.
                if (m_isPackageDatasource)
                    return 38;

                return (int)GridSource.GetDataSourceTypeLargeImageIndex(ds1.DiffSourceType);
            }
        }
        #endregion

        #region public override int DatasourceLargeImageIndex2
        public override int DatasourceLargeImageIndex2
        {
            get
            {
                if (m_isPackageDatasource)
                    return 38;

                return (int)GridSource.GetDataSourceTypeLargeImageIndex(ds2.DiffSourceType);
            }
        }
        #endregion

        #region public override string DatasourceType1
        public override string DatasourceType1
        {
            get { return GetDatasourceType(ds1); }
        }
        /// <summary>
        /// The package flag wins over the side's source type. The combined Database and Snapshot
        /// value breaks out of the switch and ends at the final "Unknown".
        /// </summary>
        private string GetDatasourceType(DiffDatabaseInfo dbi)
        {
            if (m_isPackageDatasource)
                return "Package";
            else
            {
                switch (dbi.DiffSourceType)
                {
                    case DiffDataSourceType.Database:
                        return "Live database";
                    case DiffDataSourceType.ScriptFolder:
                        return "Script folder";
                    case DiffDataSourceType.Snapshot:
                        return "Snapshot";
                    case DiffDataSourceType.SourceControl:
                        return "Source control";
                    case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                        break;
                    case DiffDataSourceType.Backup:
                        return "Backup";
                    default:
                        return "Unknown";
                }
                return "Unknown";
            }
        }
        #endregion

        #region public override string DatasourceType2
        public override string DatasourceType2
        {
            get { return GetDatasourceType(ds2); }
        }
        #endregion

        #region public override bool HasTwoDataSources
        /// <summary>
        /// Both sides are always reported, including for package projects.
        /// </summary>
        public override bool HasTwoDataSources
        {
            get { return true; }
        }
        #endregion

        #region public override DateTime DateProcessed
        /// <summary>
        /// Reads the invariant format the project writes first and exactly, then the current
        /// culture for values older builds wrote. If both fail, returns DateTime.MinValue.
        /// </summary>
        public override DateTime DateProcessed
        {
            get
            {
                DateTime dt = DateTime.MinValue;
                
                try
                {
                    // The outer catch takes any exception from the exact parse, while the fallback
                    // only absorbs argument and format errors.
                    dt = DateTime.ParseExact(this.ProcessedAsString, "G", CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        dt = DateTime.Parse(this.ProcessedAsString);
                    }
                    catch (ArgumentException)
                    { }
                    catch (FormatException)
                    { }
                }
                return dt;
            }
        }
        #endregion

        #region public string ProcessedAsString
        public string ProcessedAsString
        {
            get
            {
                // When the attribute is missing, a new unattached attribute is created only to
                // read its Value, and the document is not changed.
                return (xe.Attributes["Processed"] ??
                        m_doc.CreateAttribute("Processed")).Value;
            }
        }
        #endregion

        #region public override void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dd)
        /// <summary>
        /// The flag selects source or destination captions. The package flag then selects the
        /// package-string form or the DiffSession form for that side.
        /// </summary>
        public override void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dd)
        {
            if (!secondDataSource)
            {
                dd.HeaderText = ControlStrings.SourceDataSourceColon;
                dd.FooterText = ControlStrings.SourceDataSourceDesc2;

                if (m_isPackageDatasource)
                    FillDataSourceDetails(database, dd);
                else
                    FillDataSourceDetails(ds1, dd);
            }
            else
            {
                dd.HeaderText = ControlStrings.DestinationDataSourceColon;
                dd.FooterText = ControlStrings.DestinationDataSourceDesc2;

                if (m_isPackageDatasource)
                    FillDataSourceDetails(database2, dd);
                else
                    FillDataSourceDetails(ds2, dd);
            }
        }
        #endregion

        #region private void FillDataSourceDetails(string packages, IDataSourceDetails dd)
        /// <summary>
        /// The third row is cleared so nothing left from an earlier fill shows under the package
        /// details.
        /// </summary>
        private static void FillDataSourceDetails(string packages, IDataSourceDetails dd)
        {
            dd.HeaderText1 = "Type:";
            dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.PACKAGE];
            dd.Description1 = "Package";
            dd.HeaderText2 = "Selected packages:";
            dd.Description2 = packages;
            dd.HeaderText3 = string.Empty;
            dd.Description3 = string.Empty;
        }
        #endregion

        #region private void FillDataSourceDetails(DiffDatabaseInfo ds, IDataSourceDetails dd)
        private static void FillDataSourceDetails(DiffDatabaseInfo ds, IDataSourceDetails dd)
        {
            switch (ds.DiffSourceType)
            {
                case DiffDataSourceType.ScriptFolder:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.MANAGE_DATA];
                    dd.Description1 = "Script folder";
                    dd.HeaderText2 = "Local folder:";
                    // The path is passed to GetFilePathForMenu with a limit of 30.
                    dd.Description2 = FileHelper.GetFilePathForMenu(ds.LocalScriptPath, 30);
                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;
                case DiffDataSourceType.SourceControl:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.DATABASE_SC];
                    dd.Description1 = "Source control";
                    dd.HeaderText2 = "Local folder:";
                    dd.Description2 = FileHelper.GetFilePathForMenu(ds.LocalScriptPath, 30);
                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;
                case DiffDataSourceType.Backup:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.DATABASE_BACKUP];
                    dd.Description1 = "Backup";
                    dd.HeaderText2 = "File name:";
                    // Only the first backup file is shown; a null or empty list leaves the
                    // description empty.
                    if (ds.BackupFiles != null && ds.BackupFiles.Length > 0)
                        dd.Description2 = FileHelper.GetFilePathForMenu(ds.BackupFiles[0], 30);
                    else
                        dd.Description2 = string.Empty;
                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;
                default:
                    // Every other source type, including live databases and snapshots, is filled
                    // by the details object itself.
                    dd.SetDatasource(ds);
                    break;
            }
        }
        #endregion
    }
}
