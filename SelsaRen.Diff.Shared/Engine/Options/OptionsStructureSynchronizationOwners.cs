/*
 * Holds the synchronization owner settings. ManageOwners is a switch that is off by default and
 * accessed through AsBoolean. OwnersIncludingType is an IncludingOwners choice stored as an int,
 * defaulting to IncludingOwners.AllOwners.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureSynchronizationOwners : OptionGroup
    {
        public OptionsStructureSynchronizationOwners()
        {
            ManageOwnersOption = CreateBooleanOption("ManageOwners", false);
            OwnersIncludingTypeOption = CreateIntegerOption("OwnersIncludingType", (int)IncludingOwners.AllOwners);
        }

        private BooleanOption ManageOwnersOption;
        private IntegerOption OwnersIncludingTypeOption;

        public bool ManageOwners
        {
            get { return ManageOwnersOption.AsBoolean; }
            set { ManageOwnersOption.AsBoolean = value; }
        }

        public IncludingOwners OwnersIncludingType
        {
            // The int is cast to IncludingOwners without any membership check, so an unmatched
            // stored number comes back as an unnamed enum value.
            get { return (IncludingOwners)OwnersIncludingTypeOption.Value; }
            set { OwnersIncludingTypeOption.Value = (int)value; }
        }
    }
}
