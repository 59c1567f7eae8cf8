using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SC;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// The dialog that edits the layout of a script folder: for each object class whether it is
    /// included, its subfolder, file name pattern and extension.
    /// </summary>
    public class FolderMappings : Form
    {
        #region fields

        private readonly DbTypeToFileNameMap m_map = new DbTypeToFileNameMap();
        private readonly DbTypeToFileNameMap m_defaultMap;
        private readonly DataGridView m_grid;
        private readonly DataGridViewTextBoxColumn m_fileNameColumn;

        #endregion

        #region constructors

        /// <summary>
        /// Creates the dialog editing a copy of <paramref name="map"/>; "Defaults" puts back the
        /// settings of <paramref name="defaultMap"/>.
        /// </summary>
        public FolderMappings(DbTypeToFileNameMap map, DbTypeToFileNameMap defaultMap, string rootFolder)
        {
            // Items change only in ReadGrid, which runs on OK. Cancel leaves the items as they
            // were filled in.
            m_map.InitFrom(map);
            m_defaultMap = defaultMap;

            Text = "Folder mappings";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(720, 480);

            // A null root folder shows as an empty label.
            Label root = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Text = "Root folder: " + (rootFolder ?? string.Empty) };
            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            // The column order fixes the cell indexes 1 to 5 that ReadGrid reads and the value
            // order that FillGrid adds. Moving or inserting a column means changing both.
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Object type", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Include", FillWeight = 40 });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Subfolder", FillWeight = 40 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Folder" });
            // Kept in a field so IsScriptFolderDataSource can hide or show it.
            m_fileNameColumn = new DataGridViewTextBoxColumn { HeaderText = "File name" };
            m_grid.Columns.Add(m_fileNameColumn);
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Extension", FillWeight = 40 });

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // Disabled without a default map, since the click would pass null to InitFrom.
            Button defaults = new Button { Text = "Defaults", AutoSize = true, Enabled = defaultMap != null };
            // Copies the grid into the items before the OK result closes the dialog.
            ok.Click += (s, e) => ReadGrid();
            defaults.Click += (s, e) =>
            {
                // Replaces the working map and redraws the grid, so grid edits made before the
                // click are lost.
                m_map.InitFrom(m_defaultMap);
                FillGrid();
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(defaults);
            // Docking takes the last-added control first: the buttons go to the bottom, then the
            // root label to the top, and the grid fills the rest.
            Controls.Add(m_grid);
            Controls.Add(root);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            FillGrid();
        }

        #endregion

        #region properties

        /// <summary>The edited map (taken from the grid when OK is clicked).</summary>
        public DbTypeToFileNameMap Map
        {
            get { return m_map; }
        }

        /// <summary>
        /// True when the folder is read as a data source: its scripts are found by folder and
        /// extension, so the file name patterns are not shown.
        /// </summary>
        public bool IsScriptFolderDataSource
        {
            // Reads false until set, since new columns start visible.
            get { return !m_fileNameColumn.Visible; }
            set { m_fileNameColumn.Visible = !value; }
        }

        #endregion

        #region methods

        private void FillGrid()
        {
            // The grid is cleared first so that a refill after Defaults does not duplicate rows.
            m_grid.Rows.Clear();
            foreach (DbTypeToFileNameMapItem item in m_map.Items)
            {
                int index = m_grid.Rows.Add(SelsaRen.Common.Scripting.SqlObjClassNames.DisplayName(item.Type), item.IsIncluded, item.WriteToSubfolder, item.Folder, item.FileName, item.Extension);
                // The Tag ties each row to its item, so ReadGrid writes back without a lookup.
                m_grid.Rows[index].Tag = item;
            }
        }

        private void ReadGrid()
        {
            // EndEdit commits the cell still being edited. Without it, the last typed value would
            // be missed.
            m_grid.EndEdit();
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                // Every row carries an item, because users cannot add rows.
                DbTypeToFileNameMapItem item = (DbTypeToFileNameMapItem)row.Tag;
                // A null cell gives false here and an empty string from Convert.ToString.
                item.IsIncluded = Convert.ToBoolean(row.Cells[1].Value);
                item.WriteToSubfolder = Convert.ToBoolean(row.Cells[2].Value);
                item.Folder = Convert.ToString(row.Cells[3].Value);
                item.FileName = Convert.ToString(row.Cells[4].Value);
                item.Extension = Convert.ToString(row.Cells[5].Value);
            }
        }

        #endregion
    }
}
