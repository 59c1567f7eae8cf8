/*
 * Chooses whether data comes from a live SQL connection or from a snapshot.
 */
namespace SelsaRen.Diff.Engine
{
	#region ConnectionMode

	public enum ConnectionMode
	{
		SQLConnection,
		Snapshot
	}

	#endregion
}
