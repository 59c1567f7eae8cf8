/*
 * Shows the packages of an SSIS connection in a grid where each can be ticked, and builds a new
 * connection from that selection. Fill clones the given connection and wraps each of the clone's
 * packages in a PackageInfo whose properties read and write that package, so grid edits and ticks
 * land directly in the cloned packages. The tick column header is painted as a three-state box,
 * and each paint stores the box bounds, which the mouse handler later uses to decide whether a
 * header click ticks or unticks all rows. The select button opens a package picker, carries ticks
 * over by path and refills through the Connection setter. CreateConnection then copies the list
 * into a fresh connection of the matching type.
 */
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
  public class axPackageSelection : XtraUserControl
  {
    /// <summary>
    /// Holds the clone made in Fill, never the caller's object. It stays null until Fill or the
    /// Connection setter runs, and PackageType and btnRemove_Click read it without a null check.
    /// </summary>
    private SSISConnection m_connection;
    /// <summary>
    /// The grid's data source, with one entry per package of m_connection in the same order.
    /// SetCheckState indexes it with grid row handles.
    /// </summary>
    private List<axPackageSelection.PackageInfo> m_list;
    /// <summary>
    /// Before the first header paint this is the empty rectangle, which contains no point, so
    /// header clicks do nothing until then.
    /// </summary>
    private Rectangle checkBoxBounds;
    protected Container components;
    private MetroButton btnCheckAll;
    private MetroButton btnRemove;
    private GridControl gridControl1;
    private GridView gridView1;
    private LayoutControl layoutControl1;
    private LayoutControlGroup layoutControlGroup1;
    private LayoutControlItem layoutControlItem1;
    private LayoutControlItem layoutControlItem2;
    private LayoutControlItem layoutControlItem3;
    private EmptySpaceItem emptySpaceItem1;
    private GridColumn colChecked;
    private RepositoryItemCheckEdit repositoryItemCheckEdit1;
    private GridColumn colName;
    private GridColumn colPath;
    private GridColumn colPassword;
    private EmptySpaceItem emptySpaceItem2;
    private EmptySpaceItem emptySpaceItem3;
    private GridColumn colDummy;

    public axPackageSelection()
    {
      this.InitializeComponent();
      // Icons and handlers are wired only at run time, so the designer never reaches the shared
      // image list or the icon helpers.
      if (this.DesignMode)
        return;
      this.gridView1.Images = ImageHelper.Instance.ImageList16;
      this.btnCheckAll.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.PackageSelectionProject);
      this.btnRemove.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.CleanShjemaDiffOptionsDialog);
      this.gridView1.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this.GridView1_CustomDrawColumnHeader);
      this.gridView1.MouseDown += new MouseEventHandler(this.gridView1_MouseDown);
      // Columns are sized here before any data is bound. Fill fits them again once the list is in
      // place.
      this.gridView1.BestFitColumns();
      this.colName.BestFit();
      this.colPath.BestFit();
      this.colPassword.BestFit();
    }

    private void GridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      // Only the tick column header is custom drawn. The others keep the default painting.
      if (this.colChecked == null || e.Column == null || e.Column != this.colChecked || this.m_list == null)
        return;
      // Clearing the inner elements makes the default painter draw the bare header background,
      // without caption or glyphs, as a base for the box drawn on top.
      e.Info.InnerElements.Clear();
      e.Painter.DrawObject((ObjectInfoArgs) e.Info);
      bool? headerState = new bool?(true);
      int checkedCount = 0;
      foreach (axPackageSelection.PackageInfo packageInfo in this.m_list)
      {
        if (packageInfo.Checked)
          ++checkedCount;
      }
      // The header box has three states. It is ticked only when the list is non-empty and every
      // entry is ticked, and undetermined (null) when some are ticked, e.g. 2 of 5. It is unticked
      // when none are ticked or the list is empty.
      if (checkedCount == this.m_list.Count && this.m_list.Count > 0)
        headerState = new bool?(true);
      else if (checkedCount > 0)
        headerState = new bool?();
      else
        headerState = new bool?(false);
      this.DrawCheckBox(e.Graphics, e.Bounds, headerState);
      // Marking the event handled keeps the grid from painting its default header over the custom
      // one.
      e.Handled = true;
    }

    protected void DrawCheckBox(Graphics g, Rectangle r, bool? Checked)
    {
      // A fresh view info and painter are taken from the tick column's editor on each call, so the
      // header box matches the cell boxes.
      CheckEditViewInfo checkEditViewInfo = this.repositoryItemCheckEdit1.CreateViewInfo() as CheckEditViewInfo;
      CheckEditPainter checkEditPainter = this.repositoryItemCheckEdit1.CreatePainter() as CheckEditPainter;
      checkEditViewInfo.EditValue = Checked;
      // This is recorded on every header paint, because the mouse handler hit-tests the header box
      // against the last drawn bounds.
      this.checkBoxBounds = r;
      checkEditViewInfo.Bounds = r;
      // Layout is computed only after bounds and edit value are set, since the painter draws from
      // the computed view info.
      checkEditViewInfo.CalcViewInfo(g);
      ControlGraphicsInfoArgs info = new ControlGraphicsInfoArgs((BaseControlViewInfo) checkEditViewInfo, new GraphicsCache(g), r);
      checkEditPainter.Draw(info);
      // A new GraphicsCache is made for each paint and released here.
      info.Cache.Dispose();
    }

    private void gridView1_MouseDown(object sender, MouseEventArgs e)
    {
      GridHitInfo gridHitInfo = this.gridView1.CalcHitInfo(e.Location);
      if (gridHitInfo.InRowCell)
      {
        // A click on a cell whose editor is not a check edit is left to the grid's normal
        // handling.
        if (!(gridHitInfo.Column.RealColumnEdit is RepositoryItemCheckEdit))
          return;
        this.gridView1.FocusedColumn = gridHitInfo.Column;
        this.gridView1.FocusedRowHandle = gridHitInfo.RowHandle;
        axPackageSelection.PackageInfo row = this.gridView1.GetRow(gridHitInfo.RowHandle) as axPackageSelection.PackageInfo;
        if (row == null)
          return;
        // The row object under the click is toggled directly, so grid row order does not matter.
        row.Checked = !row.Checked;
        // Lets the grid take up the value that was changed directly on the row object.
        this.gridView1.UpdateCurrentRow();
      }
      else
      {
        if (!gridHitInfo.InColumn || gridHitInfo.Column != this.colChecked)
          return;
        int indicatorWidth = ((GridViewInfo) this.gridView1.GetViewInfo()).ViewRects.IndicatorWidth;
        // The click point is shifted right by the indicator width before the test against the box
        // bounds saved at the last header paint, so it uses the same frame as those bounds.
        if (!this.checkBoxBounds.Contains(new Point(e.Location.X + indicatorWidth, e.Location.Y)))
          return;
        int checkedCount = 0;
        foreach (axPackageSelection.PackageInfo packageInfo in this.m_list)
        {
          if (packageInfo.Checked)
            ++checkedCount;
        }
        // A header click unticks everything when all entries are ticked, otherwise it ticks
        // everything. With an empty list 0 equals 0, so the untick branch runs over no rows.
        if (checkedCount == this.m_list.Count)
          this.SetCheckState(false, false);
        else
          this.SetCheckState(true, false);
      }
    }

    /// <summary>
    /// Each change is written twice: to the list entry through PackageInfo, and to the grid cell of
    /// Columns[0], which is colChecked because it is added first in InitializeComponent. The row
    /// handle also serves as the list index, so it reaches the matching entry while grid rows stand
    /// in list order, e.g. handle 2 is m_list[2].
    /// </summary>
    protected void SetCheckState(bool checkValue, bool isSelected)
    {
      // When isSelected is true, only the grid's selected rows change, and nothing happens if none
      // are selected. Otherwise every visible row is set.
      if (isSelected)
      {
        int[] selectedRows = this.gridView1.GetSelectedRows();
        if (selectedRows.Length == 0)
          return;
        foreach (int rowHandle in selectedRows)
        {
          object row = this.gridView1.GetRow(rowHandle);
          this.m_list[rowHandle].Checked = checkValue;
          this.gridView1.SetRowCellValue(rowHandle, this.gridView1.Columns[0], checkValue);
        }
      }
      else
      {
        for (int rowHandle = 0; rowHandle < this.gridView1.RowCount; ++rowHandle)
        {
          object row = this.gridView1.GetRow(rowHandle);
          this.m_list[rowHandle].Checked = checkValue;
          this.gridView1.SetRowCellValue(rowHandle, this.gridView1.Columns[0], checkValue);
        }
      }
    }

    /// <summary>
    /// con must be non-null and Clone must yield an SSISConnection, because the result is cast with
    /// as and then dereferenced. Replacing m_list and the data source drops any ticks and edits
    /// held only in the previous clone.
    /// </summary>
    internal void Fill(SSISConnection con)
    {
      // The panel keeps the result of Clone rather than con itself, and the list entries wrap that
      // copy's packages.
      this.m_connection = con.Clone() as SSISConnection;
      this.m_list = new List<axPackageSelection.PackageInfo>();
      foreach (Package package in this.m_connection.Packages)
        this.m_list.Add(new axPackageSelection.PackageInfo(package));
      this.gridControl1.DataSource = this.m_list;
      this.gridControl1.Refresh();
      this.FromCollectionToGrid();
      // Columns are fitted after binding so widths follow the new names and paths.
      this.gridView1.BestFitColumns();
    }

    /// <summary>
    /// Reads the clone's type, so it throws if called before any Fill.
    /// </summary>
    public SSISType PackageType => this.m_connection.PackageType;

    public SSISConnection Connection
    {
      get => this.m_connection;
      set
      {
        // A null value is ignored and the current connection stays in place.
        if (value == null)
          return;
        this.m_connection = value;
        // Fill clones again, so m_connection ends up holding the copy, not value.
        this.Fill(this.m_connection);
      }
    }

    /// <summary>
    /// Every listed package is copied, ticked or not, with its path, tick state and password, and
    /// each copy is tied to the new connection rather than to the clone. The switch reads
    /// PackageType first, so Fill must have run.
    /// </summary>
    public SSISConnection CreateConnection()
    {
      SSISConnection ssisConnection;
      // Any package type other than the two named ones gets an SSISServerSSISConnection.
      switch (this.PackageType)
      {
        case SSISType.Package:
          ssisConnection = new FileSSISConnection();
          break;
        case SSISType.SQLServerPackage:
          ssisConnection = new SQLServerSSISConnection();
          break;
        default:
          ssisConnection = new SSISServerSSISConnection();
          break;
      }
      ssisConnection.Packages = new List<Package>();
      if (this.m_list != null)
      {
        foreach (axPackageSelection.PackageInfo packageInfo in this.m_list)
        {
          Package package = new Package(ssisConnection, packageInfo.FilePath, (Exception) null, packageInfo.Checked);
          package.Password = packageInfo.Password;
          ssisConnection.Packages.Add(package);
        }
      }
      return ssisConnection;
    }

    public void FromCollectionToGrid()
    {
    }

    private void RemoveSelectedPackages()
    {
    }

    private void axPackageSelection_Load(object sender, EventArgs e) => this.FromCollectionToGrid();

    private void btnSelectPackages_Click(object sender, EventArgs e)
    {
      // The picker is given the panel's cloned connection.
      IntegrationServicesForm servicesForm = new IntegrationServicesForm(this.m_connection);
      // Tick states are keyed by path before the picker opens. For duplicate paths the first entry
      // wins.
      Dictionary<string, Package> dictionary = new Dictionary<string, Package>();
      if (this.m_list != null)
      {
        foreach (axPackageSelection.PackageInfo packageInfo in this.m_list)
        {
          if (!dictionary.ContainsKey(packageInfo.FilePath))
            dictionary.Add(packageInfo.FilePath, packageInfo.Package);
        }
      }
      if (servicesForm.ShowDialog() != DialogResult.OK)
        return;
      foreach (Package package1 in servicesForm.Connection.Packages)
      {
        Package package2;
        // Packages the picker returns with a known path keep their earlier tick. New paths keep
        // whatever the picker set.
        if (dictionary.TryGetValue(package1.Path, out package2))
          package1.Checked = package2.Checked;
      }
      // The setter calls Fill, which clones the picker's connection, so later grid edits touch
      // that copy and not the picker's packages.
      this.Connection = servicesForm.Connection;
    }

    /// <summary>
    /// Removal works by reference, since each list entry wraps a package object taken from
    /// m_connection.Packages in Fill.
    /// </summary>
    private void btnRemove_Click(object sender, EventArgs e)
    {
      // A message is shown when the connection holds no packages.
      if (this.m_connection.Packages.Count < 1)
      {
        MetroMessage.Info((IWin32Window) this, GuiStrings.NoPackagesToRemove);
      }
      else
      {
        // Every listed package is removed, ticked or not, and the grid is then bound to a fresh
        // empty list.
        foreach (axPackageSelection.PackageInfo packageInfo in this.m_list)
          this.m_connection.Packages.Remove(packageInfo.Package);
        this.m_list = new List<axPackageSelection.PackageInfo>();
        this.gridControl1.DataSource = this.m_list;
        this.gridControl1.Refresh();
      }
    }

    /// <summary>
    /// The components container is released only on an explicit dispose. The base control then
    /// disposes its child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the grid across the top, with the select and clear buttons in the bottom row and
    /// empty space between them. The tick column is bound to the Checked field and added first,
    /// which SetCheckState relies on through Columns[0]. Column auto width is off and colDummy is
    /// the fill column that takes leftover width. The select button's Click goes to
    /// btnSelectPackages_Click.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnCheckAll = new MetroButton();
      this.btnRemove = new MetroButton();
      this.gridControl1 = new GridControl();
      this.gridView1 = new GridView();
      this.colDummy = new GridColumn();
      this.colChecked = new GridColumn();
      this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
      this.colName = new GridColumn();
      this.colPath = new GridColumn();
      this.colPassword = new GridColumn();
      this.layoutControl1 = new LayoutControl();
      this.layoutControlGroup1 = new LayoutControlGroup();
      this.layoutControlItem1 = new LayoutControlItem();
      this.layoutControlItem2 = new LayoutControlItem();
      this.layoutControlItem3 = new LayoutControlItem();
      this.emptySpaceItem1 = new EmptySpaceItem();
      this.emptySpaceItem2 = new EmptySpaceItem();
      this.emptySpaceItem3 = new EmptySpaceItem();
      this.gridControl1.BeginInit();
      this.gridView1.BeginInit();
      this.repositoryItemCheckEdit1.BeginInit();
      this.layoutControl1.BeginInit();
      this.layoutControl1.SuspendLayout();
      this.layoutControlGroup1.BeginInit();
      this.layoutControlItem1.BeginInit();
      this.layoutControlItem2.BeginInit();
      this.layoutControlItem3.BeginInit();
      this.emptySpaceItem1.BeginInit();
      this.emptySpaceItem2.BeginInit();
      this.emptySpaceItem3.BeginInit();
      this.SuspendLayout();
      this.btnCheckAll.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.btnCheckAll.Caption = "Select packages";
      this.btnCheckAll.Checked = false;
      this.btnCheckAll.Image = (Image) null;
      this.btnCheckAll.Location = new Point(0, 365);
      this.btnCheckAll.Margin = new Padding(3, 0, 0, 0);
      this.btnCheckAll.Name = "btnCheckAll";
      this.btnCheckAll.Padding = new Padding(0, 0, 0, 2);
      this.btnCheckAll.Size = new Size(138, 40);
      this.btnCheckAll.TabIndex = 7;
      this.btnCheckAll.Click += new EventHandler(this.btnSelectPackages_Click);
      this.btnRemove.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.btnRemove.Caption = "Clear";
      this.btnRemove.Checked = false;
      this.btnRemove.Image = (Image) null;
      this.btnRemove.Location = new Point(451, 365);
      this.btnRemove.Margin = new Padding(0, 0, 3, 0);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.Padding = new Padding(10, 0, 0, 2);
      this.btnRemove.Size = new Size(81, 40);
      this.btnRemove.TabIndex = 7;
      this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
      this.gridControl1.Location = new Point(3, 2);
      this.gridControl1.MainView = (BaseView) this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.RepositoryItems.AddRange(new RepositoryItem[1]
      {
        (RepositoryItem) this.repositoryItemCheckEdit1
      });
      this.gridControl1.Size = new Size(519, 359);
      this.gridControl1.TabIndex = 8;
      this.gridControl1.ViewCollection.AddRange(new BaseView[1]
      {
        (BaseView) this.gridView1
      });
      this.gridView1.AutoFillColumn = this.colDummy;
      this.gridView1.Columns.AddRange(new GridColumn[5]
      {
        this.colChecked,
        this.colName,
        this.colPath,
        this.colPassword,
        this.colDummy
      });
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
      this.gridView1.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
      this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridView1.OptionsSelection.MultiSelect = true;
      this.gridView1.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
      this.gridView1.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DefaultBoolean.True;
      this.gridView1.OptionsView.ColumnAutoWidth = false;
      this.gridView1.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedRow;
      this.gridView1.OptionsView.ShowGroupPanel = false;
      this.gridView1.OptionsView.ShowIndicator = false;
      this.colDummy.Caption = " ";
      this.colDummy.Name = "colDummy";
      this.colDummy.Visible = true;
      this.colDummy.VisibleIndex = 4;
      this.colDummy.Width = 40;
      this.colChecked.Caption = " ";
      this.colChecked.ColumnEdit = (RepositoryItem) this.repositoryItemCheckEdit1;
      this.colChecked.FieldName = "Checked";
      this.colChecked.MaxWidth = 22;
      this.colChecked.Name = "colChecked";
      this.colChecked.Visible = true;
      this.colChecked.VisibleIndex = 0;
      this.colChecked.Width = 22;
      this.repositoryItemCheckEdit1.AutoHeight = false;
      this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
      this.colName.Caption = "Name";
      this.colName.FieldName = "Name";
      this.colName.Name = "colName";
      this.colName.Visible = true;
      this.colName.VisibleIndex = 1;
      this.colPath.Caption = "Path";
      this.colPath.FieldName = "FilePath";
      this.colPath.Name = "colPath";
      this.colPath.Visible = true;
      this.colPath.VisibleIndex = 2;
      this.colPassword.Caption = "Password";
      this.colPassword.FieldName = "Password";
      this.colPassword.Name = "colPassword";
      this.colPassword.Visible = true;
      this.colPassword.VisibleIndex = 3;
      this.layoutControl1.AllowCustomization = false;
      this.layoutControl1.Controls.Add((Control) this.btnRemove);
      this.layoutControl1.Controls.Add((Control) this.btnCheckAll);
      this.layoutControl1.Controls.Add((Control) this.gridControl1);
      this.layoutControl1.Dock = DockStyle.Fill;
      this.layoutControl1.Location = new Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new Size(534, 421);
      this.layoutControl1.TabIndex = 1;
      this.layoutControl1.Text = "layoutControl1";
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[6]
      {
        (BaseLayoutItem) this.layoutControlItem1,
        (BaseLayoutItem) this.layoutControlItem2,
        (BaseLayoutItem) this.layoutControlItem3,
        (BaseLayoutItem) this.emptySpaceItem1,
        (BaseLayoutItem) this.emptySpaceItem2,
        (BaseLayoutItem) this.emptySpaceItem3
      });
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new Size(534, 421);
      this.layoutControlGroup1.TextVisible = false;
      this.layoutControlItem1.Control = (Control) this.gridControl1;
      this.layoutControlItem1.Location = new Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 2, 2, 2);
      this.layoutControlItem1.Size = new Size(524, 363);
      this.layoutControlItem1.TextSize = new Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      this.layoutControlItem2.Control = (Control) this.btnCheckAll;
      this.layoutControlItem2.Location = new Point(0, 363);
      this.layoutControlItem2.MinSize = new Size(140, 40);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
      this.layoutControlItem2.Size = new Size(140, 44);
      this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
      this.layoutControlItem2.TextSize = new Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      this.layoutControlItem3.Control = (Control) this.btnRemove;
      this.layoutControlItem3.Location = new Point(449, 363);
      this.layoutControlItem3.MinSize = new Size(85, 42);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new Size(85, 44);
      this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
      this.layoutControlItem3.TextSize = new Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new Point(140, 363);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new Size(309, 44);
      this.emptySpaceItem1.TextSize = new Size(0, 0);
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new Point(0, 407);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new Size(534, 14);
      this.emptySpaceItem2.TextSize = new Size(0, 0);
      this.emptySpaceItem3.AllowHotTrack = false;
      this.emptySpaceItem3.Location = new Point(524, 0);
      this.emptySpaceItem3.MinSize = new Size(10, 10);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new Size(10, 363);
      this.emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
      this.emptySpaceItem3.TextSize = new Size(0, 0);
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add((Control) this.layoutControl1);
      this.Name = nameof (axPackageSelection);
      this.Size = new Size(534, 421);
      this.Load += new EventHandler(this.axPackageSelection_Load);
      this.gridControl1.EndInit();
      this.gridView1.EndInit();
      this.repositoryItemCheckEdit1.EndInit();
      this.layoutControl1.EndInit();
      this.layoutControl1.ResumeLayout(false);
      this.layoutControlGroup1.EndInit();
      this.layoutControlItem1.EndInit();
      this.layoutControlItem2.EndInit();
      this.layoutControlItem3.EndInit();
      this.emptySpaceItem1.EndInit();
      this.emptySpaceItem2.EndInit();
      this.emptySpaceItem3.EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// This is a grid row view over one Package. Its setters write straight through to that
    /// package.
    /// </summary>
    internal class PackageInfo
    {
      /// <summary>
      /// The wrapped package is shared with m_connection's list, so grid edits and header clicks
      /// change the clone's packages directly.
      /// </summary>
      private Package m_package;

      public bool Checked
      {
        get => this.m_package.Checked;
        set => this.m_package.Checked = value;
      }

      public string FilePath
      {
        get => this.m_package.Path;
        set => this.m_package.Path = value;
      }

      public string Password
      {
        get => this.m_package.Password;
        set => this.m_package.Password = value;
      }

      /// <summary>
      /// This is the file-name part of the path, e.g. "C:\pk\a.dtsx" gives "a.dtsx".
      /// </summary>
      public string Name => Path.GetFileName(this.m_package.Path);

      /// <summary>
      /// Exposed so btnRemove_Click can remove the exact object, and so the picker handler can keep
      /// its tick by path.
      /// </summary>
      public Package Package => this.m_package;

      /// <summary>
      /// p is stored as given, and a null p would make every property throw on first read.
      /// </summary>
      public PackageInfo(Package p) => this.m_package = p;
    }
  }
}
