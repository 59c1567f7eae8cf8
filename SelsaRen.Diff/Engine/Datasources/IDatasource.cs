/*
 * A data source reports its DiffDataSourceType, loads with an optional forced refresh using a
 * Scripting object, and is released by Free.
 */
using SelsaRen.Common;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Datasources
{
	public interface IDatasource
	{
		DiffDataSourceType DatasourceType { get; }
		void Load(bool forceRefresh, Scripting scripting);
		void Free();
	}
}
