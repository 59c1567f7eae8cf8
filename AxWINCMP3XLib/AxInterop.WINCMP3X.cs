/*
 * Wraps an ActiveX control, identified by its class ID, as a Windows Forms control. AxHost creates
 * the control, AttachInterfaces casts it to the _DWinCmp3x interface, and CreateSink connects an
 * event sink to it. Each public method checks that this interface is set and then passes its
 * arguments to the control unchanged, returning the control's own result. RaiseOnOnShowDialog
 * passes a received dialog event on to OnShowDialog subscribers.
 */
namespace AxWINCMP3XLib
{
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    [AxHost.Clsid("{9afa0bc1-ff49-4119-922c-cdb17b0a76db}")]
    [DefaultEvent("OnShowDialog")]
    [DesignTimeVisible(true)]
    public class AxWinCmp3x : AxHost
    {
        
        /// <summary>
        /// Stays null until AttachInterfaces succeeds. While it is null, every forwarding method
        /// throws InvalidActiveXStateException, for example when called before the control exists
        /// or after a failed cast.
        /// </summary>
        private WINCMP3XLib._DWinCmp3x ocx;
        
        /// <summary>
        /// Keeps a reference to the sink object that is handed to the connection point in
        /// CreateSink.
        /// </summary>
        private AxWinCmp3xEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Null if CreateSink failed. In that case the Disconnect call in DetachSink throws, and
        /// the exception is swallowed there.
        /// </summary>
        private ConnectionPointCookie cookie;
        
        public AxWinCmp3x() : 
                base("9afa0bc1-ff49-4119-922c-cdb17b0a76db")
        {
            // Registers AboutBox with AxHost so that AxHost's About-box command opens the
            // control's own dialog.
            SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }

        /// <summary>
        /// Handlers receive the dialog handle, type and return flag in the event object passed to
        /// RaiseOnOnShowDialog.
        /// </summary>
        public event _DWinCmp3xEvents_OnShowDialogEventHandler OnShowDialog;

        /// <summary>
        /// The wrapper adds no checks on the command name or parameter; the bool comes straight
        /// from the control.
        /// </summary>
        public virtual bool ExecuteCommand(string szName, object varParam)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.ExecuteCommand(szName, varParam);
            return retVal;
        }
        
        /// <summary>
        /// pvarValue is passed by reference so that the control can write the property value into
        /// it.
        /// </summary>
        public virtual bool GetProperty(string szName, ref object pvarValue)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.GetProperty(szName, ref pvarValue);
            return retVal;
        }
        
        public virtual bool SetProperty(string szName, object varValue)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.SetProperty(szName, varValue);
            return retVal;
        }
        
        public virtual bool SelectFiles(string lpszSrcPath, string lpszDstPath, int nReserved)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SelectFiles", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.SelectFiles(lpszSrcPath, lpszDstPath, nReserved);
            return retVal;
        }
        
        public virtual bool SetLicenseKey(string sName, string sKey)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetLicenseKey", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.SetLicenseKey(sName, sKey);
            return retVal;
        }
        
        public virtual bool ExecuteCommandLine(string sLine)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExecuteCommandLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.ExecuteCommandLine(sLine);
            return retVal;
        }
        
        public virtual bool AddLine(string szLine, int flags, int nReserved)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AddLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool retVal = this.ocx.AddLine(szLine, flags, nReserved);
            return retVal;
        }
        
        public virtual void SetAliases(string szSrcAlias, string szDstAlias)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetAliases", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetAliases(szSrcAlias, szDstAlias);
        }
        
        public virtual void Test(string szLine, string szFile)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Test", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Test(szLine, szFile);
        }
        
        /// <summary>
        /// Also reached through the delegate set in the constructor, so it throws the same state
        /// exception if the control is not attached.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// Any failure, including a null ocx, is swallowed so that the control still loads. Events
        /// are then not delivered through this sink.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxWinCmp3xEventMulticaster(this);
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(WINCMP3XLib._DWinCmp3xEvents));
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// Ends the connection made in CreateSink. Exceptions, such as one from a null cookie, are
        /// ignored.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// A failed cast is swallowed and leaves ocx null, so later method calls throw the
        /// invalid-state exception instead of the cast error.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((WINCMP3XLib._DWinCmp3x)(this.GetOcx()));
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// Checks for subscribers first, so an event with no handlers attached does nothing.
        /// </summary>
        internal void RaiseOnOnShowDialog(object sender, _DWinCmp3xEvents_OnShowDialogEvent e)
        {
            if ((this.OnShowDialog != null))
            {
                this.OnShowDialog(sender, e);
            }
        }
    }
}
