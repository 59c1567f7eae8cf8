/*
 * Extends ICatalog with owner mapping and filtering, and with the objects checked for
 * synchronization together with their dependents. It can match all objects or one object class,
 * and reload from a script folder, from users or for a single class. It also works out order and
 * dependencies. PushChecked and PopChecked come as a pair, and HasPushed reports the pushed state.
 */
using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Db
{
    public interface IStructureCatalog : ICatalog
    {
        OwnerMapping OwnersMap { get; }
        OwnerFilter OwnersFilter { get; }

        CatalogObject[] ObjectsCheckedForSync { get; }
        CatalogObject[] DependentObjects { get; }
        CatalogObject[] AllObjectsForSync { get; }
        
        bool Match();
        bool Match(SqlObjClass objectType);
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
