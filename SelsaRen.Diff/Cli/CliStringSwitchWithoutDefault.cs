using SelsaRen.Common.Cli;

namespace SelsaRen.Diff.Cli
{
	/// <summary>
	/// Cli string switch without default
	/// </summary>
	internal class CliStringSwitchWithoutDefault : CliStringSwitchEx
	{
		/// <summary>
		/// Full word the help text offers for setting the value to none.
		/// </summary>
		const string None = "None";
		const string ShortNone = "n";
		/// <summary>
		/// Constructor of cli string switch without default
		/// </summary>
		/// <param name="shortName">Short name</param>
		/// <param name="fullName">Full name</param>
		/// <param name="description">Description</param>
		public CliStringSwitchWithoutDefault(string shortName, string fullName, string description) : base(shortName, fullName, description, string.Empty)
		{
		}

		/// <summary>
		/// Get help for arguments
		/// </summary>
		/// <returns></returns>
		protected override string[] GetHelpForArguments()
		{
			// Builds the one help line from both constants, giving "None [n] - sets value to
			// none", so renaming either constant changes the help text.
			return new string[] { $"{None} [{ShortNone}] - {"sets value to none"}" };
		}
	}
}
