/*
 * Holds four on/off settings that shape a generated output script. The constructor creates each
 * setting with the inherited CreateBooleanOption, giving it a string key and a default. Each
 * setting is then exposed as a bool property that reads and writes the stored option's Value. The
 * BooleanOption objects in the private fields are the only storage, so the properties keep no
 * state of their own.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsCommonOutputScript : OptionGroup
    {
        public OptionsCommonOutputScript()
        {
            // Suppression of the script header and of messages for equal objects start on.
            // Suppression of comments and of print statements start off.
            SuppressScriptHeaderOption = CreateBooleanOption("SuppressScriptHeader", true);
            SuppressMessagesForEqualOption = CreateBooleanOption("SuppressMessagesForEqual", true);
            SuppressCommentsOption = CreateBooleanOption("SuppressComments", false);
            SuppressPrintStatementsOption = CreateBooleanOption("SuppressPrintStatements", false);
        }

        /// <summary>
        /// Each field is assigned exactly once, in the constructor, so every property has its
        /// option object before it can be reached.
        /// </summary>
        private BooleanOption SuppressScriptHeaderOption;
        private BooleanOption SuppressMessagesForEqualOption;
        private BooleanOption SuppressCommentsOption;
        private BooleanOption SuppressPrintStatementsOption;

        public bool SuppressScriptHeader
        {
            get { return SuppressScriptHeaderOption.Value; }
            set { SuppressScriptHeaderOption.Value = value; }
        }

        public bool SuppressMessagesForEqual
        {
            get { return SuppressMessagesForEqualOption.Value; }
            set { SuppressMessagesForEqualOption.Value = value; }
        }

        public bool SuppressComments
        {
            get { return SuppressCommentsOption.Value; }
            set { SuppressCommentsOption.Value = value; }
        }

        public bool SuppressPrintStatements
        {
            get { return SuppressPrintStatementsOption.Value; }
            set { SuppressPrintStatementsOption.Value = value; }
        }
    }
}
