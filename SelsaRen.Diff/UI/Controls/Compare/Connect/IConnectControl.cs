using System.Windows.Forms;

using IDEUIHelper = SelsaRen.Common.IDEControlHelper;
using SqlFilters = SelsaRen.Common.Filter.SqlFilters;
using SharedMessages = SelsaRen.Diff.Engine.Messages.Messages;
using SelsaRen.Common.Controllers;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options.Command;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare.Connect
{
    /// <summary>
    /// This interface is implemented in each control that services as a connect control (source or target)
    /// </summary>
    public interface IConnectControl
    {
        #region Methods

        /// <summary>
        /// Validates the session on the control
        /// </summary>
        bool ValidateSession();

        /// <summary>
        /// Loads the session on the control
        /// </summary>
        void LoadSession();

        /// <summary>
        /// Saves the session on the control
        /// </summary>
        void SaveSession();
        #endregion

        #region Properties

        /// <summary>
        /// The type of the control (source or target)
        /// </summary>
        bool IsSource { get; set; }

        /// <summary>
        /// The session on the control
        /// </summary>
        DiffSession DiffSession { get; set; }
        #endregion
    }
}
