/*
 * Two axProcessingScript editors are hosted here, one flagged as pre-processing and one as
 * post-processing, and each load, default and save call is forwarded to both, pre editor first.
 * Options objects reach the editors only through the two write-only properties. Saving goes
 * through CheckCorrectness, which asks the pre editor first and the post editor only if the pre
 * editor passes.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// Stacks a pre-processing and a post-processing script editor and loads, validates and saves
    /// them as a pair.
    /// </summary>
    class axPrePostProcessingScript : AxDiffUserControl
    {
        /// <summary>
        /// Top cell of the table; its IsPreProcessing flag is forced to true in the constructor.
        /// </summary>
        private axProcessingScript axProcessingScriptPre;
        private axProcessingScript axProcessingScriptPost;
        private TableLayoutPanel tableLayoutPanel1;

        public axPrePostProcessingScript()
        {
            InitializeComponent();

            // Set again after InitializeComponent so each editor's role holds even if the designer
            // values are changed.
            this.axProcessingScriptPre.IsPreProcessing = true;
            this.axProcessingScriptPost.IsPreProcessing = false;
        }

        /// <summary>
        /// Write-only: the options object is handed straight to the pre editor, and nothing can be
        /// read back through this control.
        /// </summary>
        public SelsaRen.Diff.Shared.Engine.Options.ProcessingScript PreProcessingScriptOptions
        {
            set
            {
                this.axProcessingScriptPre.ProcessingScriptOptions = value;
            }
        }

        /// <summary>
        /// Same as PreProcessingScriptOptions, but it goes to the post editor.
        /// </summary>
        public SelsaRen.Diff.Shared.Engine.Options.ProcessingScript PostProcessingScriptOptions
        {
            set
            {
                this.axProcessingScriptPost.ProcessingScriptOptions = value;
            }
        }
        
        /// <summary>
        /// Load options based on selected choice 
        /// </summary>
        public void LoadOptions()
        {
            // In the designer there is no project to read options from, so nothing is loaded.
            if (DesignMode)
            {
                return;
            }
            this.axProcessingScriptPre.LoadOptions();
            this.axProcessingScriptPost.LoadOptions();
        }

        /// <summary>
        /// Set default state in project file.
        /// </summary>
        public void SetDefault()
        {
            // Resets both editors, pre first, with no validation step, unlike SaveOptions.
            this.axProcessingScriptPre.SetDefault();
            this.axProcessingScriptPost.SetDefault();
        }

        /// <summary>
        /// Save options from control to the project file
        /// </summary>
        public void SaveOptions()
        {
            if (DesignMode)
            {
                return;
            }
            // Neither script is saved unless both pass validation, so the pre-script is never
            // stored without the post-script.
            if (CheckCorrectness())
            {
                this.axProcessingScriptPre.SaveOptions();
                this.axProcessingScriptPost.SaveOptions();
            }
        }

        /// <summary>
        /// Returns true only when both editors report correct. SaveOptions uses it as its gate, and
        /// it is public, so other code can call it as well.
        /// </summary>
        public bool CheckCorrectness()
        {
            // Stops at the first failure, so the post-script is checked only when the pre-script
            // passes.
            if(!axProcessingScriptPre.CheckCorrectness())
            {
                return false;
            }
           
			return axProcessingScriptPost.CheckCorrectness();
        }

        /// <summary>
        /// Builds a table with 2 columns and 3 rows. Both editors sit in column 0 and split the
        /// height 50/50, while the 2px column and the 20px bottom row hold no control. At 669px
        /// tall, the two percent rows share 669 - 20 = 649px.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.axProcessingScriptPre = new SelsaRen.Diff.Shared.UI.Controls.Synchronize.axProcessingScript();
            this.axProcessingScriptPost = new SelsaRen.Diff.Shared.UI.Controls.Synchronize.axProcessingScript();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.Controls.Add(this.axProcessingScriptPre, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.axProcessingScriptPost, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(416, 669);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // axProcessingScriptPre
            // 
            this.axProcessingScriptPre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axProcessingScriptPre.IsPreProcessing = true;
            this.axProcessingScriptPre.Location = new System.Drawing.Point(0, 0);
            this.axProcessingScriptPre.Margin = new System.Windows.Forms.Padding(0);
            this.axProcessingScriptPre.Name = "axProcessingScriptPre";
            this.axProcessingScriptPre.Size = new System.Drawing.Size(414, 324);
            this.axProcessingScriptPre.TabIndex = 0;
            // 
            // axProcessingScriptPost
            // 
            this.axProcessingScriptPost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axProcessingScriptPost.IsPreProcessing = false;
            this.axProcessingScriptPost.Location = new System.Drawing.Point(0, 324);
            this.axProcessingScriptPost.Margin = new System.Windows.Forms.Padding(0);
            this.axProcessingScriptPost.Name = "axProcessingScriptPost";
            this.axProcessingScriptPost.Size = new System.Drawing.Size(414, 324);
            this.axProcessingScriptPost.TabIndex = 0;
            // 
            // axPrePostProcessingScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "axPrePostProcessingScript";
            this.Size = new System.Drawing.Size(416, 669);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
