// comm v4_0001's copy of the comm v3_0001 (054) PortControl_USBSerialCompatible, which takes v3_0001 types and so does not fit here.
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Holds the USB serial-compatible setting and passes it to the driver on the first open only.
	/// </summary>
	public class PortControl_USBSerialCompatible : PortControl, BasePortUSBSerialCompatible
	{
		protected bool m_bUSBSerialCompatible = false;
		protected bool m_bEndorseFontMode = false;
		protected bool m_bSaveUSBSerialCompatible = false;

        public virtual void SetUSBSerialMode(bool bSet)
		{
			m_bUSBSerialCompatible = bSet;
			m_bSaveUSBSerialCompatible = bSet;
		}

        public bool GetUSBSerialMode()
		{
			// Returns the saved value, since the working flag is cleared on every first open.
			return m_bSaveUSBSerialCompatible;
		}

        public override void OpenPort()
		{
			lock (this)
			{
                CheckPortIOInstance();
				if (m_objPortReserveObject != null)
				{
					if (!m_bOpenFromReserveObject)
					{
						throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL, "This communication port is reserved by other object.");
					}
				}
				int i_iCount = 0;

				if (m_iOpenCounter >= 1)
				{
					m_iOpenCounter++;
					lock (g_mapPortName)
					{
						if (g_mapPortName.ContainsKey(m_strConnectedPortName))
						{
							i_iCount = (int)g_mapPortName[m_strConnectedPortName];
						}
						i_iCount++;
						g_mapPortName[m_strConnectedPortName] = i_iCount;
					}
					return;
				}

				try
				{
                    // The flag is cleared in finally, so later first opens pass false unless
                    // SetUSBSerialMode is called again.
                    if (m_objBasePortIO is BasePortUSBSerialCompatible)
					{
                        ((BasePortUSBSerialCompatible)m_objBasePortIO).SetUSBSerialMode(m_bUSBSerialCompatible);
					}
				}
				finally
				{
					m_bUSBSerialCompatible = false;
				}
				m_objBasePortIO.PortOpen();
				m_objWriteThread = new WriteProcessThread();
				m_objReadThread = new ReadProcessThread();
				m_objStatusThread = new StatusProcessThread();
				m_objDataQueue = new DataQueue();
				InitializeThread(m_objWriteThread);
				m_objWriteThread.SetDataQueue(m_objDataQueue);
				InitializeThread(m_objReadThread);
				InitializeThread(m_objStatusThread);
				m_objWriteThread.Start();
				m_objReadThread.Start();
				m_objStatusThread.Start();
				if (!m_bAsyncMode)
				{
					m_objWriteThread.SuspendThread();
					m_objReadThread.SuspendThread();
					m_objStatusThread.SuspendThread();
				}
                m_iOpenCounter++;

                m_strConnectedPortName = m_objBasePortIO.GetPortName();

                lock (g_mapPortName)
                {
                    if (g_mapPortName.ContainsKey(m_strConnectedPortName))
                    {
                        i_iCount = (int)g_mapPortName[m_strConnectedPortName];
                    }
                    i_iCount++;
                    g_mapPortName[m_strConnectedPortName] = i_iCount;
                }
			}
		}

		// Setter for Property 'EndorseFontMode'.
		public bool EndorseFontMode
		{
			set
			{
				m_bEndorseFontMode = value;
			}

			// Getter for Property 'EndorseFontMode'.
			get
			{
				return m_bEndorseFontMode;
			}
		}
	}
}
