using System.IO;
using SelsaRen.Diff.Shared.Engine.Batch;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Presence and equality state of an object on both sides of a comparison.
    /// </summary>
    public interface IDiffer
    {
        /// <summary>
        /// InBoth means both InMaster and InTarget; InMasterOnly and InTargetOnly exclude each
        /// other.
        /// </summary>
        bool InMaster { get; }
        bool InTarget { get; }
        bool InBoth { get;}
        bool InMasterOnly { get; }
        bool InTargetOnly { get;}
        /// <summary>
        /// Alias for InMaster (for batch synchronization)
        /// </summary>
        bool InSource { get; }
        /// <summary>
        /// Alias for InTarget (for batch synchronization)
        /// </summary>
        bool InDestination { get; }
        /// <summary>
        /// Alias for InMasterOnly (for batch synchronization)
        /// </summary>
        bool InSourceOnly { get; }
        /// <summary>
        /// Alias for InTargetOnly (for batch synchronization)
        /// </summary>
        bool InDestinationOnly { get; }
        /// <summary>
        /// Different and Equal only make sense when the object exists on both sides.
        /// </summary>
        bool Different { get; }
        bool Equal { get; }
        /// <summary>
        /// Equal to InMasterOnly || InTargetOnly
        /// </summary>
        bool OneSide { get; }
    }
    
    /// <summary>
    /// One object matched across master and target, with names and owners for each side.
    /// </summary>
    public interface IMatchedObject: IChecked, IDiffer
    {
        /// <summary>
        /// Key built from owner and name; BuildCollectionKey must give the same key for the same
        /// pair so lookups match.
        /// </summary>
        string CollectionKey { get; }
        string BuildCollectionKey(string owner, string name);
        bool Compare();

        /// <summary>
        /// Writes script parts that run before and after the main change to separate writers.
        /// </summary>
        bool Synchronize(StreamWriter before, StreamWriter after);

        /// <summary>
        /// Unsigned order used when sequencing objects for synchronization.
        /// </summary>
        ulong SequenceOrder{ get; }
        
        string Name { get;}
        string Owner{get;}
        string OwningPrincipal{get;}
        string Schema { get; }

        /// <summary>
        /// Suffix 1 is the master side and 2 the target; Source and Destination are the batch
        /// aliases.
        /// </summary>
        string Name1{ get;}
        string Name2{ get; }
        string NameSource { get; }
        string NameDestination { get; }
        
        string Owner1{ get;}
        string Owner2{ get; }
        string DisplayOwner1 { get; }
        string DisplayOwner2 { get; }
        string OwnerSource { get; }
        string OwnerDestination { get; }

        /// <summary>
        /// Qualified names per side, combining owner and name.
        /// </summary>
        string QualifiedName1{ get;}
        string QualifiedName2{ get; }
        string QualifiedNameSource { get; }
        string QualifiedNameDestination { get; }

        /// <summary>
        /// Whether the object passed the current filter, for display and for printing.
        /// </summary>
        bool FilterMatched { get; set; }
        bool FilterMatchedPrint { get; set; }

        /// <summary>
        /// Returns an object class
        /// </summary>
        SqlObjClass ObjectClass { get; }

        /// <summary>
        /// Returns an object type
        /// </summary>
        string ObjectType { get; }

        /// <summary>
        /// False until Compare has run for this object.
        /// </summary>
        bool Compared { get; }
    }

    
}
