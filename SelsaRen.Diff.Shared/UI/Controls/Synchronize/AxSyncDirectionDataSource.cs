using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Shared.Engine.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// One side of the synchronization direction: whether it is the source or the destination,
    /// the kind of data source and its name.
    /// </summary>
    public class AxSyncDirectionDataSource : UserControl
    {
        private readonly Label m_side = new Label();
        private readonly Label m_kind = new Label();
        private readonly Label m_name = new Label();

        public AxSyncDirectionDataSource()
        {
            m_side.Font = new Font(Font, FontStyle.Bold);
            foreach (Label label in new[] { m_name, m_kind, m_side })
            {
                label.Dock = DockStyle.Top;
                label.AutoEllipsis = true;
                label.Height = label.PreferredHeight + 4;
                Controls.Add(label);
            }
        }

        /// <summary>
        /// Shows the data source.
        /// </summary>
        public void SetDataSource(bool isSource, BaseConnectionInfo connectionInfo)
        {
            m_side.Text = isSource ? "Source" : "Destination";
            DiffDatabaseInfo info = connectionInfo as DiffDatabaseInfo;
            m_kind.Text = info != null ? info.DiffSourceType.ToString() : string.Empty;
            m_name.Text = info != null ? info.DatasourceDisplayName : connectionInfo?.ToString();
        }
    }
}
