/*
 * Reports which side holds an object, whether master, target, source or destination, alone or on
 * both, and whether the two sides are equal or different.
 */
namespace SelsaRen.Diff.Engine.Db
{
	public interface IDiffer
	{
		bool InMaster { get; }
		bool InTarget { get; }
		bool InBoth { get; }
		bool InMasterOnly { get; }
		bool InTargetOnly { get; }
		bool InSource { get; }
		bool InDestination { get; }
		bool InSourceOnly { get; }
		bool InDestinationOnly { get; }
		bool Different { get; }
		bool Equal { get; }
		bool OneSide { get; }
	}
}
