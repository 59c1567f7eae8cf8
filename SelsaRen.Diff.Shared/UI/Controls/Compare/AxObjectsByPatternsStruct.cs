using System;
using SelsaRen.Diff.Shared.Engine.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// Structural compare from Objects by patterns
    /// </summary>
    class AxObjectsByPatternsStruct : AxObjectsByPatterns
    {
        /// <summary>
        /// The base list shows objects of this type, so the rows here are matched objects from the
        /// structural compare rather than single-source catalog objects.
        /// </summary>
        protected override Type GetCatalogObjectType()
        {
            return typeof(IMatchedObject);
        }

        public override void SetCaptions()
        {
        }

        public AxObjectsByPatternsStruct() : base()
        {
            InitializeComponent();
            //By default hide filter panel button for this user control in all usage cases. User should not be added possibility
            //to filter matched objects by that panel - that is available in set of source controls and not here.
            HideFilterButton(); 
        }

        private void HideFilterButton()
        {
        }

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();
        }

        private void gexStruct_ApplyingFilter(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passes the event to the inherited handler so the shared pattern-list filtering logic
            // also applies to this grid.
            gex_ApplyingFilter(sender, e);
        }

        private void gexStruct_RowCountChanged(object sender, EventArgs e)
        {
            // Passes the event to the inherited handler so the shared row-count handling stays in
            // step with this grid.
            gex_RowCountChanged(sender, e);
        }
        
        private void axPatterns_Load(object sender, EventArgs e)
        {
        }        

        private void AxObjectsByPatternsStruct_Load(object sender, EventArgs e)
        {
        }

        protected override void OnLoad(System.EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Only the managed dispose path releases components, and the null check covers the case
                // where it was never created.
                if (components != null) { components.Dispose(); }
            }
            // Called on both paths so the base control still releases its own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxObjectsByPatternsStruct));
            this.SuspendLayout();
            // 
            // AxObjectsByPatternsStruct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AxObjectsByPatternsStruct";
            this.Load += new System.EventHandler(this.AxObjectsByPatternsStruct_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
