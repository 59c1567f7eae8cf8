/*
 * Turns the package-selection switches of the command line into package lists on SSIS connection
 * objects. The sources are file or folder paths, an SSIS server, a SQL Server, an SSISDB catalog
 * and a project file. Each Init method first replaces conn.Packages with an empty list and returns
 * at once if its switch was not applied. Otherwise it parses the switch text, sets server, login
 * or file details on the connection, and adds one Package per named entity. Malformed values end
 * in a CliException carrying a CliCodes value or a numeric code, and the connection may already be
 * partly filled when that happens. ParseDottedSwitch, used by the server-based parsers, splits
 * dot-separated lists while keeping bracketed text whole.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Shared.Engine.SSIS;

namespace SelsaRen.Diff.Shared.Cli
{
    class SSISDatasourceSwitchSet
    {
        #region Local constants

        /// <summary>
        /// Message for a malformed switch value: {0} is the value and {1} the name under which the
        /// switch was applied.
        /// </summary>
        private const string IncorrectSwitchFormatFmt = "The value {0} for switch {1} is invalid";

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="includeSsisPackages"></param>
        /// <param name="includeFilePackages"></param>
        /// <param name="includeSqlServerPackages"></param>
        /// <param name="includeSSISDBCatalogPackages"></param>
        /// <param name="includeSSISProjectPackages"></param>
        public SSISDatasourceSwitchSet(CliStringSwitch includeSsisPackages, CliMultiStringSwitch includeFilePackages,
            CliStringSwitch includeSqlServerPackages, CliStringSwitch includeSSISDBCatalogPackages, CliStringSwitch includeSSISProjectPackages)
        {
            // The switch objects are kept as given and read later by the Init methods and
            // IsDatasourceSpecified.
            SwitchIncludeSsisPackages = includeSsisPackages;
            SwitchIncludeFilePackages = includeFilePackages;
            SwitchIncludeSqlServerPackages = includeSqlServerPackages;
            SwitchIncludeSSISDBCatalogPackages = includeSSISDBCatalogPackages;
            SwitchIncludeSSISProjectPackages = includeSSISProjectPackages;
        }
        #endregion

        #region Properties

        public CliStringSwitch SwitchIncludeSsisPackages { get; set; }

        public CliMultiStringSwitch SwitchIncludeFilePackages { get; set; }

        public CliStringSwitch SwitchIncludeSqlServerPackages { get; set; }

        public CliStringSwitch SwitchIncludeSSISDBCatalogPackages { get; set; }

        public CliStringSwitch SwitchIncludeSSISProjectPackages { get; set; }
        
        #endregion

        /// <summary>
        /// True when at least one of the five package sources was given on the command line.
        /// </summary>
        public bool IsDatasourceSpecified()
        {
            return SwitchIncludeSsisPackages.IsApplied ||
                    SwitchIncludeFilePackages.IsApplied ||
                    SwitchIncludeSqlServerPackages.IsApplied ||
                    SwitchIncludeSSISDBCatalogPackages.IsApplied ||
                    SwitchIncludeSSISProjectPackages.IsApplied;
        }

        /// <summary>
        /// Fills a file connection from the multi-value file switch. Each value is a file, a folder
        /// or a wildcard pattern, optionally followed by ':' and a value that is passed to every
        /// Package built from that entry.
        /// </summary>
        public void InitPackageFiles(FileSSISConnection conn)
        {
            // Reset before the IsApplied check, so an unused switch leaves the connection with an
            // empty, non-null list; every Init method below does the same.
            conn.Packages = new List<Package>();

            if (!SwitchIncludeFilePackages.IsApplied)
                return;

            // The multi-value switch holds its entries as a string array, one per path given.
            var switchValue = SwitchIncludeFilePackages.Value as string[];
            var success = true;
            foreach (var packageFilePath in switchValue)
            {
                // Verify whether the path contains package guid value 
                var entitySeparatorIndex = packageFilePath.LastIndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                var packageFile = packageFilePath;
                var entityValue = string.Empty;
                // Only a colon past index 1 counts as the separator, so the drive colon of an
                // absolute path is kept. 'C:\p\a.dtsx:X' splits into 'C:\p\a.dtsx' and 'X', while
                // in 'C:\p\a.dtsx' the last colon is at index 1, so the path stays whole.
                if (entitySeparatorIndex != -1 && entitySeparatorIndex > 1)
                {
                    entityValue = packageFilePath.Substring(entitySeparatorIndex + 1);
                    packageFile = packageFilePath.Substring(0, entitySeparatorIndex);
                }

                // Get all packages in folder
                string[] files;
                // A '*' or '?' anywhere selects pattern mode: the file-name part becomes the
                // search pattern and the directory part the folder searched. For example,
                // 'C:\p\*.dtsx' lists the matching files directly inside C:\p.
                if (packageFile.Contains("*") || packageFile.Contains("?"))
                {
                    try
                    {
                        // Any exception while splitting the path or listing the folder, such as a
                        // missing folder, is reported as an invalid value of this switch instead
                        // of being passed on.
                        var filter = Path.GetFileName(packageFile);
                        files = Directory.GetFiles(Path.GetDirectoryName(packageFile), filter);
                    }
                    catch (Exception)
                    {
                        var message = string.Format(CultureInfo.CurrentCulture,
                            Shared.Properties.CliStrings.SwitchHasIncorrectValue, SwitchIncludeFilePackages.DisplayName);

                        throw new CliException(CliCodes.INVALID_SWITCH_VALUE, message);
                    }
                }
                else if (Directory.Exists(packageFile))
                    files = Directory.GetFiles(packageFile);
                else if (File.Exists(packageFile))
                    files = new string[] { packageFile };
                else
                {
                    // Neither a pattern, an existing folder nor an existing file: reported with
                    // CliCodes.NO_FILE, naming both switch names and the path without its ':'
                    // suffix.
                    var message = string.Format(CultureInfo.CurrentCulture,
                        "The file or directory '{2}' specified in the switch /{0} (/{1}) is invalid or does not exist",
                        SwitchIncludeFilePackages.ShortName, SwitchIncludeFilePackages.FullName, packageFile);

                    throw new CliException(CliCodes.NO_FILE, message);
                }

                // A folder contributes every file directly inside it, whatever its extension, and
                // each file gets the same suffix value.
                foreach (var file in files)
                {
                    Package package;
                    // Each listed file is checked again. A missing one raises code 7 and stops
                    // processing, leaving the packages added so far on the connection.
                    if (!File.Exists(file))
                    {
                        var message = string.Format(CultureInfo.CurrentCulture,
                            "The file '{2}' specified in the switch /{0}(/{1}) does not exist", SwitchIncludeFilePackages.ShortName,
                            SwitchIncludeFilePackages.FullName, file);

                        throw new CliException(7, message);
                    }

                    package = new Package(conn, file, null, true, entityValue);
                    conn.Packages.Add(package);
                }
            }

            if (!success)
            {
                string message = string.Format(CultureInfo.CurrentCulture, IncorrectSwitchFormatFmt,
                    string.Join(".", switchValue), SwitchIncludeFilePackages.AppliedName);

                throw new CliException(CliCodes.INVALID_SWITCH_VALUE, message);
            }
        }

        /// <summary>
        /// Parses 'server[:version].package[.package...]'. For example, 'srv:sql2014.PkgA.[My.Pkg]'
        /// gives server 'srv', version SQL2014 and packages 'PkgA' and 'My.Pkg'.
        /// </summary>
        public void InitSsisPackages(SSISServerSSISConnection conn)
        {
            conn.Packages = new List<Package>();

            if (!SwitchIncludeSsisPackages.IsApplied)
                return;

            string switchValue = SwitchIncludeSsisPackages.StringValue;
            bool success = true;

            // Element 0 is the server with its optional version, and every later element is a
            // package name; brackets let a name contain dots.
            var dotArray = ParseDottedSwitch(switchValue);
            // A value with no package part or an empty server is rejected.
            if (dotArray.Length < 2 || dotArray[0].Length == 0)
            {
                success = false;
            }

            // ParseDottedSwitch always returns at least one element, so index 0 exists even when
            // the check above failed.
            var server = dotArray[0];

            /// default SSIS version is SQL 2008
            var ssisVersion = SsisVersion.SQL2008;
            /// check is SSIS version passed with the server, e.g. MyServer:SQL2008
            var colonPieces = server.Split(':');
            // More than one colon, or nothing before the colon, makes the value invalid; a server
            // with no colon keeps the default version.
            if (colonPieces.Length > 2 || colonPieces[0].Length == 0)
                success = false;
            if (success)
            {
                server = colonPieces[0];
                if (colonPieces.Length == 2)
                {
                    // The version name is compared after lower-casing with the current culture, so
                    // 'SQL2012' and 'sql2012' match. Any other name marks the value invalid, but
                    // the steps below still run before the exception is thrown.
                    switch (colonPieces[1].ToLower(Thread.CurrentThread.CurrentCulture))
                    {
                        case "sql2005":
                            ssisVersion = SsisVersion.SQL2005; break;
                        case "sql2008":
                            ssisVersion = SsisVersion.SQL2008; break;
                        case "sql2012":
                            ssisVersion = SsisVersion.SQL2012; break;
                        case "sql2014":
                            ssisVersion = SsisVersion.SQL2014; break;
                        case "sql2016":
                            ssisVersion = SsisVersion.SQL2016; break;
                        case "sql2017":
                            ssisVersion = SsisVersion.SQL2017; break;
                        case "sql2019":
                            ssisVersion = SsisVersion.SQL2019; break;
                        default:
                            success = false; break;
                    }
                }
                // Server and version are stored before the package names are checked, so they stay
                // on the connection if the value is rejected below.
                conn.ServerVersion = ssisVersion;

                conn.Server = server;

                for (int i = 1; i < dotArray.Length; i++)
                {
                    // An empty element, produced by two dots in a row or a trailing dot, stops the
                    // loop and marks the value invalid.
                    if (dotArray[i].Length == 0)
                    {
                        success = false;
                        break;
                    }

                    // Text from the first colon on is dropped from a package name, so 'PkgA:X'
                    // adds a package named 'PkgA'.
                    var entitySeparatorIndex = dotArray[i].IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                    var entityValue = entitySeparatorIndex == -1 ? dotArray[i] : dotArray[i].Substring(0, entitySeparatorIndex);

                    conn.Packages.Add(new Package(conn, entityValue, null, true));
                }
            }

            // Every failure in this method ends here with one CliException that quotes the full
            // switch value.
            if (!success)
            {
                string message = string.Format(CultureInfo.CurrentCulture, IncorrectSwitchFormatFmt,
                    switchValue, SwitchIncludeSsisPackages.AppliedName);

                throw new CliException(CliCodes.INVALID_SWITCH_VALUE, message);
            }
        }

        /// <summary>
        /// Reads the server packages switch and parses it the same way as
        /// InitSSISDBCatalogPackages.
        /// </summary>
        public void InitSqlServerPackages(SQLServerSSISConnection conn)
        {
            conn.Packages = new List<Package>();

            if (!SwitchIncludeSqlServerPackages.IsApplied)
                return;

            // Expected form is 'server[.login.password]:package[.package...]', with the server
            // optionally in brackets.
            var switchValue = SwitchIncludeSqlServerPackages.StringValue;
            var success = true;

            // Inside the try, each malformed case throws ApplicationException only to reach the
            // catch below, which leads to the same CliException as an empty package element.
            try
            {
                var login = string.Empty;
                var password = string.Empty;

                /// Dissect sever and login parameters
                var loginLevelSeparatorIndex = switchValue.LastIndexOf(":", StringComparison.Ordinal);
                // A value without any colon has no package list and is rejected.
                if (loginLevelSeparatorIndex == -1)
                {
                    success = false;
                    throw new ApplicationException();
                }

                // The first colon splits the server part from the package list. In
                // 'srv.sa.pw:PkgA.PkgB' the server part is 'srv.sa.pw' and the package list is
                // 'PkgA.PkgB'.
                var serverSeparatorIndex = switchValue.IndexOf(":", StringComparison.Ordinal);
                var serverAndLogin = switchValue.Substring(0, serverSeparatorIndex);

                string server;
                // A bracketed server runs to the first ']', so it may contain dots, and the login
                // part is read from the text after the bracket; an opening bracket without ']' is
                // rejected.
                if (serverAndLogin.StartsWith("[", StringComparison.Ordinal))
                {
                    var correspondingBracePosition = serverAndLogin.IndexOf("]", StringComparison.Ordinal);
                    if (correspondingBracePosition != -1)
                    {
                        /// get server name
                        server = serverAndLogin.Substring(1, correspondingBracePosition - 1);
                        // Keeps only the text after ']', for example '.sa.pw' from
                        // '[my.srv].sa.pw', which is then read for login and password like the
                        // unbracketed form.
                        serverAndLogin = serverAndLogin.Substring(correspondingBracePosition + 1);

                        var firstLoginSeparator = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
                        var lastLoginSeparator = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);
                        // Login and password are read only when this text holds at least two dots;
                        // with fewer, no login is set and the connection becomes trusted.
                        if (firstLoginSeparator != -1 && firstLoginSeparator < lastLoginSeparator)
                        {
                            // Everything after the first dot is split at its next dot, with the
                            // login before it and the password after. A password may therefore
                            // contain dots: 'sa.p.w' gives login 'sa' and password 'p.w'.
                            var loginPassword = serverAndLogin.Substring(firstLoginSeparator + 1);
                            var secondLoginSeparator = loginPassword.IndexOf(".", StringComparison.Ordinal);
                            if (secondLoginSeparator != -1)
                            {
                                /// get login & password
                                login = loginPassword.Substring(0, secondLoginSeparator);
                                password = loginPassword.Substring(secondLoginSeparator + 1);

                                // A password without a login is rejected, while a login with an
                                // empty password, as in '[srv].sa.:Pkg', is accepted.
                                if (login.Length == 0 && password.Length > 0)
                                {
                                    success = false;
                                    throw new ApplicationException();
                                }
                            }
                            else if (loginPassword.Length > 0)
                            {
                                /// empty login & password
                                password = loginPassword;
                            }
                            else
                            {
                                success = false;
                                throw new ApplicationException();
                            }
                        }
                    }
                    else
                    {
                        success = false;
                        throw new ApplicationException();
                    }
                }
                else
                {
                    // An unbracketed server name ends at the first dot. 'srv' alone gives a
                    // trusted connection to srv, and 'srv.sa.pw' gives server 'srv', login 'sa'
                    // and password 'pw'.
                    var firstLoginSeparator = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
                    var lastLoginSeparator = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);

                    /// get server
                    if (firstLoginSeparator == -1)
                        server = serverAndLogin;
                    else
                    {
                        server = serverAndLogin.Substring(0, firstLoginSeparator);

                        // With exactly one dot, as in 'srv.sa', only 'srv' is used and the text
                        // after the dot is ignored.
                        if (firstLoginSeparator < lastLoginSeparator)
                        {
                            var loginPassword = serverAndLogin.Substring(firstLoginSeparator + 1);
                            var secondLoginSeparator = loginPassword.IndexOf(".", StringComparison.Ordinal);
                            if (secondLoginSeparator != -1)
                            {
                                /// get login & password
                                login = loginPassword.Substring(0, secondLoginSeparator);
                                password = loginPassword.Substring(secondLoginSeparator + 1);

                                // Same rule as for bracketed servers: an empty login with a
                                // non-empty password fails, as in 'srv..pw:Pkg'.
                                if (login.Length == 0 && password.Length > 0)
                                {
                                    success = false;
                                    throw new ApplicationException();
                                }
                            }
                            else if (loginPassword.Length > 0)
                            {
                                /// empty login & password
                                password = loginPassword;
                            }
                            else
                            {
                                success = false;
                                throw new ApplicationException();
                            }
                        }
                    }
                }

                /// crop server and login parameters
                switchValue = switchValue.Substring(serverSeparatorIndex + 1);

                // From here switchValue holds only the package list, so a failure found later
                // shows just that part in the message.
                var dotArray = ParseDottedSwitch(switchValue);
                conn.SqlServer.ServerName = server;
                // An empty login and password select a trusted connection. 'srv..:Pkg' also ends
                // up here, because it yields an empty login and an empty password.
                if (String.IsNullOrEmpty(login) && String.IsNullOrEmpty(password))
                    conn.SqlServer.TrustedConnection = true;
                else
                {
                    conn.SqlServer.TrustedConnection = false;
                    conn.SqlServer.Login = login;
                    conn.SqlServer.Password = password;
                }

                // Every package element must be non-empty, and text from its first colon on is
                // dropped, as in InitSsisPackages.
                foreach (var entity in dotArray)
                {
                    if (entity.Length == 0)
                    {
                        success = false;
                        break;
                    }

                    var separatorIndex = entity.IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                    var entityValue = separatorIndex == -1 ? entity : entity.Substring(0, separatorIndex);

                    conn.Packages.Add(new Package(conn, entityValue, null, true));
                }
            }
            catch (ApplicationException)
            {
                success = false; // let's include  ApplicationException as failure... 
            }

            if (!success)
            {
                // Formatted with the invariant culture, unlike the messages of InitPackageFiles
                // and InitSsisPackages.
                string message = string.Format(CultureInfo.InvariantCulture,
                    IncorrectSwitchFormatFmt, switchValue, SwitchIncludeSqlServerPackages.AppliedName);

                throw new CliException(CliCodes.INVALID_SWITCH_VALUE, message);
            }
        }

        /// <summary>
        /// Init SSIS catalog packages
        /// </summary>
        /// <param name="conn">SSISDBCatalog connection</param>
        public void InitSSISDBCatalogPackages(SSISDBCatalogSSISConnection conn)
        {
            conn.Packages = new List<Package>();

            if (!SwitchIncludeSSISDBCatalogPackages.IsApplied)
                return;

            // Uses the same format, rules and failure path as InitSqlServerPackages; only the
            // connection type and the switch read differ.
            string switchValue = SwitchIncludeSSISDBCatalogPackages.StringValue;
            bool success = true;

            try
            {
                string login = string.Empty;
                string password = string.Empty;

                /// Dissect sever and login parameters
                var loginLevelSeparatorIndex = switchValue.LastIndexOf(":", StringComparison.Ordinal);
                if (loginLevelSeparatorIndex == -1)
                {
                    success = false;
                    throw new ApplicationException();
                }

                int serverSeparatorIndex = switchValue.IndexOf(":", StringComparison.Ordinal);
                string serverAndLogin = switchValue.Substring(0, serverSeparatorIndex);

                string server;
                // A bracketed server ends at the first ']' and may contain dots; without a ']' the
                // value is rejected.
                if (serverAndLogin.StartsWith("[", StringComparison.Ordinal))
                {
                    var correspondingBracePosition = serverAndLogin.IndexOf("]", StringComparison.Ordinal);
                    if (correspondingBracePosition != -1)
                    {
                        /// get server name
                        server = serverAndLogin.Substring(1, correspondingBracePosition - 1);
                        serverAndLogin = serverAndLogin.Substring(correspondingBracePosition + 1);

                        var firstLoginSeparator = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
                        var lastLoginSeparator = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);
                        // Login and password are read only after at least two dots, split at the
                        // second dot, so the password may itself contain dots.
                        if (firstLoginSeparator != -1 && firstLoginSeparator < lastLoginSeparator)
                        {
                            var loginPassword = serverAndLogin.Substring(firstLoginSeparator + 1);
                            var secondLoginSeparator = loginPassword.IndexOf(".", StringComparison.Ordinal);
                            if (secondLoginSeparator != -1)
                            {
                                /// get login & password
                                login = loginPassword.Substring(0, secondLoginSeparator);
                                password = loginPassword.Substring(secondLoginSeparator + 1);

                                if (login.Length == 0 && password.Length > 0)
                                {
                                    success = false;
                                    throw new ApplicationException();
                                }
                            }
                            else if (loginPassword.Length > 0)
                            {
                                /// empty login & password
                                password = loginPassword;
                            }
                            else
                            {
                                success = false;
                                throw new ApplicationException();
                            }
                        }
                    }
                    else
                    {
                        success = false;
                        throw new ApplicationException();
                    }
                }
                else
                {
                    var firstLoginSeparator = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
                    var lastLoginSeparator = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);

                    /// get server
                    if (firstLoginSeparator == -1)
                        server = serverAndLogin;
                    else
                    {
                        server = serverAndLogin.Substring(0, firstLoginSeparator);

                        // With exactly one dot after the server name, the text after it is ignored
                        // and the connection stays trusted.
                        if (firstLoginSeparator < lastLoginSeparator)
                        {
                            var loginPassword = serverAndLogin.Substring(firstLoginSeparator + 1);
                            var secondLoginSeparator = loginPassword.IndexOf(".", StringComparison.Ordinal);
                            if (secondLoginSeparator != -1)
                            {
                                /// get login & password
                                login = loginPassword.Substring(0, secondLoginSeparator);
                                password = loginPassword.Substring(secondLoginSeparator + 1);

                                if (login.Length == 0 && password.Length > 0)
                                {
                                    success = false;
                                    throw new ApplicationException();
                                }
                            }
                            else if (loginPassword.Length > 0)
                            {
                                /// empty login & password
                                password = loginPassword;
                            }
                            else
                            {
                                success = false;
                                throw new ApplicationException();
                            }
                        }
                    }
                }

                /// crop server and login parameters
                switchValue = switchValue.Substring(serverSeparatorIndex + 1);

                // From here switchValue holds only the package list, which is what the error
                // message shows if a package element is empty.
                var dotArray = ParseDottedSwitch(switchValue);
                conn.SqlServer.ServerName = server;
                // An empty login and password select a trusted connection; otherwise both are
                // stored on conn.SqlServer.
                if (String.IsNullOrEmpty(login) && String.IsNullOrEmpty(password))
                    conn.SqlServer.TrustedConnection = true;
                else
                {
                    conn.SqlServer.TrustedConnection = false;
                    conn.SqlServer.Login = login;
                    conn.SqlServer.Password = password;
                }

                // An empty package element fails the value, and text from the first colon of each
                // element is dropped.
                foreach (var entity in dotArray)
                {
                    if (entity.Length == 0)
                    {
                        success = false;
                        break;
                    }

                    var separatorIndex = entity.IndexOf(":", StringComparison.CurrentCultureIgnoreCase);
                    var entityValue = separatorIndex == -1 ? entity : entity.Substring(0, separatorIndex);

                    conn.Packages.Add(new Package(conn, entityValue, null, true));
                }
            }
            catch (ApplicationException )
            {
                success = false; // let's include  ApplicationException as failure... 
            }

            // The message shows the full value when the server part failed, or only the package
            // list when a package element was empty.
            if (!success)
            {
                string message = string.Format(CultureInfo.InvariantCulture, 
                    IncorrectSwitchFormatFmt, switchValue, SwitchIncludeSSISDBCatalogPackages.AppliedName);

                throw new CliException(CliCodes.INVALID_SWITCH_VALUE, message);
            }

        }

        /// <summary>
        /// Init file-based SSIS project packages
        /// </summary>
        /// <param name="conn">SSIS project connection</param>
        public void InitSSISProjectPackages(SSISProjectConnection conn)
        {
            conn.Packages = new List<Package>();

            if (!SwitchIncludeSSISProjectPackages.IsApplied)
                return;

            // The switch value is used unchanged as the project file path, and
            // ReloadPackagesList(true) reads the packages from it.
            conn.ProjectFile = SwitchIncludeSSISProjectPackages.StringValue;
            try
            {
                if (!conn.ReloadPackagesList(true))
                {
                    // A non-empty conn.ErrorMessage becomes the text of the exception raised here,
                    // with a generic message used otherwise.
                    if (conn.ErrorMessage.Length > 0)
                        throw new CliException(15, conn.ErrorMessage);
                    else
                        throw new CliException(
                            15, 
                            String.Format(CultureInfo.CurrentCulture, "Connection to project file '{0}' failed.", conn.ProjectFile));
                }
            }
            catch (Exception exc)
            {
                // This catch also receives the CliException thrown just above, so the caller
                // always gets code 15 with the generic message, and the exception it replaces is
                // only written to the log.
                Logger.Exception(exc);
                throw new CliException(
                    15,
                    String.Format(CultureInfo.CurrentCulture, "Connection to project file '{0}' failed.", conn.ProjectFile));
            }
        }

        /// <summary>
        /// States of ParseDottedSwitch: Normal splits at dots, while InBrackets keeps every
        /// character until ']'.
        /// </summary>
        private enum ParserDottedSwitchStates
        {
            Normal, InBrackets
        }

        /// <summary>
        /// Splits a dot-separated value into elements, dropping the bracket characters and keeping
        /// dots inside brackets. For example, 'srv.[a.b].c' gives 'srv', 'a.b' and 'c'. Empty input
        /// gives one empty element, and a ']' outside brackets is kept as text.
        /// </summary>
        static private string[] ParseDottedSwitch(string dotSwitch)
        {
            var states = ParserDottedSwitchStates.Normal;
            string element = String.Empty;
            List<string> result = new List<string>();

            foreach (var ch in dotSwitch)
            {
                var chAsString = ch.ToString();
                switch (states)
                {
                    case ParserDottedSwitchStates.Normal:
                        // A dot outside brackets ends the current element, so two dots in a row,
                        // or a trailing dot, produce an empty element.
                        if (ch == '.')
                        {
                            result.Add(element);
                            element = string.Empty;
                        }
                        else if (ch == '[')
                            states = ParserDottedSwitchStates.InBrackets;
                        else
                            element += chAsString;
                        break;
                    // Inside brackets only ']' is special: a further '[' is kept as text, and a
                    // bracket that is never closed keeps the rest of the value in the current
                    // element.
                    case ParserDottedSwitchStates.InBrackets:
                        if (ch == ']')
                            states = ParserDottedSwitchStates.Normal;
                        else
                            element += chAsString;
                        break;
                    default: break;
                }
            }

            // The text after the last dot is always added, so the result always has at least one
            // element.
            result.Add(element);
            return result.ToArray();
        }
    }
}
