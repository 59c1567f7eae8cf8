/*
 * Holds the settings for pairing objects by similarity. AssociateSimilar is a switch that is off
 * by default, and DegreeOfSimilarity is an integer threshold that defaults to 80. Both are stored
 * in option objects and exposed through forwarding properties.
 */
namespace SelsaRen.Diff.Shared.Engine.Options
{
    public class OptionsStructureRenaming : OptionGroup
    {
        public OptionsStructureRenaming()
        {
            AssociateSimilarOption = CreateBooleanOption("AssociateSimilar", false);
            DegreeOfSimilarityOption = CreateIntegerOption("DegreeOfSimilarity", 80);
        }

        private BooleanOption AssociateSimilarOption;
        private IntegerOption DegreeOfSimilarityOption;

        public bool AssociateSimilar
        {
            get { return AssociateSimilarOption.Value; }
            set { AssociateSimilarOption.Value = value; }
        }

        public int DegreeOfSimilarity
        {
            get { return DegreeOfSimilarityOption.Value; }
            // This property makes no range check of its own, so any int reaches the option
            // unchanged.
            set { DegreeOfSimilarityOption.Value = value; }
        }
    }
}
