using System.ComponentModel;
using SelsaRen.Diff.Shared.Engine.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    /// <summary>
    /// Base of the pages that edit one kind of data source: the session they edit and the side
    /// they serve; each page loads, checks and saves the session its own way.
    /// </summary>
    public class axConnectControl : AxDiffUserControl, IConnectControl
    {
        /// <summary>
        /// True when the page edits the source, false for the destination.
        /// </summary>
        [DefaultValue(false)]
        public virtual bool IsSource { get; set; }

        /// <summary>
        /// The session the page edits.
        /// </summary>
        [Browsable(false)]
        public virtual DiffSession DiffSession { get; set; }

        /// <summary>
        /// Checks the page's input; true when the session can be used.
        /// </summary>
        public virtual bool ValidateSession()
        {
            return DiffSession != null;
        }

        /// <summary>
        /// Fills the page from the session.
        /// </summary>
        public virtual void LoadSession()
        {
        }

        /// <summary>
        /// Writes the page's input into the session.
        /// </summary>
        public virtual void SaveSession()
        {
        }
    }
}
