/*
 * Carries the OnShowDialog event arguments (a dialog handle, a type code and a return flag) as
 * public fields, together with the matching handler delegate.
 */
namespace AxWINCMP3XLib
{
    
    public class _DWinCmp3xEvents_OnShowDialogEvent
    {
        
        public int hDialog;
        
        public short nType;
        
        public short bRet;
        
        public _DWinCmp3xEvents_OnShowDialogEvent(int hDialog, short nType, short bRet)
        {
            this.hDialog = hDialog;
            this.nType = nType;
            this.bRet = bRet;
        }
    }
    
    public delegate void _DWinCmp3xEvents_OnShowDialogEventHandler(object sender, _DWinCmp3xEvents_OnShowDialogEvent e);
}
