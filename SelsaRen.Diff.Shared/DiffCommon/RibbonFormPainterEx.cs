/*
 * Ribbon form painter that keeps all of its DevExpress base behaviour except that it reports an
 * empty icon size to the layout.
 */
using System.Drawing;
using DevExpress.Skins.XtraForm;
using DevExpress.Skins;
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    public class RibbonFormPainterEx : RibbonFormPainter
    {
		public RibbonFormPainterEx(RibbonForm form, ISkinProvider provider) : 
			base(form, provider)
		{
		}

		protected override Size GetIconSize()
		{
			return Size.Empty;
		}
    }
}
