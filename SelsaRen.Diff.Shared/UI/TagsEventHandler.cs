namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Hander used to update forms to be synchronized. Initial destination is
    /// Synchronization Wizard to be synced with Export form.
    /// </summary>
    internal delegate void TagsEventHandler(string tag);
}
