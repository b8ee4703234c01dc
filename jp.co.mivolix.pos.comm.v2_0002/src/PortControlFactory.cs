/*
 * Hands out port-control objects shared by reference count: equal init structs get the same
 * PortControl, and each distinct struct has one list entry. CreateInstance either reuses a
 * matching entry and raises its count, or builds and initializes a new
 * PortControl_USBSerialCompatible and records it with a count of one. DeleteInstance lowers the
 * count and, at zero, terminates the port and drops the entry. Each CreateInstance should be
 * paired with one DeleteInstance given an equal struct. Both methods run under one static lock
 * around the shared list.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	///////////////////////////////////////////////////////////////////////
    // define generator for PortControl class.
	///////////////////////////////////////////////////////////////////////
	//--------------------------------------------------------------------------
    // singleton
    //--------------------------------------------------------------------------
	public sealed class PortControlFactory
	{
		//======================================================================
		// static
		// array for share SerialPortControl.cs
		private static System.Collections.ArrayList g_vPortControl = new System.Collections.ArrayList(0);
		/// <summary>
		/// Guards every read and write of g_vPortControl, so concurrent create and delete calls
		/// cannot both change the list or a count.
		/// </summary>
		private static Object g_objPortLockObject = new Object();
		//======================================================================

		private PortControlItem m_objInstance = null;

		/// <summary>
		/// Exists only so CreateInstance can get a fresh PortControlItem; the factory object itself
		/// is thrown away afterwards.
		/// </summary>
		private PortControlFactory()
		{
			m_objInstance = new PortControlItem();
		}
		
		private PortControlItem GetPortControlItem()
		{
			return m_objInstance;
		}

        /// <summary>
        /// Creates a PortControl object.
        /// </summary>
        /// <param name="portInitStruct">Port initialization struct.</param>
        /// <returns>
        /// Value                                 | Description           |
        /// --------------------------------------|-----------------------|
        /// BasePortControl : PortControl object. | Successful processing |
        ///                                       |                       |
        /// null                                  | Error                 |
        /// </returns>
		public static BasePortControl CreateInstance(PortInitStruct portInitStruct)
		{
			int count						= 0;
			int listSize					= 0;
			PortControlItem item			= null;
			PortControl portControl			= null;
			PortInitStruct pisDummy			= null;

			if(portInitStruct == null) {
				return null;
			}

			// Searching and adding happen under the same lock, so two callers with equal structs
			// cannot both create a new port.
			lock (g_objPortLockObject) {
				if (g_vPortControl == null) {
					g_vPortControl			= new ArrayList(0);
				}

				listSize					= g_vPortControl.Count;

				for (count = 0; count < listSize; count++) {
					item					= (PortControlItem)g_vPortControl[count];
					pisDummy				= item.GetPortInitStruct();

					// Sharing depends on PortInitStruct.Equals: a struct that compares equal to a
					// stored one reuses that port and does not call InitPort again.
					if (pisDummy.Equals(portInitStruct)) {
						item.SetInstanceCount(item.GetInstanceCount() + 1);
						return item.GetPortControl();
					}
				}

				// A new port is created only when no stored struct matches.
				portControl					= new PortControl_USBSerialCompatible();
				item						= new PortControlFactory().GetPortControlItem();

				// If InitPort fails, the entry is never added, so a failed struct leaves no trace
				// and a later call tries again from scratch.
				try {
					portControl.InitPort(portInitStruct);
				} catch (CommControlException) {
					return null;
				}

				item.SetPortControl(portControl);
				item.SetPortInitStruct(portInitStruct);
				item.SetInstanceCount(item.GetInstanceCount() + 1);
				// The entry is stored only after a successful init, with its count raised from
				// zero to one.
				g_vPortControl.Add(item);
				g_vPortControl.TrimToSize();
			}

			return portControl;
		}

        /// <summary>
        /// Removes a PortControl object.
        /// </summary>
        /// <param name="portInitStruct">Port initialization struct.</param>
		public static void DeleteInstance(PortInitStruct portInitStruct)
		{
			int count							= 0;
			int listSize						= 0;
			PortControlItem item				= null;
			PortInitStruct pisDummy				= null;

			// A null struct or an unknown struct does nothing, so an unmatched delete never
			// throws.
			if(portInitStruct == null) {
				return;
			}
		
			lock (g_objPortLockObject) {
				if (g_vPortControl == null) {
					return;
				}

				listSize	= g_vPortControl.Count;

				for (count = 0; count < listSize; count++) {
					item		= (PortControlItem)g_vPortControl[count];
					pisDummy	= item.GetPortInitStruct();

					if (pisDummy.Equals(portInitStruct)) {
						// Example: two creates with equal structs leave a count of 2; the first
						// delete lowers it to 1 and the port stays open; the second lowers it to 0
						// and the port is closed.
						item.SetInstanceCount(item.GetInstanceCount() - 1);

						if (item.GetInstanceCount() == 0) {
							try {
								// Errors from TermPort are swallowed, so the entry is removed even
								// when the native close fails.
								item.GetPortControl().TermPort();
							}
							catch (CommControlException) {}

							item.SetPortControl(null);
							item.SetPortInitStruct(null);
							// Removing at the current index is safe because the loop breaks
							// straight after, so it never reads a shifted position.
							g_vPortControl.RemoveAt(count);
							g_vPortControl.TrimToSize();
						}

						break;
					}
				}
			}
		}

		//--------------------------------------------------------------------------
		// class define
		//--------------------------------------------------------------------------
		private class PortControlItem
		{
			private PortInitStruct m_objPortInitStruct		= null;
			private PortControl m_objPortControl			= null;
			/// <summary>
			/// Number of CreateInstance calls not yet matched by DeleteInstance for this struct;
			/// the entry is removed when it reaches zero.
			/// </summary>
			private int m_iInstanceCounter					= 0;

			protected internal virtual PortInitStruct GetPortInitStruct()
			{
				return m_objPortInitStruct;
			}

			protected internal virtual void  SetPortInitStruct(PortInitStruct portInitStruct)
			{
				m_objPortInitStruct = portInitStruct;
			}
			
			protected internal virtual PortControl GetPortControl()
			{
				return m_objPortControl;
			}
			
			protected internal virtual void  SetPortControl(PortControl portControl)
			{
				m_objPortControl = portControl;
			}

			protected internal virtual int GetInstanceCount()
			{
				return m_iInstanceCounter;
			}

			protected internal virtual void  SetInstanceCount(int iInstanceCounter)
			{
				m_iInstanceCounter = iInstanceCounter;
			}
		}
	}
}
