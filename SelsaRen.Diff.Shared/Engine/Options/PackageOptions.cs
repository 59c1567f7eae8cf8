/*
 * Registers the named package settings with their defaults and exposes each one through a typed
 * property that reads or writes the option by its key. GetOption throws for unknown names, so
 * every key a property uses must be created in the constructor with the same spelling.
 * PackTransaction and VSVersion are stored as integers and cast to their enum types. Three
 * read-only properties derive version strings from VSVersion. PackageAppName rewrites its
 * placeholder tokens on both read and write.
 */
using System;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Shared.Engine.Options
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class PackageOptions : OptionGroup
	{
		public PackageOptions()
		{
			#region Create options
			// General tab
            CreateBooleanOption("NetCompression", false);

            // The default name is taken from FileFactory.PackageTemplate at construction time,
            // just as LoggingDirectory below takes Logger.LogFolder.
            CreateStringOption("PackageAppName", FileFactory.PackageTemplate);
            CreateStringOption("Author", string.Empty);
            CreateStringOption("Company", string.Empty);
            CreateStringOption("Legal", string.Empty);
            CreateStringOption("Comments", string.Empty);
            // Each free-text field above has a matching Use flag, and only the package name's flag
            // starts true.
            CreateBooleanOption("UsePackageAppName", true);
            CreateBooleanOption("UseAuthor", false);
            CreateBooleanOption("UseCompany", false);
            CreateBooleanOption("UseLegal", false);
            CreateBooleanOption("UseComments", false);
		    // Stored as an int and read back through the ErrorHandling cast in PackTransaction.
		    CreateIntegerOption("PackTransaction", 3);
            // end of General tab

            // VS tab
            CreateIntegerOption("VSVersion", 7);
            CreateBooleanOption("OpenProjectInVs", true);
            CreateBooleanOption("RunInstaller", false);
            // end of VS tab

            // Database tab
            CreateBooleanOption("PackIsDefaultDb", false);
            CreateStringOption("PackDefaultDb", string.Empty);
            // end of Database tab

            CreateBooleanOption("CopyComFile", false);
            CreateBooleanOption("CopyManifestFile", false);
            CreateBooleanOption("CopyDatFile", false);

            CreateBooleanOption("UseLogging", true);
            CreateStringOption("LoggingDirectory", Logger.LogFolder);
			#endregion
		}

        /// <summary>
        /// Every property from here on follows one pattern: it reads through the typed GetOptionAs
        /// method and writes through the option's typed setter, both using the same key string.
        /// </summary>
        public bool UseLogging
        {
            get { return GetOptionAsBoolean("UseLogging"); }
            set { GetOption("UseLogging").AsBoolean = value; }
        }

        public string LoggingDirectory
        {
            get { return GetOptionAsString("LoggingDirectory"); }
            set { GetOption("LoggingDirectory").AsString = value; }
        }

        public bool NetCompression
		{
			get { return GetOptionAsBoolean("NetCompression"); }
			set { GetOption("NetCompression").AsBoolean = value; }
		}

        public string PackageAppName
        {
            get
            {
                string name = GetOptionAsString("PackageAppName");
                // Both the brace forms and the long percent forms map to the short percent tokens.
                // For example, "Pkg_{servername}_%databasename%_{date}" reads as
                // "Pkg_%server%_%database%_%date%".
                return name.Replace("{servername}", "%server%").Replace("{databasename}", "%database%")
                    .Replace("{date}", "%date%").Replace("{time}", "%time%").Replace("%servername%", "%server%")
                    .Replace("%databasename%", "%database%");
            }
            set 
            {
                // Only the long percent forms are shortened on write. Brace forms are stored as
                // given and converted on each read.
                string updated = value;
                updated = updated.Replace("%servername%", "%server%");
                updated = updated.Replace("%databasename%", "%database%");
                
                // Writes through the raw string view, so no token is checked beyond the two
                // replacements above.
                GetOption("PackageAppName").AsString = updated;
            }
        }

		public string Author
		{
			get { return GetOptionAsString("Author"); }
			set { GetOption("Author").AsString = value; }
		}

        public string Company
		{
			get { return GetOptionAsString("Company"); }
			set { GetOption("Company").AsString = value; }
		}

		public string Legal
		{
			get { return GetOptionAsString("Legal"); }
			set { GetOption("Legal").AsString = value; }
		}

        public string Comments
		{
			get { return GetOptionAsString("Comments"); }
			set { GetOption("Comments").AsString = value; }
		}

        public bool UsePackageAppName
		{
			get { return GetOptionAsBoolean("UsePackageAppName"); }
			set { GetOption("UsePackageAppName").AsBoolean = value; }
		}

        public bool UseAuthor
		{
			get { return GetOptionAsBoolean("UseAuthor"); }
			set { GetOption("UseAuthor").AsBoolean = value; }
		}

        public bool UseCompany
		{
			get { return GetOptionAsBoolean("UseCompany"); }
			set { GetOption("UseCompany").AsBoolean = value; }
		}

        public bool UseLegal
		{
			get { return GetOptionAsBoolean("UseLegal"); }
			set { GetOption("UseLegal").AsBoolean = value; }
		}

        public bool UseComments
		{
			get { return GetOptionAsBoolean("UseComments"); }
			set { GetOption("UseComments").AsBoolean = value; }
		}

        public ErrorHandling PackTransaction
        {
            // The stored integer is cast without a range check, so a value that ErrorHandling does
            // not define passes through unchanged.
            get { return (ErrorHandling)GetOptionAsInteger("PackTransaction"); }
            set { GetOption("PackTransaction").AsInteger = (int)value; }
        }

        public VisualStudioVersion VSVersion
        {
            // The stored integer, 7 by default, is cast directly to VisualStudioVersion.
            get { return (VisualStudioVersion)GetOptionAsInteger("VSVersion"); }
            set { GetOption("VSVersion").AsInteger = (int)value; }
        }

        public bool OpenProjectInVs
		{
			get { return GetOptionAsBoolean("OpenProjectInVs"); }
			set { GetOption("OpenProjectInVs").AsBoolean = value; }
		}

		public bool RunInstaller
		{
			get { return GetOptionAsBoolean("RunInstaller"); }
			set { GetOption("RunInstaller").AsBoolean = value; }
		}

        public bool PackIsDefaultDb
		{
			get { return GetOptionAsBoolean("PackIsDefaultDb"); }
			set { GetOption("PackIsDefaultDb").AsBoolean = value; }
		}

        public string PackDefaultDb
		{
			get { return GetOptionAsString("PackDefaultDb"); }
			set { GetOption("PackDefaultDb").AsString = value; }
		}

        public bool CopyComFile
        {
            get { return GetOptionAsBoolean("CopyComFile"); }
            set { GetOption("CopyComFile").AsBoolean = value; }
        }

        public bool CopyManifestFile
        {
            get { return GetOptionAsBoolean("CopyManifestFile"); }
            set { GetOption("CopyManifestFile").AsBoolean = value; }
        }

        public bool CopyDatFile
        {
            get { return GetOptionAsBoolean("CopyDatFile"); }
            set { GetOption("CopyDatFile").AsBoolean = value; }
        }

        /// <summary>
        /// Derived from VSVersion on each read; nothing is stored for it.
        /// </summary>
        public string SolutionFormatVersion
        {
            get
            {
                // 2012 through 2019 all return "12.00". Any other VSVersion value, including
                // values not listed, falls through to "9.00".
                switch (VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008: return "10.00";
                    case VisualStudioVersion.VisualStudio2010: return "11.00";
                    case VisualStudioVersion.VisualStudio2012: return "12.00";
                    case VisualStudioVersion.VisualStudio2013: return "12.00";
                    case VisualStudioVersion.VisualStudio2015: return "12.00";
                    case VisualStudioVersion.VisualStudio2017: return "12.00";
                    case VisualStudioVersion.VisualStudio2019: return "12.00";
                    default: return "9.00";
                }
            }
        }

        public string SolutionVSVersion
        {
            get
            {
                // Values not listed here return "15", the same text that VisualStudio2017 gets.
                switch (VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008: return "2008";
                    case VisualStudioVersion.VisualStudio2010: return "2010";
                    case VisualStudioVersion.VisualStudio2012: return "2012";
                    case VisualStudioVersion.VisualStudio2013: return "2013";
                    case VisualStudioVersion.VisualStudio2015: return "14";
                    case VisualStudioVersion.VisualStudio2017: return "15";
                    case VisualStudioVersion.VisualStudio2019: return "Version 16";
                    default: return "15";
                }
            }
        }

        public string ToolsVersion
        {
            get
            {
                // Every listed version from 2010 onward yields the 4.0 attribute, and all other
                // values give an empty string.
                switch (VSVersion)
                {
                    case VisualStudioVersion.VisualStudio2008: return "ToolsVersion=\"3.5\"";
                    case VisualStudioVersion.VisualStudio2010: 
                    case VisualStudioVersion.VisualStudio2012: 
                    case VisualStudioVersion.VisualStudio2013: 
                    case VisualStudioVersion.VisualStudio2015:
                    case VisualStudioVersion.VisualStudio2017:
                    case VisualStudioVersion.VisualStudio2019:
                        return "ToolsVersion=\"4.0\"";
                    default: return "";
                }
            }
        }
	}
}
