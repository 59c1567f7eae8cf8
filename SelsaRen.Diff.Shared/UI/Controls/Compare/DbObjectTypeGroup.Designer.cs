namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    internal partial class DbObjectTypeGroup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel gbxAll;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxAll = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // gbxAll
            // 
            this.gbxAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxAll.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gbxAll.Location = new System.Drawing.Point(0, 0);
            this.gbxAll.Margin = new System.Windows.Forms.Padding(4);
            this.gbxAll.Name = "gbxAll";
            this.gbxAll.Size = new System.Drawing.Size(437, 284);
            this.gbxAll.TabIndex = 22;
            // 
            // DbObjectTypeGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxAll);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DbObjectTypeGroup";
            this.Size = new System.Drawing.Size(437, 284);
            this.ResumeLayout(false);
        }
    }
}
