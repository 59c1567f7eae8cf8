/*
 * Holds two owner-related choices for the structure comparison, each kept as an IntegerOption and
 * exposed as an enum. The getter casts the stored int to FilteringOwners or MatchingOwners, and
 * the setter casts the enum back to int. The defaults are AllOwners and EqualOwners.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureComparisonOwners : OptionGroup
    {
        public OptionsStructureComparisonOwners()
        {
            CompareObjectsOwnedByOption = CreateIntegerOption("CompareObjectsOwnedBy", (int)FilteringOwners.AllOwners);
            MatchingObjOwnersOption = CreateIntegerOption("MatchingObjOwners", (int)MatchingOwners.EqualOwners);
        }

        private IntegerOption CompareObjectsOwnedByOption;
        private IntegerOption MatchingObjOwnersOption;

        public FilteringOwners CompareObjectsOwnedBy
        {
            // C# enum casts do not check membership, so a stored int with no matching member comes
            // back as an unnamed enum value rather than raising an error.
            get { return (FilteringOwners)CompareObjectsOwnedByOption.Value; }
            set { CompareObjectsOwnedByOption.Value = (int)value; }
        }

        public MatchingOwners MatchingObjOwners
        {
            get { return (MatchingOwners)MatchingObjOwnersOption.Value; }
            set { MatchingObjOwnersOption.Value = (int)value; }
        }
    }
}
