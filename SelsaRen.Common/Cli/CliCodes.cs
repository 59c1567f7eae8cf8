namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// The exit codes of a command-line run that the framework and its callers raise through
    /// <see cref="CliException"/>. 0 is success.
    /// </summary>
    public static class CliCodes
    {
        /// <summary>The run succeeded.</summary>
        public const int SUCCESS = 0;
        /// <summary>A general error.</summary>
        public const int GENERAL_ERROR = 1;
        /// <summary>A switch has an illegal or missing argument.</summary>
        public const int ILLEGAL_ARGUMENT = 2;
        /// <summary>Two switches that can't be used together were given.</summary>
        public const int INCOMPATIBLE_SWITCHES = 3;
        /// <summary>A switch or argument that no switch of the program knows was given.</summary>
        public const int UNKNOWN_SWITCH = 4;
        /// <summary>A switch that the run needs was not given.</summary>
        public const int MISSING_SWITCH = 6;
        /// <summary>A switch has a value that is not one of its allowed values.</summary>
        public const int INVALID_SWITCH_VALUE = 7;
        /// <summary>A value that should name object types is not a valid bitwise constant.</summary>
        public const int INVALID_BITWIZE_CONSTANT_VALUE = 8;
        /// <summary>A file or folder that a switch names does not exist or is not given.</summary>
        public const int NO_FILE = 9;
        /// <summary>A file that a switch names is of the wrong kind.</summary>
        public const int INVALID_FILE = 12;
    }
}
