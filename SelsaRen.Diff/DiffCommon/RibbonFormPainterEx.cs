using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;

namespace SelsaRen.Diff.DiffCommon
{
    /// <summary>
    /// Form painter
    /// </summary>
    public class RibbonFormPainterEx : RibbonFormPainter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form">Form</param>
        /// <param name="provider">Styles provider</param>
        public RibbonFormPainterEx(RibbonForm form, ISkinProvider provider) : base(form, provider)
        {
        }

        /// <summary>
        /// Gets Icon size
        /// </summary>
        /// <returns>Icon size</returns>
        protected override Size GetIconSize()
        {
            // Returning an empty size gives the form icon no room when the base painter lays out
            // the caption. This is the only change this painter makes.
            return Size.Empty;
        }        
    }   
}
