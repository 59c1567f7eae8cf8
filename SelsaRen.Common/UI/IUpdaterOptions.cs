namespace SelsaRen.Common.UI
{
    /// <summary>
    /// The options of the update check.
    /// </summary>
    public interface IUpdaterOptions
    {
        /// <summary>True when updates are looked for when the program starts.</summary>
        bool CheckForUpdatesAtStartup { get; set; }
        /// <summary>True when patches are offered too.</summary>
        bool ShowPatches { get; set; }
        /// <summary>True when the licence renewal is not to be offered.</summary>
        bool DontShowRenewal { get; set; }
    }
}
