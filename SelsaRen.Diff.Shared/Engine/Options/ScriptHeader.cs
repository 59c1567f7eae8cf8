/*
 * Holds the settings for a script header: a master switch, author and legal texts each paired with
 * its own use switch, and a date-time switch. All four switches start false and both texts start
 * as string.Empty. The text options are typed as the base Option, so their Value is a string. The
 * properties only forward to the option objects, and nothing here ties a use switch to its text or
 * to UseHeader.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class ScriptHeader : OptionGroup
    {
        public ScriptHeader()
        {
            UseHeaderOption = CreateBooleanOption("UseHeader", false);
            // Each text has its own switch, so AuthorHeader can hold text while UseAuthorHeader
            // stays false. The same holds for LegalHeader and UseLegalHeader.
            UseAuthorHeaderOption = CreateBooleanOption("UseAuthorHeader", false);
            AuthorHeaderOption = CreateStringOption("AuthorHeader", string.Empty);
            UseLegalHeaderOption = CreateBooleanOption("UseLegalHeader", false);
            LegalHeaderOption = CreateStringOption("LegalHeader", string.Empty);
            UseDateTimeHeaderOption = CreateBooleanOption("UseDateTimeHeader", false);
        }

        private BooleanOption UseHeaderOption;
        private BooleanOption UseAuthorHeaderOption;
        private Option AuthorHeaderOption;
        private BooleanOption UseLegalHeaderOption;
        private Option LegalHeaderOption;
        private BooleanOption UseDateTimeHeaderOption;

        public bool UseHeader
        {
            get { return UseHeaderOption.Value; }
            set { UseHeaderOption.Value = value; }
        }

        public bool UseAuthorHeader
        {
            get { return UseAuthorHeaderOption.Value; }
            set { UseAuthorHeaderOption.Value = value; }
        }

        public string AuthorHeader
        {
            get { return AuthorHeaderOption.Value; }
            set { AuthorHeaderOption.Value = value; }
        }

        public bool UseLegalHeader
        {
            get { return UseLegalHeaderOption.Value; }
            set { UseLegalHeaderOption.Value = value; }
        }

        public string LegalHeader
        {
            get { return LegalHeaderOption.Value; }
            set { LegalHeaderOption.Value = value; }
        }

        public bool UseDateTimeHeader
        {
            get { return UseDateTimeHeaderOption.Value; }
            set { UseDateTimeHeaderOption.Value = value; }
        }
    }
}
