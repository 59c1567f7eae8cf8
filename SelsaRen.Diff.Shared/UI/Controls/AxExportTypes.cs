/*
 * Presents three toggle buttons (snapshot, script folder, source control) as one exclusive choice,
 * and exposes that choice as a DiffDataSourceType through ExportType. All three buttons share one
 * click handler. Before a button is selected, the handler asks Core whether the edition supports
 * that source type. If it is not supported, the handler shows an edition notice and falls back to
 * snapshot. SelectButton is the single place that sets the checked states, and without the pro
 * version ExportType always reads and writes Snapshot.
 */
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using System;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
	/// <summary>
	/// Control that contains export types of diff. 
	/// and corresponding events and properties.
	/// </summary>
	public class AxExportTypes : AxDiffUserControl
	{
		private MetroButton btnSnapshot;
		private MetroButton btnScriptFolder;
		private MetroButton btnSourceControl;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;

		#region Ctor

		public AxExportTypes()
		{
			InitializeComponent();

			btnSnapshot.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SNAPSHOT];
			btnScriptFolder.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_CLOSED];
			btnSourceControl.Image = ImageHelper.Instance[ImageHelper.Png16.DATABASE_SC];

			btnSnapshot.Checked = true;

			// One handler serves all three buttons and tells them apart by the sender's Name.
			btnSnapshot.Click += metroRadioButtonClicked;
			btnScriptFolder.Click += metroRadioButtonClicked;
            btnSourceControl.Click += metroRadioButtonClicked;

            // Exceptions from the edition check are swallowed so that building the control never
            // fails because of it.
            try
            {
                if (!Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder) || 
                    !Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl))
                {
                    btnSnapshot.Checked = true;
                }
            }
            catch { }
		}

        #endregion //Ctor

        #region Properties
        protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage();

		}

		public DiffDataSourceType ExportType
		{
			get
			{
				// Source control takes precedence over script folder. If neither is checked, or
				// anything throws, the result falls through to Snapshot.
				try
				{
					if (!Core.IsProVersion)
					{
						return DiffDataSourceType.Snapshot;
					}

					if (btnSourceControl.Checked)
					{
						return DiffDataSourceType.SourceControl;
					}

					if (btnScriptFolder.Checked)
					{
						return DiffDataSourceType.ScriptFolder;
					}
				}
				catch { }
				
				return DiffDataSourceType.Snapshot;
			}
			set
			{
				// Non-pro editions are forced to Snapshot whatever value is assigned. Unknown enum
				// values also select the snapshot button.
				if (!Core.IsProVersion)
				{
					value = DiffDataSourceType.Snapshot;
				}

				switch (value)
				{
					case DiffDataSourceType.Snapshot:
						SelectButton(btnSnapshot);
						break;
					case DiffDataSourceType.ScriptFolder:
						SelectButton(btnScriptFolder);
						break;
					case DiffDataSourceType.SourceControl:
						SelectButton(btnSourceControl);
						break;
					default:
						SelectButton(btnSnapshot);
						break;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Ignores senders that are not MetroButton instances.
		/// </summary>
		private void metroRadioButtonClicked(object sender, EventArgs e)
		{
			if (sender is null)
			{
				return;
			}

			if (!(sender is MetroButton metroCheckButton))
			{
				return;
			}

			// The edition gate matches on the Name strings assigned in InitializeComponent, so
			// renaming a button there silently bypasses its check.
			if (metroCheckButton.Name == "btnScriptFolder" && !Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder))
            {
				EditionNoticeForm.Show(this,
									 GuiStrings.ScriptFolderExportProOnly);
				SelectButton(btnSnapshot);
				return;
            }
			else if (metroCheckButton.Name == "btnSourceControl" && !Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl))
			{
				EditionNoticeForm.Show(this,
									 GuiStrings.SourceControlExportProOnly);
				SelectButton(btnSnapshot);
				return;
			}

			SelectButton(metroCheckButton);
		}

		/// <summary>
		/// Each Checked flag is set by reference comparison, so exactly one of the three ends up
		/// checked when one of them is passed; any other button leaves all three unchecked.
		/// </summary>
		private void SelectButton(MetroButton button)
		{
			btnSnapshot.Checked = button == btnSnapshot;
			btnScriptFolder.Checked = button == btnScriptFolder;
			btnSourceControl.Checked = button == btnSourceControl;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Methods

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.btnSnapshot = new MetroButton();
			this.btnScriptFolder = new MetroButton();
			this.btnSourceControl = new MetroButton();
			this.layoutControl1 = new LayoutControl();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem3 = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSnapshot
			// 
			this.btnSnapshot.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnSnapshot.Caption = "Snapshot";
			this.btnSnapshot.Checked = true;
			this.btnSnapshot.Image = null;
			this.btnSnapshot.Location = new System.Drawing.Point(12, 0);
			this.btnSnapshot.Margin = new System.Windows.Forms.Padding(0);
			this.btnSnapshot.Name = "btnSnapshot";
			this.btnSnapshot.Size = new System.Drawing.Size(217, 33);
			this.btnSnapshot.TabIndex = 123;
			this.btnSnapshot.Tag = "TSQL";
			// 
			// btnScriptFolder
			// 
			this.btnScriptFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnScriptFolder.Caption = "Script folder";
			this.btnScriptFolder.Checked = false;
			this.btnScriptFolder.Image = null;
			this.btnScriptFolder.Location = new System.Drawing.Point(12, 33);
			this.btnScriptFolder.Margin = new System.Windows.Forms.Padding(0);
			this.btnScriptFolder.Name = "btnScriptFolder";
			this.btnScriptFolder.Size = new System.Drawing.Size(213, 33);
			this.btnScriptFolder.TabIndex = 124;
			this.btnScriptFolder.Tag = "TSQL";
			// 
			// btnSourceControl
			// 
			this.btnSourceControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnSourceControl.Caption = "Source control";
			this.btnSourceControl.Checked = false;
			this.btnSourceControl.Image = null;
			this.btnSourceControl.Location = new System.Drawing.Point(12, 66);
			this.btnSourceControl.Margin = new System.Windows.Forms.Padding(0);
			this.btnSourceControl.Name = "btnSourceControl";
			this.btnSourceControl.Size = new System.Drawing.Size(217, 33);
			this.btnSourceControl.TabIndex = 125;
			this.btnSourceControl.Tag = "TSQL";
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.btnSourceControl);
			this.layoutControl1.Controls.Add(this.btnScriptFolder);
			this.layoutControl1.Controls.Add(this.btnSnapshot);
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(650, 0, 1462, 900);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(241, 99);
			this.layoutControl1.TabIndex = 126;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem3});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(241, 99);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.btnSnapshot;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(488, 35);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(217, 33);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
			this.layoutControlItem1.Size = new System.Drawing.Size(221, 33);
			this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.btnScriptFolder;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 33);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(217, 35);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(217, 33);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
			this.layoutControlItem2.Size = new System.Drawing.Size(221, 33);
			this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.btnSourceControl;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 66);
			this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 35);
			this.layoutControlItem3.MinSize = new System.Drawing.Size(5, 5);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
			this.layoutControlItem3.Size = new System.Drawing.Size(221, 33);
			this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// AxExportTypes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "AxExportTypes";
			this.Size = new System.Drawing.Size(241, 99);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
