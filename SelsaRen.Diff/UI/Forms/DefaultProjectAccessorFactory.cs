/*
 * Builds the summary that a project-open dialog shows for a comparison project file. The factory
 * supplies the dialog's fixed captions and creates one accessor per file path. The accessor loads
 * the project XML through its base class and reads the IsPackageProject attribute to decide
 * whether the two sides are package selections or ordinary datasources. For package projects, the
 * two display names come from the PackageLogon and PackageLogon2 elements. Otherwise the Logon and
 * Logon2 sections are parsed into two sessions, ds1 and ds2, whose source types drive the names,
 * images, image indexes, type labels and detail panels. All reading happens in the constructor,
 * and the properties derive their answers from the fields set there.
 */
using System;
using System.Text;
using DevExpress.XtraGrid.Columns;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Semantic;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Helpers;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using SelsaRen.Common.Db;
using System.Xml;
using System.Drawing;
using System.Globalization;
using SelsaRen.Common.SC;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Engine.Output;


namespace SelsaRen.Diff.UI.Forms
{
    #region class DefaultProjectAccessorFactory

    /// <summary>
    /// Holds no state; each GetProjectAccessor call builds a fresh accessor, so the work per file
    /// is the accessor constructor's load and parse.
    /// </summary>
    internal class DefaultProjectAccessorFactory :
        ProjectActions.IProjectAccessorFactory2
    {
        #region Implementation of IProjectAccessorFactory

        /// <summary>
        /// Creates the specific accessor, based on the specific
        /// file extension
        /// This method should be reasonably fast, since it is 
        /// called during the Open dialog box first paint
        /// </summary>
        /// <param name="filePath">The project file path</param>
        /// <returns>The accessor instance</returns>
        public ProjectActions.ProjectAccessor GetProjectAccessor(string filePath)
        {
            // The constructor absorbs its own load and parse exceptions, so an accessor comes back
            // even when parts of the file could not be read, with the affected names left at their
            // defaults.
            return new DefaultProjectAccessor(filePath);
        }

        /// <summary>
        /// Gets the title that represents the date-time
        /// when the specific project was last processed
        /// </summary>
        public string ProcessedTitle
        {
            // Both captions come from resource strings and label these projects as comparisons in
            // the dialog.
            get { return ControlStrings.ComparedColon; }
        }

        /// <summary>
        /// Gets the title that represents the nature
        /// of the action taken for the specific file type
        /// </summary>
        public string ProcessNowText
        {
            get { return ControlStrings.CompareNow; }
        }

        #endregion
    }

    #endregion

    #region class DefaultProjectAccessor

