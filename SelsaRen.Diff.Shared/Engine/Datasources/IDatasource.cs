/*
 * Declares a datasource that reports its kind as a DiffDataSourceType. It can be loaded with a
 * force-reload flag and a Scripting reference, and it has a separate Free call.
 */
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    public interface IDatasource
    {
        DiffDataSourceType DatasourceType{ get; }
        /// <summary>
        /// Loads datasource
        /// </summary>
        /// <param name="forceRefresh">Force reload</param>
        /// <param name="scripting">Scripting reference</param>
        void Load(bool forceRefresh, Scripting scripting);
        void Free();
    }
}
