/*
 * Declares a single read-write Reserved flag.
 */
namespace SelsaRen.Diff.Shared.Engine.Db
{
    public interface IReserved
    {
        #region Properties
        bool Reserved { get; set; }
        #endregion
    }
}
