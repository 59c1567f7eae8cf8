/*
 * Names the two directions a comparison can run between master and target.
 */
namespace SelsaRen.Diff.Engine
{
    public enum ComparisonDirection
    {
        FromMasterToTarget,
        FromTargetToMaster
    }
}
