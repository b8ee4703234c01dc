/*
 * Drives a Windows serial port through Win32 overlapped I/O, and also holds a background reader,
 * Win32 constants, a shared port factory, and the port interfaces and delegates. WinSerialIO needs
 * Init first and then PortOpen. Init validates a SerialInitStruct into baud, bit, stop, parity and
 * flow fields. PortOpen opens the device and turns those fields into the DCB, timeouts, completion
 * events and unmanaged OVERLAPPED blocks. Reads and writes then block on GetOverlappedResult, and
 * they reprogram the kept DCB or timeouts when a call asks for a change. ReadProcessThread reads
 * through a BasePortIO and fires data and port events. PortControlFactory shares one
 * reference-counted PortControl per equal init struct.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/*****************************************************
	 *改版履歴
	 *Ver 1.00	2014/06/05	新規作成
	/* 以下は兄弟クラスです。

 	CommonPortIO.cs
	*****************************************************/
  #region クラス WinSerialIO
	/// <summary>			
	/// シリアル通信を使用して、データ送受信を行うクラスです。このクラスは、ドライバで特定のOSプラットフォームでのみ使用できる機能を実現しています。
	/// </summary>
	/// <remarks>			
	///  Platform: Microsoft, Win32 共通クラス			
	/// </remarks>
	public class WinSerialIO : CommonPortIO
	{	
		//con ボーレート
		protected int m_iBaudRate		= 9600;
		//con ビット長
		protected int	m_iBitLength	= 8;
		//con パリティの情報
		protected int	m_iParity		= 0;
		//con ストップビット
		protected int	m_iStopBits		= 0;
		//con フロー制御
		protected int	m_iFlowType		= 1;
		//con ポートのハンドル
		protected IntPtr	m_objHandle = (IntPtr)Win32APIConst.INVALID_HANDLE_VALUE;
		//con 通信イベント情報を疎通させるための変数
		protected int m_iPortEventValue = 0;
		//con 上記の変数に対するロックオブジェクト
		protected object m_objEventValueLock = new object();
		//con 受信完了イベント用同期オブジェクト
		protected ManualResetEvent m_objReadCompleteEvent = null;
		//con 送信完了イベント用同期オブジェクト
		protected ManualResetEvent m_objWriteCompleteEvent = null;
		//con Winodws固有の変数
		protected Win32API.DCB m_objCommState = new Win32API.DCB();
		//con Windows固有の変数
		protected Win32API.COMMTIMEOUTS m_objCommTimeouts = new Win32API.COMMTIMEOUTS();
		//con フローの種類記憶用
		protected int m_iCurrentFlowType = 1;
		//con 非同期送信用ンバッファポインタ
		protected IntPtr m_pWriteOverlapped = IntPtr.Zero;
		//con 非同期受信用バッファポインタ
		protected IntPtr m_pReadOverlapped = IntPtr.Zero;
		//con 非同期送信用構造体
		protected Win32API.OVERLAPPED m_objWriteOverlapped = new Win32API.OVERLAPPED();
		//con 非同期受信用構造体
		protected Win32API.OVERLAPPED m_objReadOverlapped = new Win32API.OVERLAPPED();

		/// <summary>
		/// コントローラの状態を保持
		/// </summary>
		protected UInt32	m_uiPortError = 0;

		//con コンストラクタ
		/// <summary>
		/// プラットフォーム依存処理を含むクラスのインスタンスを初期化します。
		/// </summary>
		/// <remarks>ドライバが使用するリソースの取得を行います。</remarks>
		/// <feature>
		///  Platform: Microsoft, Win32 共通クラス
		/// </feature>
		public WinSerialIO()
		{
		}

		//end コンストラクタ
		#region プライベート メソッド

		protected virtual int GetFlowTypeImpl()
		{
			// Reverses SetFlowTypeImpl's mapping using the cached DCB, not the device. RTS
			// handshaking was set for FLOW_DTR and DTR handshaking for FLOW_XONXOFF, so those are
			// the modes reported back. Anything else, including the zeroed DCB before PortOpen,
			// reads as FLOW_NO.
			int iFlowType = POSConst.FLOW_NO;
			if (m_objCommState.RTSControl == Win32APIConst.RTS_CONTROL_HANDSHAKE)
			{
				iFlowType =  POSConst.FLOW_DTR;
			}
			else if (m_objCommState.DTRControl == Win32APIConst.DTR_CONTROL_HANDSHAKE)
			{
				iFlowType = POSConst.FLOW_XONXOFF;
			}
			return iFlowType;
		}

		/// <summary>
		/// Rewrites the cached DCB's flow fields for the requested mode and pushes the whole DCB to
		/// the driver with SetCommState. m_iCurrentFlowType is updated only after SetCommState
		/// succeeds, so a failed call leaves the cached mode unchanged and a repeat call tries
		/// again.
		/// </summary>
		protected virtual void SetFlowTypeImpl(int iFlow)
		{
			//already exist
			if (m_iCurrentFlowType == iFlow)
			{
				// Skipping an unchanged mode saves a SetCommState call per request.
				// InitializePortSetting sets m_iCurrentFlowType to FLOW_FAILURE beforehand, so the
				// first call after open always goes through.
				return;
			}
			
			//con フローフラグ初期化
			m_objCommState.PackedValues &= (~(int)Win32APIConst.DCB_DSR_SENSITIVITY);
			// The DSR-sensitivity bit of PackedValues is cleared just before this switch for every
			// mode. Each supported case sets both Oversee flags and both line controls, so nothing
			// from the previous mode survives. FLOW_RTSCTS is refused as unsupported, and any
			// other value is refused as a parameter error.
			switch(iFlow)
			{
				// FLOW_DTR: output waits on CTS, the driver handshakes RTS, and DTR stays
				// asserted.
				case POSConst.FLOW_DTR :
					m_objCommState.OverseeCTS = POSConst.ENABLE;
					m_objCommState.OverseeDSR = POSConst.DISABLE;
					m_objCommState.RTSControl = (int)Win32APIConst.RTS_CONTROL_HANDSHAKE;
					m_objCommState.DTRControl = (int)Win32APIConst.DTR_CONTROL_ENABLE;
					break;
				// FLOW_XONXOFF is realised with DSR monitoring and DTR handshaking while RTS is
				// held on. The InX and OutX flags keep whatever InitializePortSetting gave them.
				case POSConst.FLOW_XONXOFF :
					m_objCommState.OverseeCTS = POSConst.DISABLE;
					m_objCommState.OverseeDSR = POSConst.ENABLE;
					m_objCommState.RTSControl = (int)Win32APIConst.RTS_CONTROL_ENABLE;
					m_objCommState.DTRControl = (int)Win32APIConst.DTR_CONTROL_HANDSHAKE;
					break;
				// FLOW_NO: no input line is monitored, and both RTS and DTR are simply held
				// asserted.
				case POSConst.FLOW_NO :
					m_objCommState.OverseeCTS = POSConst.DISABLE;
					m_objCommState.OverseeDSR = POSConst.DISABLE;
					m_objCommState.RTSControl = (int)Win32APIConst.RTS_CONTROL_ENABLE;
					m_objCommState.DTRControl = (int)Win32APIConst.DTR_CONTROL_ENABLE;
					break;
				case POSConst.FLOW_RTSCTS :
					ThrowCommException(CommControlConst.PORT_ERROR_NOTSUPPORT);
					break;
				default :
					ThrowCommException(POSConst.E_PARAM);
					break;
			}
			
			//con 更新
			UnmanagedMemory pinnedCommState = new UnmanagedMemory();
			// The DCB field is pinned only around SetCommState and unpinned before the result is
			// examined.
			pinnedCommState.PinnedLock(m_objCommState);
			bool bSuccess = Win32API.SetCommState(m_objHandle, ref m_objCommState);
			pinnedCommState.PinnedUnLock();

			if (!bSuccess)
			{
				ThrowCommException(POSConst.E_SYSEM, "Failed : Win32API.SetCommState");
			}
			m_iCurrentFlowType = iFlow;

			return;
		}

		#endregion

		#region パブリック メソッド

		/// <summary>
		/// Must run once before PortOpen. A second call is refused as already initialised, and
		/// anything other than a SerialInitStruct is refused as a parameter error. Base settings
		/// from InitializeCommonSettings are applied first, then the serial fields. m_bInitialize
		/// is set only after ValidateSetting has returned.
		/// </summary>
		public override void Init(PortInitStruct pis)
		{			
			if (m_bInitialize)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_INITIALIZED);
			}
			
			if (!(pis is SerialInitStruct))
			{
				ThrowCommException(POSConst.E_PARAM);
			}

			InitializeCommonSettings(pis);		
			SerialInitStruct sis = (SerialInitStruct)pis;		
			ValidateSetting(sis);
			m_bInitialize = true;
			return;
		}
		
		/// <summary>
		/// Translates the init struct's constants into the values the DCB needs. Bit length becomes
		/// the literal 7 or 8, while stop bits and parity become Win32 codes. As a result
		/// m_iStopBits holds 0, 1 or 2 for one, one-and-a-half or two stop bits. An unknown value
		/// in any group is reported as PORT_ERROR_INIT_INFO.
		/// </summary>
		protected virtual void ValidateSetting(SerialInitStruct sis)
		{
			ValidateBaudrateSetting(sis);

			switch(sis.GetBitLength())
			{
				case SerialInitStruct.BITLENGTH_7 : 
					m_iBitLength = 7;
					break;
				case SerialInitStruct.BITLENGTH_8 :
					m_iBitLength = 8;
					break;
				default :
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
			}

			switch(sis.GetStopBits())
			{
				case POSConst.STOPBITE_1 :
					m_iStopBits = Convert.ToInt32(Win32APIConst.ONESTOPBIT);
					break;
				case POSConst.STOPBITE_2 :
					m_iStopBits = Convert.ToInt32(Win32APIConst.TWOSTOPBITS);
					break;
				case POSConst.STOPBITE_1_5 :
					m_iStopBits = Convert.ToInt32(Win32APIConst.ONE5STOPBITS);
					break;
				default :
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
			}

			switch(sis.GetParity())
			{
				case POSConst.PARITY_NONE :
					m_iParity = Convert.ToInt32(Win32APIConst.NOPARITY);
					break;
				case POSConst.PARITY_ODD :
					m_iParity = Convert.ToInt32(Win32APIConst.ODDPARITY);
					break;
				case POSConst.PARITY_EVEN :
					m_iParity = Convert.ToInt32(Win32APIConst.EVENPARITY);
					break;
				case POSConst.PARITY_MARK :
					m_iParity = Convert.ToInt32(Win32APIConst.MARKPARITY);
					break;
				case POSConst.PARITY_SPACE :
					m_iParity = Convert.ToInt32(Win32APIConst.SPACEPARITY);
					break;
				default:
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
			}

			// Only FLOW_NO, FLOW_XONXOFF and FLOW_DTR pass. FLOW_RTSCTS, which SetFlowTypeImpl
			// would refuse, is already rejected here at init time.
			switch(sis.GetFlowType())
			{
				case POSConst.FLOW_NO :
					break;
				case POSConst.FLOW_XONXOFF :
					break;
				case POSConst.FLOW_DTR :
					break;
				default :
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
			}

			m_iFlowType = sis.GetFlowType();
			return;
		}

		/// <summary>
		/// Takes the baud rate as given, with no range check. Because the method is virtual, a
		/// subclass can override it to restrict the value.
		/// </summary>
		protected virtual void ValidateBaudrateSetting(SerialInitStruct sis)
		{
			m_iBaudRate = sis.GetBaudRate();
		}

		/// <summary>
		/// Opens the device named by m_strPortName for reading and writing with share mode 0, so no
		/// second handle can be opened on it. FILE_FLAG_OVERLAPPED is required by the
		/// OVERLAPPED-based reads and writes below.
		/// </summary>
		public override void PortOpen()
		{
			CheckInitialize();
			if (m_bOpen)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_ALREADYOPEN);
			}
			m_objHandle = Win32API.CreateFile(m_strPortName, Win32APIConst.GENERIC_READ | Win32APIConst.GENERIC_WRITE, 0,
											 IntPtr.Zero, Win32APIConst.OPEN_EXISTING, Win32APIConst.FILE_FLAG_OVERLAPPED,
											 IntPtr.Zero);
			// Win32 error codes are mapped: ERROR_ACCESS_DENIED becomes E_NOTOPEN,
			// ERROR_FILE_NOT_FOUND becomes E_NOEXIST, and every other code becomes E_FAILURE.
			if (m_objHandle.Equals((IntPtr)Win32APIConst.INVALID_HANDLE_VALUE))
			{
				long lErrorCode = Marshal.GetLastWin32Error();
				//	エラーコード変換
				int iErrorCode = POSConst.E_FAILURE;
				switch (lErrorCode)
				{
					case Win32APIConst.ERROR_ACCESS_DENIED :
						iErrorCode = POSConst.E_NOTOPEN;
						break;
					case Win32APIConst.ERROR_FILE_NOT_FOUND :
						iErrorCode = POSConst.E_NOEXIST;
						break;
				}

				ThrowCommException(iErrorCode);
			}
			// If configuring the port throws a CommControlException, the handle is closed before
			// rethrowing, so m_bOpen stays false. Other exception types pass through this catch
			// without the close.
			try
			{
				//con ポートの初期設定
				InitializePortSetting();
			}
			catch (CommControlException e)
			{
				Win32API.CloseHandle(m_objHandle);
				throw e;
			}
			m_bOpen = true;

			return;
		}

		/// <summary>
		/// Builds the device configuration in a fixed order. First the DCB fields, then the flow
		/// mode through SetFlowTypeImpl, which performs the SetCommState. Next the timeouts through
		/// SetCommTimeouts, then the completion events, and last the unmanaged OVERLAPPED blocks.
		/// The events must exist before the OVERLAPPED blocks because their handles are copied into
		/// hEvent.
		/// </summary>
		protected virtual void InitializePortSetting()
		{
			//COMデバイスの設定
			m_objCommState.DCBlength = 28;
			m_objCommState.BaudRate = m_iBaudRate;
			m_objCommState.Parity = Convert.ToByte(m_iParity);
			m_objCommState.StopBits = Convert.ToByte(m_iStopBits);
			m_objCommState.ByteSize = Convert.ToByte(m_iBitLength);

			// Binary mode is always set, since Windows serial drivers accept only binary
			// transfers. Parity checking and the parity-error flag are both switched on whenever
			// m_iParity differs from PARITY_NONE.
			m_objCommState.IsBinaly = POSConst.ENABLE;
			if (m_iParity == POSConst.PARITY_NONE)
			{
				m_objCommState.ParityCheck = POSConst.DISABLE;
			}
			else
			{
				m_objCommState.ParityCheck = POSConst.ENABLE;
			}
			m_objCommState.OverseeCTS = POSConst.DISABLE;
			m_objCommState.OverseeDSR = POSConst.DISABLE;

			m_objCommState.DTRControl = (int)Win32APIConst.DTR_CONTROL_ENABLE;
			m_objCommState.DSRSensitivity = POSConst.DISABLE;
			m_objCommState.TXContinueOnXoff = POSConst.DISABLE;
			m_objCommState.InX = POSConst.DISABLE;
			m_objCommState.OutX = POSConst.DISABLE;
			m_objCommState.RTSControl = (int)Win32APIConst.RTS_CONTROL_ENABLE;
			// With AbortOnError, the driver stops reads and writes after a line error until
			// ClearCommError is called, which CheckPortStatusImpl does.
			m_objCommState.AbortOnError = POSConst.ENABLE;
			m_objCommState.IgnoreNullCharacter = POSConst.DISABLE;

			if (m_iParity == POSConst.PARITY_NONE)
			{
				m_objCommState.TransactParityError = POSConst.DISABLE;
			}
			else
			{
				m_objCommState.TransactParityError = POSConst.ENABLE;
			}
			
			m_objCommState.wReserved = 0;
			m_objCommState.wReserved1 = 0;

			// Forcing the cached mode to FLOW_FAILURE defeats SetFlowTypeImpl's unchanged-mode
			// shortcut. This call therefore always applies the flow fields and commits the DCB
			// built above.
			m_iCurrentFlowType = POSConst.FLOW_FAILURE;
			SetFlowTypeImpl(m_iFlowType);

			//con (データビット + ストップビット/2 + 2) * (1000/ボーレート) * 4
			double dTimeOut =　Convert.ToDouble(m_iBitLength) + Convert.ToDouble(m_iStopBits) * 0.5 + 1;
			// The character time counts the bit length, plus half the stored stop-bit code, plus
			// one, and one more with parity. Example at 9600 baud, 8 bits, one stop bit (code 0)
			// and no parity: 8+0+1 = 9. Then 9 × 1000/9600 = 0.9375 ms, × 4 = 3.75, and +1 = 4.75.
			// Convert.ToUInt32 rounds that to 5 ms.
			if (m_iParity != POSConst.PARITY_NONE)
			{
				dTimeOut++;
			}
			dTimeOut = dTimeOut  * (1000 / Convert.ToDouble(m_iBaudRate));
			dTimeOut = dTimeOut * 4;
			dTimeOut ++;	//windowsではタイムアウトの通信チェックが2msなので

			//COMタイムアウトの設定
			//すべてタイムアウト時間ではなく、タイムアウトが切れるまでのタイムアウト時間以上の
			//シリアルデータがポートに残っている状態であれば、ReadFileが終了する
			m_objCommTimeouts.ReadIntervalTimeout = Convert.ToUInt32(dTimeOut);
			// The interval timeout ends a read once the line stays quiet that long after data has
			// started. With multipliers of 0, the total timeouts are just m_iInputTimeout and
			// m_iOutputTimeout. PortReadImpl and PortWriteImpl rewrite these constants when a call
			// asks for a different timeout.
			m_objCommTimeouts.ReadTotalTimeoutMultiplier = Convert.ToUInt32(0);
			m_objCommTimeouts.ReadTotalTimeoutConstant = Convert.ToUInt32(m_iInputTimeout);
			m_objCommTimeouts.WriteTotalTimeoutMultiplier = Convert.ToUInt32(0);
			m_objCommTimeouts.WriteTotalTimeoutConstant = Convert.ToUInt32(m_iOutputTimeout);

			UnmanagedMemory pinnedCommTimeouts= new UnmanagedMemory();
			pinnedCommTimeouts.PinnedLock(m_objCommTimeouts);
			bool bSuccessSetCommTimeouts = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
			pinnedCommTimeouts.PinnedUnLock();

			// The timeouts struct is pinned around SetCommTimeouts like the DCB, and a failure is
			// reported as E_SYSEM.
			if (!bSuccessSetCommTimeouts)
			{
				ThrowCommException(POSConst.E_SYSEM);
			}
		
			// Manual-reset events created unsignalled. Each transfer resets its event first, and
			// the driver signals it through the OVERLAPPED hEvent on completion.
			m_objReadCompleteEvent = new ManualResetEvent(false);
			m_objWriteCompleteEvent = new ManualResetEvent(false);

			//con 非同期処理用のパラメータを初期化

			//con 送信用初期化
			UnmanagedMemory pinnedWriteOverlapped = new UnmanagedMemory();
			m_objWriteOverlapped.hEvent = m_objWriteCompleteEvent.Handle;
			//con マーシャル
			Int32 dReservdSize = Marshal.SizeOf(m_objWriteOverlapped);
			// The OVERLAPPED is copied into HGlobal memory because the driver writes to it while
			// I/O is pending. This block does not move, and it lives until PortClose frees it.
			m_pWriteOverlapped = Marshal.AllocHGlobal(dReservdSize);
			pinnedWriteOverlapped.PinnedLock(m_objWriteOverlapped);
			Marshal.StructureToPtr(m_objWriteOverlapped, m_pWriteOverlapped, true);
			pinnedWriteOverlapped.PinnedUnLock();

			//con 受信用初期化
			UnmanagedMemory pinnedReadOverlapped = new UnmanagedMemory();
			m_objReadOverlapped.hEvent = m_objReadCompleteEvent.Handle;
			//con マーシャル
			dReservdSize = Marshal.SizeOf(m_objReadOverlapped);
			// Same layout for reads but bound to the read completion event, so reads and writes
			// each have their own OVERLAPPED and event.
			m_pReadOverlapped = Marshal.AllocHGlobal(dReservdSize);
			pinnedReadOverlapped.PinnedLock(m_objReadOverlapped);
			Marshal.StructureToPtr(m_objReadOverlapped, m_pReadOverlapped, true);
			pinnedReadOverlapped.PinnedUnLock();
		}
		
		/// <summary>
		/// m_bOpen is cleared before anything else, so the port counts as closed even if a later
		/// step fails. The handle is closed first, then each OVERLAPPED block whose pointer is
		/// non-zero is freed.
		/// </summary>
		public override void PortClose()
		{
			CheckOpenPort();
			
			//con これ以降の処理がすべて失敗しても、ハンドルは解放されていると仮定する。
			m_bOpen = false;

			//con ポートを閉じる
			Win32API.CloseHandle(m_objHandle);
		
			if (m_pWriteOverlapped != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_pWriteOverlapped);
			}
		
			if (m_pReadOverlapped != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_pReadOverlapped);
			}
						
			return;
		}
		
		/// <summary>
		/// Only verifies that the port is open; on this serial class, reconnect performs no device
		/// action.
		/// </summary>
		public override void PortReconnect()
		{
			CheckOpenPort();

			return;
		}
		
		/// <summary>
		/// Only verifies that the port is open; no reset is sent to the device.
		/// </summary>
		public override void PortReset()
		{
			CheckOpenPort();
			
			return;
		}

		/// <summary>
		/// Uses the configured output timeout; the overload below lets a single call use another
		/// one.
		/// </summary>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			CheckOpenPort();

			return PortWriteImpl(abyData, iOffset, iOutputLength,m_iOutputTimeout);
		}
		
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			CheckOpenPort();

			return PortWriteImpl(abyData, iOffset, iOutputLength, iTimeout);
		}

		/// <summary>
		/// Validates the arguments, caps the length at m_iOutputBufferSize and applies the
		/// requested timeout. It then issues an overlapped WriteFile and blocks in
		/// GetOverlappedResult until the driver finishes, returning the bytes written. Example:
		/// with m_iOutputBufferSize 512, a 1000-byte request sends 512 bytes and returns at most
		/// 512. The caller then sends the rest from iOffset + 512.
		/// </summary>
		protected virtual int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			int iResult = 0;
			if ((abyData == null) || (iOffset < 0) || (iOutputLength <= 0) || (iTimeout < 0))
			{
				ThrowCommException(POSConst.E_PARAM);
			}
			// This range check uses the caller's length before the cap, so iOffset + iOutputLength
			// must fit the array even when fewer bytes are sent.
			if ((abyData.Length < (iOffset + iOutputLength)))
			{
				ThrowCommException(POSConst.E_PARAM);
			}

			if (m_iOutputBufferSize < iOutputLength)
			{
				iOutputLength = m_iOutputBufferSize;
			}

			//WRITEFILE呼び出し変数宣言(送信バイト受け渡し用)
			UInt32 iSendSize = Convert.ToUInt32(iOutputLength);
			UInt32 iSendedSize = 0;

			//タイムアウト時間変更
			if (m_objCommTimeouts.WriteTotalTimeoutConstant != Convert.ToUInt32(iTimeout))
			{
				// The new write timeout stays in m_objCommTimeouts and on the device. A later call
				// with a different value, including one through the default overload, sets it
				// again. Consecutive calls with equal timeouts therefore cost no SetCommTimeouts.
				m_objCommTimeouts.WriteTotalTimeoutConstant = Convert.ToUInt32(iTimeout);

				UnmanagedMemory pinnedCommTimeouts= new UnmanagedMemory();
				pinnedCommTimeouts.PinnedLock(m_objCommTimeouts);
				bool bSuccess = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
				pinnedCommTimeouts.PinnedUnLock();

				if (!bSuccess)
				{
					ThrowCommException(POSConst.E_SYSEM);
				}
			}

			//バッファの解放用
			UnmanagedMemory pinnedAbyDataBuffer = new UnmanagedMemory();
			UnmanagedMemory pinnedWriteOverlapped = new UnmanagedMemory();
			// The data array and the OVERLAPPED block stay pinned until the transfer has completed
			// or thrown, and the finally block releases them.
			pinnedAbyDataBuffer.PinnedLock(abyData);
			//con 構造体を書き込める状態にする
			pinnedWriteOverlapped.PinnedLock(m_pWriteOverlapped);

			try
			{
				//con  書き込むバイト列の先頭へのポインタ
				IntPtr	tempOutput = Marshal.UnsafeAddrOfPinnedArrayElement(abyData, iOffset);
	
				//con シリアルポートにデータ書込み発行
				m_objWriteCompleteEvent.Reset();
				iResult = 0;
				
				// The event was reset just before this, so GetOverlappedResult, called with WAIT,
				// blocks on this write's completion rather than on a stale signal. The count
				// written by WriteFile is replaced by the count GetOverlappedResult reports.
				Win32API.WriteFile(m_objHandle,
									tempOutput,
									iSendSize,
									out iSendedSize,
									m_pWriteOverlapped);
				//con 非同期送信完了まで待つ仕様とする。
				Win32API.GetOverlappedResult(m_objHandle,
											m_pWriteOverlapped,
											out iSendedSize,
											POSConst.WAIT);
				iResult = Convert.ToInt32(iSendedSize);
			}
			catch (Exception)
			{
				//con シリアル通信の場合Startpositionを書き換えてはいけないので処理なし
				iResult = 0;
			}
			finally
			{
				pinnedWriteOverlapped.PinnedUnLock();
				pinnedAbyDataBuffer.PinnedUnLock();
			}

			return iResult;
			
		}

		/// <summary>
		/// Reads with the configured input timeout; the overload below takes a per-call timeout.
		/// </summary>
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

		/// <summary>
		/// Checks that the buffer can hold iLength bytes and applies the read timeout. It then
		/// issues an overlapped ReadFile for iLength bytes and blocks in GetOverlappedResult. The
		/// result is the number of bytes received. That can be less than iLength when the interval
		/// or total timeout ends the read, and 0 when nothing arrived.
		/// </summary>
		protected virtual int PortReadImpl(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			if ((abyDataBuffer == null) || (iLength <= 0) || (iTimeout < 0))
			{
				ThrowCommException(POSConst.E_PARAM);
			}
			if (abyDataBuffer.Length < iLength)
			{
				ThrowCommException(POSConst.E_PARAM);
			}
		
			int iReadSize = iLength;
			if (iLength > m_iInputBufferSize)
			{
				iReadSize = m_iInputBufferSize;
			}

			//READFILE呼び出し変数宣言
			int iResult = 0;
			UInt32 iReadedSize = 0;
			UInt32 iReadSizeConst = Convert.ToUInt32(iLength);

			//con タイムアウト時間更新
			if (m_objCommTimeouts.ReadTotalTimeoutConstant != Convert.ToUInt32(iTimeout))
			{
				// As with writes, the changed total read timeout persists until a call passes a
				// different one. ReadProcessThread passes the same m_iTimeout every time, so at
				// most its first read reprograms the device.
				m_objCommTimeouts.ReadTotalTimeoutConstant = Convert.ToUInt32(iTimeout);

				//con タイムアウト時間を変更
				UnmanagedMemory pinnedCommTimeouts = new UnmanagedMemory();
				pinnedCommTimeouts.PinnedLock(m_objCommTimeouts);
				bool bSuccessSetCommTimeouts = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
				pinnedCommTimeouts.PinnedUnLock();

				if (!bSuccessSetCommTimeouts)
				{
					ThrowCommException(POSConst.E_SYSEM);
				}
			}


			//con シリアルポートからデータ読込み
			m_objReadCompleteEvent.Reset();

			//con メモリを固定する
			UnmanagedMemory pinnedAbyDataBuffer = new UnmanagedMemory();
			UnmanagedMemory pinnedReadOverlapped = new UnmanagedMemory();
			// ReadFile receives the array itself rather than an offset pointer, so data always
			// lands from index 0. The buffer and the OVERLAPPED block stay pinned until
			// GetOverlappedResult returns.
			pinnedAbyDataBuffer.PinnedLock(abyDataBuffer);
			//con 構造体を書き込める状態にする
			pinnedReadOverlapped.PinnedLock(m_pReadOverlapped);

			Win32API.ReadFile(m_objHandle,
							  abyDataBuffer,
							  iReadSizeConst,
							  out iReadedSize,
							  m_pReadOverlapped);
			//con 非同期受信完了まで待つ
			bool bSuccess = Win32API.GetOverlappedResult(m_objHandle,
												m_pReadOverlapped,
												out iReadedSize,
												POSConst.WAIT);

			pinnedReadOverlapped.PinnedUnLock();
			pinnedAbyDataBuffer.PinnedUnLock();

			if (bSuccess)
			{
				//con 実際に読込んだバイト数
				iResult = Convert.ToInt32(iReadedSize);
				// A successful completion with zero bytes is treated as a timeout, unless
				// GetLastWin32Error reports a code. In that case it is thrown as E_SYSEM with a
				// message of "Read error :" followed by the code.
				if (iResult == 0)
				{
					int iLastErrorValue = Marshal.GetLastWin32Error();
					if (iLastErrorValue != 0)
					{
						string strMessage = "Read error :" + Convert.ToString(iLastErrorValue);
						throw new CommControlException(POSConst.E_SYSEM, strMessage);
					}
				}
			}

			//con データが受信されなかったときに、25msスリープ
			if (iResult == 0)
			{
				// When m_bSleepRead is set, an empty read sleeps 25 ms, so a caller reading in a
				// loop does not spin when reads return at once.
				if(m_bSleepRead == true)
				{
					try
					{
						//con ビジーループにならないように25ms停止
						System.Threading.Thread.Sleep(25);
					}
					catch
					{
					}
				}
			}

			return iResult;
		}

		/// <summary>
		/// Only verifies that the port is open; no driver buffer is purged here.
		/// </summary>
		public override void PortClear(int iClear)
		{
			CheckOpenPort();
			
			return;
		}

		/// <summary>
		/// Only checks that the port is open and that cis is not null; no control request reaches
		/// the device.
		/// </summary>
		public override void PortIoControl(CommonIOStruct cis)
		{
			CheckOpenPort();

			if (cis == null)
			{
				ThrowCommException(POSConst.E_PARAM);
			}

			return;
		}


		/// <summary>
		/// Polls SubCheckPowerStatus until it reports ONLINE or POWER_CHANGE_TIME milliseconds have
		/// passed, then returns the last status. Both sides of the loop test subtract the same tick
		/// offset and divide by 10000, so the comparison is in milliseconds. Monitor.Wait on a
		/// fresh local object that nothing pulses acts as a sleep of m_iOfflineRetryIntervalTime
		/// ms. An interrupt only cuts one wait short.
		/// </summary>
		public override int CheckPowerStatus()
		{
			CheckOpenPort();

			//con チェック
			int iPowerStatus = SubCheckPowerStatus();
			long now = (DateTime.Now.Ticks - 621355968000000000) / 10000 + POSConst.POWER_CHANGE_TIME;
			object objLockObject = new object();
			while (iPowerStatus != POSConst.ONLINE && (DateTime.Now.Ticks - 621355968000000000) / 10000 < now)
			{
				try
				{
					lock(objLockObject)
					{
						System.Threading.Monitor.Wait(objLockObject, System.TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
					}
				}
				catch (ThreadInterruptedException)
				{
				}
				iPowerStatus = SubCheckPowerStatus();
			}

			return (iPowerStatus);
			
		}

		/// <summary>
		/// Reads the modem lines and maps them. DSR low adds OFFLINE_POWEROFF and CTS low adds
		/// OFFLINE_COVER_OPEN, and the two can be set together. With both lines high the result is
		/// ONLINE. The raw modem status is also stored in m_uiPortError, where CheckPortStatusImpl
		/// picks it up once.
		/// </summary>
		protected internal virtual int SubCheckPowerStatus()
		{
			uint dwModemStatus = 0;
			if (!Win32API.GetCommModemStatus(m_objHandle, out dwModemStatus))
			{
				ThrowCommException(POSConst.E_SYSEM);
			}
			m_uiPortError = dwModemStatus;

			int iPowerStatus = 0;
			if ((dwModemStatus & Win32APIConst.MS_DSR_ON) == 0)
			{
				iPowerStatus |= POSConst.OFFLINE_POWEROFF;
			}
			if ((dwModemStatus & Win32APIConst.MS_CTS_ON) == 0)
			{
				iPowerStatus |= POSConst.OFFLINE_COVER_OPEN;
			}

			if (iPowerStatus == 0)
			{
				iPowerStatus = POSConst.ONLINE;
			}
			return iPowerStatus;			
		}


		/// <summary>
		/// Checks only the line that the given flow mode uses: DSR for FLOW_XONXOFF and CTS for
		/// FLOW_DTR, matching what SetFlowTypeImpl monitors. FLOW_NO hands over to the polling
		/// overload, which already substitutes ONLINE for zero, so the final step changes only the
		/// other two modes.
		/// </summary>
		public override int CheckPowerStatus(int iFlow)
		{
			CheckOpenPort();
			
			uint dwModemStatus = 0;
			if (!Win32API.GetCommModemStatus(m_objHandle, out dwModemStatus))
			{
				ThrowCommException(POSConst.E_SYSEM);
			}
			m_uiPortError = dwModemStatus;

			int iPowerStatus = 0;
			switch (iFlow)
			{
				case POSConst.FLOW_XONXOFF :
					if ((dwModemStatus & Win32APIConst.MS_DSR_ON) == 0)
					{
						iPowerStatus |= POSConst.OFFLINE_POWEROFF;
					}
					break;
				case POSConst.FLOW_DTR :
					if ((dwModemStatus & Win32APIConst.MS_CTS_ON) == 0)
					{
						iPowerStatus |= POSConst.OFFLINE_COVER_OPEN;
					}
					break;
				case POSConst.FLOW_NO :
		  			iPowerStatus = CheckPowerStatus();
					break;
				default :
					ThrowCommException(POSConst.E_PARAM);
					break;
			}

			if (iPowerStatus == 0)
			{
				iPowerStatus = POSConst.ONLINE;
			}
			return iPowerStatus;	
		}		


		public override int CheckPortStatus()
		{
			CheckOpenPort();
			return CheckPortStatusImpl();
		}
		
		/// <summary>
		/// ClearCommError reads and clears the driver's error flags and, with AbortOnError set,
		/// lets I/O resume. When it reports no error, the modem status saved by the last power
		/// check in m_uiPortError is tested instead. m_uiPortError is zeroed afterwards, so a saved
		/// value is used by at most one call. Frame, overrun and parity bits map to IOERR, PORTERR
		/// and OVRRUN respectively, and they can combine.
		/// </summary>
		protected virtual int CheckPortStatusImpl()
		{
			int iPortStatus = 0;
			UInt32 dwComError = 0;
			//すでにコントローラ側のバッファがあふれている状態で、それを検出できない場合は
			//ありえない。このエラー以降もコントローラが生きていることが前提となる条件
			if (!Win32API.ClearCommError(m_objHandle, out dwComError, IntPtr.Zero))
			{
				throw new CommControlException(POSConst.E_SYSEM);
			}
			//Actual comError shall be m_uiPortError when comError = 0
			if (dwComError == 0)
				dwComError = m_uiPortError;
			m_uiPortError = 0;
			if ((dwComError & Win32APIConst.CE_FRAME) == Win32APIConst.CE_FRAME)
			{
				iPortStatus |= POSConst.CMN_PORT_EVNT_IOERR;
			}
			if ((dwComError & Win32APIConst.CE_OVERRUN) == Win32APIConst.CE_OVERRUN)
			{
				iPortStatus |= POSConst.CMN_PORT_EVNT_PORTERR;
			}
			if ((dwComError & Win32APIConst.CE_RXPARITY) == Win32APIConst.CE_RXPARITY)
			{
				iPortStatus |= POSConst.CMN_PORT_EVNT_OVRRUN;
			}

			return iPortStatus;
		}
		
		/// <summary>
		/// Flow changes need an open port because they are committed to the device through the
		/// handle with SetCommState.
		/// </summary>
		public override void SetFlowType(int iFlow)
		{
			CheckOpenPort();
			SetFlowTypeImpl(iFlow);
			return;
		}

		public override int GetFlowType()
		{
			CheckOpenPort();
			return GetFlowTypeImpl();
		}

		/// <summary>
		/// Needs only Init, not an open port, and returns a fixed capability value whatever flow
		/// mode is configured.
		/// </summary>
		public override int GetCapPowerStatus()
		{
			CheckInitialize();

			// Printer.CAP_POWAYS_OFFLINE
			return (1);
		}

		/// <summary>
		/// Also fixed and also available after Init alone.
		/// </summary>
		public override int GetFlowControl()
		{
			CheckInitialize();
			// Printer.CAP_HOFFLINE_COVEROPEN
			return (2);
		}
		#endregion
	}
  #endregion


  #region クラス ReadProcessThread
	/// <summary>			
	/// スレッド内で常にポートをリードするクラスです。
	/// </summary>
	/// <remarks>			
	///  Platform: Microsoft, Win32			
	/// すでに同期データ交換の開始イベントを受け取っている汎用的な用途のクラスを継承しています。
	/// データのバッファリングが必要な場合は、ReadDataBufferクラスのタイムスレッドに
	/// OPOSのReadConcurrency()に相当する関数内で、keyboardのバッファにデータを積む処理を実現する
	/// UpdateBufferのイベントハンドラを登録してください。通常USB連続受信はRead()関数を
	/// 呼ぶための入出力で、それに相当するデバイスの排他ロック→Read()関数コール→イベント通知
	/// といった処理をスレッドで実現するサンプルとした位置づけです。
	/// また、シリアルI/Oの設定によってはずっとTimeoutで返ってくるドライバもあるため、
	///	長いTimeoutにするとイベント通知ができなくなるので注意が必要です。
	/// </remarks>
	public class ReadProcessThread : PortProcessThread
	{
		/// <summary>
		/// The receive buffer is empty until InitializeThread calls SetLength. Its full length is
		/// what ThreadProcess passes to each PortRead.
		/// </summary>
		protected byte[] m_abyDataBuffer = new byte[0];
		/// <summary>
		/// Default length, replaced by the input buffer size in InitializeThread.
		/// </summary>
		protected int m_iLength  = 4096;
		protected int m_iTimeout = POSConst.MAX_TIMEOUT;


		/// <summary>
		/// ReadProcessThreadのインスタンスを初期化します。 
		/// </summary>
		public ReadProcessThread()
		{
		}


		/// <summary>
		/// Allocates a new buffer of the given length and drops any earlier one. A length of 0
		/// makes each PortRead fail its length check with E_PARAM.
		/// </summary>
		protected virtual void SetLength(int iLength)
		{
			m_iLength = iLength;
			m_abyDataBuffer = new byte[m_iLength];
		}



		/// <summary>
		/// Caps the timeout at MAX_TIMEOUT; smaller values, including 0, are kept as given.
		/// </summary>
		protected virtual void SetTimeout(int iTimeout)
		{
			if (iTimeout > POSConst.MAX_TIMEOUT)
			{
				m_iTimeout = POSConst.MAX_TIMEOUT;
			}
			else 
			{
				m_iTimeout = iTimeout;
			}
		}


		/// <summary>
		/// Takes the thread interval from the init struct, but replaces it with 5 when the running
		/// runtime's major version exceeds ID_COMM_VERSION_1. The buffer is sized to the input
		/// buffer size, and the timeout is set to the input timeout as capped by SetTimeout.
		/// </summary>
		protected override void InitializeThread()
		{
			//ウェイト情報をユーザ指定のsleep値で基本スリープ項目に設定
			m_iThreadInterval = (m_objPortInitStruct.GetReadThreadInterval());
			if (System.Environment.Version.Major > POSConst.ID_COMM_VERSION_1)
 				m_iThreadInterval = 5;

			//con 受信データ格納バッファ
			SetLength(m_objPortInitStruct.GetInputBufferSize());
			SetTimeout(m_objPortInitStruct.GetInputTimeout());
		}
		

		/// <summary>
		/// Performs one read and reports its outcome. A port event is fired when CheckPortStatus
		/// returns nonzero, then a data event with the byte count when any bytes arrived. A failing
		/// status check is ignored, so received data is still delivered. A failing read still
		/// triggers a status check, so line errors are reported.
		/// </summary>
		protected override void ThreadProcess()
		{
			//ドライバイベント処理部
			int iReadedBytes = 0;
			int iPortStatus = 0;
			// Confirm.221対策
			try
			{
				iReadedBytes = m_objBasePortIO.PortRead(m_abyDataBuffer, m_abyDataBuffer.GetLength(0), m_iTimeout);
				try
				{
					iPortStatus = m_objBasePortIO.CheckPortStatus();
					if(iPortStatus != 0)
					{
						CommPortEvent ev = new CommPortEvent(iPortStatus,m_objBasePortControl);
						FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_PORT, ev);
					}
				}
				catch (CommControlException ex)
				{
				}
				//conおおよそ受信完了なのでデータ到着通知
				if (iReadedBytes > 0)
				{
					// The event is built from m_abyDataBuffer and the count. Only the first
					// iReadedBytes bytes belong to this read, since the next PortRead reuses the
					// same array from index 0.
					CommDataEvent DataEvent = new CommDataEvent(m_abyDataBuffer,iReadedBytes,m_objBasePortControl);
					FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_DATA, DataEvent);
				}
			}
			catch (CommControlException e)
			{
				try
				{
					iPortStatus = m_objBasePortIO.CheckPortStatus();
					if(iPortStatus != 0)
					{
						CommPortEvent ev = new CommPortEvent(iPortStatus,m_objBasePortControl);
						FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_PORT, ev);
					}
				}
				catch (CommControlException ex)
				{
				}
			}
		}
	}
  #endregion


  #region クラス Win32API
	/// <summary>
	/// win32 APIの定義クラスです。
	/// </summary>
	public class Win32APIConst : IWin32APIConst
	{
		#region IWin32APIConst メンバ
		//con ファイル入出力エラー
		public const UInt32 ERROR_FILE_NOT_FOUND = 2;
		public const UInt32 ERROR_INVALID_NAME	= 123;
		/// <summary>
		/// PortOpen maps ERROR_ACCESS_DENIED to E_NOTOPEN and ERROR_FILE_NOT_FOUND to E_NOEXIST.
		/// </summary>
		public const UInt32 ERROR_ACCESS_DENIED	= 5;

		//SetReadFileの非同期受信アクティブ
		public const UInt32 ERROR_IO_PENDING	= 997;

		//CreateFile
		//con 非同期受信指示
		public const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
		//con 作成有無
		public const UInt32 CREATE_NEW			= 1;
		public const UInt32 CREATE_ALWAYS		= 2;
		/// <summary>
		/// OPEN_EXISTING is what PortOpen passes, so CreateFile never creates anything under the
		/// port name.
		/// </summary>
		public const UInt32 OPEN_EXISTING		= 3;
		public const UInt32 OPEN_ALWAYS			= 4;
		//con 出入力指定
		public const UInt32 GENERIC_READ			= 0x80000000;
		/// <summary>
		/// PortOpen ORs GENERIC_READ with GENERIC_WRITE to get a read-write handle.
		/// </summary>
		public const UInt32 GENERIC_WRITE		= 0x40000000;
        public const UInt32 FILE_SHARE_READ      = 0x00000001;
        public const UInt32 FILE_SHARE_WRITE     = 0x00000002;
        public const UInt32 FILE_SHARE_DELETE    = 0x00000004;


		//SetCommMask
		//con 受信データがシリアルポートから到達し、バッファに格納されスピードを上回っている時に通知
		public const UInt32 EV_RXCHAR = 0x00000001;
		//con 受信時特定の文字を受信した時に通知
		public const UInt32 EV_RXFLAG = 0x00000002;
		//con 送信バッファが空になったときに通知
		public const UInt32 EV_TXEMPTY = 0x00000004;
		//con CTS(送信要求信号)状態変更
		public const UInt32 EV_CTS = 0x00000008;
		//con DSR(データセット受信可能信号)状態変更
		public const UInt32 EV_DSR = 0x00000010;
		//con RLSD(受信線信号)状態変更
		public const UInt32 EV_RLSD = 0x00000020;
		//con ブレーク受信
		public const UInt32 EV_BREAK = 0x00000040;
		//con 回線ステータスエラー受信
		public const UInt32 EV_ERR = 0x00000080;
		//con  リング信号検出事象
		public const UInt32 EV_RING = 0x00000100;
		//con 印字エラー事象
		public const UInt32 EV_PERR = 0x00000200;
		//con 受信バッファ80%以上占有
		public const UInt32 EV_RX80FULL = 0x00000400;
		//con 供給者が定義する値のイベント
		public const UInt32 EV_EVENT1 = 0x00000800;
		//con 供給者が定義する値のイベント
		public const UInt32 EV_EVENT2 = 0x00001000;

		//EscapeCommFunction
		//con コマンドを受領しなかった場合
		public const UInt32 SETXOFF	= 1;
		//con コマンドを受領した場合
		public const UInt32 SETXON = 2;
        //con 送信動作を継続することを指示
		public const UInt32 SETRTS	= 3;
        //con 送信動作を中断することを指示
		public const UInt32 CLRRTS	= 4;
        //con データ受信準備完了
		public const UInt32 SETDTR	= 5;
        //con データ受信準備未完了
		public const UInt32 CLRDTR	= 6;
		//con ドライバのハードウェアレジスタを出荷状態にリセット
		public const UInt32 RESETDEV	= 7;
		//con BREAK有効 
		public const UInt32 SETBREAK	= 8;
		//con BREAK無効
		public const UInt32 CLRBREAK	= 9;


		//con GetCommModemStatus
		//con CTSイネーブルを返す
		public const UInt32 MS_CTS_ON = 0x0010;
		//con DSRレディを返す
		public const UInt32 MS_DSR_ON = 0x0020;
		//con リングインジケータ有り
		public const UInt32 MS_RING_ON = 0x0040;
		//con RLSD受信データ有り
		public const UInt32 MS_RLSD_ON = 0x0080;


		//con ランタイムエラー
		public const UInt32 CE_RXOVER	= 0x0001;
		/// <summary>
		/// CE_OVERRUN, CE_RXPARITY and CE_FRAME are the bits CheckPortStatusImpl tests in the
		/// ClearCommError result.
		/// </summary>
		public const UInt32 CE_OVERRUN	= 0x0002;
		public const UInt32 CE_RXPARITY	= 0x0004;
		public const UInt32 CE_FRAME		= 0x0008;
		public const UInt32 CE_BREAK		= 0x0010;		//breakが検出
		public const UInt32 CE_TXFULL	= 0x0100;		//transmittだがbusyのときに送信
		public const UInt32 CE_PTO		= 0x0200;
		public const UInt32 CE_IOE		= 0x0400;
		public const UInt32 CE_DNS		= 0x0800;
		public const UInt32 CE_OOP		= 0x1000;
		public const UInt32 CE_MODE		= 0x8000;



		//con DCB(serial port communication operation) - packed by bit
		public const UInt32 DCB_FBINALY = 0x0001;
		public const UInt32 DCB_FPARITY = 0x0002;
		
		public const UInt32 DCB_CTS_FROW = 0x0004;
		public const UInt32 DCB_DSR_FROW = 0x0008;
		public const UInt32 DCB_DTR_CTRL = 0x0030;
		
		/// <summary>
		/// SetFlowTypeImpl clears this bit of the DCB's PackedValues before applying a flow mode.
		/// </summary>
		public const UInt32 DCB_DSR_SENSITIVITY = 0x0040;
		public const UInt32 DCB_TXCONTINUEONXOFF = 0x0080;
		
		public const UInt32 DCB_OUTX = 0x0100;
		public const UInt32 DCB_INX = 0x0200;
		public const UInt32 DCB_ERRORCHAR = 0x0400;
		public const UInt32 DCB_NULL = 0x0800;
		public const UInt32 DCB_RTS_CTRL = 0x3000;
		public const UInt32 DCB_ABORTONERROR = 0x4000;

		//con DCB(serial port communication operation) - DTR
		public const UInt32 DTR_CONTROL_DISABLE = 0x00;
		public const UInt32 DTR_CONTROL_ENABLE = 0x01;
		/// <summary>
		/// GetFlowTypeImpl reads DTR_CONTROL_HANDSHAKE as FLOW_XONXOFF and RTS_CONTROL_HANDSHAKE as
		/// FLOW_DTR in the cached DCB.
		/// </summary>
		public const UInt32 DTR_CONTROL_HANDSHAKE = 0x02;

		//con DCB(serial port communication operation) - RTS
		public const UInt32 RTS_CONTROL_DISABLE = 0x00;
		public const UInt32 RTS_CONTROL_ENABLE = 0x01;
		public const UInt32 RTS_CONTROL_HANDSHAKE = 0x02;
		public const UInt32 RTS_CONTROL_TOGGLE = 0x03;

		//con DCB(serial port communication operation) - Parity
		public const UInt32 NOPARITY = 	0x00;
		/// <summary>
		/// ValidateSetting stores these Win32 parity codes in m_iParity, not the POSConst values.
		/// </summary>
		public const UInt32 ODDPARITY = 	0x01;
		public const UInt32 EVENPARITY = 0x02;
		public const UInt32 MARKPARITY = 0x03;
		public const UInt32 SPACEPARITY = 0x04;
		//con DCB(serial port communication operation) - StopBits
		public const UInt32 ONESTOPBIT = 0x00;
		/// <summary>
		/// These stop-bit codes are what m_iStopBits holds. InitializePortSetting halves the code
		/// itself in its timeout formula.
		/// </summary>
		public const UInt32 ONE5STOPBITS = 0x01;
		public const UInt32 TWOSTOPBITS = 0x02;

		public const UInt32 CBR_110 		= 110;
		public const UInt32 CBR_300 		= 300;
		public const UInt32 CBR_600 		= 600;
		public const UInt32 CBR_1200 	= 1200;
		public const UInt32 CBR_2400 	= 2400;
		public const UInt32 CBR_4800	 	= 4800;
		public const UInt32 CBR_9600 	= 9600;
		public const UInt32 CBR_14400 	= 14400;
		public const UInt32 CBR_19200 	= 19200;
		public const UInt32 CBR_38400 	= 38400;
		public const UInt32 CBR_56000 	= 56000;
		public const UInt32 CBR_57600 	= 57600;
		public const UInt32 CBR_115200 	= 115200;
		public const UInt32 CBR_128000	= 128000;
		public const UInt32 CBR_256000	= 256000;

		//con CreateFile
		public const Int32 INVALID_HANDLE_VALUE             = -1;
		public const UInt32 MAXDWORD                         = 0xFFFFFFFF;

        #endregion

    }
  #endregion


  #region クラス PortControlFactory
	/// <summary>			
	/// PortControlクラスのインスタンスを返すクラスです。
	/// </summary>
	/// <remarks>			
	/// 		Platform: Common
	///		PortControlクラスのCreateIntance、DeleteInstanceメソッドを提供
	///	し、引数にPortInitStructのインスタンスを指定すると、そのインスタンスの設定情報
	/// と一致するPortControlのインスタンスを返します。また、PortControlクラスのインスタンスを
	///	削除する際には、参照カウントが０になった時点でインスタンスの削除を行います。			
	/// </remarks>
	public sealed class PortControlFactory
	{
		/// <summary>
		/// A factory object exists only to construct one fresh PortControlItem; all shared state is
		/// in the static list.
		/// </summary>
		private PortControlItem m_objInstance = null;

		private PortControlFactory()
		{
			m_objInstance = new PortControlItem();
		}

		private PortControlItem GetPortControlItem()
		{
			return (m_objInstance);
		}

		/// <summary>
		/// Returns the PortControl already registered for an init struct equal to portInitStruct
		/// and adds one to its use count. Otherwise it creates, initialises and registers a new
		/// control with count 1. The whole lookup-and-create runs under g_objPortLockObject, so two
		/// callers with equal settings cannot register two controls. A null argument or an InitPort
		/// failure returns null and registers nothing.
		/// </summary>
		public static BasePortControl CreateInstance(PortInitStruct portInitStruct)
		{

			int iCounter = 0;
			int iListCount = 0;
			PortControlItem temp = null;
			PortControl pc = null;
			PortInitStruct pis = null;

			if (portInitStruct == null)
			{
				return (null);
			}
			lock (g_objPortLockObject)
			{
				// The list is already created by its field initialiser; this only rebuilds it if
				// it is null.
				if (g_vPortControl == null)
				{
					g_vPortControl = new System.Collections.ArrayList(0);
				}
				iListCount = g_vPortControl.Count;
		
				// 識別子の存在チェック
				for (iCounter = 0; iCounter < iListCount; iCounter++)
				{
                    //con 先頭から順にチェック
					temp = (PortControlItem) g_vPortControl[iCounter];
					pis = temp.GetPortInitStruct();
					// Matching relies on PortInitStruct.Equals, and the first equal entry wins.
					if (pis.Equals(portInitStruct))
					{
						//既に指定された識別子のポートが存在する場合はカウンターを増やして処理を返して終了
						temp.SetInstanceCount(temp.GetInstanceCount() + 1);
						return (temp.GetPortControl());
					}
				}
				
				// コピーコントロールを設定し、PortControlItem に入れてリスト管理
				pc = new PortControl_USBSerialCompatible();

				// The control created just above is always a PortControl_USBSerialCompatible. The
				// item comes from a throwaway factory instance.
				temp = new PortControlFactory().GetPortControlItem();
				
				//con 新規作成して処理を実行(ドライバ受け仕様があるならここでCreateFile)
				try
				{
					// InitPort runs inside the lock, so other callers wait until this port is
					// initialised. On a CommControlException the new control is dropped and null
					// is returned.
					pc.InitPort(portInitStruct);					
				}
				catch (CommControlException e)
				{
					return (null);
				}
				
				temp.SetPortControl(pc);
				temp.SetPortInitStruct(portInitStruct);
				// A new item starts at 0, so it is registered with a count of 1. Example: two
				// drivers creating with equal structs share one control, whose count becomes 2.
				temp.SetInstanceCount(temp.GetInstanceCount() + 1);
				g_vPortControl.Add(temp);
				g_vPortControl.TrimToSize();
				
			}
			return (pc);
		}

		/// <summary>
		/// Decrements the use count of the entry equal to portInitStruct. At 0, the control is
		/// terminated with TermPort, the item's references are cleared and the entry is removed. A
		/// CommControlException from TermPort is swallowed, so the entry is still removed.
		/// Continuing the example, the first of two deletes leaves count 1 and the second
		/// terminates the port. A null or unknown struct changes nothing.
		/// </summary>
		public static void DeleteInstance(PortInitStruct portInitStruct)
		{
			int iCounter = 0;
			int iListCount = 0;
			PortControlItem temp = null;
			PortInitStruct pis = null;
			
			if (portInitStruct == null)
			{
				return;
			}
			 
			lock (g_objPortLockObject)
			{
				if (g_vPortControl == null)
				{
					return;
				}
				iListCount = g_vPortControl.Count;

				// 識別子存在チェック
				for (iCounter = 0; iCounter < iListCount; iCounter++)
				{
					temp = (PortControlItem) g_vPortControl[iCounter];
					pis = temp.GetPortInitStruct();
					if (pis.Equals(portInitStruct))
					{
						temp.SetInstanceCount(temp.GetInstanceCount() - 1);
						if (temp.GetInstanceCount() == 0)
						{
							//リソース開放処理
							try
							{
								temp.GetPortControl().TermPort();
							}
							catch (CommControlException e)
							{
							}
							temp.SetPortControl(null);
							temp.SetPortInitStruct(null);
							// The break right after removal means the shifted indices are never
							// visited.
							g_vPortControl.RemoveAt(iCounter);
							g_vPortControl.TrimToSize();
						}
						break;
					}
				}
			}
			return;
		}
		

		/// <summary>
		/// Shared by every caller in the process, and each access to it goes through
		/// g_objPortLockObject.
		/// </summary>
		private static System.Collections.ArrayList g_vPortControl = new System.Collections.ArrayList(0);
		private static object g_objPortLockObject = new object();


		/// <summary>
		/// Holder for one registered port: its init struct, its control, and how many
		/// CreateInstance calls it is serving. It is only touched while the factory lock is held.
		/// </summary>
		private class PortControlItem 
		{
			protected internal virtual PortInitStruct GetPortInitStruct()
			{
				return (m_objPortInitStruct);
			}
			protected internal virtual void	SetPortInitStruct(PortInitStruct portInitStruct)
			{
				m_objPortInitStruct = portInitStruct;
			}
			protected internal virtual PortControl GetPortControl()
			{
				return (m_objPortControl);
			}
			protected internal virtual void	SetPortControl(PortControl portControl)
			{
				m_objPortControl = portControl;
			}
			protected internal virtual int GetInstanceCount()
			{
				return (m_iInstanceCounter);
			}
			protected internal virtual void	SetInstanceCount(int iInstanceCounter)
			{
				m_iInstanceCounter = iInstanceCounter;
			}

			private PortInitStruct	m_objPortInitStruct = null;
			private PortControl		m_objPortControl 	= null;
			private int				m_iInstanceCounter 	= 0;

			// ConPortControlItem クラスのインスタンスを初期化します。
			public PortControlItem()
			{
			}

		}
	}

  #endregion


  #region インターフェイス BasePortControl
	/// <summary>
	/// このインタフェイスは、ドライバからポートを制御する機能を提供します。
	/// </summary>
	public interface BasePortControl
	{
		/// <summary>
		/// ポートを開きます。
		/// </summary>
		void	OpenPort();

		void	OpenPort(object objPortReserveObject);

		/// <summary>
		/// ポートを閉じます。
		/// </summary>
		void	ClosePort();

		void	ClosePort(object objPortReserveObject);

		/// <summary>
		/// ポートに非同期でデータを書き込みます。
		/// </summary>
		void	WritePort(byte[] abyData, int iLength, int iID, int iFlow, object objOwner);

		void	WritePort(byte[] abyData, int iLength, int iID, int iFlow, int iTimeout, object objOwner);

		void	WritePort(byte[] abyData, int iLength, int iMaxOutputSize, int iID, int iFlow, int iTimeout, object objOwner);

		/// <summary>
		/// ポートに同期でデータを書き込みます。
		/// </summary>
		int		WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, object objOwner);

		int		WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, int iTimeout, object objOwner);

		/// <summary>
		/// ポートから同期でデータを読み込みます。
		/// </summary>
		int		ReadPortSync(byte[] abyData, int iLength, object objOwner);

		int		ReadPortSync(byte[] abyData, int iLength, int iTimeout, object objOwner);

		void	RemoveData(int iType, int iID, object objOwner);

		void	ExclusivePort(bool bExclusive, object objOwner);

		void	DeletePortReserveObject(object objReserveObject);

		/// <summary>
		/// ポートをリセットします。
		/// </summary>
		void	ResetPort();

		/// <summary>
		/// 電源の状態を取得します。
		/// </summary>
		int		GetPowerStatus();

		int		GetPowerStatusFromStatusProcessThread();

		int		GetCapPowerStatus();

		/// <summary>
		/// 接続しているポート名を取得します。
		/// </summary>
		string	GetConnectedPortName();

		int		GetOpenCounter();

		bool	GetAsyncMode();

		void	SetAsyncMode(bool bAsync);

		bool	IsNoFlowSupport();

		void	IoControl(CommonIOStruct cis);

		PortInitStruct GetPortInitStruct();

		event CommDataOccurred	DataEvent;

		event CommPowerOccurred	PowerEvent;

		event CommPortOccurred	PortEvent;

		event CommSendOccurred	SendEvent;

		bool	CheckPortInitialize();

		bool	IsPHInitialized();
	}
  #endregion


  #region インターフェイス BasePortIO
	/// <summary>
	/// このインタフェイスは、安全なポートアクセスを担保する機能を提供します。			
	/// </summary>
	/// <remarks>			
	/// PortControl.Update
	/// </remarks>			
	public interface BasePortIO
	{
		/// <summary>			
		/// ポートの初期化を行います。
		/// </summary>
		/// <param name="pii">PortInitStructオブジェクト</param>
		/// <remarks>			
		/// 初期化のタイミング：Createと同じか
		/// </remarks>
		void	Init(PortInitStruct pii);

		/// <summary>
		/// ポートを解放します。
		/// </summary>
		void	Term();

		/// <summary>			
		/// ポートを開きます。
		/// </summary>
		/// <remarks>			
		/// データ交換（USBの受信は継続的　シリアルは？）を開始します。
		/// </remarks>
		void	PortOpen();

		/// <summary>
		/// ポートを閉じます。
		/// </summary>
		void	PortClose();

		/// <summary>
		/// ポートに再接続します。
		/// </summary>
		void	PortReconnect();

		/// <summary>
		/// ポートにリセットします。
		/// </summary>
		void	PortReset();

		/// <summary>
		/// 引数に指定されたポートに書き込みます。
		/// </summary>
		/// <param name="abyData">送信データ</param>
		/// <param name="iOffset">送信データ位置指定子</param>
		/// <param name="iOutputLength">送信データ長指定子</param>
		/// <returns>送信データ長整数の戻り値</returns>
		int		PortWrite(byte[] abyData, int iOffset, int iOutputLength);
		
		int		PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout);

		int		PortWrite(byte[] abyData, int iOffset,int iOutputLength, int iMaxOutputSize, int iTimeout);

		int		PortRead(byte[] abyDataBuffer, int iLength);

		int		PortRead(byte[] abyDataBuffer, int iLength, int iTimeout);
		
		/// <summary>			
		/// USBポートのバッファをクリアします。
		/// </summary>
		void	PortClear(int iClear);
		
		/// <summary>
		/// ポートへのＩ／Ｏ処理を行います。
		/// </summary>
		/// <param name="cis">CommonIOStructオブジェクト</param>
		void	PortIoControl(CommonIOStruct cis);
		
		/// <summary>
		/// ポートの電源の状態をチェックします。
		/// </summary>
		/// <returns>電源の状態を表す定数</returns>
		int		CheckPowerStatus();
		
		/// <summary>
		/// ポートの電源の状態をチェックします。
		/// </summary>
		/// <param name="iFlow">チェックする条件</param>
		/// <returns>電源の状態を表す定数</returns>
		int		CheckPowerStatus(int iFlow);
		
		/// <summary>
		/// ポートの状態をチェックします。
		/// </summary>
		/// <returns>ポートの状態を表す定数</returns>
		int		CheckPortStatus();
		
		/// <summary>
		/// フロー制御を設定します。
		/// </summary>
		/// <param name="iFlow">フロー制御の方式</param>
		void	SetFlowType(int iFlow);
		
		/// <summary>
		/// フロー制御を取得します。
		/// </summary>
		/// <returns>フロー制御の方式</returns>
		int		GetFlowType();
		
		/// <summary>
		/// 電源の状態の取得能力を取得します。
		/// </summary>
		/// <returns>電源の状態の取得能力を表す定数</returns>
		int		GetCapPowerStatus();
		
		/// <summary>
		/// フロー制御の取得能力を取得します。
		/// </summary>
		/// <returns>フロー制御の取得能力を表す定数</returns>
		int		GetFlowControl();
		
		/// <summary>
		/// ポートが開かれているかどうかをチェックします。
		/// </summary>
		/// <returns>trueの場合はポートが開かれていることを、falseの場合はポートが開かれていないことを意味します。</returns>
		bool	IsPortOpen();
		
		/// <summary>
		/// 接続しているポート名を取得します。
		/// </summary>
		/// <returns>ポート名</returns>
		string	GetPortName();

	}
  #endregion

  #region デリゲート CommDataOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommDataOccurred(CommDataEvent e);
  #endregion

  #region デリゲート CommPortOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommPortOccurred(CommPortEvent e);
  #endregion

  #region デリゲート CommPowerOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommPowerOccurred(CommPowerEvent e);
  #endregion

  #region デリゲート CommSendOccurred

	/// <summary>
	/// コンカレンシを登録した処理が通知を受け取るときの動作を決めるデリゲートです。
	/// </summary>
	public delegate void CommSendOccurred(CommSendEvent e);
  #endregion

  #region デリゲート FireEvents	
	/// <summary>			
	/// このデリゲートは、contextマネージャに登録するCommExclusiveEventReceiverにイベント通知するためのメソッドのシグネチャを定義します。
	/// </summary>
	/// <param name="iEventType">CommonPortIOクラスで定義したイベントの内容を表す定数</param>
	/// <param name="e">イベント引数</param>
	/// <returns>イベントが正常に処理された場合はTRUEを、エラーが発生した場合はFALSEを返します。</returns>
	/// <remarks>			
	/// 		 Platform: Common		
	/// </remarks>
	public delegate bool FireEvents(int iEventType, System.EventArgs e);

  #endregion


  #region インターフェイス BasePortIOForPH
	/// <summary>
	/// このインタフェイスは、複数のプロパティハンドラから扱われる場合の、ポートアクセスを担保する機能を提供します。
	/// また、同一プロセス内で初期化を行うがインスタンスは異なるイベントリスナオブジェクトを
	///	取り扱う場合のイベントハンドリングを担保する機能を提供します。
	/// </summary>
	/// <remarks>
	/// 		Platform: Common
	///		BasePortIOインターフェイスの継承インターフェイスです。
	///		CommMultipleClaimableの設定を行う場合は当インターフェイスを、
	///		CommMultipleClaimableの設定を行わない場合は、BasePortIOを使用します。
	///		デプロイをデバイスのインスタンス毎にクレームを行う場合は、BasePortIOを使用します。
	/// </remarks>
	internal interface BasePortIOForPH : BasePortIO
	{
		// PortControlの初期化状態を返します。
		bool IsPHInitializeFinished();
		bool IsPHInitialized();
	}
  #endregion



  #region インターフェイス BasePortUSBSerialCompatible
	/// <summary>
	/// 	Platform: Common
	///		非OOPOS USBドライバがWindows CEの
	/// USB－シリアル協調性確保のために
	///	USBモードにI/O処理状態を保つ。	
	/// </summary>
	internal interface BasePortUSBSerialCompatible
	{
		/// OPOSであることを指定する
		void SetUSBSerialMode(bool bSet);
		
	}
  #endregion

}
