/*
 * Connects .NET handlers for the OnShowDialog event to a COM object's connection point. The
 * constructor keeps the object as a connection point container, and the first add finds the
 * connection point. Each added handler gets its own sink helper, registered by Advise and stored
 * in a list with its cookie. Remove unadvises the matching helper and, after the last one,
 * releases the connection point so a later add starts over. Add and remove both lock on the
 * instance.
 */
namespace WINCMP3XLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using System.Collections;

	/// <summary>
	/// Provide connections point for event dispatching
	/// </summary>
	internal sealed partial class _DWinCmp3xEvents_EventProvider : _DWinCmp3xEvents_Event, IDisposable
	{
		/// <summary>
		/// Connection point container of the COM object
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Used to store connections
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Holds events helpers
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Init the event provider
		/// </summary>
		private void Init()
		{
			IConnectionPoint pCP = null;
			// Identifies the outgoing event interface whose connection point is requested.
			Guid g = new Guid(new byte[] { 100, 48, 222, 76, 245, 185, 118, 66, 184, 238, 139, 79, 60, 64, 120, 45 });

			m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
			m_ConnectionPoint = pCP;

			m_aEventSinkHelpers = new ArrayList();
		}

        public void add_OnShowDialog(_DWinCmp3xEvents_OnShowDialogEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				// Null before the first add and after the last remove, so Init runs again in
				// either case.
				if (m_ConnectionPoint == null)
					Init();
				
				_DWinCmp3xEvents_SinkHelper EventSinkHelper = new _DWinCmp3xEvents_SinkHelper();

				int Cookie = 0;
				m_ConnectionPoint.Advise(EventSinkHelper, out Cookie);

				// Kept so remove can pass it to Unadvise.
				EventSinkHelper.m_dwCookie = Cookie;
				EventSinkHelper.m_OnShowDialogDelegate = handler;

				m_aEventSinkHelpers.Add(EventSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

        public void remove_OnShowDialog(_DWinCmp3xEvents_OnShowDialogEventHandler handler) 
		{
			Monitor.Enter(this);
			try
			{
				if(m_aEventSinkHelpers == null)
					return;

				// Read before removal, so 1 means the list is empty once this helper is removed.
				int Size = m_aEventSinkHelpers.Count;

				for(int i = 0; i < Size; i++)
				{
					_DWinCmp3xEvents_SinkHelper EventSinkHelper = (_DWinCmp3xEvents_SinkHelper)m_aEventSinkHelpers[i];
	
                    if (EventSinkHelper.m_OnShowDialogDelegate == null)
						continue;

                    // Only the first equal delegate is removed per call, so a handler added twice
                    // needs two removals.
                    if (!EventSinkHelper.m_OnShowDialogDelegate.Equals(handler))
						continue;

					m_aEventSinkHelpers.RemoveAt(i);

					m_ConnectionPoint.Unadvise(EventSinkHelper.m_dwCookie);

					if(Size == 1)
					{
						Marshal.ReleaseComObject(m_ConnectionPoint);
						m_ConnectionPoint = null;
						// A later remove then returns early until an add calls Init again.
						m_aEventSinkHelpers = null;
					}

					break;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public _DWinCmp3xEvents_EventProvider(Object RCWObj)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)RCWObj;
		}

		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}
}
