namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// The script comparison session that the highlighting and commands work on.
    /// </summary>
    public static class Elements
    {
        /// <summary>The session.</summary>
        public static MergedSessionUI MergedSessionUI { get; private set; }

        /// <summary>True once a session is set.</summary>
        public static bool IsInitialized
        {
            get { return MergedSessionUI != null; }
        }

        /// <summary>Sets the session.</summary>
        public static void Initialize(MergedSessionUI session)
        {
            MergedSessionUI = session;
        }
    }
}
