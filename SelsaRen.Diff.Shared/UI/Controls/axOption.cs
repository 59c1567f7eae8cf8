/*
 * Base control with DPI autoscaling and empty virtual hooks for saving, loading and resetting
 * options, which subclasses override.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using System.Drawing;

namespace SelsaRen.Diff.Shared.UI.Controls
{
   public class axOption : AxDiffUserControl
   {
      private IContainer components;

      #region constructor, destructor
      public axOption ()
      {
         InitializeComponent();
      }

      #region InitializeComponent

      private void InitializeComponent ()
      {
          this.components = new Container();
          // Scaling is measured against a 96 DPI baseline, so at 144 DPI the contents grow by
          // 144/96 = 1.5.
          this.AutoScaleDimensions = new SizeF(96F, 96F);
          this.AutoScaleMode = AutoScaleMode.Dpi;
      }
      #endregion

      #endregion

      #region public function

      public virtual void SaveOptions ()
      {
      }

      public virtual void LoadOptions (bool dontChangeDirty)
      {
      }

      public virtual void SetDefault ()
      {
      }
      #endregion

      #region dispose class

      protected override void Dispose (bool disposing)
      {
         // The container is released only on explicit disposal, not from the finalizer path.
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion
   }
}
