/*
 * Names three ways to split output: no batches, one batch, or a new batch after a set number of
 * rows.
 */
namespace SelsaRen.Diff.Engine
{
	#region BatchingType

	public enum BatchingType
	{
		NoBatches,
		OneBatch,
		BatchAfterNRows
	}

	#endregion
}
