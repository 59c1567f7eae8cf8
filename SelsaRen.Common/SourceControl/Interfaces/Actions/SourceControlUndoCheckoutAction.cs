namespace SelsaRen.Common.SourceControl.Interfaces.Actions
{
    /// <summary>
    /// How a check-out is undone.
    /// </summary>
    public enum SourceControlUndoCheckoutAction
    {
        /// <summary>The check-out is undone and the local changes are kept.</summary>
        UndoCheckout,
        /// <summary>The check-out is undone and the local files are put back as they were.</summary>
        PhysicallyUndo
    }
}
