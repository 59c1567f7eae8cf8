using SelsaRen.Diff.Shared.Engine.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    /// <summary>
    /// Interface for database and package comparison/synchronization panes
    /// </summary>
    public interface IConnectControl
    {
        /// <summary>
        /// [get, set] Property that determines if the pane being used for source or target
        /// </summary>
        bool IsSource
        {
            // One interface serves both panes, so this flag is what tells an implementation which
            // side it is working on.
            get;
            set;
        }

        /// <summary>
        /// [get, set] Property DiffSession reference
        /// </summary>
        DiffSession DiffSession
        {
            // ValidateSession, LoadSession and SaveSession take no session argument, so they act
            // on this reference.
            get;
            set;
        }

        /// <summary>
        /// Validate a DiffSession
        /// </summary>
        /// <returns>Is DiffSession valid or not</returns>
        bool ValidateSession();
        /// <summary>
        /// Load a DiffSession data into a controls
        /// </summary>
        void LoadSession();

        /// <summary>
        /// Save a DiffSession
        /// </summary>
        void SaveSession();
    }
}
