/*
 * Registers boolean SSIS settings and exposes each one as a property that reads or writes the
 * option by its key. All of them are off by default except IgnoreSystemVaiables. The option
 * helpers come from the ScriptHeader base. Several properties differ from their stored key:
 * IgnoreCase, IgnoreLeadingTrailingSpaces and IgnoreWhiteSpaces use keys ending in SSIS, and
 * IgnoreSystemVariables uses IgnoreSystemVaiables.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class SSISOptions : ScriptHeader
	{
		public SSISOptions()
		{
			// The property accessors look options up by these exact strings, so a key changed here
			// must also be changed in its property.
			CreateBooleanOption("MapByGUID", false);
			CreateBooleanOption("IgnoreCaseInNamesMapping", false);

			CreateBooleanOption("IgnoreConfiguration", false);
			CreateBooleanOption("IgnoreConnectionManagers", false);
			CreateBooleanOption("IgnoreControlFlowDiagrams", false);
			CreateBooleanOption("IgnoreDataFlowDiargams", false);
			CreateBooleanOption("IgnoreEvenHandlers", false);
			CreateBooleanOption("IgnoreExecutables", false);
			CreateBooleanOption("IgnoreExtendedPropertiesSSIS", false);
			CreateBooleanOption("IgnoreLogProviders", false);
			CreateBooleanOption("IgnoreLogEntryInformation", false);
			CreateBooleanOption("IgnorePrecedenceConstraints", false);
			CreateBooleanOption("IgnoreProjectParameters", false);
			// This is the only option that starts true, and IgnoreSystemVariables reads it under
			// this exact key spelling.
			CreateBooleanOption("IgnoreSystemVaiables", true);
			CreateBooleanOption("IgnoreVariables", false);

			// These three keys carry an SSIS suffix that their properties drop.
			CreateBooleanOption("IgnoreCaseSSIS", false);
			CreateBooleanOption("IgnoreLeadingTrailingSpacesSSIS", false);
			CreateBooleanOption("IgnoreWhiteSpacesSSIS", false);
		}

		/// <summary>
		/// Each property below is a thin getter and setter pair over one boolean key.
		/// </summary>
		public bool MapByGUID
		{
			get { return GetOptionAsBoolean("MapByGUID"); }
			set { GetOption("MapByGUID").AsBoolean = value; }
		}

		public bool IgnoreCaseInNamesMapping
		{
			get { return GetOptionAsBoolean("IgnoreCaseInNamesMapping"); }
			set { GetOption("IgnoreCaseInNamesMapping").AsBoolean = value; }
		}

		public bool IgnoreCase
		{
			get { return GetOptionAsBoolean("IgnoreCaseSSIS"); }
			set { GetOption("IgnoreCaseSSIS").AsBoolean = value; }
		}

		public bool IgnoreLeadingTrailingSpaces
		{
			get { return GetOptionAsBoolean("IgnoreLeadingTrailingSpacesSSIS"); }
			set { GetOption("IgnoreLeadingTrailingSpacesSSIS").AsBoolean = value; }
		}

		public bool IgnoreWhiteSpaces
		{
			get { return GetOptionAsBoolean("IgnoreWhiteSpacesSSIS"); }
			set { GetOption("IgnoreWhiteSpacesSSIS").AsBoolean = value; }
		}

		public bool IgnoreConfiguration
		{
			get { return GetOptionAsBoolean("IgnoreConfiguration"); }
			set { GetOption("IgnoreConfiguration").AsBoolean = value; }
		}

		public bool IgnoreConnectionManagers
		{
			get { return GetOptionAsBoolean("IgnoreConnectionManagers"); }
			set { GetOption("IgnoreConnectionManagers").AsBoolean = value; }
		}

		public bool IgnoreControlFlowDiagrams
		{
			get { return GetOptionAsBoolean("IgnoreControlFlowDiagrams"); }
			set { GetOption("IgnoreControlFlowDiagrams").AsBoolean = value; }
		}

		public bool IgnoreDataFlowDiargams
		{
			get { return GetOptionAsBoolean("IgnoreDataFlowDiargams"); }
			set { GetOption("IgnoreDataFlowDiargams").AsBoolean = value; }
		}

		public bool IgnoreEvenHandlers
		{
			get { return GetOptionAsBoolean("IgnoreEvenHandlers"); }
			set { GetOption("IgnoreEvenHandlers").AsBoolean = value; }
		}

		public bool IgnoreExecutables
		{
			get { return GetOptionAsBoolean("IgnoreExecutables"); }
			set { GetOption("IgnoreExecutables").AsBoolean = value; }
		}

		public bool IgnoreExtendedPropertiesSSIS
		{
			get { return GetOptionAsBoolean("IgnoreExtendedPropertiesSSIS"); }
			set { GetOption("IgnoreExtendedPropertiesSSIS").AsBoolean = value; }
		}

		public bool IgnoreLogProviders
		{
			get { return GetOptionAsBoolean("IgnoreLogProviders"); }
			set { GetOption("IgnoreLogProviders").AsBoolean = value; }
		}

		public bool IgnoreLogEntryInformation
		{
			get { return GetOptionAsBoolean("IgnoreLogEntryInformation"); }
			set { GetOption("IgnoreLogEntryInformation").AsBoolean = value; }
		}

		public bool IgnorePrecedenceConstraints
		{
			get { return GetOptionAsBoolean("IgnorePrecedenceConstraints"); }
			set { GetOption("IgnorePrecedenceConstraints").AsBoolean = value; }
		}

		public bool IgnoreProjectParameters
		{
			get { return GetOptionAsBoolean("IgnoreProjectParameters"); }
			set { GetOption("IgnoreProjectParameters").AsBoolean = value; }
		}

		public bool IgnoreSystemVariables
		{
			// Reads the IgnoreSystemVaiables key, not a key spelled like the property.
			get { return GetOptionAsBoolean("IgnoreSystemVaiables"); }
			set { GetOption("IgnoreSystemVaiables").AsBoolean = value; }
		}

		public bool IgnoreVariables
		{
			get { return GetOptionAsBoolean("IgnoreVariables"); }
			set { GetOption("IgnoreVariables").AsBoolean = value; }
		}
	}
}
