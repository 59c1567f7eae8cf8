// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): a database restored in memory from backup sets.
using System;

namespace SelsaRen.Engine
{
    /// <summary>
    /// A database read from backup sets without a server, whose metadata can be queried.
    /// </summary>
    public interface IOfflineDatabase : IDisposable
    {
    }
}
