/*
 * Numbered result codes; PrintReturnCodes labels its help lines starting from 101.
 */
namespace SelsaRen.Diff.Shared.Cli
{
    public class DiffErrorCodes
    {
        public const int OutputFileCreatingFailed = 101;
        public const int ObjectsAreEqual = 102;
        public const int InternetConnectionIsLost = 103;
    }
}
