/*
 * Settings for reading a script folder: its local path, default collation and compatibility level.
 */
using SelsaRen.Common;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db
{
	public interface IScriptFolderDatasource
	{
		string LocalScriptPath { get; set; }
		string DefaultCollation { get; set; }
		ScriptCompatibilityLevel CompatibilityLevel { get; set; }
	}
}
