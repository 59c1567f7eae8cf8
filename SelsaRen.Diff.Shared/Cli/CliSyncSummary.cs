using System;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// Counts the objects marked for synchronization in one matched collection, by how each is
    /// placed in source and target.
    /// </summary>
    public class CliSyncSummary
    {
        internal delegate void PrintMessageInConsole(string message);
        /// <summary>
        /// Subscribers get the text passed to Message; with no subscriber the message is dropped.
        /// </summary>
        internal event PrintMessageInConsole WriteMessage;

        /// <summary>
        /// Number of objects updated in target
        /// </summary>
        public Int64 Updated { get; set; }

        /// <summary>
        /// Number of objects added to target
        /// </summary>
        public Int64 Added { get; set; }
        /// <summary>
        /// Number of objects deleted from target
        /// </summary>
        public Int64 Deleted { get; set; }
        /// <summary>
        /// Summary object type name
        /// </summary>
        public string SqlObjectCaption { get; set; }
        /// <summary>
        /// All objects that was synchronized
        /// </summary>
        public MatchedObjectsCollection ObjectCollection { get; set; }
        /// <summary>
        /// Collect summary information
        /// </summary>
        internal void CollectInfo(MatchedObjectsCollection matchedObjects)
        {
            SqlObjectCaption = matchedObjects.Caption;
            ObjectCollection = matchedObjects;

            // The counters are added to and never reset, so calling this again with another
            // collection adds to the earlier totals.
            foreach (Engine.Db.IMatchedObject sqlMatchObject in matchedObjects)
            {
                // Only objects marked for synchronization count; an object only in the destination
                // counts as deleted, one only in the source as added.
                Deleted += sqlMatchObject.CheckedForSynchronize && sqlMatchObject.InDestinationOnly ? 1 : 0;
                // An object in both places counts as updated only when it differs, so identical
                // objects are left out of all three counts.
                Updated += sqlMatchObject.CheckedForSynchronize && sqlMatchObject.InBoth && sqlMatchObject.Different ? 1 : 0;
                Added += sqlMatchObject.CheckedForSynchronize && sqlMatchObject.InSourceOnly ? 1 : 0;
            }
        }

        /// <summary>
        /// Write message in command line
        /// </summary>
        /// <param name="message">Message text</param>
        public void Message(string message)
        {
            if (WriteMessage != null)
                WriteMessage(message);
        }
    }
}
