using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// The switches a command-line program knows, in categories. It always holds the standard
    /// switches of the "Additional" category: help (/?), force overwrite (/f) and verbose (/v).
    /// </summary>
    public class CliSwitchCollection : IEnumerable<CliSwitch>
    {
        /// <summary>The category of the standard switches.</summary>
        public const string AdditionalCategory = "Additional";

        private readonly List<CliSwitch> m_switches = new List<CliSwitch>();
        private readonly List<CliCategory> m_categories = new List<CliCategory>();

        /// <summary>/? or /help: shows the help.</summary>
        public readonly CliBooleanSwitch HelpSwitch = new CliBooleanSwitch("?", "help", "Shows this help");
        /// <summary>/f or /force: output files that exist are overwritten.</summary>
        public readonly CliBooleanSwitch ForceSwitch = new CliBooleanSwitch("f", "force", "Overwrites the output files that already exist");
        /// <summary>/v or /verbose: the run writes what it does.</summary>
        public readonly CliBooleanSwitch VerboseSwitch = new CliBooleanSwitch("v", "verbose", "Writes the progress of the run and its options to the console");

        /// <summary>
        /// Creates the collection with its standard switches.
        /// </summary>
        public CliSwitchCollection()
        {
            AddCategory(AdditionalCategory, AdditionalCategory).AddRange(new CliSwitch[] { HelpSwitch, ForceSwitch, VerboseSwitch });
        }

        #region Properties

        /// <summary>Whether output files that exist may be overwritten (/f).</summary>
        public bool ForceOverwrite
        {
            get { return ForceSwitch.BooleanValue; }
        }

        /// <summary>Whether the run writes its progress (/v).</summary>
        public bool Verbose
        {
            get { return VerboseSwitch.BooleanValue; }
        }

        /// <summary>Whether the help was asked for (/?).</summary>
        public bool Help
        {
            get { return HelpSwitch.BooleanValue; }
        }

        /// <summary>The categories, in the order they were added.</summary>
        public IEnumerable<CliCategory> Categories
        {
            get { return m_categories; }
        }

        /// <summary>
        /// The switch with the given short or full name (any case), or null.
        /// </summary>
        public CliSwitch this[string name]
        {
            get { return m_switches.FirstOrDefault(s => s.IsNamed(name)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a switch that belongs to no category (or was added through one). A name that
        /// another switch has already is an error of the program.
        /// </summary>
        public void Add(CliSwitch item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (m_switches.Contains(item))
            {
                return;
            }
            CliSwitch clash = m_switches.FirstOrDefault(s => s.IsNamed(item.ShortName) || s.IsNamed(item.FullName));
            if (clash != null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "The switch {0} has the name of the switch {1}", item.DisplayName, clash.DisplayName));
            }
            m_switches.Add(item);
        }

        /// <summary>
        /// Adds a category and returns it.
        /// </summary>
        public CliCategory AddCategory(string name, string description)
        {
            CliCategory category = new CliCategory(this, name, description);
            m_categories.Add(category);
            return category;
        }

        /// <summary>
        /// The category of that name; it is added when there is none.
        /// </summary>
        public CliCategory GetCategory(string name)
        {
            return m_categories.FirstOrDefault(c => c.Name == name) ?? AddCategory(name, name);
        }

        /// <summary>
        /// The switches of a category.
        /// </summary>
        public IEnumerable<CliSwitch> ExtractCliSwitchesByCategory(string category)
        {
            return m_switches.Where(s => s.Category == category);
        }

        /// <summary>
        /// The exit codes of the framework, with their names and meanings, as the help lists them.
        /// </summary>
        public IEnumerable<ReturnCode> ExtractReturnCodes()
        {
            yield return new ReturnCode(CliCodes.SUCCESS, "Success", "The run succeeded");
            yield return new ReturnCode(CliCodes.GENERAL_ERROR, "GeneralError", "A general error occurred");
            yield return new ReturnCode(CliCodes.ILLEGAL_ARGUMENT, "IllegalArgument", "A switch has an illegal or missing argument");
            yield return new ReturnCode(CliCodes.INCOMPATIBLE_SWITCHES, "IncompatibleSwitches", "Switches that can't be used together were given");
            yield return new ReturnCode(CliCodes.UNKNOWN_SWITCH, "UnknownSwitch", "An unknown switch or argument was given");
            yield return new ReturnCode(CliCodes.MISSING_SWITCH, "MissingSwitch", "A switch that the run needs is missing");
            yield return new ReturnCode(CliCodes.INVALID_SWITCH_VALUE, "InvalidSwitchValue", "A switch has an invalid value");
            yield return new ReturnCode(CliCodes.INVALID_BITWIZE_CONSTANT_VALUE, "InvalidBitwiseConstant", "An object type is not a valid bitwise constant");
            yield return new ReturnCode(CliCodes.NO_FILE, "FileNotFound", "A file or folder that a switch names does not exist");
            yield return new ReturnCode(CliCodes.INVALID_FILE, "InvalidFile", "A file that a switch names is of the wrong kind");
            yield return new ReturnCode(15, "ConnectionFailed", "A data source could not be connected to");
            yield return new ReturnCode((int)ErrorLevel.IoError, "IoError", "A file could not be read or written");
            yield return new ReturnCode((int)ErrorLevel.ScriptFolderExportError, "ScriptFolderExportError", "The data source could not be exported to the script folder");
        }

        /// <inheritdoc/>
        public IEnumerator<CliSwitch> GetEnumerator()
        {
            return m_switches.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// An exit code with its name and meaning.
        /// </summary>
        public class ReturnCode
        {
            /// <summary>
            /// Creates the exit code.
            /// </summary>
            public ReturnCode(int code, string name, string description)
            {
                Code = code;
                Name = name;
                Description = description;
            }

            /// <summary>The number.</summary>
            public int Code { get; }

            /// <summary>The name.</summary>
            public string Name { get; }

            /// <summary>What it means.</summary>
            public string Description { get; }
        }
    }
}
