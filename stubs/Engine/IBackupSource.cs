// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): the backup sets of a group of files.
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The backup sets that a group of backup files holds, in file order.
    /// </summary>
    public interface IBackupSource : IEnumerable<IBackup>
    {
    }
}
