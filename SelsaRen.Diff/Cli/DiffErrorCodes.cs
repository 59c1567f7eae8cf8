/*
 * Integer return codes for command-line outcomes, numbered upward from 101.
 */
namespace SelsaRen.Diff.Cli
{
	public class DiffErrorCodes
	{
		public const int OutputFileCreatingFailed = 101;
		public const int ObjectsAreEqual = 102;
		public const int InternetConnectionIsLost = 103;
	}
}
