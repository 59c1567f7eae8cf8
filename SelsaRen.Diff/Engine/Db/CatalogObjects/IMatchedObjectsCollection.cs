using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Common.Scripting;
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// This object provides simple access to the collection that contains matched objects
    /// </summary>
    public interface IMatchedObjectsCollection : ICollection
    {
        #region General

        /// <summary>
        /// Gets or sets the class of objects held in the collection
        /// </summary>
        SqlObjClass ObjectClass { get; set; }

        /// <summary>
        /// Gets or sets the collection caption
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Specifies whether the collection is loaded
        /// </summary>
        bool Loaded { get; }

        #endregion General
        #region Methods
        #region Reload

        /// <summary>
        /// Reloads the collection using the default refresh and script-folder behaviour; the loaded
        /// state is reported by Loaded, and the return value tells whether the reload succeeded.
        /// </summary>
        bool Reload();
        /// <summary>
        /// forceRefresh requests a reload even when the collection is already loaded, and
        /// ignoreLoadingScriptFolder skips loading objects from a script folder; the result is TRUE
        /// when loading succeeds and FALSE otherwise.
        /// </summary>
        bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder);

        #endregion
        #region Compare

        /// <summary>
        /// Compares the matched objects between source and target; the Count properties and
        /// HasObjectsToSynchronize reflect its outcome, so read them only after this returns TRUE.
        /// </summary>
        bool Compare();

        #endregion Compare
        #region Synchronize

        /// <summary>
        /// Synchronizes/creates patch scripts
        /// </summary
        /// <param name="before">Before script stream where TRANSACTION and GO commands will be logged</param>
        /// <param name="after">After script stream where scripts will be logged</param>
        /// <returns>Returns TRUE if everything goes fine; otherwise, returns FALSE</returns>
        bool Synchronize(StreamWriter before, StreamWriter after);

        /// <summary>
        /// Synchronizes/creates patch scripts
        /// </summary
        /// <param name="before">Before script stream where TRANSACTION and GO commands will be logged</param>
        /// <param name="after">After script stream where scripts will be logged</param>
        /// <param name="useSequenceOrder>Use sequence order</param>
        /// <returns>Returns TRUE if everything goes fine; otherwise, returns FALSE</returns>
        bool Synchronize(StreamWriter before, StreamWriter after, bool useSequenceOrder);

        #endregion Synchronize

        #endregion Methods
        #region Properties
        #region CheckFor

        /// <summary>
        /// Clears the comparison selection of every object in the collection; afterwards
        /// CountCheckedForComparison is expected to reflect the reset, and the return value tells
        /// whether it succeeded.
        /// </summary>
        bool ResetCheckedForComparison();

        /// <summary>
        /// Gets the number of checked objects for synchronization
        /// </summary>
        /// <returns>Number of checked objects for synchronization</returns>
        int CountCheckedForSynchronize { get; }

        /// <summary>
        /// Gets the number of checked objects for comparison
        /// </summary>
        /// <returns>Number of checked objects for comparison</returns>
        int CountCheckedForComparison { get; }

        #endregion CheckFor
        #region Count

        /// <summary>
        /// Gets the number of checked AND different items
        /// </summary>
        /// <returns>Number of checked AND different items</returns>
        int CountCheckedAndDiffer { get; }

        /// <summary>
        /// Gets the number of differed objects
        /// </summary>
        /// <returns>Number of differed objects</returns>
        int CountDiffer { get; }

        /// <summary>
        /// Gets the number of objects that are not equal or don't exist in one of two compared databases
        /// </summary>
        /// <returns>Number of objects that are not equal or don't exist in one of two compared databases</returns>
        int CountNotEqual { get; }

        /// <summary>
        /// Gets the number of equal objects
        /// </summary>
        /// <returns>Number of equal objects</returns>
        int CountEqual { get; }

        /// <summary>
        /// Gets the number of objects that exist only in source database
        /// </summary>
        /// <returns>Number of objects that exist only in source database</returns>
        int CountMasterOnly { get; }

        /// <summary>
        /// Gets the number of objects that exist only in target database
        /// </summary>
        /// <returns>Number of objects that exist only in target database</returns>
        int CountTargetOnly { get; }
        #endregion Count

        #region Collection

        /// <summary>
        /// Specifies whether the collection contains some objects to compare
        /// <return>Returns TRUE if the collection contains some objects to compare</return>
        /// </summary>
        bool HasObjectsToCompare { get; }

        /// <summary>
        /// Specifies whether the collection contains some objects to synchronize
        /// <return>Returns TRUE if the collection contains some objects to synchronize</return>
        /// </summary>
        bool HasObjectsToSynchronize { get; }

        /// <summary>
        /// Select or unselect all objects
        /// </summary>
        /// <param name="check">TRUE/FALSE for all selected/unselected objects</param>
        /// <returns>Returns TRUE if everything goes fine; otherwise returns FALSE</returns>
        bool SetCheck(bool check);

        /// <summary>
        /// Select or unselect all objects for synchronization
        /// </summary>
        /// <param name="check">TRUE/FALSE for all selected/unselected objects for synchronization</param>
        /// <returns>Returns TRUE if everything goes fine; otherwise returns FALSE</returns>
        bool SetCheckForSynchronize(bool check);

        /// <summary>
        /// Selects or unselects an object for synchronization
        /// </summary>
        /// <param name="owner">Object owner</param>
        /// <param name="name">Object name</param>
        /// <param name="check">Checked or unchecked object</param>
        /// <returns>Returns TRUE is everything ends fine; otherwise returns FALSE</returns>
        bool SetCheck(string owner, string name, bool check);

        /// <summary>
        /// Gets a value that specifies whether everything needs to be compared
        /// </summary>
        bool CompareAll { get; set; }

        /// <summary>
        /// Gets the object's selection as an XML string
        /// </summary>
        string CheckedAsXml { get; }

        /// <summary>
        /// Updates the selection based on an XML block
        /// </summary>
        /// <param name="checkedAsXml">XML block used for the selection update</param>
        /// <param name="ignoreNewObjects">Whether should ignore new objects</param>
        /// <param name="bitwise">An integer that hold selection as binary values</param>
        void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0);

        #endregion Collection

        /// <summary>
        /// Looks an object up by its collection key, which is the same key used by the string
        /// indexer and by Remove, so a key taken from one of them can be passed to the others.
        /// </summary>
        bool Contains(string key);

        /// <summary>
        /// Determines whether the collection contains specific object
        /// <param name="type">Object type</param>
        /// <param name="owner">Object owner</param>
        /// <param name="name">Object name</param>
        /// </summary>
        bool Contains(string type, string owner, string name);

        /// <summary>
        /// Determines whether the collection contains specific object
        /// <param name="owner">Object owner</param>
        /// <param name="name">Object name</param>
        /// </summary>
        bool Contains(string owner, string name);

        /// <summary>
        /// Adds a matched object to the collection and returns FALSE when it cannot be added, so
        /// callers must check the result rather than assume the object is now present under its
        /// key.
        /// </summary>
        bool Add(IMatchedObject obj);
        /// <summary>
        /// Removes the object stored under the given key and returns whether anything was removed;
        /// a key that is not present yields FALSE rather than an error being implied by this
        /// contract.
        /// </summary>
        bool Remove(string key);
        /// <summary>
        /// Both indexers can replace entries, so a caller holding a previously read object may find
        /// a different instance stored after another component sets the same key.
        /// </summary>
        IMatchedObject this[ string key ] { get; set; }
        /// <summary>
        /// Positional access by index; positions are only meaningful while the collection is not
        /// changed by Add, Remove, Clear or Reload between reads.
        /// </summary>
        IMatchedObject this[ int key ] { get; set; }

        /// <summary>
        /// Returns the collection as a IDictionary
        /// </summary>
        IDictionary AsIDictionary { get; }

        /// <summary>
        /// Returns the collection as a ICollection
        /// </summary>
        ICollection AsICollection { get; }

        /// <summary>
        /// Clears the collection of matched objects
        /// </summary>
        void Clear();

        /// <summary>
        /// Builds a list for included regular expressions
        /// </summary>
        /// <param name="regExps">A string array of regular expressions</param>
        void Include( string[] regExps );

        /// <summary>
        /// Builds a list for excluded regular expressions
        /// </summary>
        /// <param name="regExps">A string array of regular expressions</param>
        void Exclude( string[] regExps );
        #endregion Properties
    }
}
