#pragma warning disable 1591

namespace WINCMP3XLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The coclass interface of the control: its default interface with its events.
    /// </summary>
    [ComImport()]
    [Guid("60757157-0A25-42DE-9DDF-2D2C725AB03C")]
    [CoClass(typeof(WinCmp3xClass))]
    public interface WinCmp3x : _DWinCmp3x, _DWinCmp3xEvents_Event
    {
    }
    
    /// <summary>
    /// The events of the control as .NET events, served by _DWinCmp3xEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_DWinCmp3xEvents), typeof(_DWinCmp3xEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DWinCmp3xEvents_Event
    {
        event _DWinCmp3xEvents_OnShowDialogEventHandler OnShowDialog;
    }
}
