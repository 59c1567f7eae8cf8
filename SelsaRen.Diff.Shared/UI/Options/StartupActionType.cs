namespace SelsaRen.Diff.Shared.UI.Options
{
    /// <summary>
    /// Startup action types.
    /// </summary>
    public enum StartupActionType
    {
        /// <summary>
        /// None.
        /// </summary>
        None = -1,

        /// <summary>
        /// Wizard.
        /// </summary>
        ShowWizard,

        /// <summary>
        /// Last opened project
        /// </summary>
        LastOpenedProject
    }
}
