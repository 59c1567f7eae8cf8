/*
 * Shows and toggles the synchronization direction between the current project's two databases. A
 * three-column table holds a data-source panel on each side and a direction button between them.
 * UpdateControls reads the project's ComparisonDirection, then sets the arrow image and which side
 * is flagged as source. A click flips the direction on the shared project, redraws the panels, and
 * raises ObjectListChanged. LoadOptions refreshes the panels and sizes them, and each table resize
 * sizes them again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    public class AxSyncDirectionOptions : AxDiffUserControl
    {

        #region declaration
        TableLayoutPanel tlpMain;
        Panel pnlDirection;
        MetroButton btnDirection;
        AxSyncDirectionDataSource axDestinationDataSource;
        AxSyncDirectionDataSource axSourceDataSource;

        [Category("SelsaRen")]
        public event OptionsChangedEvent ObjectListChanged;
        #endregion

        #region public and protected members

        #region constructor
        public AxSyncDirectionOptions()
        {
            InitializeComponent();
            // When a project is loaded, the constructor reads it at once, so the panel shows the saved
            // direction before LoadOptions is called.
            if (CoreProject != null)
                UpdateControls();
        }
        #endregion

        #region private properties
        /// <summary>
        /// Read anew on every access, so all instances follow whichever project Commons holds as
        /// current and share its direction.
        /// </summary>
        static CoreProject CoreProject => Commons.CurrentProject;
        #endregion

        #region protected members
        /// <summary>
        /// Apply UI language for controls
        /// </summary>
        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();
        }

        /// <summary>
        /// Updates the control visibility
        /// </summary>
        /// <returns>Nothing</returns>
        public virtual void UpdateControls()
        {
            // Expects a current project. Database1 always goes to the left panel and Database2 to
            // the right, so only the arrow and the isSource flags swap. Any value other than
            // FromMasterToTarget takes the reverse branch.
            if (CoreProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
            {
                SetDirectionImage(ImageHelper.Png32.ARROW_LEFT_TO_RIGHT);
                SetSourceDatasource(true, CoreProject.Database1.DatabaseInfo);
                SetDestinationDatasource(false, CoreProject.Database2.DatabaseInfo);
            }
            else
            {
                SetDirectionImage(ImageHelper.Png32.ARROW_RIGHT_TO_LEFT);
                SetSourceDatasource(false, CoreProject.Database1.DatabaseInfo);
                SetDestinationDatasource(true, CoreProject.Database2.DatabaseInfo);
            }
        }
        
        public void SetDirectionImage(ImageHelper.Png32 img)
        {
            btnDirection.Image = ImageHelper.Instance[img];
        }
      
        public void SetSourceDatasource(bool isSource, BaseConnectionInfo diffDatabaseInfo)
        {
            axSourceDataSource.SetDataSource(isSource, diffDatabaseInfo);
        }
       
        public void SetDestinationDatasource(bool isSource, BaseConnectionInfo diffDatabaseInfo)
        {
            axDestinationDataSource.SetDataSource(isSource, diffDatabaseInfo);
        }
        
        /// <summary>
        /// Loading control's options from Config instance into controls
        /// </summary>
        public void LoadOptions()
        {
            // Skipped in the designer so design-time instances neither read nor write the current
            // project.
            if (DesignMode)
                return;

            UpdateControls();

            UpdateControlsPosition();
        }

        /// <summary>
        /// Saving control's options from from controls into Config instance
        /// </summary>
        public void SaveOptions()
        {
            if (DesignMode)
                return;
            
            // Only this flag is written here, since each button click already stores the direction
            // on the project.
            CO.CommonGeneral.TreatSyncListAsExclude = false;
        }
        #endregion
        #endregion

        #region private members
        
        void btnDirection_Click(object sender, System.EventArgs e)
        {
            // Flip first so UpdateControls redraws from the new direction, and notify listeners
            // last so they see the updated project.
            ChangeDirection();

            //Update controls
            UpdateControls();
            
            if(ObjectListChanged != null)
                ObjectListChanged();
        }

        public virtual void ChangeDirection()
        {
            // A two-way toggle: FromMasterToTarget becomes FromTargetToMaster, and any other value
            // becomes FromMasterToTarget.
            if (CoreProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
            {
                CoreProject.ComparisonDirection = ComparisonDirection.FromTargetToMaster;
            }
            else
            {
                CoreProject.ComparisonDirection = ComparisonDirection.FromMasterToTarget;
            }
        }

        void UpdateControlsPosition()
        {
            // Subtracts 100 pixels for the direction panel's designed width and halves the rest
            // with integer division, so at the designed width of 699 each side gets 299.
            int dataSourceWidth = (tlpMain.Width - 100) / 2;
            axSourceDataSource.Width = axDestinationDataSource.Width = dataSourceWidth;
        }
        #endregion
        private void tlpMain_Resize(object sender, System.EventArgs e)
        {
            UpdateControlsPosition();
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not from a finalizer.
            if(disposing && components != null)
                components.Dispose();
            
            base.Dispose(disposing);
        }

        #region designer
        /// <summary>
        /// The middle column auto-sizes to the direction panel while the outer two split the rest
        /// evenly, and the side panels dock outward so UpdateControlsPosition sets their widths.
        /// </summary>
        void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            pnlDirection = new Panel();
            btnDirection = new MetroButton();
            axDestinationDataSource = new AxSyncDirectionDataSource();
            axSourceDataSource = new AxSyncDirectionDataSource();
            tlpMain.SuspendLayout();
            pnlDirection.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 3;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlpMain.Controls.Add(pnlDirection, 1, 0);
            tlpMain.Controls.Add(axDestinationDataSource, 2, 0);
            tlpMain.Controls.Add(axSourceDataSource, 0, 0);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 1;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMain.Size = new Size(699, 248);
            tlpMain.TabIndex = 1;
            tlpMain.Resize += tlpMain_Resize;
            // 
            // pnlDirection
            // 
            pnlDirection.Controls.Add(btnDirection);
            pnlDirection.Dock = DockStyle.Fill;
            pnlDirection.Location = new Point(299, 3);
            pnlDirection.Name = "pnlDirection";
            pnlDirection.Size = new Size(100, 242);
            pnlDirection.TabIndex = 4;
            // 
            // btnDirection
            // 
            btnDirection.AutoSize = true;
            btnDirection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnDirection.Caption = "";
            btnDirection.Checked = false;
            btnDirection.Image = null;
            btnDirection.Location = new Point(13, 65);
            btnDirection.Margin = new Padding(4);
            btnDirection.Name = "btnDirection";
            btnDirection.Padding = new Padding(13, 8, 0, 0);
            btnDirection.Size = new Size(52, 46);
            btnDirection.TabIndex = 3;
            btnDirection.Click += btnDirection_Click;
            // 
            // axDestinationDataSource
            // 
            axDestinationDataSource.Dock = DockStyle.Right;
            axDestinationDataSource.Location = new Point(407, 5);
            axDestinationDataSource.Margin = new Padding(5, 5, 5, 5);
            axDestinationDataSource.Name = "axDestinationDataSource";
            axDestinationDataSource.Size = new Size(287, 238);
            axDestinationDataSource.TabIndex = 2;
            axDestinationDataSource.TabStop = false;
            // 
            // axSourceDataSource
            // 
            axSourceDataSource.Dock = DockStyle.Left;
            axSourceDataSource.Location = new Point(5, 5);
            axSourceDataSource.Margin = new Padding(5, 5, 5, 5);
            axSourceDataSource.Name = "axSourceDataSource";
            axSourceDataSource.Size = new Size(278, 238);
            axSourceDataSource.TabIndex = 1;
            axSourceDataSource.TabStop = false;
            // 
            // AxSyncDirectionOptions
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tlpMain);
            Name = "AxSyncDirectionOptions";
            Size = new Size(699, 248);
            tlpMain.ResumeLayout(false);
            pnlDirection.ResumeLayout(false);
            pnlDirection.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
