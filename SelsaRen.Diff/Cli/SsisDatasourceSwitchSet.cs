/*
 * Turns the command-line switches that name SSIS package sources into package lists on SSIS
 * connection objects. Each Init method first gives the connection an empty Packages list and
 * returns at once if its switch was not applied. Otherwise it parses the switch value, sets server
 * and login details, adds one Package per named item, and reports malformed or missing input as a
 * CliException with an error code. The SSIS-instance, SQL Server and SSISDB catalog forms split
 * package lists with ParseDottedSwitch, where dots separate parts and square brackets protect dots
 * inside a part. The project form hands the file path to the connection to load.
 * IsDatasourceSpecified tells whether any of the five switches was given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Cli;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Properties;

namespace SelsaRen.Diff.Cli
{
	/// <summary>
	/// Helper class that helps operations over SSIS switches
	/// (mostly processing and checking switch format)
	/// </summary>
	internal class SSISDatasourceSwitchSet
	{
		/// <summary>
		/// {0} is the raw switch text and {1} the name the switch was applied under.
		/// </summary>
		const string IncorrectSwitchFormatFmt = "The value {0} for switch {1} is invalid";

		public SSISDatasourceSwitchSet(CliStringSwitch includeSsisPackages,
			CliMultiStringSwitch includeFilePackages,
			CliStringSwitch includeSqlServerPackages,
			CliStringSwitch includeSSISDBCatalogPackages,
			CliStringSwitch includeSSISProjectPackages)
		{
			SwitchIncludeSsisPackages = includeSsisPackages;
			SwitchIncludeFilePackages = includeFilePackages;
			SwitchIncludeSqlServerPackages = includeSqlServerPackages;
			SwitchIncludeSSISDBCatalogPackages = includeSSISDBCatalogPackages;
			SwitchIncludeSSISProjectPackages = includeSSISProjectPackages;
		}
		public CliStringSwitch SwitchIncludeSsisPackages { get; set; }
		public CliMultiStringSwitch SwitchIncludeFilePackages { get; set; }
		public CliStringSwitch SwitchIncludeSqlServerPackages { get; set; }
		public CliStringSwitch SwitchIncludeSSISDBCatalogPackages { get; set; }
		public CliStringSwitch SwitchIncludeSSISProjectPackages { get; set; }

		/// <summary>
		/// True when at least one of the five source switches was given on the command line.
		/// </summary>
		public bool IsDatasourceSpecified()
		{
			return SwitchIncludeSsisPackages.IsApplied 
				||	SwitchIncludeFilePackages.IsApplied
				||	SwitchIncludeSqlServerPackages.IsApplied
				||	SwitchIncludeSSISDBCatalogPackages.IsApplied
				||	SwitchIncludeSSISProjectPackages.IsApplied;
		}

		/// <summary>
		/// Resolves each value of the multi-value file switch to one or more package files. Every
		/// file gets a Package built with the version taken from its own value.
		/// </summary>
		public void InitPackageFiles(FileSSISConnection conn)
		{
			// The list is replaced before the applied check, so an unapplied switch leaves the
			// connection with an empty list rather than an earlier one.
			conn.Packages = new List<Package>();

			if (!SwitchIncludeFilePackages.IsApplied)
			{
				return;
			}

			string[] filenames = (string[]) SwitchIncludeFilePackages.Value;
			foreach (string s in filenames)
			{
				string fileName = s;
				string defaultVersion = String.Empty;
				// An optional ":version" suffix is cut at the last colon, but only when that colon
				// is past index 1, so a drive letter is not read as a version. "C:\p\a.dtsx:2"
				// gives file "C:\p\a.dtsx" and version "2", while "C:\p\a.dtsx" keeps its whole
				// path.
				int indexColon = fileName.LastIndexOf(":", System.StringComparison.CurrentCultureIgnoreCase);
				if (indexColon != -1)
				{
					if (indexColon > 1)
					{
						defaultVersion = fileName.Substring(indexColon+1);
						fileName = fileName.Substring(0, indexColon);
					}
				}
				string[] files;
				// With * or ? the last path segment is the search pattern and the rest must be a
				// directory. Any failure while listing is reported as an incorrect value for the
				// switch.
				if (fileName.Contains("*") || fileName.Contains("?"))
				{
					try
					{
						string wildfilename = Path.GetFileName(fileName);
						files = Directory.GetFiles(Path.GetDirectoryName(fileName), wildfilename);
					}
					catch (Exception)
					{
						string message = string.Format(CultureInfo.CurrentCulture, CliStrings.SwitchHasIncorrectValue,
							SwitchIncludeFilePackages.DisplayName);

						throw new CliException((int)CliErrorCodes.InvalidParameterFormat, message);
					}
				}
				else
				{
					// A directory contributes every file directly inside it, with no filter. A
					// plain path must name an existing file, otherwise the error code is
					// SpecifiedSwitchFileNotFound.
					if (Directory.Exists(fileName))
					{
						files = Directory.GetFiles(fileName);
					}
					else
					{
						if (File.Exists(fileName))
						{
							files = new[] 
							{
								fileName
							};
						}
						else
						{
							string message = string.Format(CultureInfo.CurrentCulture,
								"The file or directory '{2}' specified in the switch /{0} (/{1}) is invalid or does not exist",
								SwitchIncludeFilePackages.ShortName, SwitchIncludeFilePackages.FullName, fileName);

							throw new CliException((int)CliErrorCodes.SpecifiedSwitchFileNotFound, message);
						}
					}
				}

				foreach (string file in files)
				{
					// Each resolved file is checked again before its Package is created. Packages
					// from earlier values stay in the list if a later one fails.
					if (!File.Exists(file))
					{
						string message = string.Format(CultureInfo.CurrentCulture,
							"The file '{2}' specified in the switch /{0}(/{1}) does not exist",
							SwitchIncludeFilePackages.ShortName, SwitchIncludeFilePackages.FullName, file);

						throw new CliException((int)CliErrorCodes.InvalidParameterFormat, message);
					}

					var package = new Package(conn, file, null, true, defaultVersion);
					conn.Packages.Add(package);
				}
				
			}
		}

		// SSIS Instance
		public void InitSsisPackages(SSISServerSSISConnection conn)
		{
			// Parses server[:version].package.package..., so "MYSRV:sql2012.Pkg1.Pkg2" gives
			// server MYSRV, version Sql2012 and packages Pkg1 and Pkg2. A server name containing
			// dots must be bracketed, as in "[srv.corp].Pkg1".
			conn.Packages = new List<Package>();

			if (!SwitchIncludeSsisPackages.IsApplied)
			{
				return;
			}

			string argument = SwitchIncludeSsisPackages.StringValue;

			bool switchEvaluatingResult = true;
			
			// Brackets are removed here, so the server part reaching the colon split is plain text
			// such as "srv.corp:sql2012".
			string[] connectionAndPackageParams = ParseDottedSwitch(argument);
			// Without a package part or with an empty server the value is reported as invalid.
			if (connectionAndPackageParams.Length < 2 || connectionAndPackageParams[0].Length == 0)
			{
				switchEvaluatingResult = false;
			}	

			if (switchEvaluatingResult)
			{
				// Parse the server value
				string connectionString = connectionAndPackageParams[0];
				// Used when the server part has no ":version".
				var serverVersion = SsisVersion.Sql2008;
				string[] v = connectionString.Split(new[]{':'});
				// More than one colon in the server part is invalid, and so is nothing before the
				// colon, as in ":sql2012".
				if (v.Length > 2 || v[0].Length == 0)
				{
					switchEvaluatingResult = false;
				}

				if (switchEvaluatingResult)
				{
					connectionString = v[0];
					
					if (v.Length == 2)
					{
						// The name is lower-cased before matching, so "SQL2014" and "sql2014" both
						// match; any other name fails the switch.
						switch (v[1].ToLower(System.Threading.Thread.CurrentThread.CurrentCulture))
						{
							case "sql2005":
								serverVersion = SsisVersion.Sql2005;
								break;
							case "sql2008":
								serverVersion = SsisVersion.Sql2008;
								break;
							case "sql2012":
								serverVersion = SsisVersion.Sql2012;
								break;
							case "sql2014":
								serverVersion = SsisVersion.Sql2014;
								break;
							case "sql2016":
								serverVersion = SsisVersion.Sql2016;
								break;
							case "sql2017":
								serverVersion = SsisVersion.Sql2017;
								break;
							case "sql2019":
								serverVersion = SsisVersion.Sql2019;
								break;
							default:
								switchEvaluatingResult = false;
								break;
						}
					}

					// Server, version and packages are still stored when the version name was
					// rejected; the exception comes only after this block.
					conn.ServerVersion = serverVersion;
					conn.Server = connectionString;
					
					// Parse the files
					for (int i = 1; i < connectionAndPackageParams.Length; i++)
					{
						// An empty part, such as the one from a trailing dot in "srv.Pkg1.", stops
						// parsing and fails the switch. Packages already added stay on the
						// connection.
						if (connectionAndPackageParams[i].Length == 0)
						{
							switchEvaluatingResult = false;
							break;
						}

						// Any text after a colon in a package part is dropped; only the path
						// before it becomes the Package.
						int indexColon = connectionAndPackageParams[i].IndexOf(":", System.StringComparison.CurrentCultureIgnoreCase);
						string packagePath = indexColon == -1
						                          ? connectionAndPackageParams[i]
						                          : connectionAndPackageParams[i].Substring(0, indexColon);

						conn.Packages.Add(new Package(conn, packagePath, null, true));
					}
				}
			}

			if (!switchEvaluatingResult)
			{
				// The message quotes the whole switch value as given.
				string message = string.Format(CultureInfo.CurrentCulture, IncorrectSwitchFormatFmt,
					argument,
					SwitchIncludeSsisPackages.AppliedName);
				throw new CliException((int) CliErrorCodes.InvalidParameterFormat, message);
			}
		}

		// SQL Server
		public void InitSqlServerPackages(SQLServerSSISConnection conn)
		{
			// Parses server[.login.password]:package.package..., so "srv.sa.secret:Pkg1.Pkg2"
			// gives server srv, login sa, password secret and packages Pkg1 and Pkg2. Each
			// validation failure throws ApplicationException, which the catch below turns into the
			// shared invalid-format CliException.
			conn.Packages = new List<Package>();

			if (!SwitchIncludeSqlServerPackages.IsApplied)
			{
				return;
			}

			string argument = SwitchIncludeSqlServerPackages.StringValue;

			bool switchEvaluatingResult = true;

			try
			{
				string userName = string.Empty;
				string password = string.Empty;

				// Check for the packages part
				int indexLastColon = argument.LastIndexOf(":", StringComparison.Ordinal);
				// Only the first colon splits server from packages, so credentials cannot contain
				// a colon. Both indexes are -1 exactly when there is no colon, which makes the
				// packages part required.
				int indexFirstColon = argument.IndexOf(":", StringComparison.Ordinal);
				if (indexLastColon == -1)
				{
					switchEvaluatingResult = false;
					throw new ApplicationException();
				}

				// Verify the server value
				var serverAndLogin = argument.Substring(0, indexFirstColon);
				string serverName;
				if (serverAndLogin.StartsWith("[", StringComparison.Ordinal))
				{
					// A bracketed server name runs to the first ']' and may contain dots, as in
					// "[srv.corp].sa.secret". The text after ']' is then searched for credentials.
					int indexBracket = serverAndLogin.IndexOf("]", StringComparison.Ordinal);
					if (indexBracket != -1)
					{
						serverName = serverAndLogin.Substring(1, indexBracket - 1);
						serverAndLogin = serverAndLogin.Substring(indexBracket + 1);

						// Verify if security is used
						int indexFirstDot = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
						int indexLastDot = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);

						// Credentials need at least two dots. The text after the first dot is
						// split at the next dot into login and password, and the password keeps
						// any further dots, so ".sa.pa.ss" gives login sa and password pa.ss.
						if (indexFirstDot != -1 && indexFirstDot < indexLastDot)
						{
							string securityInfo = serverAndLogin.Substring(indexFirstDot + 1);
							int indexMiddleDot = securityInfo.IndexOf(".", StringComparison.Ordinal);
							if (indexMiddleDot != -1)
							{
								userName = securityInfo.Substring(0, indexMiddleDot);
								password = securityInfo.Substring(indexMiddleDot + 1);
								// A password without a login, as in "srv..secret", is rejected. A
								// login with an empty password, as in "srv.sa.", is accepted.
								if (userName.Length == 0 && password.Length > 0)
								{
									switchEvaluatingResult = false;
									throw new ApplicationException();
								}
							}
							else if (securityInfo.Length > 0)
							{
								password = securityInfo;
							}
							else
							{
								switchEvaluatingResult = false;
								throw new ApplicationException();
							}
						}
					}
					else
					{
						switchEvaluatingResult = false;
						throw new ApplicationException();
					}
				}
				else
				{
					// Without brackets the server name ends at the first dot. A single dot, as in
					// "srv.sa", gives no credentials, and the text after it is ignored.
					int indexFirstDot = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
					int indexLastDot = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);
					if (indexFirstDot == -1)
					{
						serverName = serverAndLogin;
					}
					else
					{
						serverName = serverAndLogin.Substring(0, indexFirstDot);

						// Verify if security is used
						if (indexFirstDot < indexLastDot)
						{
							string securityInfo = serverAndLogin.Substring(indexFirstDot + 1);
							int indexMiddleDot = securityInfo.IndexOf(".", StringComparison.Ordinal);
							if (indexMiddleDot != -1)
							{
								userName = securityInfo.Substring(0, indexMiddleDot);
								password = securityInfo.Substring(indexMiddleDot + 1);
								if (userName.Length == 0 && password.Length > 0)
								{
									switchEvaluatingResult = false;
									throw new ApplicationException();
								}
							}
							else if (securityInfo.Length > 0)
							{
								password = securityInfo;
							}
							else
							{
								switchEvaluatingResult = false;
								throw new ApplicationException();
							}
						}
					}
				}

				// From here argument holds only the packages part, so an error found in the
				// package list quotes just that part in the message.
				argument = argument.Substring(indexFirstColon + 1);
				string[] packages = ParseDottedSwitch(argument); 

				conn.SqlServer.ServerName = serverName;
				// With neither a login nor a password the connection is marked trusted; otherwise
				// login and password are stored.
				if (String.IsNullOrEmpty(userName) && String.IsNullOrEmpty(password))
				{
					conn.SqlServer.TrustedConnection = true;
				}
				else
				{
					conn.SqlServer.TrustedConnection = false;
					conn.SqlServer.Login = userName;
					conn.SqlServer.Password = password;
				}

				// Verify the packages part
				foreach (string package in packages)
				{
					// An empty part, for example from "srv:Pkg1..Pkg2", fails the switch. Any
					// ":suffix" on a part is dropped before the Package is created.
					if (package.Length == 0)
					{
						switchEvaluatingResult = false;
						break;
					}

					int indexColon = package.IndexOf(":", System.StringComparison.CurrentCultureIgnoreCase);
					string packagePath = indexColon == -1 ? package : package.Substring(0, indexColon);

					conn.Packages.Add(new Package(conn, packagePath, null, true));
				}
			}
			catch (ApplicationException)
			{
				switchEvaluatingResult = false;
			}
			

			if (!switchEvaluatingResult)
			{
				string message = string.Format(CultureInfo.InvariantCulture,
				                               IncorrectSwitchFormatFmt,
				                               argument,
				                               SwitchIncludeSqlServerPackages.AppliedName);
				throw new CliException((int) CliErrorCodes.InvalidParameterFormat, message);
			}
		}

		// SSISDBCatalog instance
		public void InitSSISDBCatalogPackages(SSISDBCatalogSSISConnection conn)
		{
			// Accepts the same server[.login.password]:package... syntax as InitSqlServerPackages
			// and parses it in the same steps, filling this connection's SqlServer settings and
			// Packages list.
			conn.Packages = new List<Package>();

			if (!SwitchIncludeSSISDBCatalogPackages.IsApplied)
			{
				return;
			}

			string argument = SwitchIncludeSSISDBCatalogPackages.StringValue;

			bool switchEvaluatingResult = true;

			try
			{
				string userName = string.Empty;
				string password = string.Empty;

				// Check for the packages part
				int indexLastColon = argument.LastIndexOf(":", StringComparison.Ordinal);
				int indexFirstColon = argument.IndexOf(":", StringComparison.Ordinal);
				// A value with no colon has no packages part and is rejected.
				if (indexLastColon == -1)
				{
					switchEvaluatingResult = false;
					throw new ApplicationException();
				}

				// Verify the server value
				var serverAndLogin = argument.Substring(0, indexFirstColon);
				string serverName;
				if (serverAndLogin.StartsWith("[", StringComparison.Ordinal))
				{
					int indexBracket = serverAndLogin.IndexOf("]", StringComparison.Ordinal);
					// A '[' with no closing ']' in the server part is rejected.
					if (indexBracket != -1)
					{
						serverName = serverAndLogin.Substring(1, indexBracket - 1);
						serverAndLogin = serverAndLogin.Substring(indexBracket + 1);

						// Verify if security is used
						int indexFirstDot = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
						int indexLastDot = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);

						if (indexFirstDot != -1 && indexFirstDot < indexLastDot)
						{
							string securityInfo = serverAndLogin.Substring(indexFirstDot + 1);
							int indexMiddleDot = securityInfo.IndexOf(".", StringComparison.Ordinal);
							if (indexMiddleDot != -1)
							{
								userName = securityInfo.Substring(0, indexMiddleDot);
								password = securityInfo.Substring(indexMiddleDot + 1);
								if (userName.Length == 0 && password.Length > 0)
								{
									switchEvaluatingResult = false;
									throw new ApplicationException();
								}
							}
							else if (securityInfo.Length > 0)
							{
								password = securityInfo;
							}
							else
							{
								switchEvaluatingResult = false;
								throw new ApplicationException();
							}
						}
					}
					else
					{
						switchEvaluatingResult = false;
						throw new ApplicationException();
					}
				}
				else
				{
					int indexFirstDot = serverAndLogin.IndexOf(".", StringComparison.Ordinal);
					int indexLastDot = serverAndLogin.LastIndexOf(".", StringComparison.Ordinal);
					if (indexFirstDot == -1)
					{
						serverName = serverAndLogin;
					}
					else
					{
						serverName = serverAndLogin.Substring(0, indexFirstDot);

						// Verify if security is used
						if (indexFirstDot < indexLastDot)
						{
							string securityInfo = serverAndLogin.Substring(indexFirstDot + 1);
							int indexMiddleDot = securityInfo.IndexOf(".", StringComparison.Ordinal);
							if (indexMiddleDot != -1)
							{
								userName = securityInfo.Substring(0, indexMiddleDot);
								password = securityInfo.Substring(indexMiddleDot + 1);
								if (userName.Length == 0 && password.Length > 0)
								{
									switchEvaluatingResult = false;
									throw new ApplicationException();
								}
							}
							else if (securityInfo.Length > 0)
							{
								password = securityInfo;
							}
							else
							{
								switchEvaluatingResult = false;
								throw new ApplicationException();
							}
						}
					}
				}

				// Past this point, error messages quote only the packages part.
				argument = argument.Substring(indexFirstColon + 1);
				string[] packages = ParseDottedSwitch(argument); 

				conn.SqlServer.ServerName = serverName;
				if (String.IsNullOrEmpty(userName) && String.IsNullOrEmpty(password))
				{
					conn.SqlServer.TrustedConnection = true;
				}
				else
				{
					conn.SqlServer.TrustedConnection = false;
					conn.SqlServer.Login = userName;
					conn.SqlServer.Password = password;
				}

				// Verify the packages part
				foreach (string package in packages)
				{
					if (package.Length == 0)
					{
						switchEvaluatingResult = false;
						break;
					}

					int indexColon = package.IndexOf(":", System.StringComparison.CurrentCultureIgnoreCase);
					string packagePath = indexColon == -1 ? package : package.Substring(0, indexColon);

					conn.Packages.Add(new Package(conn, packagePath, null, true));
				}
			}
			catch (ApplicationException)
			{
				switchEvaluatingResult = false;
			}
			

			if (!switchEvaluatingResult)
			{
				string message = string.Format(CultureInfo.InvariantCulture,
				                               IncorrectSwitchFormatFmt,
				                               argument,
				                               SwitchIncludeSSISDBCatalogPackages.AppliedName);
				throw new CliException((int) CliErrorCodes.InvalidParameterFormat, message);
			}
		}

		// SSIS Project
		public void InitSSISProjectPackages(SSISProjectConnection conn)
		{
			// The switch value is used as the project file path, and the connection loads the
			// package list from that file.
			conn.Packages = new List<Package>();

			if (!SwitchIncludeSSISProjectPackages.IsApplied)
			{
				return;
			}

			conn.ProjectFile = SwitchIncludeSSISProjectPackages.StringValue;

			try
			{
				// A false result is reported with the connection's own error text when it has
				// some, otherwise with a generic message naming the file.
				if (!conn.ReloadPackagesList(true))
				{
					string message;
					if (conn.ErrorMessage.Length > 0)
					{
						message = conn.ErrorMessage;
					}
					else
					{
						message = string.Format(CultureInfo.CurrentCulture,
												"Connection to project file '{0}' failed.",
												conn.ProjectFile);
					}
					throw new CliException((int)CliErrorCodes.ConnectionToPackageProjectFileFailed,
						message);
				}
			}
			catch (CliException)
			{
				// Rethrown unchanged so the specific message built above is not replaced by the
				// generic one below.
				throw;
			}
			catch (Exception exc)
			{
				// Any other failure while loading is logged and reported with the same
				// ConnectionToPackageProjectFileFailed code and a generic message.
				string message = string.Format(CultureInfo.CurrentCulture,
											   "Connection to project file '{0}' failed.",
											   conn.ProjectFile);
				Common.Logging.Logger.Exception(exc);
				throw new CliException((int)CliErrorCodes.ConnectionToPackageProjectFileFailed,
						message);
			}
		}

		/// <summary>
		/// In Normal a dot ends a part; in InBrackets dots are kept as text.
		/// </summary>
		private enum ParserDottedSwitchStates
		{
			Normal,
			InBrackets
		}

		/// <summary>
		/// Splits on dots outside square brackets and drops the brackets that open and close a
		/// protected span, so "[a.b].c" gives "a.b" and "c". A '[' inside brackets or a ']' outside
		/// them is kept as text, and an unclosed bracket keeps the rest of the text together. The
		/// final part is always added, so "" gives one empty part and "a.b." ends with an empty
		/// part.
		/// </summary>
		private static string[] ParseDottedSwitch(string dotSwitch)
		{
			var currState = ParserDottedSwitchStates.Normal;
			var partText = string.Empty;
			var switchStrings = new List<string>();

			foreach (char c in dotSwitch)
			{
				switch (c)
				{
					case '.':

						switch (currState)
						{
							case ParserDottedSwitchStates.Normal:

								switchStrings.Add(partText);
								partText = string.Empty;
								break;

							case ParserDottedSwitchStates.InBrackets:

								partText += c;
								break;
						}

						break;

					case '[':

						if (currState == ParserDottedSwitchStates.Normal)
						{
							currState = ParserDottedSwitchStates.InBrackets;
						}
						else
						{
							partText += c;
						}
						break;

					case ']':

						if (currState == ParserDottedSwitchStates.InBrackets)
						{
							currState = ParserDottedSwitchStates.Normal;
						}
						else
						{
							partText += c;
						}
						break;

					default:

						partText += c;

						break;
				}
			}

			switchStrings.Add(partText);

			return switchStrings.ToArray();
		}
	}
}
