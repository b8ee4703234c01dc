// The unversioned comm's copy of the comm v3_0001 (054) CommonNetIO, which takes v3_0001 types and so does not fit the unversioned PortInitStruct.
using System.Net;
using System.Net.Sockets;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Template base for the network port: each public call checks the init or open state first,
	/// then hands off to the matching Impl method. Init, PortOpen and PortClose set the state flags
	/// only after the Impl returns, so a throwing Impl leaves the flags unchanged.
	/// </summary>
	public abstract class CommonNetIO : CommonPortIO
	{

		// Socket
		protected TcpClient			m_sTcp = null;
		protected int				m_iTcpPort = 0;
		protected NetworkStream		m_nsTcp = null;

		protected CustomUdpClient	m_dsUdp= null;

		protected int				m_iUdpPort = 0;

		/// <summary>
		/// Flow values used in this code: 1 and 0 select the two settable flow types, and 100 marks
		/// the type that skips the free-buffer query before each write.
		/// </summary>
		protected int				m_iFlowType		= 1;
		protected int				m_iFlowControl	= 1;

		protected int				m_iCapPowerStatus = DeviceStatus.CAP_POWER_VALUE_ALL;
		/// <summary>
		/// Stays -1 until the first power-status check stores a result.
		/// </summary>
		protected int				m_iPowerStatus = -1;

		protected int				m_iUdpTransmitTimeout = 1000;	// UDP sending timeout(ms)
		protected int				m_iUdpReceiveTimeout = 1000;	// UDP receiving timeout(ms)
		protected int				m_iUdpBufferSize = 512;			// UDP receive buffer size(byte)
		protected int				m_iConnectTimeout = 1000;		// TCP connecting timeout(ms)

		protected IPAddress			m_iaDevice = null;
		protected int				m_iUdpRetryCount = 3;			// UDP resend count
		protected int				m_iUdpRetryIntervalTime = 50;	// UDP resend interval time(ms)
		/// <summary>
		/// Extra printer-status polls allowed while the device reports offline (3) before that
		/// offline result is returned.
		/// </summary>
		protected int				m_iOfflineCount = 2;

		public CommonNetIO()
		{
		}

		public override int GetFlowControl()
		{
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

			int tFlow = iFlow;

			// Both 2 and 1 map to 1, and any other value is passed through unchanged for
			// SetFlowTypeImpl to validate.
			if (iFlow == 2 || iFlow == 1)
				tFlow = 1;

			SetFlowTypeImpl(tFlow);
		}

		public override int GetCapPowerStatus()
		{
			CheckInitialize();

			return m_iCapPowerStatus;
		}

		public override int CheckPowerStatus(int iFlow)
		{
			CheckOpenPort();

			// Only 0, 1 and 2 are accepted here, but the implementation only runs its owner-IP
			// check for -1, so this overload never reaches that path.
			if( !( (iFlow == 1) || (iFlow == 2) || (iFlow == 0) ) )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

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

		public override void Init( PortInitStruct pis )
		{
			// Init may run only once; a second call throws even if the first InitImpl set nothing.
			if (m_bInitialize)
			{
				ThrowCommException( Result.ERR_INITIALIZE );
			}

			InitImpl(pis);

			m_bInitialize = true;
		}

		public override void PortOpen()
		{
			CheckInitialize();

			if (m_bOpen)
			{
				ThrowCommException( Result.ERR_ALREADY_OPEN );
			}

			PortOpenImpl();

			m_bOpen = true;
		}

		public override void PortClose()
		{
			CheckOpenPort();

			PortCloseImpl();

			m_bOpen = false;
		}

		public override void PortReconnect()
		{
			CheckOpenPort();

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
		#region method abstract
		protected abstract void SetFlowTypeImpl( int iFlow );
		protected abstract void InitImpl( PortInitStruct pis );
		protected abstract void PortOpenImpl();
		protected abstract void PortCloseImpl();
		protected abstract void PortResetImpl();
		protected abstract void PortClearImpl( int iClear );
		protected abstract int PortWriteImpl( byte[] abyData, int iOffset, int iLength, int iTimeout );
		protected abstract int PortReadImpl( byte[] abyBuffer, int iLength, int iTimeout );
		protected abstract void PortIoControlImpl( CommonIOStruct cis );
		protected abstract int CheckPowerStatusImpl( int iFlow );
		protected abstract int CheckPowerStatusImpl();
		protected abstract int CheckPortStatusImpl();
		protected abstract void PortReconnectImpl();
		#endregion
	}
}
