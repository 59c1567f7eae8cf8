/*
 * Results dialog that holds a list of ScriptFolderAction entries and offers a single Close button.
 * Escape closes it, while Enter and Space are routed to the double-click handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.SourceControls;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    class IndividualScriptingResults : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Starts as an empty list in the parameterless constructor; the list constructor replaces
        /// it with the caller's list.
        /// </summary>
        readonly List<ScriptFolderAction> m_fileActions = null;

        public IndividualScriptingResults()
        {
            InitializeComponent();
            // Replaces the Dpi scaling mode set in InitializeComponent with font-based scaling.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            if (m_fileActions == null)
                m_fileActions = new List<ScriptFolderAction>();

            Text = "Updating results";
        }

        /// <summary>
        /// this() runs first, so the empty default list is created and then overwritten with
        /// fileActions.
        /// </summary>
        public IndividualScriptingResults(List<ScriptFolderAction> fileActions) : this()
        {
            m_fileActions = fileActions;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var errors = m_fileActions.Count;
        }


        #region UI events
        /// <summary>
        /// The designer gives btnOK DialogResult.Cancel, so a modal caller sees Cancel whichever
        /// way the dialog closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void gexFiles_DoubleClick(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Marking each key handled stops further processing of that key; Enter and Space behave
        /// like a double-click on the list.
        /// </summary>
        private void gexFiles_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        e.Handled = true;
                        gexFiles_DoubleClick(this, EventArgs.Empty);
                        break;
                    }
                case Keys.Space:
                    {
                        e.Handled = true;
                        gexFiles_DoubleClick(this, EventArgs.Empty);
                        break;
                    }
                case Keys.Escape:
                    {
                        e.Handled = true;
                        Close();
                        break;
                    }
            }
        }
	    #endregion

	    #region Windows Form Designer generated code

        System.ComponentModel.IContainer components = null;
        DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndividualScriptingResults));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.Controls.Add(this.btnOK);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Location = new System.Drawing.Point(477, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Close";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 50);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(560, 310);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // IndividualScriptingResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(566, 394);
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(566, 394);
            this.Name = "IndividualScriptingResults";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Results";
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
