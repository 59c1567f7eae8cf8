// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.GridControl): the control that
// holds a grid's views and data source, draws its main view and passes mouse and keys to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>The views of a grid.</summary>
    public class ViewRepositoryCollection : List<BaseView>
    {
        private readonly GridControl m_grid;

        internal ViewRepositoryCollection(GridControl grid)
        {
            m_grid = grid;
        }

        /// <summary>Adds views.</summary>
        public new void AddRange(IEnumerable<BaseView> views)
        {
            foreach (BaseView view in views)
            {
                Add(view);
            }
        }

        /// <summary>Adds a view.</summary>
        public new void Add(BaseView view)
        {
            view.GridControl = m_grid;
            base.Add(view);
        }
    }

    /// <summary>A grid: shows its main view's rows of the data source.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;
        /// <summary>The handle of the new item row.</summary>
        public const int NewItemRowHandle = int.MinValue + 1;
        /// <summary>The handle of the auto filter row.</summary>
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private readonly VScrollBar m_vScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar m_hScroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private readonly Utils.FindPanel m_find;
        private object m_dataSource;
        /// <summary>
        /// FocusedView and DefaultView both return this view, so a focused detail view is never
        /// reported here, unlike the library, where FocusedView can be a detail view.
        /// </summary>
        private BaseView m_mainView;
        /// <summary>
        /// BeginInit and BeginUpdate share this one counter. While it is above zero, setting
        /// DataSource does not reload, and EndUpdate runs EndInit and reloads the main view's data.
        /// The library's BeginUpdate and EndUpdate instead lock painting and then repaint the
        /// control.
        /// </summary>
        private int m_init;
        private bool m_updatingScroll;

        /// <summary>Creates the grid.</summary>
        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            ViewCollection = new ViewRepositoryCollection(this);
            m_find = new Utils.FindPanel(text => { if (MainView is ColumnView view) { view.FindFilterText = text; } });
            Controls.Add(m_vScroll);
            Controls.Add(m_hScroll);
            Controls.Add(m_find);
            m_vScroll.Scroll += (s, e) => OnScrolled();
            m_hScroll.Scroll += (s, e) => OnScrolled();
            BackColor = SystemColors.Window;
        }

        /// <summary>The data source: a list, a table, a list source or a binding source.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                if (m_init == 0)
                {
                    MainView?.OnDataSourceChanged();
                }
            }
        }

        /// <summary>The data member (kept as given).</summary>
        public string DataMember { get; set; }

        /// <summary>The view shown.</summary>
        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!ViewCollection.Contains(value))
                    {
                        ViewCollection.Add(value);
                    }
                    if (m_init == 0 && m_dataSource != null)
                    {
                        value.OnDataSourceChanged();
                    }
                }
                Invalidate();
            }
        }

        /// <summary>The view with focus.</summary>
        public BaseView FocusedView => m_mainView;
        /// <summary>The default view.</summary>
        public BaseView DefaultView => m_mainView;
        /// <summary>The views.</summary>
        public ViewRepositoryCollection ViewCollection { get; private set; }
        /// <summary>The editors used by the columns.</summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>A shared repository (kept as given).</summary>
        public PersistentRepository ExternalRepository { get; set; }
        /// <summary>The navigator (kept as given).</summary>
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        /// <summary>Whether the navigator shows (kept as given).</summary>
        public bool UseEmbeddedNavigator { get; set; }
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>The menu manager (kept as given).</summary>
        public object MenuManager { get; set; }
        /// <summary>The tool tip controller.</summary>
        public Utils.ToolTipController ToolTipController
        {
            get { return m_toolTipController; }
            set { m_toolTipController = value; value?.Attach(this); }
        }
        private Utils.ToolTipController m_toolTipController;
        /// <summary>Whether tool tips show (kept as given).</summary>
        public bool ShowOnlyPredefinedDetails { get; set; }

        /// <summary>The area the view draws in.</summary>
        internal Rectangle ViewArea
        {
            get
            {
                int top = m_find.Visible ? m_find.Height : 0;
                return new Rectangle(0, top, ClientSize.Width - (m_vScroll.Visible ? m_vScroll.Width : 0), ClientSize.Height - top - (m_hScroll.Visible ? m_hScroll.Height : 0));
            }
        }

        /// <summary>Shows or hides the find box with a text.</summary>
        internal void ShowFindPanel(bool visible, string text)
        {
            m_find.ShowText(text);
            m_find.Visible = visible;
            MainView?.OnResize();
            Invalidate();
        }

        /// <summary>Starts initialization.</summary>
        public void BeginInit() => m_init++;

        /// <summary>Ends initialization and loads the data.</summary>
        public void EndInit()
        {
            if (--m_init <= 0)
            {
                m_init = 0;
                MainView?.OnDataSourceChanged();
            }
        }

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate() => m_init++;

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate() => EndInit();

        /// <summary>Finishes initialization now.</summary>
        public void ForceInitialize()
        {
            if (m_init == 0)
            {
                MainView?.OnDataSourceChanged();
            }
        }

        /// <summary>Reloads the data.</summary>
        public void RefreshDataSource() => MainView?.OnDataSourceChanged();

        /// <summary>Prints or exports the grid (writes the rows as text).</summary>
        public void ExportToText(string path)
        {
            // Writes each data row's display text for the visible columns, separated by tabs and
            // with no header line, straight to a file. The library's ExportToText goes through its
            // printing system.
            if (!(MainView is ColumnView view))
            {
                return;
            }
            List<string> lines = new List<string>();
            for (int i = 0; i < view.DataRowCount; i++)
            {
                List<string> cells = new List<string>();
                foreach (Columns.GridColumn column in view.Columns)
                {
                    if (column.Visible)
                    {
                        cells.Add(view.GetRowCellDisplayText(i, column));
                    }
                }
                lines.Add(string.Join("\t", cells));
            }
            System.IO.File.WriteAllLines(path, lines);
        }

        internal void UpdateScrollBars(int rows, int capacity, int top, int totalWidth, int left)
        {
            if (m_updatingScroll)
            {
                return;
            }
            m_updatingScroll = true;
            try
            {
                GridView grid = MainView as GridView;
                bool vertical = rows > capacity && (grid == null || grid.VertScrollVisibility != ScrollVisibility.Never);
                m_vScroll.Visible = vertical;
                if (vertical)
                {
                    m_vScroll.Minimum = 0;
                    m_vScroll.Maximum = Math.Max(0, rows - 1);
                    m_vScroll.LargeChange = Math.Max(1, capacity);
                    m_vScroll.SmallChange = 1;
                    m_vScroll.Value = Math.Max(0, Math.Min(top, m_vScroll.Maximum));
                }
                bool horizontal = grid != null && !grid.OptionsView.ColumnAutoWidth && totalWidth > ClientSize.Width && grid.HorzScrollVisibility != ScrollVisibility.Never;
                m_hScroll.Visible = horizontal;
                if (horizontal)
                {
                    m_hScroll.Minimum = 0;
                    m_hScroll.Maximum = totalWidth;
                    m_hScroll.LargeChange = Math.Max(1, ClientSize.Width);
                    m_hScroll.SmallChange = 20;
                    m_hScroll.Value = Math.Max(0, Math.Min(left, m_hScroll.Maximum));
                }
            }
            finally
            {
                m_updatingScroll = false;
            }
        }

        private void OnScrolled()
        {
            (MainView as GridView)?.OnScroll(m_vScroll.Visible ? m_vScroll.Value : 0, m_hScroll.Visible ? m_hScroll.Value : 0);
        }

        /// <summary>Draws the main view.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (MainView == null)
            {
                e.Graphics.Clear(BackColor);
                return;
            }
            try
            {
                MainView.Draw(e.Graphics, ViewArea);
            }
            catch (Exception ex)
            {
                // A faulty custom-draw handler must not kill the paint loop; show it instead.
                TextRenderer.DrawText(e.Graphics, ex.Message, Font, ViewArea, Color.Red, TextFormatFlags.WordBreak);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            MainView?.OnMouseDown(e);
        }

        /// <inheritdoc />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MainView?.OnMouseUp(e);
        }

        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MainView?.OnMouseMove(e);
        }

        /// <inheritdoc />
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MainView?.OnMouseDoubleClick(e);
        }

        /// <inheritdoc />
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            MainView?.OnMouseWheel(e);
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                MainView?.OnKeyDown(e);
            }
        }

        /// <inheritdoc />
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            (MainView as GridView)?.RaiseKeyUp(e);
        }

        /// <summary>Takes the arrow keys.</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <inheritdoc />
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            MainView?.OnResize();
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <inheritdoc />
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            (MainView as GridView)?.RaiseLostFocus();
            Invalidate();
        }
    }
}
