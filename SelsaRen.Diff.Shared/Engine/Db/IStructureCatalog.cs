/*
 * Extends ICatalog with owner mapping and filtering, and with arrays of objects checked for sync,
 * of dependent objects and of all objects for sync. It adds matching for all classes or for one
 * object class, several reloads, dependency investigation, paired PushChecked/PopChecked calls
 * with HasPushed, and DisconnectAll.
 */
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IStructureCatalog:ICatalog
    {
        OwnerMapping OwnersMap { get;}
        OwnerFilter OwnersFilter { get; }
        CatalogObject[] ObjectsCheckedForSync { get; }
        CatalogObject[] DependentObjects { get; }
        CatalogObject[] AllObjectsForSync { get; }

        bool Match();
        bool Match(SqlObjClass objectType);

        /// <summary>
        /// errors is an out parameter, so an implementation must assign it before every normal
        /// return.
        /// </summary>
        void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors);

        bool ReloadUsers();

        bool ReloadLight(SqlObjClass objectClass);
        
        bool InvestigateOrderAndDependencies();

        void PushChecked();
        void PopChecked();
        bool HasPushed { get; }
        string DifferencesFilterAsXml { get; set; }
        string SyncMessage { get; set; }

        void DisconnectAll();
    }
}
