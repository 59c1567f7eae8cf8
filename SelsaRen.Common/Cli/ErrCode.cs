namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Short names of the exit codes for a switch's parameter, the same numbers as <see cref="CliCodes"/>.
    /// </summary>
    public static class ErrCode
    {
        /// <summary>A switch has a value that is not one of its allowed values.</summary>
        public const int BAD_PARAMETER = CliCodes.INVALID_SWITCH_VALUE;
        /// <summary>Two switches that can't be used together were given.</summary>
        public const int INCOMPAT_PARAMS = CliCodes.INCOMPATIBLE_SWITCHES;
        /// <summary>A switch that another switch depends on was not given.</summary>
        public const int MISSING_PARAMETER = CliCodes.MISSING_SWITCH;
    }
}