    internal class DefaultProjectAccessor :
        ProjectActions.ProjectAccessor
    {
        /// <summary>
        /// Set once in the constructor; when true, every image, image index, type label and detail
        /// panel reports a package and ignores ds1 and ds2.
        /// </summary>
        private bool m_isPackageDatasource;

        /// <summary>
        /// Display names of the two sides, assigned only in the constructor; in a package project
        /// each stays null when its PackageLogon element is absent.
        /// </summary>
        private readonly string database;
        private readonly string database2;

        /// <summary>
        /// Each session starts empty and is filled only when its Logon section parses, so the
        /// type-based properties read whatever an unfilled session reports.
        /// </summary>
        private readonly IDiffDatabaseInfo ds1 = new DiffSession();
        private readonly IDiffDatabaseInfo ds2 = new DiffSession();

        /// <summary>
        /// Initializes a new instance of DefaultProjectAccessor,
        /// with a reference to the specific project file
        /// </summary>
        /// <param name="filePath"></param>
        public DefaultProjectAccessor(string filePath)
        {
            // Meanwhile load the file...
            try
            {
                // A failed load is ignored so the dialog can still list the file; the steps below
                // then work on whatever xe holds.
                base.LoadFromFile(filePath);
            }
            catch (Exception)
            {
            }

            // Only the exact text "1" marks a package project; a missing attribute, an empty
            // value, "true" or "0" all leave the flag false.
            string isPackageProject = xe.GetAttribute("IsPackageProject");

            if (false == string.IsNullOrEmpty(isPackageProject) &&
                isPackageProject.Equals("1"))
            {
                m_isPackageDatasource = true;   
            }

            // Datasource
            if (m_isPackageDatasource)
            {
                XmlElement packageLogon = xe["PackageLogon"];

                if (packageLogon != null)
                {
                    // GetPackages2 turns the logon element into the text used both as this side's
                    // name and as the "Selected packages" row of its detail panel.
                    database = SSISConnection.GetPackages2(packageLogon);
                }

                // The same variable is reused for the second side's element; a missing
                // PackageLogon2 leaves database2 null independently of the first side.
                packageLogon = xe["PackageLogon2"];

                if (packageLogon != null)
                {
                    database2 = SSISConnection.GetPackages2(packageLogon);
                }
            }
            else
            {
                // These attribute-based names act as a fallback, and the parsed sessions below
                // overwrite them whenever parsing succeeds.
                try
                {
                    // First 2 datasources by definition...
                    database = GetDataSourceName("Logon");
                    database2 = GetDataSourceName("Logon2");
                }
                catch (Exception)
                {
                }

                XmlElement dbElement = xe["Logon"];

                if (dbElement != null)
                {
                    // ParseDatabaseInfoXml fills ds1 in place from the Database child; if it or
                    // the naming throws, database keeps the attribute-based name set above.
                    try
                    {
                        // This part is the general one
                        DiffSession.ParseDatabaseInfoXml(ds1,
                                                         dbElement["Database"],
                                                         false,
                                                         false);
                        database =
                            GetDataSourceName(ds1);
                    }
                    catch (Exception)
                    {
                    }
                }

                dbElement = xe["Logon2"];

                if (dbElement != null)
                {
                    // Mirrors the first side for ds2 and database2, with the same fallback when
                    // parsing throws.
                    try
                    {
                        // This part is the general one
                        DiffSession.ParseDatabaseInfoXml(ds2,
                                                         dbElement["Database"],
                                                         false,
                                                         false);
                        database2 =
                            GetDataSourceName(ds2);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Create the new apply project document
        /// </summary>
        public override void FillProjectDocument()
        {
            // Only the version marker is written; this accessor adds no other content to a new
            // project document.
            Version = "3";
        }

        /// <summary>
        /// Gets a value indicating the first (upper) datasource name
        /// </summary>
        public override string Database
        {
            get { return database; }
        }

        /// <summary>
        /// Gets a value indicating the second (lower) datasource name
        /// </summary>
        public override string Database2
        {
            get { return database2; }
        }

        /// <summary>
        /// Reads the first child of the named section, so ServerName "SRV" and DatabaseName "Sales"
        /// give "SRV.Sales". A missing server attribute gives just "Sales", and a missing database
        /// attribute gives "SRV.". A missing section, or a first child without attributes, gives an
        /// empty string.
        /// </summary>
        private string GetDataSourceName(string sectionName)
        {
            XmlElement el = xe[sectionName];

            if (el != null)
            {
                try
                {
                    XmlAttribute svn = (XmlAttribute)(
                        el.FirstChild.Attributes["ServerName"]);
                    XmlAttribute dbn = (XmlAttribute)(
                        el.FirstChild.Attributes["DatabaseName"]);

                    return (svn == null ? string.Empty : svn.Value + (char)('.')) +
                           (dbn == null ? string.Empty : dbn.Value);
                }
                catch (Exception)
                {
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a name from the parsed session according to its source type; any type not listed
        /// leaves the builder empty and returns an empty string.
        /// </summary>
        private static string GetDataSourceName(IDiffDatabaseInfo dbi)
        {
            StringBuilder sb = new StringBuilder();

            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    // A backup session without BackupInfo leaves the name empty, and the length
                    // check below then has nothing to shorten.
                    if (((IBackupDatasource)dbi).BackupInfo != null)
                    {
                        sb.Append(dbi.DatasourceDisplayName);
                    }

                    // Names over 45 characters keep their first 20 and last 20 characters around
                    // "...", so a 60-character name becomes 43 characters; names of 45 or fewer
                    // are kept whole.
                    if (sb.ToString().Length > 45)
                    {
                        sb = new StringBuilder(
                            sb.ToString().Substring(0, 20) +
                            "..." +
                            sb.ToString().Substring(sb.ToString().Length - 20, 20));
                    }

                    break;

                case DiffDataSourceType.Database:
                    // Live databases read "Server.Database", the same shape as the attribute-based
                    // fallback.
                    sb.Append(((IDatabaseInfo)dbi).ServerName);
                    sb.Append(".");
                    sb.Append(((IDatabaseInfo)dbi).DatabaseName);
                    break;

                case DiffDataSourceType.SourceControl:
                    sb.Append(((ISCConnectionInfo)dbi).Server);
                    break;

                case DiffDataSourceType.ScriptFolder:
                    sb.Append(((IScriptFolderDatasource)dbi).LocalScriptPath);
                    break;

                case DiffDataSourceType.Snapshot:
                    // Snapshot sessions are read through IDatabaseInfo, so the session must
                    // implement that interface for this cast to succeed.
                    sb.Append(((IDatabaseInfo)dbi).SnapshotFilename);
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets a datasource image
        /// </summary>
        public override Image Datasource2Image
        {
            get
            {
                // Package projects show the same package icon on both sides, whatever ds2 holds.
                if (m_isPackageDatasource)
                {
                    return ImageHelper.Instance[ImageHelper.Png16.PACKAGE];
                }

                return GridSource.GetDataSourceTypeImage(ds2.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets datasource image
        /// </summary>
        public override Image DatasourceImage
        {
            get
            {
                if (m_isPackageDatasource)
                {
                    return ImageHelper.Instance[ImageHelper.Png16.PACKAGE];
                }

                return GridSource.GetDataSourceTypeImage(ds1.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets a value indicating datasource image index
        /// </summary>
        public override int DatasourceImageIndex1
        {
            get
            {
                if (m_isPackageDatasource)
                {
                    // Package projects return this fixed index for both sides instead of the
                    // type-based lookup; the large-image properties below do the same with their
                    // own fixed value.
                    return 88;
                }

                return (int)GridSource.GetDataSourceTypeImageIndex(ds1.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets a value indicating datasource image index for second DS
        /// </summary>
        public override int DatasourceImageIndex2
        {
            get
            {
                if (m_isPackageDatasource)
                {
                    return 88;
                }

                return (int)GridSource.GetDataSourceTypeImageIndex(ds2.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets a value indicating datasource LARGE image index for first DS
        /// </summary>
        public override int DatasourceLargeImageIndex1
        {
            get
            {
                if (m_isPackageDatasource)
                {
                    return 38;
                }

                return (int)GridSource.GetDataSourceTypeLargeImageIndex(ds1.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets a value indicating datasource LARGE image index for second DS
        /// </summary>
        public override int DatasourceLargeImageIndex2
        {
            get
            {
                if (m_isPackageDatasource)
                {
                    return 38;
                }

                return (int)GridSource.GetDataSourceTypeLargeImageIndex(ds2.DiffSourceType);
            }
        }

        /// <summary>
        /// Gets a value indicating datasource type
        /// </summary>
        public override string DatasourceType1
        {
            get { return GetDatasourceType(ds1); }
        }

        /// <summary>
        /// Gets a value indicating datasource type
        /// </summary>
        private string GetDatasourceType(IDiffDatabaseInfo dbi)
        {
            // The package check comes first, so both sides of a package project report "Package"
            // whatever their sessions hold.
            if (m_isPackageDatasource)
            {
                return "Package";
            }   

            switch (dbi.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    return "Backup";

                case DiffDataSourceType.Database:
                    return "Live database";

                case DiffDataSourceType.ScriptFolder:
                    return "Script folder";

                case DiffDataSourceType.Snapshot:
                    return "Snapshot";

                case DiffDataSourceType.SourceControl:
                    return "Source control";

                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Gets a value indicating datasource type for second DS
        /// </summary>
        public override string DatasourceType2
        {
            get { return GetDatasourceType(ds2); }
        }

        /// <summary>
        /// Gets a value indicating whether the project has two data source or not
        /// </summary>
        public override bool HasTwoDataSources
        {
            // Always true; every project this accessor reads compares two sides, including package
            // projects.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating date processed
        /// </summary>
        public override DateTime DateProcessed
        {
            get
            {
                DateTime dt = DateTime.MinValue;

                try
                {
                    // The stored date is read first exactly in the invariant format the project
                    // writes and then with the current culture. A value that both reject returns
                    // DateTime.MinValue, and the dialog has to treat that as "never compared".
                    dt = DateTime.ParseExact(ProcessedAsString, "G", CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        // The fallback parses with the current culture, so text in a local format
                        // still parses; only ArgumentException and FormatException are absorbed
                        // here.
                        dt = DateTime.Parse(ProcessedAsString);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }

                return dt;
            }
        }

        public string ProcessedAsString
        {
            // A missing Processed attribute is replaced by a newly created, unattached attribute
            // whose value is empty, so this returns an empty string rather than null and
            // DateProcessed falls through to MinValue.
            get { return (xe.Attributes["Processed"] ?? doc.CreateAttribute("Processed")).Value; }
        }

        /// <summary>
        /// The flag selects the source or the destination side; header and footer text are set
        /// here, and the private overloads fill the numbered rows.
        /// </summary>
        public override void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dd)
        {
            if (!secondDataSource)
            {
                // Source datasource
                dd.HeaderText = ControlStrings.SourceDataSourceColon;
                dd.FooterText = ControlStrings.SourceDataSourceDesc2;

                if (m_isPackageDatasource)
                {
                    // Package projects show the package text computed in the constructor rather
                    // than anything from ds1.
                    FillDataSourceDetails(database, dd);
                }
                else
                {
                    FillDataSourceDetails(ds1, dd);
                }
            }
            else
            {
                dd.HeaderText = ControlStrings.DestinationDataSourceColon;
                dd.FooterText = ControlStrings.DestinationDataSourceDesc2;

                if (m_isPackageDatasource)
                {
                    FillDataSourceDetails(database2, dd);
                }
                else
                {
                    FillDataSourceDetails(ds2, dd);
                }
            }
        }

        /// <summary>
        /// The package panel shows a fixed type and icon, lists the selected packages in row two
        /// and blanks row three.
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

        /// <summary>
        /// Backup, script folder and source control get hand-built rows; every other type,
        /// including a live database, is handed to dd.SetDatasource to fill itself.
        /// </summary>
        private static void FillDataSourceDetails(IDiffDatabaseInfo ds, IDataSourceDetails dd)
        {
            switch (ds.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.DATABASE_BACKUP];
                    dd.Description1 = "Backup";

                    dd.HeaderText2 = "File name:";
                    // Only the first backup file is shown, shortened by GetFilePathForMenu with 30
                    // as its length argument; a null or empty file list gives an empty row.
                    if (((IDatabaseInfo)ds).BackupFiles != null && ((IDatabaseInfo)ds).BackupFiles.Length > 0)
                    {
                        dd.Description2 =
                            FileHelper.GetFilePathForMenu(((IDatabaseInfo)ds).BackupFiles[0], 30);
                    }
                    else
                    {
                        dd.Description2 = string.Empty;
                    }

                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;

                case DiffDataSourceType.ScriptFolder:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.MANAGE_DATA];
                    dd.Description1 = "Script folder";

                    dd.HeaderText2 = "Local folder:";
                    dd.Description2 =
                        FileHelper.GetFilePathForMenu(
                            ((IScriptFolderDatasource)ds).LocalScriptPath,
                            30);

                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;

                case DiffDataSourceType.SourceControl:
                    dd.HeaderText1 = "Type:";
                    dd.DatasourceImage = ImageHelper.Instance[ImageHelper.Png32.DATABASE_SC];
                    dd.Description1 = "Source control";

                    dd.HeaderText2 = "Local folder:";
                    // The source-control path is read through the script-folder interface, so a
                    // source-control session must also implement IScriptFolderDatasource, or this
                    // cast throws.
                    dd.Description2 =
                        FileHelper.GetFilePathForMenu(
                            ((IScriptFolderDatasource)ds).LocalScriptPath,
                            30);

                    dd.HeaderText3 = string.Empty;
                    dd.Description3 = string.Empty;
                    break;

                default:
                    dd.SetDatasource(ds);
                    break;
            }
        }
    }

    #endregion
}
