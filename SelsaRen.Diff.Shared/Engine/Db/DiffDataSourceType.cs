/*
 * Bit-flag datasource kinds, one bit each. DatabaseAndSnapshot is 0x1 | 0x2 = 0x3, and no member
 * is zero.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
{
    [System.Flags]
    public enum DiffDataSourceType
    {
        Database = 0x1,
        Snapshot = 0x2,
        SourceControl = 0x4,
        ScriptFolder = 0x8,
        Backup = 0x10,
        DatabaseAndSnapshot = Database | Snapshot
    }
}
