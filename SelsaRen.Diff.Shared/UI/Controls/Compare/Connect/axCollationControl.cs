/*
 * A WinForms control where the user picks a default collation and a SQL Server script
 * compatibility level for one side of a comparison, and opens a folder-mapping dialog. The
 * constructor fills the lists and seeds both editors from Commons.TemporaryProject before it
 * attaches the change handlers, so seeding raises no events. Later edits raise CollationChanged or
 * CompatibilityChanged and then RaiseOptionsChanged. IsSource chooses whether SaveSettings and the
 * mapping dialog use the project's first or second map and compatibility level.
 */
namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Drawing;
  using System.Threading;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using SelsaRen.Diff.Shared.Engine;
  using SelsaRen.Diff.Shared.Engine.Db;
  using SelsaRen.Diff.Shared.Engine.SourceControls;
  using SelsaRen.Diff.Shared.UI.Forms;
  using SelsaRen.Diff.Shared.UI.Options;
  using SelsaRen.Common.Scripting;
  using SelsaRen.Common.UI;
  using SelsaRen.Common.UI.Forms;
  using DevExpress.XtraEditors;
  using DevExpress.XtraLayout;

  [Designer(typeof(CollationControlDesigner))]
  public class axCollationControl : AxDiffUserControl
  {
    /// <summary>
    /// Lets the forms designer edit tlpAdditional, exposed as DesigneablePanel, so controls can be
    /// placed in it at design time.
    /// </summary>
    private class CollationControlDesigner : ControlDesigner
    {
      public override void Initialize(IComponent comp)
      {
        base.Initialize(comp);

        axCollationControl collationControl = (axCollationControl)comp;
        this.EnableDesignMode(collationControl.DesigneablePanel, "DesigneablePanel");
      }
    }

    public delegate void CompatibilityChangedEvent();

    public delegate void CollationChangedEvent();
    /// <summary>
    /// Holds the mapping from the last dialog closed with OK. It stays null until then, and
    /// SaveSettings then leaves the project map alone.
    /// </summary>
    SelsaRen.Common.SC.DbTypeToFileNameMap Map;

    private ComboBoxEdit cmbCollations;
    private LookUpEdit cmbServerVersion;
    private LayoutControl layoutControl1;
    private LayoutControlGroup layoutControlGroup1;
    private LayoutControlItem layoutControlItem1;
    private LayoutControlItem layoutControlItem2;
    private EmptySpaceItem emptySpaceItem2;
    private System.Windows.Forms.TableLayoutPanel tlpAdditional;
    private LayoutControlItem layoutControlItem4;
    private SimpleButton btnConfigureMappings;
    private EmptySpaceItem emptySpaceItem3;
    private EmptySpaceItem emptySpaceItem1;

    public event CompatibilityChangedEvent CompatibilityChanged;
    
    public event CollationChangedEvent CollationChanged;

    /// <summary>
    /// The getter unboxes EditValue, so a level must be selected; a null EditValue makes the cast
    /// throw.
    /// </summary>
    public ScriptCompatibilityLevel CompatibilityLevel
    {
      set { this.cmbServerVersion.EditValue = value; }
      get { return (ScriptCompatibilityLevel)this.cmbServerVersion.EditValue; }
    }

    public string Collation
    {
      set { this.cmbCollations.EditValue = value; }
      get { return (string)this.cmbCollations.EditValue; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Windows.Forms.TableLayoutPanel DesigneablePanel
    {
      get { return tlpAdditional; }
    }

    public bool IsSource { get; set; }

    public string SelectedPath { get; set; }

    DiffSession session;

    /// <summary>
    /// Reading Session with none assigned creates an empty DiffSession and keeps it, so the getter
    /// never returns null.
    /// </summary>
    public DiffSession Session
    {
      set { session = value; }
      get
      {
        if (session == null)
        {
          session = new DiffSession();
        }

        return session;
      }
    }

    public axCollationControl()
    {
      InitializeComponent();

      // The items are added before the selection below, so SelectedItem can match one of them.
      this.cmbCollations.Properties.Items.AddRange(Collations.Get());

      // This reads Database2 whatever IsSource is, because IsSource can only be set after the
      // constructor has run.
      if (Commons.TemporaryProject != null)
      {
        this.cmbCollations.SelectedItem = Commons.TemporaryProject.Database2.DatabaseInfo.DefaultCollation;
        this.cmbServerVersion.EditValue = Commons.TemporaryProject.Database2.DatabaseInfo.CompatibilityLevel;
      }

      cmbCollations.EditValueChanged += CmbCollation_EditValueChanged;

      // ValueMember "Value" makes EditValue hold the ScriptCompatibilityLevel itself, which is
      // what CompatibilityLevel casts back.
      this.cmbServerVersion.Properties.DataSource = this.GetScriptCompatibilityLevels();
      this.cmbServerVersion.Properties.DisplayMember = "Display";
      this.cmbServerVersion.Properties.ValueMember = "Value";
      this.cmbServerVersion.Properties.KeyMember = "Value";
      this.cmbServerVersion.EditValueChanged += CmbServerVersion_EditValueChanged;

      this.btnConfigureMappings.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(Icons.Mapping, Overlays.Settings, OverlayDock.BottomRight, OverlaySize.Medium, BackColorType.Default);
      this.btnConfigureMappings.Padding = new Padding(0, 0, 0, 0);

      layoutControl1.AllowCustomization = false;
    }

    /// <summary>
    /// The handlers are already attached here, so loading fires CollationChanged and
    /// CompatibilityChanged and raises the options change twice.
    /// </summary>
    public void LoadDatabaseSettings(DatabaseSettingsInfo info)
    {
      this.Collation = info.Collation;
      this.CompatibilityLevel = info.ServerVersion;
    }

    private void CmbCollation_EditValueChanged(object sender, EventArgs e)
    {
      this.CollationChanged?.Invoke();

      this.RaiseOptionsChanged();
    }

    void CmbServerVersion_EditValueChanged(object sender, EventArgs e)
    {
      this.CompatibilityChanged?.Invoke();

      this.RaiseOptionsChanged();
    }

    /// <summary>
    /// Commons.TemporaryProject must be set. The map is copied only if the dialog was accepted, but
    /// the compatibility level is always written.
    /// </summary>
    public void SaveSettings()
    {
      SelsaRen.Common.SC.DbTypeToFileNameMap map = (IsSource ? Commons.TemporaryProject.MapDbTypeToFileName1 : Commons.TemporaryProject.MapDbTypeToFileName2);
      if(Map != null)
      {
        map.InitFrom(Map);
      }

      if(IsSource)
      {
        Commons.TemporaryProject.CmptLevel1 = this.CompatibilityLevel;
      }
      else
      {
        Commons.TemporaryProject.CmptLevel2 = this.CompatibilityLevel;
      }
    }

    protected override void ApplyUILanguage()
    {
      base.ApplyUILanguage();
    }

    private void btnConfigureMappings_Click(object sender, EventArgs e)
    {
      // For data source types that are not supported, the button does nothing.
      if (!Core.IsSupportedDatasourceType(this.Session.DiffSourceType))
      {
        return;
      }

      this.SetupFolderMapping();
    }

    /// <summary>
    /// The editor binds to these anonymous objects through the property names Value and Display, so
    /// renaming either property breaks the list.
    /// </summary>
    private object[] GetScriptCompatibilityLevels()
    {
      var compLevels = new[]
      {
        new { Value = ScriptCompatibilityLevel.SQL2005, Display = "SQL 2005" },
        new { Value = ScriptCompatibilityLevel.SQL2008, Display = "SQL 2008" },
        new { Value = ScriptCompatibilityLevel.SQL2012, Display = "SQL 2012" },
        new { Value = ScriptCompatibilityLevel.SQL2014, Display = "SQL 2014" },
        new { Value = ScriptCompatibilityLevel.SQL2016, Display = "SQL 2016" },
        new { Value = ScriptCompatibilityLevel.SQL2017, Display = "SQL 2017" },
        new { Value = ScriptCompatibilityLevel.SQL2019, Display = "SQL 2019" }
      };

      return compLevels;
    }
    private void SetupFolderMapping()
    {
      try
      {
        // The handler is attached only while the dialog runs, so UI-thread exceptions from it are
        // shown against this control. The finally block removes it, so repeated clicks do not
        // stack handlers.
        Application.ThreadException += ExcHandling;

        var dbMap = (IsSource ? Commons.TemporaryProject.MapDbTypeToFileName1 : Commons.TemporaryProject.MapDbTypeToFileName2);
        using (FolderMappings folderMappings = new FolderMappings(dbMap, GuiOptions.Instance.MapDbTypeToFileName, this.SelectedPath))
        {
          folderMappings.IsScriptFolderDataSource = Session.DiffSourceType == DiffDataSourceType.ScriptFolder;

          if (folderMappings.ShowDialog(this) == DialogResult.OK)
          {
            // The accepted map is applied to the project at once and also kept in Map, so
            // SaveSettings can apply it again.
            Map = folderMappings.Map;
            dbMap.InitFrom(Map);
            this.RaiseOptionsChanged();
          }
        }
      }
      catch (Exception ex)
      {
        SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, ex);
      }
      finally
      {
        Application.ThreadException -= ExcHandling;
      }
    }

    private void ExcHandling(object sender, ThreadExceptionEventArgs e)
    {
      SelsaRen.Common.UI.Forms.MetroMessage.Exception(this, e.Exception);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Root layout from top to bottom: the panel row at y 0, 26 high; a 1-pixel spacer; the
    /// collation row at 27; the version editor at 57 with empty space to its right; and a filler at
    /// 87.
    /// </summary>
    private void InitializeComponent()
    {
      this.layoutControl1 = new LayoutControl();
      this.tlpAdditional = new System.Windows.Forms.TableLayoutPanel();
      this.btnConfigureMappings = new SimpleButton();
      this.cmbServerVersion = new LookUpEdit();
      this.cmbCollations = new ComboBoxEdit();
      this.layoutControlGroup1 = new LayoutControlGroup();
      this.layoutControlItem1 = new LayoutControlItem();
      this.emptySpaceItem1 = new EmptySpaceItem();
      this.layoutControlItem2 = new LayoutControlItem();
      this.emptySpaceItem2 = new EmptySpaceItem();
      this.layoutControlItem4 = new LayoutControlItem();
      this.emptySpaceItem3 = new EmptySpaceItem();
      ((ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      this.tlpAdditional.SuspendLayout();
      ((ISupportInitialize)(this.cmbServerVersion.Properties)).BeginInit();
      ((ISupportInitialize)(this.cmbCollations.Properties)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.layoutControl1.AutoScroll = false;
      this.layoutControl1.Controls.Add(this.tlpAdditional);
      this.layoutControl1.Controls.Add(this.cmbServerVersion);
      this.layoutControl1.Controls.Add(this.cmbCollations);
      this.layoutControl1.Dock = DockStyle.Fill;
      this.layoutControl1.Location = new Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(848, 119, 450, 400);
      this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new Size(300, 90);
      this.layoutControl1.TabIndex = 12;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // tlpAdditional
      // 
      this.tlpAdditional.ColumnCount = 3;
      this.tlpAdditional.ColumnStyles.Add(new ColumnStyle());
      this.tlpAdditional.ColumnStyles.Add(new ColumnStyle());
      this.tlpAdditional.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tlpAdditional.Controls.Add(this.btnConfigureMappings, 2, 0);
      this.tlpAdditional.Location = new Point(0, 0);
      this.tlpAdditional.Margin = new Padding(0);
      this.tlpAdditional.Name = "tlpAdditional";
      this.tlpAdditional.RowCount = 1;
      this.tlpAdditional.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tlpAdditional.Size = new Size(300, 26);
      this.tlpAdditional.TabIndex = 26;
      // 
      // btnConfigureMappings
      // 
      this.btnConfigureMappings.ImageOptions.ImageToTextAlignment = ImageAlignToText.LeftCenter;
      this.btnConfigureMappings.Location = new Point(0, 0);
      this.btnConfigureMappings.Margin = new Padding(0);
      this.btnConfigureMappings.MinimumSize = new Size(0, 25);
      this.btnConfigureMappings.Name = "btnConfigureMappings";
      this.btnConfigureMappings.Size = new Size(123, 25);
      this.btnConfigureMappings.TabIndex = 27;
      this.btnConfigureMappings.Text = "Configure mappings";
      this.btnConfigureMappings.Click += new EventHandler(this.btnConfigureMappings_Click);
      // 
      // cmbServerVersion
      // 
      this.cmbServerVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.cmbServerVersion.Location = new Point(101, 63);
      this.cmbServerVersion.MinimumSize = new Size(75, 22);
      this.cmbServerVersion.Name = "cmbServerVersion";
      this.cmbServerVersion.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
      this.cmbServerVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cmbServerVersion.Properties.PopupFormMinSize = new Size(55, 92);
      this.cmbServerVersion.Properties.PopupSizeable = false;
      this.cmbServerVersion.Properties.ShowFooter = false;
      this.cmbServerVersion.Properties.ShowHeader = false;
      this.cmbServerVersion.Properties.ShowLines = false;
      this.cmbServerVersion.Properties.UseDropDownRowsAsMaxCount = true;
      this.cmbServerVersion.Size = new Size(75, 22);
      this.cmbServerVersion.StyleController = this.layoutControl1;
      this.cmbServerVersion.TabIndex = 11;
      // 
      // cmbCollations
      // 
      this.cmbCollations.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.cmbCollations.EditValue = "";
      this.cmbCollations.Location = new Point(101, 33);
      this.cmbCollations.MinimumSize = new Size(0, 22);
      this.cmbCollations.Name = "cmbCollations";
      this.cmbCollations.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cmbCollations.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.cmbCollations.Size = new Size(197, 22);
      this.cmbCollations.StyleController = this.layoutControl1;
      this.cmbCollations.TabIndex = 9;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
        this.layoutControlItem1,
        this.emptySpaceItem1,
        this.layoutControlItem2,
        this.emptySpaceItem2,
        this.layoutControlItem4,
        this.emptySpaceItem3});
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new Size(300, 97);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.cmbCollations;
      this.layoutControlItem1.Location = new Point(0, 27);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 6, 2);
      this.layoutControlItem1.Size = new Size(300, 30);
      this.layoutControlItem1.Text = "Default collation:";
      this.layoutControlItem1.TextSize = new Size(96, 13);
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new Point(0, 87);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new Size(300, 10);
      this.emptySpaceItem1.TextSize = new Size(0, 0);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.cmbServerVersion;
      this.layoutControlItem2.Location = new Point(0, 57);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 6, 2);
      this.layoutControlItem2.Size = new Size(178, 30);
      this.layoutControlItem2.Text = "SQL Server version:";
      this.layoutControlItem2.TextSize = new Size(96, 13);
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem1";
      this.emptySpaceItem2.Location = new Point(0, 26);
      this.emptySpaceItem2.MaxSize = new Size(0, 10);
      this.emptySpaceItem2.MinSize = new Size(1, 1);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new Size(300, 1);
      this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
      this.emptySpaceItem2.Text = "emptySpaceItem1";
      this.emptySpaceItem2.TextSize = new Size(0, 0);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.tlpAdditional;
      this.layoutControlItem4.Location = new Point(0, 0);
      this.layoutControlItem4.MaxSize = new Size(0, 26);
      this.layoutControlItem4.MinSize = new Size(1, 26);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItem4.Size = new Size(300, 26);
      this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
      this.layoutControlItem4.TextSize = new Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // emptySpaceItem3
      // 
      this.emptySpaceItem3.AllowHotTrack = false;
      this.emptySpaceItem3.Location = new Point(178, 57);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new Size(122, 30);
      this.emptySpaceItem3.TextSize = new Size(0, 0);
      // 
      // axCollationControl
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.layoutControl1);
      this.MinimumSize = new Size(0, 90);
      this.Name = "axCollationControl";
      this.Size = new Size(300, 90);
      ((ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      this.tlpAdditional.ResumeLayout(false);
      ((ISupportInitialize)(this.cmbServerVersion.Properties)).EndInit();
      ((ISupportInitialize)(this.cmbCollations.Properties)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
