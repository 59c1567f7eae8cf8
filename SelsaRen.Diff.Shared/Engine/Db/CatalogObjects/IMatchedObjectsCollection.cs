namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    using System.Collections;

    using SelsaRen.Common.Scripting;

    /// <summary>
    /// Interface for Matched objects collection.
    /// <para>Used to allow derivatives of Matched objects collection as 
    /// integral part of session class DiffSession.</para>
    /// </summary>
    public interface IMatchedObjectsCollection : ICollection
    {

        #region General
        /// <summary>
        /// Determines object class.
        /// </summary>
        SqlObjClass ObjectClass { get; set; }

        /// <summary>
        /// Title of the matched objects.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Property holding collection initialization state.
        /// </summary>
        bool Loaded { get;}
        #endregion

        #region Methods

        /// <summary>
        /// Method to be used to reload matched objects collection
        /// </summary>
        bool Reload();

        /// <summary>
        /// Method to be used to reload matched objects collection
        /// </summary>
        /// <param name="forceRefresh">Refresh metadata regardless of whether it was
        /// initially loaded or not.</param>
        /// <param name="ignoreLoadingScriptFolder">Ignore loading script folder even
        /// if initially it was set.</param>
        bool Reload(bool forceRefresh, bool ignoreLoadingScriptFolder);

        /// <summary>
        /// Method to be used for comparison.
        /// </summary>
        bool Compare();

        /// <summary>
        /// Method to be used for synchronization.
        /// </summary>
        bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after);

        /// <summary>
        /// Method to be used for synchronization.
        /// </summary>
        /// <param name="before">SQL before script stream.</param>
        /// <param name="after">SQL after script stream.</param>
        /// <param name="useSequenceOrder">Use general sequence or creation sequence for synchronization</param>
        bool Synchronize(System.IO.StreamWriter before, System.IO.StreamWriter after, bool useSequenceOrder);

        /// <summary>
        /// Method to reset comparison status of the checked objects.
        /// </summary>
        /// <remarks>
        /// <para>This method is considered as helper method for the forms. It is used to reset 
        /// comparison flag of the checked items.</para>
        /// <para>Useful for UI part of the application. For example, when user changes some filter
        /// and changes will apply to the all objects.</para>
        /// </remarks>
        bool ResetCheckedForComparison();
        #endregion

        # region Properties

        /// <summary>
        /// Property counter holding number of check objects for synchronization.
        /// </summary>
        int CountCheckedForSynchronize { get; }

        /// <summary>
        /// Property counter holding number of check objects for compare.
        /// </summary>
        int CountCheckedForComparison { get; }

        /// <summary>
        /// Property counter holding number of objects that are checked and have different metadata.
        /// </summary>
        int CountCheckedAndDiffer { get; }

        /// <summary>
        /// Property counter holding number of objects that have different metadata.
        /// </summary>
        int CountDiffer { get; }

        /// <summary>
        /// Property counter holding number of objects that are not equal.
        /// </summary>
        int CountNotEqual { get; }

        /// <summary>
        /// Property counter holding number of equal objects.
        /// </summary>
        int CountEqual { get; }

        /// <summary>
        /// Property counter holding number of objects that present in the master only.
        /// </summary>
        int CountMasterOnly { get; }

        /// <summary>
        /// Property counter holding number of objects that present in the target only.
        /// </summary>
        int CountTargetOnly { get; }

        /// <summary>
        /// Property indicating whether there are objects whose metadata can be evaluated.
        /// </summary>
        bool HasObjectsToCompare { get; }

        /// <summary>
        /// Property indicating whether there are objects that can be synchronized.
        /// </summary>
        bool HasObjectsToSynchronize { get; }

        /// <summary>
        /// Property membership function.
        /// </summary>
        bool SetCheck(bool check);

        /// <summary>
        /// Property membership function whether to use selection for compare or synchronize.
        /// </summary>
        /// <param name="check"></param>
        /// <returns></returns>
        bool SetCheckForSynchronize(bool check);

        /// <summary>
        /// Property membership function
        /// </summary>
        bool SetCheck(string owner, string name, bool check);

        /// <summary>
        /// Property holding options for comparing all objects in the collection at once.
        /// </summary>
        bool CompareAll { get; set; }

        /// <summary>
        /// Property holding serialized selection.
        /// </summary>
        string CheckedAsXml { get; }
        #endregion

        #region Operations
        /// <summary>
        /// Method to restore previous selection/checked state for objects met in the
        /// deserialized objects while checking for unmet objects to clear old selection.
        /// Matching is made through FullName(Owner+"."+Name).
        /// If a new object is present, specific state could be forced by using a parameter
        /// </summary>
        /// <param name="checkedAsXml">XMl string holding selection status.</param>
        /// <param name="ignoreNewObjects">Use a parameter to skip selection.</param>
        /// <param name="bitwise">For programatically use a hander handles the selected objects which are not in the selection.</param>
        void UpdateSelection(string checkedAsXml, bool ignoreNewObjects, long bitwise = 0);

        /// <summary>
        /// Common way to check whether object is matched.
        /// </summary>
        /// <param name="key">Unique key for matched objects collection.</param>
        bool Contains(string key);

        /// <summary>
        /// Common way to check whether object is matched.
        /// </summary>
        /// <param name="type">SqlObjClass converted to string </param>
        /// <param name="owner">Objects' owner.</param>
        /// <param name="name">Object's name.</param>
        bool Contains(string type, string owner, string name);

        /// <summary>
        /// Common way to check whether object is matched.
        /// </summary>
        /// <param name="owner">Objects' owner.</param>
        /// <param name="name">Object's name.</param>
        /// <returns></returns>
        bool Contains(string owner, string name);

        /// <summary>
        /// Method to add new object at the end of the collection.
        /// </summary>
        /// <param name="obj">Matched object to be added.</param>
        bool Add(IMatchedObject obj);

        /// <summary>
        /// Method to remove object from the collection.
        /// </summary>
        bool Remove(string key);

        /// <summary>
        /// Collection indexer to access objects by stored unique key.
        /// </summary>
        IMatchedObject this[string key] { get; set; }

        /// <summary>
        /// Collection indexer to access objects by index.
        /// </summary>
        IMatchedObject this[int key] { get; set; }

        /// <summary>
        /// Cross language support.
        /// </summary>
        IDictionary AsIDictionary { get; }

        /// <summary>
        /// Cross language support.
        /// </summary>
        ICollection AsICollection { get;}
        #endregion

        #region Filters
        /// <summary>
        /// Clear button.
        /// </summary>
        void Clear();

        /// <summary>
        /// Include button.
        /// </summary>
        void Include(string[] regExps);

        /// <summary>
        /// Exclude button.
        /// </summary>
        void Exclude(string[] regExps);
        #endregion
    }

}
