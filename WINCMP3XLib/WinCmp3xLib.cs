#pragma warning disable 1591

namespace WINCMP3XLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Hidden dispatch interface, so every call is resolved by DispId at run time rather than by
    /// vtable slot.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport()]
    [Guid("60757157-0A25-42DE-9DDF-2D2C725AB03C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DWinCmp3x
    {

        /// <summary>
        /// szName is passed as a BSTR and varParam as a VARIANT, because UnmanagedType.Struct
        /// applied to object selects VARIANT marshaling; the bool reports whether the component
        /// accepted the command.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ExecuteCommand(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    object varParam);

        /// <summary>
        /// pvarValue is passed by ref so the component can write a VARIANT back into the caller's
        /// variable.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetProperty(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    ref object pvarValue);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetProperty(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    object varValue);

        /// <summary>
        /// Takes two paths as BSTRs and a plain 32-bit nReserved.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SelectFiles(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string lpszSrcPath, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string lpszDstPath, 
                    int nReserved);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetLicenseKey(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sName, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sKey);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ExecuteCommandLine(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sLine);

        /// <summary>
        /// szLine crosses as a BSTR, while Flags and nReserved cross as 32-bit integers.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool AddLine(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szLine, 
                    int Flags, 
                    int nReserved);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetAliases(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szSrcAlias, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szDstAlias);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Test(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szLine, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szFile);

        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX identifier, so this maps to the control's stock
        /// About dialog.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
    }
    
    /// <summary>
    /// Outgoing interface that the component calls on its listeners, the opposite direction from
    /// _DWinCmp3x.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("4CDE3064-B9F5-4276-B8EE-8B4F3C40782D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DWinCmp3xEvents
    {
        
        /// <summary>
        /// hDialog is aliased as OLE_HANDLE and carried as a 32-bit int; bRet is by ref so a
        /// listener's value flows back to the component.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnShowDialog([ComAliasNameAttribute("stdole.OLE_HANDLE")] int hDialog, short nType, ref short bRet);
    }
    
    /// <summary>
    /// Marked as creatable and as a control; ComSourceInterfaces names the event interface in a
    /// list ended by a double null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9AFA0BC1-FF49-4119-922C-CDB17B0A76DB")]
    [ComImport()]
    [ComSourceInterfaces("WINCMP3XLib._DWinCmp3xEvents\0\0")]
    public class WinCmp3xClass : _DWinCmp3x, WinCmp3x, _DWinCmp3xEvents_Event
    {
        
        /// <summary>
        /// The extern members have no managed body: the runtime routes each call to the COM object,
        /// using the same DispIds as _DWinCmp3x.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ExecuteCommand(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    object varParam);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool GetProperty(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    ref object pvarValue);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetProperty(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szName, 
                    [MarshalAs(UnmanagedType.Struct)] 
                    object varValue);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SelectFiles(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string lpszSrcPath, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string lpszDstPath, 
                    int nReserved);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetLicenseKey(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sName, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sKey);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ExecuteCommandLine(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string sLine);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool AddLine(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szLine, 
                    int Flags, 
                    int nReserved);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetAliases(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szSrcAlias, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szDstAlias);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Test(
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szLine, 
                    [MarshalAs(UnmanagedType.BStr)] 
                    string szFile);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        /// <summary>
        /// Adding or removing a handler goes through the runtime's COM event support rather than
        /// through code in this class.
        /// </summary>
        public virtual extern event _DWinCmp3xEvents_OnShowDialogEventHandler OnShowDialog;
    }
    
    /// <summary>
    /// Kept out of COM's view; its signature matches _DWinCmp3xEvents.OnShowDialog, so the sink can
    /// pass every argument straight through.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWinCmp3xEvents_OnShowDialogEventHandler([ComAliasNameAttribute("stdole.OLE_HANDLE")] int hDialog, short nType, ref short bRet);
    
    /// <summary>
    /// Listener object that receives OnShowDialog calls from the component on behalf of managed
    /// subscribers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DWinCmp3xEvents_SinkHelper : _DWinCmp3xEvents
    {
        
        /// <summary>
        /// Target of the forwarded callback; null means no subscriber, in which case callbacks are
        /// dropped.
        /// </summary>
        public _DWinCmp3xEvents_OnShowDialogEventHandler m_OnShowDialogDelegate;
    
        /// <summary>
        /// Starts at zero in the constructor; the name suggests a connection cookie, but no code
        /// here assigns or reads it.
        /// </summary>
        public int m_dwCookie;
    
        public void OnShowDialog(
                    int hDialog, 
                    short nType, 
                    ref short bRet)
        {
            // Without this check, a callback arriving while no handler is stored would throw
            // NullReferenceException back toward the component.
            if ((this.m_OnShowDialogDelegate != null))
            {
                // bRet goes by ref, so whatever the handler writes, such as setting 1 in place of
                // 0, becomes the value the component sees.
                this.m_OnShowDialogDelegate(hDialog, nType, ref bRet);
            }
        }

        /// <summary>
        /// The internal constructor keeps creation within this assembly; both fields start empty
        /// until they are set from outside.
        /// </summary>
        internal _DWinCmp3xEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnShowDialogDelegate = null;
        }
    }
}
