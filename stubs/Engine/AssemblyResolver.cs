// Stand-in for the maker's SQL Server backup-file reader (SelsaRen.Engine): the resolver that loads
// the reader's native core for the process's bitness. The stand-in has no core to load.
namespace SelsaRen.Engine
{
    /// <summary>
    /// Sets up the loading of the backup reader's own assemblies.
    /// </summary>
    public static class AssemblyResolver
    {
        /// <summary>
        /// Sets up the resolver; the stand-in has no assemblies of its own to load, so there is
        /// nothing to set up.
        /// </summary>
        public static void SetupAssemblyResolver()
        {
        }
    }
}
