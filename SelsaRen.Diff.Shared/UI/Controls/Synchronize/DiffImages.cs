namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// The images of the warning priorities, as indexes into ImageHelper's 16 pixel image list.
    /// </summary>
    internal enum DiffImages
    {
        WarningLow = (int)ImageHelper.Png16.TOOLTIP,
        WarningMedium = (int)ImageHelper.Png16.WARNING_YELLOW,
        WarningHigh = (int)ImageHelper.Png16.WARNING_RED
    }
}
