/*
 * Forwards the COM control's dialog event to the owning wrapper as an event object and returns any
 * handler change to bRet.
 */
namespace AxWINCMP3XLib {
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxWinCmp3xEventMulticaster : WINCMP3XLib._DWinCmp3xEvents {
        
        private AxWinCmp3x parent;
        
        public AxWinCmp3xEventMulticaster(AxWinCmp3x parent) {
            this.parent = parent;
        }
        
        public virtual void OnShowDialog(int hDialog, short nType, ref short bRet) {
            _DWinCmp3xEvents_OnShowDialogEvent e = new _DWinCmp3xEvents_OnShowDialogEvent(hDialog, nType, bRet);
            parent.RaiseOnOnShowDialog(parent, e);
            // Copies the handler's value back so the COM caller sees it through the ref parameter.
            bRet = e.bRet;
        }
    }
}
