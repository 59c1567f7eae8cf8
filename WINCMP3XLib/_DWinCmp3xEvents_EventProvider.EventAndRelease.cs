namespace WINCMP3XLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

	/// <summary>
	/// Provide connections point for event dispatching: the event and the release of the connections
	/// </summary>
	internal sealed partial class _DWinCmp3xEvents_EventProvider
	{
		/// <summary>
		/// OnShowDialog of the control: each handler gets its own sink advised on the connection point
		/// </summary>
		event _DWinCmp3xEvents_OnShowDialogEventHandler _DWinCmp3xEvents_Event.OnShowDialog
		{
			add
			{
				add_OnShowDialog(value);
			}
			remove
			{
				remove_OnShowDialog(value);
			}
		}

		/// <summary>
		/// Unadvises every sink and releases the connection point
		/// </summary>
#pragma warning disable 0465 // Dispose calls it by name; the class has no destructor
		public void Finalize()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (_DWinCmp3xEvents_SinkHelper EventSinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(EventSinkHelper.m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
				// the control may be gone already: there is nothing left to release
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
#pragma warning restore 0465
	}
}
