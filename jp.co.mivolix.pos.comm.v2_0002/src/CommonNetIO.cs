/*
 * Abstract base for network ports that checks call order and hands each operation to a subclass.
 * Each public method first checks the port's state: Init and PortOpen refuse repeat calls, the
 * capability getters need only Init, and everything else needs an open port. Work then passes to
 * the matching abstract Impl method. The m_bInitialize and m_bOpen flags change only after their
 * Impl call returns, and the protected fields hold socket objects and defaults that subclasses
 * share.
 */
using Microsoft.Win32;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// The base classes of a network communication port.
	/// </summary>
	public abstract class CommonNetIO : CommonPortIO
	{

		protected System.Net.Sockets.TcpClient m_sTcp = null;
		protected int m_iTcpPort = 0; 
		protected System.Net.Sockets.NetworkStream m_nsTcp = null;
		protected CustomUdpClient m_dsUdp = null;
		protected int m_iUdpPort = 0;

		/// <summary>
		/// GetFlowType returns this field, but SetFlowType only forwards to SetFlowTypeImpl, so the
		/// value changes only if an implementation writes it.
		/// </summary>
		protected int m_iFlowType = 1;
		protected int m_iFlowControl = FLOW_CAPABILITY_SOFTWARE;
		protected int m_iCapPowerStatus = POWER_STATUS_CAPABLE_UNBLOCK;
		/// <summary>
		/// None of the members from here down are read by this class. They are defaults that
		/// implementations may use.
		/// </summary>
		protected int m_iPowerStatus = POWER_STATUS_UNKNOWN;
		protected int m_iUdpTransmitTimeout = 1000;
		protected int m_iUdpReceiveTimeout = 1000;
		protected int m_iUdpBufferSize = 512;
		protected int m_iConnectTimeout = 1000;

		protected System.Net.IPAddress m_iaDevice = null;

		protected int m_iUdpRetryCount = 3;
		protected int m_iUdpRetryIntervalTime = 50;
		protected int m_iOfflineCount = 2;
		//
		// Definition of interface
		//

		protected abstract void SetFlowTypeImpl(int iFlow);

		protected abstract void InitImpl(PortInitStruct pis);

		protected abstract void PortOpenImpl();

		protected abstract void PortCloseImpl();

		protected abstract void PortResetImpl();

		protected abstract void PortClearImpl(int iClear);

		protected abstract int PortWriteImpl(byte[] abyData, int iOffset, int iLength, int iTimeout);

		protected abstract int PortReadImpl(byte[] abyBuffer, int iLength, int iTimeout);

		protected abstract void PortIoControlImpl(CommonIOStruct cis);
		
		protected abstract int CheckPowerStatusImpl(int iFlow);

		protected abstract int CheckPowerStatusImpl();
		
		protected abstract int CheckPortStatusImpl();
		
		protected abstract void PortReconnectImpl();

		/// <summary>
		/// constructor
		/// </summary>
		public CommonNetIO()
		{
		}
		/// <summary>
		/// It inquires about the flow control method used by a communication port.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		public override int GetFlowControl()
		{
			// Unlike GetFlowType, this needs only Init, so capabilities can be queried before the
			// port is opened.
			CheckInitialize();	
			return m_iFlowControl;
		}

		public override int GetFlowType()
		{
			CheckOpenPort();	
			return m_iFlowType;
		}

		public override void SetFlowType(int iFlow)
		{
			CheckOpenPort();
			int iValue = iFlow;
			
			// Values 1 and 2 both become 1, so SetFlowType(2) calls SetFlowTypeImpl(1). Any other
			// value passes through unchecked, and rejecting it is up to the implementation.
			if(iFlow == 2 || iFlow == 1)
			{
				// Whether Flow setup covered into a general setup is carried out by 1
				iValue = 1;
			}
			SetFlowTypeImpl(iValue);
		}

		/// <summary>
		/// Acquires the printer state detection capacity.
		/// </summary>
		public override int GetCapPowerStatus()
		{

			CheckInitialize();
			
			// It returns attribute data.
			return m_iCapPowerStatus;
		}

		public override int CheckPowerStatus(int iFlow)
		{
			CheckOpenPort();

			// An illegal parameter is checked.
			if(!(iFlow == 1 || iFlow == 2 || iFlow == 0))
			{
				// Since it covers with the LLH part, only FLOW_TYPE_ONLINE and FLOW_TYPE_COVER are checked. 

				ThrowCommException(ERROR_BAD_PARAMETER);
			}

			// It returns print state attribute data.
			return CheckPowerStatusImpl(iFlow);
		}

		public override int CheckPowerStatus()
		{
			CheckOpenPort();
			return CheckPowerStatusImpl();
		}
	
		public override int CheckPortStatus()
		{
			CheckOpenPort();
			return CheckPortStatusImpl();
		}
		
		public override void Init(PortInitStruct pis)
		{
			if(m_bInitialize)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_INITIALIZED);
			}

			// The flag is set only after InitImpl returns. If InitImpl throws, the object stays
			// uninitialized and Init may be called again.
			InitImpl(pis);

			m_bInitialize = true;

		}
		
		public override void PortOpen()
		{

			CheckInitialize();
			if(m_bOpen)
			{
				ThrowCommException(ERROR_ALREADY_OPENED);
			}
			// PortOpenImpl runs while m_bOpen is still false, so it must not call public methods
			// that use CheckOpenPort.
			PortOpenImpl();

			m_bOpen = true;
		}

		
		public override void PortClose()
		{
			CheckOpenPort();
			PortCloseImpl();
			// If PortCloseImpl throws, this line is skipped and the port stays marked open.
			m_bOpen = false;
		}
		
		public override void PortReconnect()
		{
			CheckOpenPort();
			// Reconnecting leaves m_bOpen untouched, and success or failure is left to the
			// implementation.
			PortReconnectImpl();

		}
		
		public override void PortReset()
		{
			CheckOpenPort();
			PortResetImpl();
		}
		
		public override void PortClear(int iClear)
		{
			CheckOpenPort();
			PortClearImpl(iClear);
		}
		
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			CheckOpenPort();
			// This overload uses the stored m_iOutputTimeout, while the four-argument overload
			// passes the caller's timeout.
			return PortWriteImpl(abyData, iOffset, iOutputLength, m_iOutputTimeout);
		}
		
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			CheckOpenPort();
			return PortWriteImpl(abyData, iOffset, iOutputLength, iTimeout);
		}
		
		public override int PortRead(byte[] abyDataBuffer, int iLength)
		{
			CheckOpenPort();
			// This overload uses the stored m_iInputTimeout in place of a caller-supplied timeout.
			return PortReadImpl(abyDataBuffer, iLength, m_iInputTimeout);
		}
		
		public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			CheckOpenPort();
			return PortReadImpl(abyDataBuffer, iLength, iTimeout);
		}

		public override void PortIoControl(CommonIOStruct cis)
		{
			CheckOpenPort();
			PortIoControlImpl(cis);
		}
	}
}
