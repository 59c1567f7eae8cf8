/*
 * Counts how many objects in one matched-objects collection are marked for synchronization as
 * additions, updates or deletions. It also relays console text through an optional event.
 */
namespace SelsaRen.Diff.Cli
{
	using Engine.Db.CatalogObjects;

	public class CliSyncSummary
	{
		public long Updated { get; set; }
		public long Added { get; set; }
		public long Deleted { get; set; }
		public string SqlObjectCaption { get; set; }
		public MatchedObjectsCollection ObjectCollection { get; set; }

		/// <summary>
		/// Counters are only added to and never reset, so a second call adds on top of the first.
		/// Only objects with CheckedForSynchronize count, and an object in both databases counts
		/// only when Different.
		/// </summary>
		internal void CollectInfo(MatchedObjectsCollection matchedObjects)
		{
			SqlObjectCaption = matchedObjects.Caption;
			ObjectCollection = matchedObjects;
			foreach (var matchedObject in matchedObjects)
			{
				Deleted += matchedObject.CheckedForSynchronize && matchedObject.InTargetOnly ? 1 : 0;
				Updated += matchedObject.CheckedForSynchronize && matchedObject.InBoth && matchedObject.Different ? 1 : 0;
				Added += matchedObject.CheckedForSynchronize && matchedObject.InSourceOnly ? 1 : 0;
			}
		}

		internal delegate void PrintMessageInConsole(string message);
		internal event PrintMessageInConsole WriteMessage;

		public void Message(string message)
		{
			if (WriteMessage != null)
			{
				this.WriteMessage(message);
			}
		}
	}
}
