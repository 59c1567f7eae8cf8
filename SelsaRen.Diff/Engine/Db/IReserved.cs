/*
 * Marks an object as reserved through a settable flag.
 */
namespace SelsaRen.Diff.Engine.Db
{
    public interface IReserved
    {
        bool Reserved { get; set; }
    }
}
