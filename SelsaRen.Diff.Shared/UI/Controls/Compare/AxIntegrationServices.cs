/*
 * A user control lets the user choose where SSIS packages come from: package files, a package
 * store for one of several server versions, SQL Server, the SSISDB catalog or a project file. It
 * then collects the inputs for that source and checks them before a comparison. The selected index
 * of the location combo decides the SSISType, and, through the Type property, the server version
 * too. The Type getter, the Type setter and the index-changed handler all map the same eleven
 * indexes. LoadOptions fills the control from a saved connection, CheckCorrectness validates the
 * inputs, and InitAndCheckConnect builds a fresh connection object from the form and tries it.
 * UpdateFormControls switches the visible navigation page, resizes the parent form and remembers a
 * form size for each location type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using Microsoft.Win32;

using DevExpress.XtraEditors.Controls;

using SelsaRen.Diff.Shared.Properties;

using SelsaRen.Diff.Shared.Engine.SSIS;

using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.MsSQL.UI.Controls;

using SelsaRen.Diff.Shared.UI.Options;

using IPackagePasswordProvider = SelsaRen.Common.SsisLoader.IPackagePasswordProvider;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Integration services option panel of loading packages
    /// </summary>
    public class AxIntegrationServices : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary>
        /// Project file filter
        /// </summary>
        private const string PROJECT_FILTER = "Project (*.dtproj)|*.dtproj|All files (*.*)|*.*";

        /// <summary>
        /// Button width
        /// </summary>
        private const Int32 BUTTONWIDTH120DPI = 18;

        /// <summary>
        /// Shadowed password
        /// </summary>
        private const string SHADOWED_PASSWORD = "****************";

        /// <summary>
        /// Package filter
        /// </summary>
        private const string PACKAGE_FILTER = "Packages (*.dtsx)|*.dtsx|All Files (*.*)|*.*";

        /// <summary>
        /// Dictionary for sizes
        /// </summary>
        private Dictionary<SSISType, Size> m_ssisTypeSizeDictionary = new Dictionary<SSISType, Size>();

        /// <summary>
        /// Packages list
        /// </summary>
        private List<Package> m_packages = new List<Package>();

        /// <summary>
        /// SSIS version
        /// </summary>
        private SelsaRen.Common.SsisLoader.SsisVersion m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2005;

        /// <summary>
        /// Package path
        /// </summary>
        private string m_packagePath = string.Empty;

        /// <summary>
        /// Sql server connection
        /// </summary>
        SQLServerSSISConnection sqlServerConnection = new SQLServerSSISConnection();

        /// <summary>
        /// File system connection
        /// </summary>
        FileSSISConnection fileConnection = new FileSSISConnection();

        /// <summary>
        /// SSIS server connection
        /// </summary>
        SSISServerSSISConnection ssisServerConnection = new SSISServerSSISConnection();

        /// <summary>
        /// SSISDBCatalog connection
        /// </summary>
        SSISDBCatalogSSISConnection ssisDbCatalogConnection = new SSISDBCatalogSSISConnection();

        /// <summary>
        /// SSISProject connection
        /// </summary>
        SSISProjectConnection ssisProjectConnection = new SSISProjectConnection();

        #endregion

        #region UI components
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtPackage;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtPassword;
        private TableLayoutPanel tlpIntegrationServicesMain;
        private DevExpress.XtraBars.Navigation.NavigationFrame navframeMain;
        private DevExpress.XtraBars.Navigation.NavigationPage pagePackageFilesOrFileSystem;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSsisPackageStore;
        private Panel panelServer;
        private DevExpress.XtraEditors.TextEdit txtSsisServerPackage;
        private DevExpress.XtraEditors.LabelControl lblServer;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSqlServer;
        /// <summary>
        /// Shared by the SQL Server and SSISDB catalog locations. LoadOptions initializes it from a
        /// saved connection's server settings, and InitConnection copies its Session into each new
        /// connection.
        /// </summary>
        private MsSQLConnectionControl connectToServerControl;
        private DevExpress.XtraBars.Navigation.NavigationPage pageProjectFile;
        private Panel panelPath;
        private DevExpress.XtraEditors.ButtonEdit txtProjectPath;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Panel panelLocation;
        /// <summary>
        /// Its eleven items, in the order added in InitializeComponent, define the index numbers
        /// used by the Type getter and setter, UpdateFormControls and the index-changed handler.
        /// Reordering the items changes the meaning of every one of those numbers.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbPackageLocation;
        private DevExpress.XtraEditors.LabelControl lblPackageLocation;
        private System.Windows.Forms.TableLayoutPanel tlpPackages;
        private DevExpress.XtraGrid.GridControl gexFilesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        /// <summary>
        /// This column field has the same name as the Package type. In type positions such as
        /// List&lt;Package&gt; or new Package(...) the name means the type; in expressions such as
        /// e.Column == Package it means this column.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Package;
        /// <summary>
        /// Only the Package column is marked read-only in InitializeComponent; this column keeps
        /// the grid's default editing.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Password;
        private DevExpress.XtraEditors.SimpleButton btnAddFile;
        private DevExpress.XtraEditors.SimpleButton btnAddFolder;
        private DevExpress.XtraEditors.SimpleButton btnRemove;

        #endregion

        #region CTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public AxIntegrationServices()
        {
            // InitializeComponent must run first, because every later step uses controls it
            // creates.
            InitializeComponent();
            // The draw handler is attached here in code rather than in InitializeComponent. It
            // puts the package image into each path cell.
            gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            // The grid is bound to the list object itself. Additions to that same list show up
            // after Refresh, but any code that replaces m_packages with a new list must bind the
            // grid again.
            gexFilesGrid.DataSource = m_packages;         
            gridView.BestFitColumns();
            // The starting folder for the add dialogs comes from the shared GUI options. The add
            // buttons then move it to the folder the user last used.
            AddPackageFolder = GuiOptions.PackageAddFolder;
            InitUILanguage();
        }

        /// <summary>
        /// Other columns are drawn as usual; only cells of the Package column get the image.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column == Package)
            {
                // A context image is shown only when the cell is drawn by a text editor.
                DevExpress.XtraEditors.ViewInfo.TextEditViewInfo info = (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).ViewInfo as
                    DevExpress.XtraEditors.ViewInfo.TextEditViewInfo;
                if (info != null)
                {
                    // CalcViewInfo is called after the image is set so that the cell layout is
                    // worked out again with room for it before the cell is painted.
                    info.ContextImage = ImageHelper.Instance[ImageHelper.Png16.PACKAGE];
                    info.CalcViewInfo();
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets related property
        /// </summary>
        public SSISConnection Connection
        {
            // Returns the cached connection object for the current location type. Each field
            // starts as an empty instance and is replaced whenever InitConnection builds a new
            // one. Because this getter reads Type, it also refreshes m_ssisVersion.
            get
            {
                switch (Type)
                {
                    case SSISType.Package: return fileConnection;
                    case SSISType.SSIS: return ssisServerConnection;
                    case SSISType.SSISDBCatalog: return ssisDbCatalogConnection;
                    case SSISType.SSISProjectFile: return ssisProjectConnection;
                    // SQLServerPackage has no case of its own and reaches this default, together
                    // with any value not listed above.
                    default:
                        return sqlServerConnection;
                }
            }
        }

        /// <summary>
        /// Gets, sets related property
        /// </summary>
        [Browsable(false)]
        public SSISType Type
        {
            get
            {
                // The combo index is the single source of truth for the location type. Indexes 1
                // to 7 all map to SSISType.SSIS and differ only by server version, so this getter
                // also updates m_ssisVersion as a side effect. Reading Type therefore changes the
                // version later passed to InitConnection.
                switch (cmbPackageLocation.SelectedIndex)
                {
                    case 0:
                        {
                            return SSISType.Package;
                        }
                    // For example, index 3 sets m_ssisVersion to Sql2012 and returns SSIS, while
                    // index 8 returns SQLServerPackage and leaves the version as it was.
                    case 1:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2005;
                            return SSISType.SSIS;
                        }
                    case 2:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2008;
                            return SSISType.SSIS;
                        }
                    case 3:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2012;
                            return SSISType.SSIS;
                        }
                    case 4:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2014;
                            return SSISType.SSIS;
                        }
                    case 5:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2016;
                            return SSISType.SSIS;
                        }
                    case 6:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2017;
                            return SSISType.SSIS;
                        }
                    case 7:
                        {
                            m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2019;
                            return SSISType.SSIS;
                        }
                    case 8:
                        {
                            return SSISType.SQLServerPackage;
                        }
                    case 9:
                        {
                            return SSISType.SSISDBCatalog;
                        }
                    case 10:
                        {
                            return SSISType.SSISProjectFile;
                        }
                    // Reached when no item is selected (index -1) or for an index past the last
                    // item, so an unset combo reads as package files.
                    default:
                        {
                            return SSISType.Package;
                        }
                }
            }
            set
            {
                // The index order must match the combo items added in InitializeComponent, and the
                // getter, the setter and cmbPackageLocation_SelectedIndexChanged must all stay in
                // step. For SSISType.SSIS the index is taken from m_ssisVersion, so that field
                // must be set before Type is assigned.
                switch (value)
                {
                    // Once the index-changed handler is attached, assigning a different index here
                    // raises it, which runs the registry lookup and UpdateFormControls.
                    case SSISType.Package:
                        {
                            cmbPackageLocation.SelectedIndex = 0;
                            break;
                        }
                    case SSISType.SSIS:
                        {
                            // The checks run in version order, and the first match sets the index.
                            // For example, with m_ssisVersion at Sql2016 the chain stops at index
                            // 5.
                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2005)
                            {
                                cmbPackageLocation.SelectedIndex = 1;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2008)
                            {
                                cmbPackageLocation.SelectedIndex = 2;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2012)
                            {
                                cmbPackageLocation.SelectedIndex = 3;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2014)
                            {
                                cmbPackageLocation.SelectedIndex = 4;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2016)
                            {
                                cmbPackageLocation.SelectedIndex = 5;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2017)
                            {
                                cmbPackageLocation.SelectedIndex = 6;
                                break;
                            }

                            if (m_ssisVersion == SelsaRen.Common.SsisLoader.SsisVersion.Sql2019)
                            {
                                cmbPackageLocation.SelectedIndex = 7;
                                break;
                            }

                            // If the version has no matching item in the combo, the selection is
                            // left unchanged.
                            break;
                        }
                    // The remaining types map one-to-one to the last three combo items.
                    case SSISType.SQLServerPackage:
                        {
                            cmbPackageLocation.SelectedIndex = 8;
                            break;
                        }
                    case SSISType.SSISDBCatalog:
                        {
                            cmbPackageLocation.SelectedIndex = 9;
                            break;
                        }
                    case SSISType.SSISProjectFile:
                        {
                            cmbPackageLocation.SelectedIndex = 10;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Gets or sets custom path to folder, Default value is data folder
        /// </summary>
        public string AddPackageFolder { get; set; }

        /// <summary>
        /// Show file dialog
        /// </summary>
        /// <param name="caption">Dialog caption</param>
        /// <param name="filter">Files filter</param>
        /// <param name="fileName">Default file name</param>
        /// <param name="initDir">Initial directory</param>
        public static string[] ShowOpenFileDialog(string caption, string filter, string fileName, string initDir)
        {
            // The dialog is disposed when the using block ends, after FileNames has already been
            // read into the result.
            using (DevExpress.XtraEditors.XtraOpenFileDialog dlg =
                new DevExpress.XtraEditors.XtraOpenFileDialog())
            {
                dlg.Title = caption;
                // When no folder is given, the dialog opens in the process current directory.
                dlg.InitialDirectory = !string.IsNullOrEmpty(initDir) ? initDir : Environment.CurrentDirectory;
                dlg.Filter = filter;
                dlg.FileName = fileName;
                // With several files chosen, FileNames holds all of them in the order the dialog
                // reports.
                dlg.Multiselect = true;
                // Cancelling returns null. Multiselect is always on in this overload.
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileNames : null;
            }
        }

        /// <summary>
        /// Show folder dialog
        /// </summary>
        /// <param name="initDir">Fodler initial path</param>
        /// <param name="showCreateNewFolderButton">Flag to show create folder button or not</param>
        public static string ShowOpenFolderDialog(string initDir, bool showCreateNewFolderButton)
        {
            // The folder dialog is disposed when the using block ends, after SelectedPath has been
            // read.
            using (DevExpress.XtraEditors.XtraFolderBrowserDialog dlg =
                    new DevExpress.XtraEditors.XtraFolderBrowserDialog())
            {
                dlg.SelectedPath = !string.IsNullOrEmpty(initDir) ? initDir : Environment.CurrentDirectory;
                // The add-folder button passes false, so the user can pick only existing folders
                // there.
                dlg.ShowNewFolderButton = showCreateNewFolderButton;
                // Cancelling returns an empty string, not null.
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedPath : string.Empty;
            }
        }

        /// <summary>
        /// Check connect params and try to connect
        /// </summary>
        /// <returns>True if connect successfully</returns>
        public bool InitAndCheckConnect()
        {
            // Reading Type for the log message also refreshes m_ssisVersion from the combo before
            // InitConnection uses it.
            SelsaRen.Common.Logging.Logger.Info("Integration services form. Check connection to {0}",
                this.Type.ToString());

            // The installation check runs before any connection object is built, so on failure the
            // cached connections stay as they were.
            if (!SSISConnection.CheckIntegrationServiceInstalled())
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent, "Integration service not installed." +
                    Environment.NewLine + Environment.NewLine +
                    "Install integration service in order to use it for the comparison");

                return false;
            }

            // InitConnection rebuilds the connection object for the current type and replaces the
            // cached field, so Connection returns this fresh instance from now on.
            SSISConnection connection = InitConnection();

            // Each server-backed case follows the same pattern: reload the package list with a
            // live attempt, then report ErrorMessage or a generic text and return false. A thrown
            // exception is reported only with the generic text, and its own message is dropped,
            // except in the project file case.
            switch (Type)
            {
                case SSISType.SQLServerPackage:
                    {
                        SQLServerSSISConnection connect = (connection as SQLServerSSISConnection);
                        // The cast matches the type that InitConnection builds for
                        // SQLServerPackage. If it yields null, the check is skipped and the method
                        // reaches the final true.
                        if (connect != null)
                        {
                            try
                            {
                                // Passing true to ReloadPackagesList makes a real connection
                                // attempt. A false result is reported using the connection's own
                                // error text when there is any, and a generic failure message
                                // otherwise.
                                if (!connect.ReloadPackagesList(true))
                                {
                                    if (connect.ErrorMessage.Length > 0)
                                    {
                                        // Only the error text ({1}) is shown; the server name
                                        // argument is passed but not used by this format.
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "{1}",
                                                    connect.SqlServer.ServerName, connect.ErrorMessage));
                                    }
                                    else
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "Connection to packages in SQL Server '{0}' failed",
                                                    connect.SqlServer.ServerName));
                                    }

                                    return false;
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception from the reload is turned into the generic failure
                                // text for this server, so the caller only sees false.
                                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                    String.Format(CultureInfo.CurrentCulture,
                                                "Connection to packages in SQL Server '{0}' failed",
                                                    connect.SqlServer.ServerName));

                                return false;
                            }
                        }
                        break;
                    }
                case SSISType.SSISDBCatalog:
                    {
                        // The SSISDB catalog check mirrors the SQL Server one. It uses the
                        // SqlServer settings copied from the shared connection control, and its
                        // generic text ends with a period.
                        var connect = (connection as SSISDBCatalogSSISConnection);
                        if (connect != null)
                        {
                            try
                            {
                                if (!connect.ReloadPackagesList(true))
                                {
                                    if (connect.ErrorMessage.Length > 0)
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "{1}",
                                                    connect.SqlServer.ServerName, connect.ErrorMessage));
                                    }
                                    else
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "Connection to packages in SQL Server '{0}' failed.",
                                                    connect.SqlServer.ServerName));
                                    }

                                    return false;
                                }
                            }
                            catch (Exception)
                            {
                                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                    String.Format(CultureInfo.CurrentCulture,
                                                "Connection to packages in SQL Server '{0}' failed",
                                                    connect.SqlServer.ServerName));

                                return false;
                            }
                        }
                        break;
                    }
                case SSISType.SSISProjectFile:
                    {
                        SSISProjectConnection connect = (connection as SSISProjectConnection);
                        if (connect != null)
                        {
                            try
                            {
                                // The live reload reads the project file named in ProjectFile,
                                // which InitConnection took from the path text box.
                                if (!connect.ReloadPackagesList(true))
                                {
                                    if (connect.ErrorMessage.Length > 0)
                                    {
                                        // Only the connection's error text is shown, without the
                                        // project path.
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "{0}", connect.ErrorMessage));
                                    }
                                    else
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "Connection to project file '{0}' failed.",
                                                    connect.ProjectFile));
                                    }

                                    return false;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Unlike the server cases, this message adds the exception's own
                                // text after the project path.
                                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                    String.Format(CultureInfo.CurrentCulture,
                                        "Connection to project file '{0}' failed. {1}",
                                            connect.ProjectFile, ex.Message));

                                return false;
                            }
                        }
                        break;
                    }
                case SSISType.Package:
                    {
                        // A new comparer is created for every check. The package paths come from
                        // the connection just built, not from the grid directly.
                        SelsaRen.Common.SsisLoader.PackageCompare compare = new SelsaRen.Common.SsisLoader.PackageCompare();
                        // The file connection also provides package passwords, so encrypted
                        // packages can be opened during this check.
                        compare.PackagePasswordProvider = (IPackagePasswordProvider)connection;

                        try
                        {
                            // The loader is given the local SSIS paths for every supported
                            // version, so a package of any of those versions can be loaded.
                            compare.Initialize(null, SSISConnection.LocalPath2005, SSISConnection.LocalPath2008,
                                               SSISConnection.LocalPath2012, SSISConnection.LocalPath2014, 
                                               SSISConnection.LocalPath2016, SSISConnection.LocalPath2017,
                                               SSISConnection.LocalPath2019);

                            // Each package is loaded on its own, and the first one that fails to
                            // load stops the check with its message.
                            foreach (Package selectPackage in connection.Packages)
                            {
                                // ConnectToFileSystem gets a one-element array, so each metadata
                                // reload works on exactly the one package of this loop pass.
                                compare.ConnectToFileSystem(new SelsaRen.Common.SsisLoader.Connections.SsisFileSystemConnection(new string[] { selectPackage.Path }));
                                compare.ReloadPackageMetadata();

                                foreach (SelsaRen.Common.SsisLoader.PackagesListItem selectedPackage in
                                    compare.BackgroundLoadingPackagesList)
                                {
                                    if (selectedPackage.LoadingException != null)
                                    {
                                        // When the inner exception text contains that code, the
                                        // message shows the loader's message, a line break and
                                        // then a note about the package format for the installed
                                        // SSIS version.
                                        if (selectedPackage.LoadingException.InnerException != null && 
                                                selectedPackage.LoadingException.InnerException.Message.Contains("0xC0011008"))
                                        {
                                            SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                                String.Format("{0}{1}{2}",
                                                    selectedPackage.LoadingException.Message,
                                                        System.Environment.NewLine,
                                                            "Loaded package has an incorrect format for installed SSIS version"));
                                        }
                                        else
                                        {
                                            SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                                selectedPackage.LoadingException.Message);
                                        }                                        

                                        // The first package that has a loading exception ends the
                                        // whole check with false, and the remaining packages are
                                        // not loaded.
                                        return false;
                                    }
                                }
                            }
                        }
                        catch (SelsaRen.Common.SsisLoader.SsisPackageComparisonEngineException ex)
                        {
                            // Only the loader's own exception type is caught here. Any other
                            // exception from Initialize or the loads leaves this method unhandled.
                            SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent, ex.Message);

                            return false;
                        }
                        finally
                        {
                            compare = null;
                        }

                        break;
                    }
                case SSISType.SSIS:
                    {
                        SSISServerSSISConnection connect = (connection as SSISServerSSISConnection);
                        if (connect != null)
                        {
                            try
                            {
                                // Server and ServerVersion were set by InitConnection from the
                                // server text box and from m_ssisVersion.
                                if (!connect.ReloadPackagesList(true))
                                {
                                    if (connect.ErrorMessage.Length > 0)
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "{1}", connect.Server,
                                                    connect.ErrorMessage));
                                    }
                                    else
                                    {
                                        SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                            String.Format(CultureInfo.CurrentCulture,
                                                "Connection to integration services '{0}' has failed", connect.Server));
                                    }

                                    return false;
                                }
                            }
                            catch (Exception)
                            {
                                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent,
                                    String.Format(CultureInfo.CurrentCulture,
                                            "Connection to integration services '{0}' has failed", connect.Server));

                                return false;
                            }
                        }
                        break;
                    }
            }
            // Reached when the selected type passed its check, or when an SSIS-type cast above
            // gave null.
            return true;
        }

        /// <summary>
        /// Initialize connection
        /// </summary>
        private SSISConnection InitConnection()
        {
            // The method returns null only if Type falls outside the cases handled below.
            SSISConnection connection = null;

            switch (Type)
            {
                case SSISType.Package:
                    {
                        // A new connection is built on each call. Every package is copied with the
                        // new connection as its owner, so earlier connection objects are not
                        // shared.
                        FileSSISConnection fileConnect = new FileSSISConnection();
                        // The same m_packages list feeds every location type. Packages added on
                        // the file page are therefore also attached to whichever server or project
                        // connection is built.
                        foreach (Package selectedPackage in m_packages)
                        {
                            fileConnect.Packages.Add(new Package(fileConnect, selectedPackage));
                        }
                        // The chained assignment stores the new object in the field that
                        // Connection returns and also makes it the method's result.
                        connection = this.fileConnection = fileConnect;
                        break;
                    }
                case SSISType.SQLServerPackage:
                    {
                        // For SQLServerPackage the cached field is replaced, which also replaces
                        // what the Connection default branch returns.
                        SQLServerSSISConnection sqlConnect = new SQLServerSSISConnection();
                        foreach (Package selectedPackage in m_packages)
                        {
                            sqlConnect.Packages.Add(new Package(sqlConnect, selectedPackage));
                        }
                        // Server settings are copied from the connection control's session, so
                        // later edits in the control do not change this connection.
                        sqlConnect.SqlServer.CopyFrom(this.connectToServerControl.Session);

                        connection = this.sqlServerConnection = sqlConnect;
                        break;
                    }
                case SSISType.SSISDBCatalog:
                    {
                        SSISDBCatalogSSISConnection sqlConnect = new SSISDBCatalogSSISConnection();
                        foreach (Package selectedPackage in m_packages)
                        {
                            sqlConnect.Packages.Add(new Package(sqlConnect, selectedPackage));
                        }
                        sqlConnect.SqlServer.CopyFrom(this.connectToServerControl.Session);

                        connection = this.ssisDbCatalogConnection = sqlConnect;
                        break;
                    }
                case SSISType.SSIS:
                    {
                        SSISServerSSISConnection ssisConnect = new SSISServerSSISConnection();
                        foreach (Package selectedPackage in m_packages)
                        {
                            ssisConnect.Packages.Add(new Package(ssisConnect, selectedPackage));
                        }
                        // m_ssisVersion was set when Type was read in the switch above, so it
                        // matches the selected combo item.
                        ssisConnect.Server = txtSsisServerPackage.Text;
                        // The version decides which package store the connection targets. For
                        // example, combo index 4 gives Sql2014 here.
                        ssisConnect.ServerVersion = m_ssisVersion;
                        connection = this.ssisServerConnection = ssisConnect;
                        break;
                    }
                case SSISType.SSISProjectFile:
                    {
                        SSISProjectConnection ssisConnect = new SSISProjectConnection();
                        foreach (Package selectedPackage in m_packages)
                        {
                            ssisConnect.Packages.Add(new Package(ssisConnect, selectedPackage));
                        }
                        // The project path is read from the text box, so a path typed by hand is
                        // used just like one picked with the browse button.
                        ssisConnect.ProjectFile = txtProjectPath.Text;

                        connection = this.ssisProjectConnection = ssisConnect;
                        break;
                    }
            }
            return connection;
        }

        /// <summary>
        /// Check control to open
        /// </summary>
        /// <returns>If control ready to open true</returns>
        public bool CheckCorrectness(bool silentMode)
        {
            // Returns true when the inputs for the selected location are usable. In silent mode,
            // this method itself shows no message and moves no focus.
            switch (Type)
            {
                case SSISType.SQLServerPackage:
                    {
                        // SQL Server and SSISDB catalog both rely on the shared connection control
                        // for input checks.
                        if (!connectToServerControl.ValidateUserInput(silentMode))
                        {
                            return false;
                        }
                        break;
                    }
                case SSISType.SSISDBCatalog:
                    {
                        if (!connectToServerControl.ValidateUserInput(silentMode))
                        {
                            return false;
                        }
                        break;
                    }
                case SSISType.SSIS:
                    {
                        // In silent mode an empty server name or project path does not fail the
                        // check; only the package-file case fails silently.
                        if (string.IsNullOrEmpty(txtSsisServerPackage.Text.Trim()) && !silentMode)
                        {
                            SelsaRen.Common.UI.Forms.MetroMessage.Warning(Parent,
                                "Enter input integration services name", MessageBoxButtons.OK);
                            txtSsisServerPackage.Focus();
                            return false;
                        }
                        break;
                    }
                case SSISType.SSISProjectFile:
                    {
                        if (string.IsNullOrEmpty(txtProjectPath.Text.Trim()) && !silentMode)
                        {
                            SelsaRen.Common.UI.Forms.MetroMessage.Warning(Parent,
                                "Project path is empty", MessageBoxButtons.OK);
                            txtProjectPath.Focus();
                            return false;
                        }
                        break;
                    }
                case SSISType.Package:
                    {
                        // The package list must be non-empty, and every file must still exist on
                        // disk at the moment of the check.
                        if (m_packages.Count == 0)
                        {
                            if (!silentMode)
                            {
                                SelsaRen.Common.UI.Forms.MetroMessage.Message(Parent,
                                    string.Format(CultureInfo.CurrentCulture,
                                    "At least one package must exist"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return false;
                        }

                        foreach (var package in m_packages)
                        {
                            // File.Exists also returns false for a null or empty path, so a
                            // package without a path fails this check too.
                            if (!File.Exists(package.Path))
                            {
                                if (!silentMode)
                                {
                                    SelsaRen.Common.UI.Forms.MetroMessage.Message(Parent, string.Format(CultureInfo.CurrentCulture,
                                        "The file {0} not found", package.Path),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                return false;
                            }
                        }

                        break;
                    }
            }

            // Types whose checks passed, and any type without a case above, end up here with true.
            return true;
        }

        /// <summary>
        /// Load from profile specified params
        /// </summary>
        /// <param name="con">Connection</param>
        public void LoadOptions(SSISConnection con)
        {
            // In the designer there is no profile data and no parent form, so loading is skipped.
            if (DesignMode)
            {
                return;
            }

            // Type is set first because it selects the combo item, which drives which case below
            // is run.
            SSISServerSSISConnection savedServer = con as SSISServerSSISConnection;
            // The version is set before Type so that the setter picks the right store index. For
            // example, a saved Sql2014 server selects index 4.
            if (savedServer != null)
            {
                m_ssisVersion = savedServer.ServerVersion;
            }
            // If the index-changed handler is already attached, this assignment runs it, and that
            // may fill the server text from the registry. The saved server name below is written
            // afterwards, so the saved name takes precedence.
            Type = con.PackageType;
            switch (Type)
            {
                case SSISType.Package:
                    {
                        // Matching packages are added after whatever the list already holds.
                        if (con.Packages != null)
                        {
                            // Packages whose files no longer exist are dropped silently when a
                            // profile is loaded.
                            m_packages.AddRange(con.Packages.Where(p => File.Exists(p.Path)));
                        }
                        break;
                    }
                case SSISType.SQLServerPackage:
                    {
                        SQLServerSSISConnection sqlConnect = con as SQLServerSSISConnection;
                        if (sqlConnect != null)
                        {
                            // The control takes the saved server settings. InitConnection later
                            // copies its Session back into a new SQL Server connection.
                            this.connectToServerControl.Initialize(sqlConnect.SqlServer);
                        }
                        break;
                    }
                case SSISType.SSISDBCatalog:
                    {
                        SSISDBCatalogSSISConnection sqlConnect = con as SSISDBCatalogSSISConnection;
                        if (sqlConnect != null)
                        {
                            this.connectToServerControl.Initialize(sqlConnect.SqlServer);
                        }
                        break;
                    }
                case SSISType.SSIS:
                    SSISServerSSISConnection ssisConnect = con as SSISServerSSISConnection;
                    if (ssisConnect != null)
                    {
                        // The saved server name goes into the text box, which InitConnection reads
                        // when it builds the package store connection.
                        this.txtSsisServerPackage.Text = ssisConnect.Server;
                    }
                    break;
                case SSISType.SSISProjectFile:
                    SSISProjectConnection ssisProjectConnect = con as SSISProjectConnection;
                    if (ssisProjectConnect != null)
                    {
                        // The saved project path goes into the text box, which InitConnection
                        // reads to build the project connection.
                        this.txtProjectPath.Text = ssisProjectConnect.ProjectFile;
                    }
                    break;
            }

            // The data source is assigned again so the grid shows the list filled in above.
            gexFilesGrid.DataSource = m_packages;
            gexFilesGrid.Refresh();

            // UpdateFormControls uses ParentForm without a null check, so LoadOptions has to be
            // called after the control is placed on a form.
            UpdateFormControls();
        }

        /// <summary>
        /// Save options to profile
        /// </summary>
        public void SaveOptions()
        {
            if(DesignMode)
            {
                return;
            }
        }

        /// <summary>
        /// Update focus to control
        /// </summary>
        public void UpdateFocus()
        {
            // Focus goes to the location combo, the first input of the panel.
            cmbPackageLocation.Focus();
        }
        #endregion

        #region Control event handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Columns are fitted after the base load, when the grid can measure its contents, and
            // then widened for the package icon.
            AutosizeColumns();
        }

        /// <summary>
        /// Add file dialog
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            // The working directory is pointed at the application folder while the dialog is open
            // and restored afterwards, because file dialogs can change the process current
            // directory. If an exception escapes, it is not restored.
            string oldDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Application.StartupPath);

            // A cancelled dialog returns null, which skips the add but still lets the working
            // directory be restored below.
            string[] files = ShowOpenFileDialog("Opening packages",
                PACKAGE_FILTER, string.Empty, AddPackageFolder);
            if (files != null)
            {
                foreach (string fileName in files)
                {
                    bool find = false;
                    foreach (Package selectedPackage in m_packages)
                    {
                        // Paths are compared without regard to case, so a file is never added
                        // twice to the list even when its case differs.
                        if (string.Compare(selectedPackage.Path, fileName,
                            StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        // Each new package is created with the connection that Connection returns
                        // for the current type at this moment, and with the chosen file path.
                        m_packages.Add(new Package(Connection, fileName, null, true));
                    }
                }

                if (files.Length > 0)
                {
                    // The next dialog opens in the folder of the first chosen file.
                    AddPackageFolder = Path.GetDirectoryName(files[0]);
                }          

                // The list is the same object the grid is bound to, so Refresh is enough to show
                // the new rows.
                gexFilesGrid.Refresh();
                AutosizeColumns();
            }
            // Restored whether or not files were chosen, but not if an exception left the handler
            // earlier.
            Directory.SetCurrentDirectory(oldDir);
        }

        /// <summary>
        /// Choose folder to add files
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            string oldDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Application.StartupPath);

            // False hides the new-folder button. An empty string means the user cancelled, and
            // nothing is added.
            string folder = ShowOpenFolderDialog(AddPackageFolder, false);
            if (!string.IsNullOrEmpty(folder))
            {
                try
                {
                    // Searching all subdirectories fails with UnauthorizedAccessException on any
                    // folder that cannot be read; in that case the whole add is cancelled.
                    string[] files = Directory.GetFiles(folder, "*.dtsx", SearchOption.AllDirectories);

                    foreach (string fileName in files)
                    {
                        bool find = false;
                        foreach (Package selectedPackage in m_packages)
                        {
                            if (string.Compare(selectedPackage.Path, fileName,
                                StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                find = true;
                                break;
                            }
                        }
                        if (!find)
                        {
                            // Files found anywhere under the folder are added unless a package
                            // with the same path, ignoring case, is already listed.
                            m_packages.Add(new Package(Connection, fileName, null, true));
                        }
                    }
                    // The next dialog opens in the parent of the chosen folder, not in the folder
                    // itself.
                    AddPackageFolder = Path.GetDirectoryName(folder);
                    // For a drive root, the parent computed above is null, and the next folder
                    // dialog then falls back to the current directory.
                    gexFilesGrid.Refresh();
                    AutosizeColumns();
                }
                catch(UnauthorizedAccessException)
                {
                    // A null parent means a drive root was chosen.
                    if (Path.GetDirectoryName(folder) == null)
                    {
                        // The two warnings differ only in wording; in both cases the list keeps
                        // its previous content.
                        SelsaRen.Common.UI.Forms.MetroMessage.Warning(Parent,
                            string.Format("Unauthorized access detected. Use file paths other than the root path "),
                            MessageBoxButtons.OK);
                    }
                    else
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage.Warning(Parent,
                            string.Format("Unauthorized access detected. Use folders/files that you have access to"),
                            MessageBoxButtons.OK);
                    }
                }
            }
            // Restored on every path through this handler that does not throw, including the
            // cancelled-dialog and access-denied paths.
            Directory.SetCurrentDirectory(oldDir);
        }

        /// <summary>
        /// Autosize columns
        /// </summary>
        private void AutosizeColumns()
        {
            // The best fit runs first so that the extra width below is added to the fitted width
            // rather than to a stale one.
            gridView.BestFitColumns();
            // Extra room is added after the best fit so the package icon drawn in
            // GridView_CustomDrawCell does not cut off the path text. The value is scaled for DPI.
            Package.Width += SelsaRen.Common.UI.Classes.HighDpi.GetSizeDpiScaled(20);
        }

        /// <summary>
        /// Remove rows from grid
        /// </summary>
        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            // With nothing selected, the user is told so and the list is left untouched.
            if (gridView.SelectedRowsCount == 0)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(Parent, "At least one package must be selected");
                return;
            }

            if (gridView.SelectedRowsCount > 0)
            {
                // The plural suffix follows the selected count. For example, one row gives
                // "package" and three rows give "packages".
                if (SelsaRen.Common.UI.Forms.MetroMessage.Question(Parent,
                    string.Format(CultureInfo.CurrentCulture,
                    "Are you sure you want to remove selected package{0}?",
                        gridView.SelectedRowsCount > 1 ? "s" : string.Empty),
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Rows are matched by the path text they display rather than by index, so
                    // every package whose path equals a selected row's path is removed.
                    List<Package> newPackages = new List<Package>();
                    for (int i = 0; i < m_packages.Count; i++)
                    {
                        Package p = m_packages[i];
                        bool haveToAdd = true;
                        // GetSelectedRows is read again for every package, so the work grows with
                        // the number of packages times the number of selected rows.
                        foreach (int rowNumber in gridView.GetSelectedRows())
                        {
                            // The display text of this column is the package path, because the
                            // column is bound to the Path field.
                            string text = gridView.GetRowCellDisplayText(rowNumber, Package);
                            // For example, with packages A, B and C and only the row showing B
                            // selected, the new list holds A and C.
                            if (string.Compare(p.Path, text, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                haveToAdd = false;
                            }
                        }

                        if (haveToAdd)
                        {
                            newPackages.Add(p);
                        }
                    }
                    // A new list replaces the old one, so the grid must be bound to it again.
                    m_packages = newPackages;
                    // The grid keeps pointing at the old list until it is bound to the new one
                    // here.
                    gexFilesGrid.DataSource = m_packages;
                    gexFilesGrid.Refresh();
                    AutosizeColumns();
                }
            }
        }

        /// <summary>
        /// InitializeComponent does not attach this handler; UpdateFormControls attaches it, so it
        /// runs only after that method has run once, for example through LoadOptions. The handler
        /// maps the new index to Type and the server version, tries to prefill the package store
        /// server from the registry, and then lays out the panel again.
        /// </summary>
        private void cmbPackageLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The version field is set before Type is assigned because the setter chooses the
            // combo index from m_ssisVersion.
            if (cmbPackageLocation.SelectedIndex == 8)
            {
                Type = SSISType.SQLServerPackage;
            }
            if (cmbPackageLocation.SelectedIndex == 9)
            {
                Type = SSISType.SSISDBCatalog;
            }
            if (cmbPackageLocation.SelectedIndex == 10)
            {
                Type = SSISType.SSISProjectFile;
            }
            // The separate ifs test different indexes, so at most one of them matches each time.
            if (cmbPackageLocation.SelectedIndex == 1)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2005;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 2)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2008;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 3)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2012;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 4)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2014;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 5)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2016;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 6)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2017;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 7)
            {
                m_ssisVersion = SelsaRen.Common.SsisLoader.SsisVersion.Sql2019;
                Type = SSISType.SSIS;
            }
            if (cmbPackageLocation.SelectedIndex == 0)
            {
                Type = SSISType.Package;
            }

            // The default instance name is skipped, so every other named instance overwrites the
            // text in turn and the last one read wins. With no named instances, the text keeps its
            // previous value.
            string serverName = System.Environment.MachineName;

            try
            {
                // Each block below reads the value names of the registry key for one combo index.
                // An index without a block leaves the server text as it is.
                if (cmbPackageLocation.SelectedIndex == 1)
                {
                    // The 64-bit registry view is opened explicitly so SSIS service entries are
                    // found even when this process runs as 32-bit.
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\90\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        // For example, on machine "PC1" with value names "MSSQLServer" and "X",
                        // the first name is skipped and the text becomes "PC1X", because the
                        // format puts no separator between the two parts.
                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}",
                                    serverName, t);
                            }
                        }
                        // Both keys are closed only in the branch where the service key was found.
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        // With no registry key for that version, the server name is cleared so the
                        // user has to enter one.
                        txtSsisServerPackage.Text = "";    
                    }
                }

                if (cmbPackageLocation.SelectedIndex == 2)
                {
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    // Same lookup as for index 1, reading the key for the second store version.
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\100\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}", serverName, t);
                            }
                        }
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        txtSsisServerPackage.Text = "";
                    }
                }

                if (cmbPackageLocation.SelectedIndex == 3)
                {
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    // Same lookup, reading the key for the third store version.
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\110\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}", serverName, t);
                            }
                        }
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        txtSsisServerPackage.Text = "";
                    }
                }

                if (cmbPackageLocation.SelectedIndex == 4)
                {
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    // Same lookup, reading the key for the fourth store version.
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\120\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}", serverName, t);
                            }
                        }
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        txtSsisServerPackage.Text = "";
                    }
                }

                if (cmbPackageLocation.SelectedIndex == 5)
                {
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    // Same lookup, reading the key for the fifth store version.
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\130\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}", serverName,
                                    t);
                            }
                        }
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        txtSsisServerPackage.Text = "";
                    }
                }

                if (cmbPackageLocation.SelectedIndex == 6)
                {
                    RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                    // Same lookup, reading the key for the sixth store version.
                    RegistryKey serviceConfigKey = localMachineKey.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\140\\SSIS\\ServiceConfigFile");
                    if (serviceConfigKey != null)
                    {
                        string[] instanceNames = serviceConfigKey.GetValueNames();

                        foreach (string t in instanceNames)
                        {
                            if (!t.Equals("mssqlserver",
                                StringComparison.InvariantCultureIgnoreCase))
                            {
                                txtSsisServerPackage.Text = string.Format("{0}{1}", serverName,
                                    t);
                            }
                        }
                        serviceConfigKey.Close(); 
                        localMachineKey.Close();
                    }
                    else
                    {
                        txtSsisServerPackage.Text = "";
                    }
                }
            }
            catch (Exception exception)
            {
                // Registry failures are only logged; the panel still updates and the user can type
                // the server name.
                SelsaRen.Common.Logging.Logger.Error(exception.Message);
            }

            // UpdateFormControls switches the visible page and resizes the parent form for the
            // newly chosen type.
            UpdateFormControls();
        }

        /// <summary>
        /// Update control size in control size dictionary
        /// </summary>
        private void UpdateSizeDictionary()
        {
            // Sizes are kept per location type, and only when the control sits on a form.
            if (ParentForm == null)
            {
                // Without a parent form there is no size to record, and nothing is stored.
                return;
            }

            // The stored size is updated for the current type. It is called from
            // EditValueChanging, so it records the size before the selection changes.
            if (m_ssisTypeSizeDictionary.ContainsKey(Type))
            {
                // Because the key is the SSISType, all seven package store items, which map to
                // SSISType.SSIS, share one stored size.
                m_ssisTypeSizeDictionary[Type] = ParentForm.Size;
                return;
            }
            m_ssisTypeSizeDictionary.Add(Type, ParentForm.Size);
        }

        /// <summary>
        /// Get concat string to send to integration service
        /// </summary>
        private string GetPackagesString()
        {
            // The result has the form path|password|path|password with no trailing separator. For
            // example, two packages give "a.dtsx|p1|b.dtsx|p2".
            string result = string.Empty;
            // An empty list gives an empty string. A null password is concatenated as empty text,
            // so one package with no password gives "a.dtsx|".
            for (int i = 0; i < m_packages.Count; i++)
            {
                result = result + m_packages[i].Path + "|" + m_packages[i].Password
                    + ((i != m_packages.Count - 1) ? "|" : string.Empty);
            }
            return result;
        }

        private void txtSsisServerPackage_TextChanged(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Update controls data
        /// </summary>
        private void UpdateFormControls()
        {
            // The minimum size is reset to zero first so the parent form can shrink when the new
            // page needs less height; it is restored to the final size at the end of this method.
            ParentForm.MinimumSize = new Size(0, 0);
            // The selection-changed handler is detached while the combo index is set below, so
            // those assignments do not re-enter cmbPackageLocation_SelectedIndexChanged and call
            // this method again. It is re-attached once all pages are set.
            cmbPackageLocation.SelectedIndexChanged -= cmbPackageLocation_SelectedIndexChanged;
            // Each if below tests a different type, so only that type's layout runs.
            // SQLServerPackage is the exception: it has two blocks, one for sizing here and one
            // for the inner editor layout further down.
            if (Type == SSISType.SQLServerPackage)
            {
                // The handler is detached at this point, so setting the index keeps the combo in
                // step with Type without running the registry lookup again.
                cmbPackageLocation.SelectedIndex = 8;

                // The height is the location row plus the connection control plus a fixed 91
                // pixels for the parent form's chrome and buttons. For example, 30 + 160 + 91
                // gives a client height of 281.
                ParentForm.ClientSize = new Size(
                             ParentForm.ClientSize.Width, panelLocation.Height
                                 + connectToServerControl.Height + 91);
                navframeMain.SelectedPage = pageSqlServer;
            }

            if (Type == SSISType.SSIS)
            {
                // The index is taken from m_ssisVersion, because Type alone does not tell which of
                // the seven store items was picked.
                switch (m_ssisVersion)
                {
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2005:
                        {
                            cmbPackageLocation.SelectedIndex = 1;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2008:
                        {
                            cmbPackageLocation.SelectedIndex = 2;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2012:
                        {
                            cmbPackageLocation.SelectedIndex = 3;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2014:
                        {
                            cmbPackageLocation.SelectedIndex = 4;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2016:
                        {
                            cmbPackageLocation.SelectedIndex = 5;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2017:
                        {
                            cmbPackageLocation.SelectedIndex = 6;
                            break;
                        }
                    case SelsaRen.Common.SsisLoader.SsisVersion.Sql2019:
                        {
                            cmbPackageLocation.SelectedIndex = 7;
                            break;
                        }
                }

                if (ParentForm != null)
                {
                    panelLocation.SendToBack();
                    // The client height for the package store is the location row plus the server
                    // panel plus 91. With the designer sizes this is 30 + 31 + 91 = 152.
                    ParentForm.ClientSize = new Size(
                        ParentForm.ClientSize.Width, panelLocation.Height + panelServer.Height + 91);
                }

                // The server name page is shown only after the form has been resized for it.
                navframeMain.SelectedPage = pageSsisPackageStore;
            }

            if (Type == SSISType.Package)
            {
                // Package files always use index 0, whatever the stored version is.
                cmbPackageLocation.SelectedIndex = 0;

                if (ParentForm != null)
                {
                    // The client height for package files is the location row plus the whole
                    // package table plus 91. With the designer sizes this is 30 + 207 + 91 = 328.
                    ParentForm.ClientSize = new Size(
                             ParentForm.ClientSize.Width, panelLocation.Height + tlpPackages.Height + 91);
                }

                // The grid page is shown; the package list itself is not reloaded here.
                navframeMain.SelectedPage = pagePackageFilesOrFileSystem;
            }

            if (Type == SSISType.SQLServerPackage)
            {
                // The connection control's inner editor and its children are private fields, so
                // they are found by reflection through their control names. Any of them may be
                // null if those names are not present.
                Control container = this.GetControlViaReflection(
                    this.connectToServerControl, "sqlServerDatasourceEditor") as Control;

                if (container != null)
                {
                    // tlpMain is looked up in the same inner editor so that the row and span of
                    // its child controls can be changed.
                    TableLayoutPanel tlpMain = this.GetControlViaReflection(container, "tlpMain") as TableLayoutPanel;

                    Control connectTo = this.GetControlViaReflection(container, "cmbServers") as Control;
                    if (connectTo != null)
                    {
                        Control authorizationType = this.GetControlViaReflection(container, "cmbAuthentification") as Control;
                        if (authorizationType != null)
                        {
                            // The authentication combo is narrowed to one column with a fixed
                            // height and margin so it lines up with the server combo in this
                            // compact layout.
                            authorizationType.Height = 22;
                            // A column span of 1 keeps the authentication combo to a single cell
                            // of the inner table.
                            tlpMain.SetColumnSpan(authorizationType, 1);
                            authorizationType.Margin = new Padding(3);
                        }
                    }

                    Control cntBtnOptions = this.GetControlViaReflection(container, "btnOptions") as Control;
                    // tlpMain and cntBtnOptions are used without a null check, so this step relies
                    // on the inner editor having both "tlpMain" and "btnOptions".
                    tlpMain.SetRow(cntBtnOptions, 1);
                }

                navframeMain.SelectedPage = pageSqlServer;
            }

            if (Type == SSISType.SSISDBCatalog)
            {
                // Unlike SQLServerPackage, this case sizes the form the same way but does not
                // change the inner editor's layout.
                cmbPackageLocation.SelectedIndex = 9;

                ParentForm.ClientSize = new Size(
                             ParentForm.ClientSize.Width, panelLocation.Height
                                 + connectToServerControl.Height + 91);
                navframeMain.SelectedPage = pageSqlServer;
            }

            if (Type == SSISType.SSISProjectFile)
            {
                panelLocation.SendToBack();

                // Setting the index while the handler is detached avoids re-entering this method.
                cmbPackageLocation.SelectedIndex = 10;

                // The client height for a project file is the location row plus the path panel
                // plus 91. With the designer sizes this is 30 + 31 + 91 = 152.
                ParentForm.ClientSize = new Size(
                             ParentForm.ClientSize.Width, panelLocation.Height + panelPath.Height + 91);
                // The project path page holds the path editor whose button opens the project
                // dialog.
                navframeMain.SelectedPage = pageProjectFile;
            }

            // The handler must be re-attached on every path; if an exception escapes before this
            // line, later user selections in the combo stop updating the panel.
            cmbPackageLocation.SelectedIndexChanged += cmbPackageLocation_SelectedIndexChanged;

            // Update parent position.
            if (Parent != null)
            {
                // Moving the parent down by one pixel and back forces it to redo layout and
                // repaint after the height change, and leaves its position unchanged.
                Parent.Top += 1;
                // Runs only when the control has a parent; the form-size steps below use
                // ParentForm directly.
                Parent.Top -= 1;
            }

            // A size remembered for this location type overrides the heights computed above, so
            // the user's own resizing of each page is kept when switching back to it.
            Size sz;
            // For example, if the user resized the form to 600 by 400 while on the SQL Server
            // page, switching back to that page restores 600 by 400 instead of the computed
            // height.
            if (m_ssisTypeSizeDictionary.TryGetValue(Type, out sz))
            {
                ParentForm.Size = sz;
            }

            // The minimum size becomes the current size, so the form can grow but not shrink below
            // the layout chosen for this location type.
            ParentForm.MinimumSize = ParentForm.Size;
            // Records the final size for the current type, so a later switch away and back finds
            // it.
            UpdateSizeDictionary();
        }

        /// <summary>
        /// Return instance of the control embedded into a specified container
        /// </summary>
        private object GetControlViaReflection(Control container, string name)
        {
            // GetFields with these flags does not return private fields declared on base classes,
            // so a control held only in such a field is not found.
            Type type = container.GetType();
            System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            foreach (System.Reflection.FieldInfo field in fields)
            {
                // Fields are matched by the control's Name property, not by the field name,
                // ignoring case. Fields that do not hold a control are skipped, and the first
                // match in field order is returned.
                Control control = field.GetValue(container) as Control;
                if (control != null && string.Compare(control.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return control;
                }
            }

            // Null when no field holds a control with that name. Callers check for this on some
            // lookups but not all.
            return null;
        }

        #region Helper functions

        private void InitUILanguage()
        {
            // The designer's "." default is cleared, so the server box starts empty until the
            // registry lookup or a saved profile fills it.
            this.txtSsisServerPackage.Text = string.Empty;
            // Button images are set in code here rather than in InitializeComponent.
            btnAddFile.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Plus);
            btnAddFolder.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Folder);
            btnRemove.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Delete);
            // The path editor's first and only button is the glyph button added in
            // InitializeComponent; clicking it opens the project file dialog.
            txtProjectPath.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
        }
        #endregion

        #region Help
        /// <summary>
        /// Same as the other overload, but the caller decides whether several files may be chosen.
        /// </summary>
        public static string[] ShowOpenFileDialog(string caption, string filter,
            string fileName, string initDir, bool multi)
        {
            using (DevExpress.XtraEditors.XtraOpenFileDialog dlg =
                new DevExpress.XtraEditors.XtraOpenFileDialog())
            {
                dlg.Title = caption;
                dlg.InitialDirectory = !string.IsNullOrEmpty(initDir) ? initDir : Environment.CurrentDirectory;
                dlg.Filter = filter;
                dlg.FileName = fileName;
                // With multi set to false, FileNames still returns an array, holding at most the
                // one chosen file.
                dlg.Multiselect = multi;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileNames : null;
            }
        }

        /// <summary>
        /// Event handler for clicking a button to open a search box
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void btnChooseScript_Click(object sender, ButtonPressedEventArgs e)
        {
            // AddPackageFolder is used as the starting folder, but unlike the package add buttons
            // this handler does not move it afterwards.
            string[] files = ShowOpenFileDialog("Open project",
                PROJECT_FILTER, string.Empty, AddPackageFolder, false);
            if (files == null || files.Length == 0)
            {
                return;
            }

            // Only the first chosen file is used, because the dialog opens with multiselect turned
            // off.
            this.ssisProjectConnection.ProjectFile = files[0];
            // The text box is what InitConnection later reads. The field set above is replaced
            // when InitConnection builds a new project connection.
            this.txtProjectPath.Text = ssisProjectConnection.ProjectFile;
        }
        #endregion

        private void cmbPackageLocation_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // EditValueChanging fires before the new value is applied, so Type still reads the old
            // location, and the current form size is stored under that old type.
            UpdateSizeDictionary();
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only when disposing from code, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.riTxtPassword = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riTxtPackage = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tlpIntegrationServicesMain = new System.Windows.Forms.TableLayoutPanel();
            this.navframeMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pagePackageFilesOrFileSystem = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tlpPackages = new System.Windows.Forms.TableLayoutPanel();
            this.gexFilesGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Package = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Password = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAddFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddFolder = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.pageSsisPackageStore = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.panelServer = new System.Windows.Forms.Panel();
            this.txtSsisServerPackage = new DevExpress.XtraEditors.TextEdit();
            this.lblServer = new DevExpress.XtraEditors.LabelControl();
            this.pageSqlServer = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.connectToServerControl = new SelsaRen.Common.MsSQL.UI.Controls.MsSQLConnectionControl();
            this.pageProjectFile = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.panelPath = new System.Windows.Forms.Panel();
            this.txtProjectPath = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelLocation = new System.Windows.Forms.Panel();
            this.cmbPackageLocation = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblPackageLocation = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtPackage)).BeginInit();
            this.tlpIntegrationServicesMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navframeMain)).BeginInit();
            this.navframeMain.SuspendLayout();
            this.pagePackageFilesOrFileSystem.SuspendLayout();
            this.tlpPackages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gexFilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.pageSsisPackageStore.SuspendLayout();
            this.panelServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSsisServerPackage.Properties)).BeginInit();
            this.pageSqlServer.SuspendLayout();
            this.pageProjectFile.SuspendLayout();
            this.panelPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectPath.Properties)).BeginInit();
            this.panelLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPackageLocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // riTxtPassword
            // 
            this.riTxtPassword.AutoHeight = false;
            this.riTxtPassword.Name = "riTxtPassword";
            // 
            // riTxtPackage
            // 
            this.riTxtPackage.AutoHeight = false;
            this.riTxtPackage.Name = "riTxtPackage";
            // 
            // tlpIntegrationServicesMain
            // 
            this.tlpIntegrationServicesMain.ColumnCount = 1;
            this.tlpIntegrationServicesMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpIntegrationServicesMain.Controls.Add(this.navframeMain, 0, 1);
            this.tlpIntegrationServicesMain.Controls.Add(this.panelLocation, 0, 0);
            this.tlpIntegrationServicesMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpIntegrationServicesMain.Location = new System.Drawing.Point(0, 0);
            this.tlpIntegrationServicesMain.Name = "tlpIntegrationServicesMain";
            this.tlpIntegrationServicesMain.RowCount = 2;
            this.tlpIntegrationServicesMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpIntegrationServicesMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpIntegrationServicesMain.Size = new System.Drawing.Size(459, 249);
            this.tlpIntegrationServicesMain.TabIndex = 40;
            // 
            // navframeMain
            // 
            this.navframeMain.Controls.Add(this.pagePackageFilesOrFileSystem);
            this.navframeMain.Controls.Add(this.pageSsisPackageStore);
            this.navframeMain.Controls.Add(this.pageSqlServer);
            this.navframeMain.Controls.Add(this.pageProjectFile);
            this.navframeMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navframeMain.Location = new System.Drawing.Point(3, 39);
            this.navframeMain.Name = "navframeMain";
            this.navframeMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pagePackageFilesOrFileSystem,
            this.pageSsisPackageStore,
            this.pageSqlServer,
            this.pageProjectFile});
            this.navframeMain.SelectedPage = this.pagePackageFilesOrFileSystem;
            this.navframeMain.Size = new System.Drawing.Size(453, 207);
            this.navframeMain.TabIndex = 39;
            this.navframeMain.Text = "tabPane1";
            this.navframeMain.TransitionAnimationProperties.FrameInterval = 1000;
            //
            // pagePackageFilesOrFileSystem
            //
            this.pagePackageFilesOrFileSystem.Caption = "pagePackageFilesOrFileSystem";
            this.pagePackageFilesOrFileSystem.Controls.Add(this.tlpPackages);
            this.pagePackageFilesOrFileSystem.Name = "pagePackageFilesOrFileSystem";
            this.pagePackageFilesOrFileSystem.Size = new System.Drawing.Size(453, 207);
            // 
            // tlpPackages
            // 
            this.tlpPackages.ColumnCount = 3;
            this.tlpPackages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tlpPackages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tlpPackages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPackages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpPackages.Controls.Add(this.gexFilesGrid, 0, 0);
            this.tlpPackages.Controls.Add(this.btnAddFile, 0, 1);
            this.tlpPackages.Controls.Add(this.btnAddFolder, 1, 1);
            this.tlpPackages.Controls.Add(this.btnRemove, 2, 1);
            this.tlpPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPackages.Location = new System.Drawing.Point(0, 0);
            this.tlpPackages.Name = "tlpPackages";
            this.tlpPackages.RowCount = 2;
            this.tlpPackages.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPackages.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPackages.Size = new System.Drawing.Size(453, 207);
            this.tlpPackages.TabIndex = 41;
            // 
            // gexFilesGrid
            // 
            this.tlpPackages.SetColumnSpan(this.gexFilesGrid, 3);
            this.gexFilesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexFilesGrid.Location = new System.Drawing.Point(3, 0);
            this.gexFilesGrid.MainView = this.gridView;
            this.gexFilesGrid.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.gexFilesGrid.Name = "gexFilesGrid";
            this.gexFilesGrid.Size = new System.Drawing.Size(447, 170);
            this.gexFilesGrid.TabIndex = 41;
            this.gexFilesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Package,
            this.Password});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gexFilesGrid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            // 
            // Package
            // 
            this.Package.Caption = "Package";
            this.Package.ColumnEdit = this.riTxtPassword;
            this.Package.FieldName = "Path";
            this.Package.Name = "Package";
            this.Package.OptionsColumn.AllowEdit = false;
            this.Package.Tag = "Package";
            this.Package.Visible = true;
            this.Package.VisibleIndex = 0;
            // 
            // Password
            // 
            this.Password.Caption = "Password";
            this.Password.FieldName = "Password";
            this.Password.Name = "Password";
            this.Password.Tag = "Password";
            this.Password.Visible = true;
            this.Password.VisibleIndex = 1;
            // 
            // btnAddFile
            // 
            this.btnAddFile.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnAddFile.Location = new System.Drawing.Point(3, 179);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnAddFile.Size = new System.Drawing.Size(74, 25);
            this.btnAddFile.TabIndex = 16;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnAddFolder.Location = new System.Drawing.Point(83, 179);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnAddFolder.Size = new System.Drawing.Size(88, 25);
            this.btnAddFolder.TabIndex = 17;
            this.btnAddFolder.Text = "Add folder";
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRemove.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnRemove.Location = new System.Drawing.Point(375, 179);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnRemove.Size = new System.Drawing.Size(75, 25);
            this.btnRemove.TabIndex = 40;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemoveFile_Click);
            // 
            // pageSsisPackageStore
            // 
            this.pageSsisPackageStore.Caption = "SSIS package store";
            this.pageSsisPackageStore.Controls.Add(this.panelServer);
            this.pageSsisPackageStore.Name = "pageSsisPackageStore";
            this.pageSsisPackageStore.Size = new System.Drawing.Size(453, 207);
            // 
            // panelServer
            // 
            this.panelServer.Controls.Add(this.txtSsisServerPackage);
            this.panelServer.Controls.Add(this.lblServer);
            this.panelServer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelServer.Location = new System.Drawing.Point(0, 0);
            this.panelServer.Name = "panelServer";
            this.panelServer.Size = new System.Drawing.Size(453, 31);
            this.panelServer.TabIndex = 36;
            // 
            // txtSsisServerPackage
            // 
            this.txtSsisServerPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSsisServerPackage.EditValue = ".";
            this.txtSsisServerPackage.Location = new System.Drawing.Point(53, 3);
            this.txtSsisServerPackage.Name = "txtSsisServerPackage";
            this.txtSsisServerPackage.Properties.Appearance.Options.UseFont = true;
            this.txtSsisServerPackage.Size = new System.Drawing.Size(397, 20);
            this.txtSsisServerPackage.TabIndex = 23;
            // 
            // lblServer
            // 
            this.lblServer.Appearance.Options.UseFont = true;
            this.lblServer.Location = new System.Drawing.Point(3, 0);
            this.lblServer.Name = "lblServer";
            this.lblServer.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblServer.Size = new System.Drawing.Size(36, 18);
            this.lblServer.TabIndex = 26;
            this.lblServer.Text = "&Server:";
            // 
            // pageSqlServer
            // 
            this.pageSqlServer.Caption = "pageSqlServer";
            this.pageSqlServer.Controls.Add(this.connectToServerControl);
            this.pageSqlServer.Name = "pageSqlServer";
            this.pageSqlServer.Size = new System.Drawing.Size(453, 207);
            // 
            // connectToServerControl
            // 
            this.connectToServerControl.Appearance.Options.UseFont = true;
            this.connectToServerControl.AuthenticationFieldEnabled = true;
            this.connectToServerControl.DatabaseFieldEnabled = true;
            this.connectToServerControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.connectToServerControl.IsServerOnly = true;
            this.connectToServerControl.Location = new System.Drawing.Point(0, 0);
            this.connectToServerControl.Name = "connectToServerControl";
            this.connectToServerControl.Padding = new System.Windows.Forms.Padding(6, 0, 12, 0);
            this.connectToServerControl.RememberPasswordVisible = false;
            this.connectToServerControl.ServerFieldEnabled = true;
            this.connectToServerControl.ShowBrowseLink = true;
            this.connectToServerControl.ShowOptionsLink = true;
            this.connectToServerControl.ShowSystemDatabases = true;
            this.connectToServerControl.Size = new System.Drawing.Size(453, 160);
            this.connectToServerControl.TabIndex = 34;
            // 
            // pageProjectFile
            // 
            this.pageProjectFile.Caption = "Project file";
            this.pageProjectFile.Controls.Add(this.panelPath);
            this.pageProjectFile.Name = "pageProjectFile";
            this.pageProjectFile.Size = new System.Drawing.Size(453, 207);
            // 
            // panelPath
            // 
            this.panelPath.Controls.Add(this.txtProjectPath);
            this.panelPath.Controls.Add(this.labelControl1);
            this.panelPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPath.Location = new System.Drawing.Point(0, 0);
            this.panelPath.Name = "panelPath";
            this.panelPath.Size = new System.Drawing.Size(453, 31);
            this.panelPath.TabIndex = 37;
            // 
            // txtProjectPath
            // 
            this.txtProjectPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProjectPath.EditValue = "";
            this.txtProjectPath.Location = new System.Drawing.Point(53, 3);
            this.txtProjectPath.Name = "txtProjectPath";
            this.txtProjectPath.Properties.Appearance.Options.UseFont = true;
            this.txtProjectPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.txtProjectPath.Size = new System.Drawing.Size(397, 20);
            this.txtProjectPath.TabIndex = 23;
            this.txtProjectPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnChooseScript_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(3, 1);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelControl1.Size = new System.Drawing.Size(26, 18);
            this.labelControl1.TabIndex = 26;
            this.labelControl1.Text = "Path:";
            // 
            // panelLocation
            // 
            this.panelLocation.Controls.Add(this.cmbPackageLocation);
            this.panelLocation.Controls.Add(this.lblPackageLocation);
            this.panelLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLocation.Location = new System.Drawing.Point(3, 3);
            this.panelLocation.Name = "panelLocation";
            this.panelLocation.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.panelLocation.Size = new System.Drawing.Size(453, 30);
            this.panelLocation.TabIndex = 37;
            // 
            // cmbPackageLocation
            // 
            this.cmbPackageLocation.EditValue = "SQL Server";
            this.cmbPackageLocation.Location = new System.Drawing.Point(54, 4);
            this.cmbPackageLocation.Name = "cmbPackageLocation";
            this.cmbPackageLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPackageLocation.Properties.Items.AddRange(new object[] {
            "Package files or file system",
            "SSIS package store (SQL Server 2005)",
            "SSIS package store (SQL Server 2008)",
            "SSIS package store (SQL Server 2012)",
            "SSIS package store (SQL Server 2014)",
            "SSIS package store (SQL Server 2016)",
            "SSIS package store (SQL Server 2017)",
            "SSIS package store (SQL Server 2019)",
            "SQL Server",
            "SSISDB catalog",
            "SSIS project file"});
            this.cmbPackageLocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPackageLocation.Size = new System.Drawing.Size(232, 20);
            this.cmbPackageLocation.TabIndex = 5;
            this.cmbPackageLocation.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cmbPackageLocation_EditValueChanging);
            // 
            // lblPackageLocation
            // 
            this.lblPackageLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPackageLocation.Appearance.Options.UseFont = true;
            this.lblPackageLocation.Location = new System.Drawing.Point(4, 0);
            this.lblPackageLocation.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.lblPackageLocation.Name = "lblPackageLocation";
            this.lblPackageLocation.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.lblPackageLocation.Size = new System.Drawing.Size(44, 19);
            this.lblPackageLocation.TabIndex = 0;
            this.lblPackageLocation.Text = "Location:";
            // 
            // AxIntegrationServices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.tlpIntegrationServicesMain);
            this.Name = "AxIntegrationServices";
            this.Size = new System.Drawing.Size(459, 249);
            ((System.ComponentModel.ISupportInitialize)(this.riTxtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtPackage)).EndInit();
            this.tlpIntegrationServicesMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navframeMain)).EndInit();
            this.navframeMain.ResumeLayout(false);
            this.pagePackageFilesOrFileSystem.ResumeLayout(false);
            this.tlpPackages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gexFilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.pageSsisPackageStore.ResumeLayout(false);
            this.panelServer.ResumeLayout(false);
            this.panelServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSsisServerPackage.Properties)).EndInit();
            this.pageSqlServer.ResumeLayout(false);
            this.pageProjectFile.ResumeLayout(false);
            this.panelPath.ResumeLayout(false);
            this.panelPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtProjectPath.Properties)).EndInit();
            this.panelLocation.ResumeLayout(false);
            this.panelLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPackageLocation.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
