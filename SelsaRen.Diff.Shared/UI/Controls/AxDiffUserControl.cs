/*
 * Base user control that gives derived option pages static access to the shared current and
 * temporary project options and the temporary project held by Commons, plus an OptionsChanged
 * callback guarded by a flag. The virtual language and caption hooks do nothing here.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Options;
using System.ComponentModel;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    public class AxDiffUserControl : XtraUserControl
    {
        protected System.ComponentModel.Container components;
        /// <summary>
        /// Starts true, so notifications fire until a derived control clears it.
        /// </summary>
        protected bool m_allowRaiseOptionsChanged = true;

        public AxDiffUserControl()
        {
            InitializeComponent();
        }

        protected virtual void ApplyUILanguage()
        {
        }

        /// <summary>
        /// Adjusts the captions to the data shown; the pages that have such captions override it.
        /// </summary>
        public virtual void AdjustCaptions()
        {
        }

        protected static Engine.Options.Options TempProjectOptions
        {
            get
            {
                return Commons.TemporaryProjectOptions;
            }
        }

        protected static CoreProject TempProject
        {
            get
            {
                return Commons.TemporaryProject;
            }
        }

        /// <summary>
        /// Returns the current project's options, not the temporary copy from TempProjectOptions.
        /// </summary>
        protected static Engine.Options.Options CO
        {
            get
            {
                return Commons.CurrentProjectOptions;
            }
        }

        public OptionsChangedEvent OptionsChanged { get; set; }

        protected virtual void RaiseOptionsChanged()
        {
            // When the flag is false, the change is dropped rather than queued, and a null
            // callback is skipped.
            if (m_allowRaiseOptionsChanged)
                OptionsChanged?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
                if (components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AxUserControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AxUserControl";
            this.ResumeLayout(false);
        }
    }
}
