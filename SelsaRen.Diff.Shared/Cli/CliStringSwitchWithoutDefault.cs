using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// A string switch with an empty default whose help shows only the option to set it to none.
    /// </summary>
    class CliStringSwitchWithoutDefault : CliStringSwitchEx
    {
        const string None = "None";
        const string ShortNone = "n";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shortName">name of the switch</param>
        /// <param name="fullName">full name of the switch</param>
        /// <param name="description">switch description</param>
        public CliStringSwitchWithoutDefault(string shortName, string fullName, string description)
            : base(shortName, fullName, description, string.Empty) 
        { 
        }

        protected override string[] GetHelpForArguments()
        {
            // Gives the help line as "None [n] - sets value to none".
            return new string[] { string.Format("{0} [{2}] - {1}", None, "sets value to none", ShortNone) };
        }
    }
}
