/*
 * Flag values are powers of two, so sources combine: Database | Backup gives 5.
 */
using System;

namespace SelsaRen.Diff.Engine.Db
{
	[Flags]
    public enum DiffDataSourceType
    {
        Database = 1,
        Snapshot = 2,
		Backup = 4,
        SourceControl = 8,
        ScriptFolder = 16
    }
}
