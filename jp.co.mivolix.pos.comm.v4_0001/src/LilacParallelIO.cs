/*
 * Implements the parallel-port hooks of CommonParallelIO by calling a native driver library
 * through P/Invoke on a single handle, m_objPortHandle, where -1 marks no open port. PortOpenImpl
 * creates the handle from the configured port name, and InitializePortSetting applies the stored
 * timeouts to it. The read and write hooks move data through the handle, and PortCloseImpl
 * releases it and resets it to -1. Power status combines the printer status bits with a device ID
 * query. The flow type is only stored, and it selects which of two native write calls is used.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Lilacドライバを使用した、パラレル通信ポートインタフェース実装クラス
	/// </summary>
	public class LilacParallelIO : CommonParallelIO
	{
		#region メンバー定数

		/// <summary>
		/// 紙無し状態
		/// </summary>
		protected  const uint LILAC_STATE_PAPER_EMPTY = 0x00000004;

		/// <summary>
		/// プリンタのオフライン状態
		/// </summary>
		protected const uint LILAC_STATE_OFF_LINE = 0x00000008;

		/// <summary>
		/// 電源オフ状態
		/// </summary>
		protected const uint LILAC_STATE_POWER_OFF = 0x00000010;

		/// <summary>
		/// 未接続状態
		/// </summary>
		protected const uint LILAC_STATE_NOT_CONNECTED = 0x00000020;

		/// <summary>
		/// Busy状態
		/// </summary>
		protected const uint LILAC_STATE_BUSY = 0x00000040;

        /// <summary>
        /// Selected状態
        /// </summary>
        protected const uint LILAC_STATE_SELECTED = 0x00000080;

        /// <summary>
        /// デバイスＩＤバッファサイズ
        /// </summary>
        protected const int DEVICE_ID_SIZE = 1024;

		/// <summary>
		/// Every native entry point works on the handle returned by SD_CreateFile. SetLastError is
		/// enabled on the calls whose failures are read back with Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("ESDPAX01.dll", EntryPoint="SD_CreateFile", SetLastError=true)]
		protected static extern IntPtr SD_CreateFile( IntPtr lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
		[DllImport("ESDPAX01.dll", EntryPoint="SD_CloseHandle", SetLastError=false)]
		protected static extern bool  SD_CloseHandle(IntPtr hObject);
		[DllImport("ESDPAX01.dll", EntryPoint="SD_SetCommTimeouts", SetLastError=false)]
		protected static extern bool SD_SetCommTimeouts(IntPtr hFile , [In] ref Win32API.COMMTIMEOUTS lpCommTimeouts);
		[DllImport("ESDPAX01.dll", EntryPoint="SD_WriteFile", SetLastError=true)]
		protected static extern bool SD_WriteFile(IntPtr fFile , byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten,IntPtr lpOverlapped);
		[DllImport("ESDPAX01.dll", EntryPoint="SD_WriteFile2", SetLastError=true)]
		protected static extern bool  SD_WriteFile2(IntPtr fFile , byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten,IntPtr lpOverlapped);
		[DllImport("ESDPAX01.dll", EntryPoint="SD_ReadFile", SetLastError=true)]
		protected static extern bool  SD_ReadFile(IntPtr hFile , [Out] byte[] lpBuffer ,uint nNumberOfBytesToRead , out uint nNumberOfBytesRead , IntPtr lpOverlapped );
		[DllImport("ESDPAX01.dll", EntryPoint="SD_HWReset", SetLastError=true)]
		protected static extern bool SD_HWReset(IntPtr hFile );
		[DllImport("ESDPAX01.dll", EntryPoint="SD_GetPrinterStatus", SetLastError=true)]
		protected static extern bool SD_GetPrinterStatus( IntPtr hFile , out byte pbyStatus );
		[DllImport("ESDPAX01.dll", EntryPoint="SD_GetDeviceID", SetLastError=true)]
		protected static extern bool  SD_GetDeviceID(IntPtr hFile , [Out]byte[] lpBuffer , uint dwBuffer ,out uint lpdwReturned);
	
		#endregion // メンバー定数

		#region メンバー変数

		/// <summary>
		/// ポートのハンドルです。
		/// </summary>
		protected IntPtr m_objPortHandle = IntPtr.Zero;

		/// <summary>
		/// デバイスID保存用
		/// </summary>
		protected byte[] m_abyDeviceID = new byte[DEVICE_ID_SIZE];

		/// <summary>
		/// フロー制御設定
		/// </summary>
		protected volatile int m_iFlowValue = FlowControl.FLOW_XONXOFF;

		#endregion // メンバー変数

		#region コンストラクタ デストラクタ

		/// <summary>
		/// コンストラクタ メソッド。
		/// </summary>
		public LilacParallelIO()
		{
			// -1 is the invalid-handle value. PortOpenImpl compares against it, and PortCloseImpl
			// restores it.
			m_objPortHandle = new IntPtr(-1);
		}
		
		#endregion // コンストラクタ デストラクタ

		#region パブリックメソッド

		/// <summary>
		/// 通信ポートを再接続する。
		/// </summary>
		/// <remarks>
		/// クローズおよびオープン状態であることが前提条件。
		/// </remarks>
		public override void PortReconnect()
		{
			// Reconnecting here does not reopen the handle. It only checks the power state and
			// throws when CheckPowerStatus reports power off.
			CheckOpenPort();
			int iPower = CheckPowerStatus();
			if (iPower == ICommControlConst.PORT_POWER_POWEROFF)
			{
				ThrowCommException(CommControlException.EPTRN_POWER_OFF);
			}
		}

		/// <summary>
		/// 接続しているプリンタにリセット信号を送出する。
		/// </summary>
		public override void PortReset()
		{
			CheckOpenPort();

			SD_HWReset(m_objPortHandle);
		}
		#endregion // パブリックメソッド

		#region プロテクト、プライベートメソッド
		
		/// <summary>
		/// 通信ポートをi_pszOpenString情報を元に開く。
		/// </summary>
		protected override void PortOpenImpl()
		{
			string strOpenName = "";

			// The device name is the configured port name wrapped as "ESD_<name>:". For example, a
			// port name LPT1 gives "ESD_LPT1:".
			strOpenName = string.Format("ESD_{0}:", m_strPortName);

			// The name is passed as a BSTR pointer, which is freed right after the call whether or
			// not the call succeeded.
			IntPtr bstrFileName = Marshal.StringToBSTR( strOpenName );

			UnmanagedMemory objMem = new UnmanagedMemory();

			objMem.PinnedLock(bstrFileName);
			m_objPortHandle = SD_CreateFile( bstrFileName, Win32API.GENERIC_READ|Win32API.GENERIC_WRITE, 0, IntPtr.Zero, Win32API.OPEN_EXISTING,Win32API.FILE_FLAG_WRITE_THROUGH , IntPtr.Zero );

			objMem.PinnedUnLock();
			Marshal.FreeBSTR(bstrFileName);

			// On failure, the last Win32 error chooses the exception: access denied, file not
			// found, or any other code, which is passed along in the message.
			if ( m_objPortHandle.Equals(new IntPtr(-1) ) )
			{
				int iErrorCode = Marshal.GetLastWin32Error();
				switch ( iErrorCode )
				{
					case Win32API.ERROR_ACCESS_DENIED:
						ThrowCommException(CommControlException.EPTRN_CANNOT_CREATE);
						break;

					case Win32API.ERROR_FILE_NOT_FOUND:
						ThrowCommException(CommControlException.EPTRN_NOT_SUPPORTED);
						break;

					default:
						ThrowCommException(CommControlException.EPTRN_PROCESS_FAILED, iErrorCode.ToString() );
						break;
				}
			}
		}

		protected override void InitializePortSetting()
		{
			// Applies the output and input timeouts held by the base class to the newly opened
			// handle.
			SetCommunicationTimeout( m_iOutputTimeout, m_iInputTimeout );
		}

		/// <summary>
		/// 通信ポートの送受信タイムアウト値を、ネイティブの構造体に詰める
		/// </summary>
		/// <param name="iOutput">送信タイムアウト値</param>
		/// <param name="iInput">受信タイムアウト値</param>
		protected override void SetCommunicationTimeout(int iOutput, int iInput)
		{
			Win32API.COMMTIMEOUTS rCommTimeOut = new Win32API.COMMTIMEOUTS();
			// With both multipliers at 0, the total timeouts are the given constants whatever the
			// length. For example, iInput 2000 lets a read wait up to 2000 ms. Convert.ToUInt32
			// throws OverflowException for a negative timeout.
			rCommTimeOut.ReadIntervalTimeout = 1;
			rCommTimeOut.ReadTotalTimeoutMultiplier = 0;
			rCommTimeOut.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iInput);
			rCommTimeOut.WriteTotalTimeoutMultiplier = 0;
			rCommTimeOut.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iOutput);

			UnmanagedMemory objMem = new UnmanagedMemory();

			objMem.PinnedLock(rCommTimeOut);
			// The structure is unpinned on both paths; on failure this happens before the
			// exception is thrown.
			if (!SD_SetCommTimeouts(m_objPortHandle, ref rCommTimeOut))
			{
				objMem.PinnedUnLock();
				ThrowCommException( CommControlException.EPTRN_PROCESS_FAILED );
			}
			objMem.PinnedUnLock();
		}

		/// <summary>
		/// 通信ポートを解放する。
		/// </summary>
		protected override void PortCloseImpl()
		{
			// The handle is reset to -1 after closing, so the closed state looks the same as
			// before the first open.
			SD_CloseHandle(m_objPortHandle);
			m_objPortHandle = new IntPtr(-1);
		}

		/// <summary>
		/// 通信ポートにデータを送出する
		/// </summary>
		/// <param name="abyData">送信データ格納配列</param>
		/// <param name="iOffset">オフセット</param>
		/// <param name="iOutputLength">送信ブロック長</param>
		/// <returns>送信出来たブロック長</returns>
		/// <remarks>
		/// 送出するデータ長は、OutputBufferSizeを越えることは出来ない。
		/// </remarks>
		protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
		{
			// Clamped to the output buffer size, so the returned count can be smaller than
			// requested.
			if ( m_iOutputBufferSize < iOutputLength )
			{
				iOutputLength = m_iOutputBufferSize;
			}

			uint uiCountToWrite = Convert.ToUInt32( iOutputLength );
			uint uiCountWritten = 0;
			int iResult = 0;
			
			// Any exception, including one from the copy or the conversions, makes the method
			// report 0 bytes written.
			try
			{
				// The requested slice is copied into its own array because the native call reads
				// the buffer from index 0. For example, offset 10 and length 5 copy
				// abyData[10..14] to positions 0..4.
				byte[] abyDataBuffer = new byte[iOutputLength];

				UnmanagedMemory objMem = new UnmanagedMemory();

				Array.Copy( abyData , iOffset , abyDataBuffer , 0 , abyDataBuffer.Length );

				// Any flow type other than FLOW_NONE uses SD_WriteFile, while FLOW_NONE uses
				// SD_WriteFile2.
				if ( m_iFlowValue != FlowControl.FLOW_NONE)
				{
					objMem.PinnedLock(abyDataBuffer);
					SD_WriteFile( m_objPortHandle , abyDataBuffer , uiCountToWrite , out uiCountWritten , IntPtr.Zero );
					objMem.PinnedUnLock();
				}
				else
				{
					objMem.PinnedLock(abyDataBuffer);
					SD_WriteFile2( m_objPortHandle , abyDataBuffer , uiCountToWrite , out uiCountWritten , IntPtr.Zero );
					objMem.PinnedUnLock();
				}

				// The count comes from the out parameter, not from the boolean result of the
				// native call.
				iResult = Convert.ToInt32( uiCountWritten );
			}
			catch ( Exception )
			{
				iResult	= 0; // エラー時は送信バイト数 0 を返す
			}
			return iResult;
		}

		/// <summary>
		/// 通信ポートよりデータを受信する。
		/// </summary>
		/// <param name="abyDataBuffer">受信データ格納配列</param>
		/// <param name="iLength">受信ブロック長</param>
		/// <returns>受信出来たブロック長</returns>
		/// <remarks>
		/// 受信するデータ長はInputBufferSizeを越えることは出来ない。
		/// </remarks>
		protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
		{
			// When the power state recorded by the base class is off, the read does not touch the
			// device: it sleeps 10 ms and returns 0.
			if ( m_iCurrentPowerState == ICommControlConst.PORT_POWER_POWEROFF)
			{
				try
				{
					System.Threading.Thread.Sleep( 10 );
				}
				catch
				{
				}
				return 0;
			}

			int iTmpLength = iLength;
			// The read size is capped at the input buffer size.
			if ( iLength > m_iInputBufferSize)
			{
				iTmpLength = m_iInputBufferSize;
			}
			int iLength1 = 0;
			uint dwReadSize	= 0;
			uint dwSetSize = Convert.ToUInt32( iTmpLength );

			UnmanagedMemory objMem = new UnmanagedMemory();

			objMem.PinnedLock(abyDataBuffer);
			bool bReadResult = SD_ReadFile( m_objPortHandle , abyDataBuffer , dwSetSize , out dwReadSize , IntPtr.Zero );
			objMem.PinnedUnLock();

			// A successful read of zero bytes is treated as an error only when the last Win32
			// error is non-zero. A failed native call returns 0 without an exception.
			if ( bReadResult )
			{
				iLength1 = Convert.ToInt32( dwReadSize );
				if ( iLength1 == 0 )
				{
					int iWin32Error = Marshal.GetLastWin32Error();
					if ( iWin32Error != 0 )
					{
						ThrowCommException( CommControlException.EPTRN_PROCESS_FAILED , "Read error :" + Convert.ToString( iWin32Error ) );
					}
				}
			}

			// A zero-byte result sleeps 5 ms when m_bSleepRead is set, which slows down tight
			// polling loops.
			if ( iLength1 == 0 && m_bSleepRead )
			{
				try
				{
					System.Threading.Thread.Sleep( 5 );
				}
				catch
				{
				}
			}

			return iLength1;
		}
		
		/// <summary>
		/// プリンタの電源状態を取得する。
		/// </summary>
		/// <returns>プリンタの電源状態</returns>
		protected override int CheckPowerStatusImpl()
		{
			byte bStatus;
			int iRetVal = 0;

			// A failed status query, or any of the power-off, not-connected, offline or busy bits,
			// gives 4; otherwise the result stays 0.
			if(!SD_GetPrinterStatus(m_objPortHandle, out bStatus))
			{
				iRetVal = 4;
			}
			else
			{
				if ( (bStatus & LILAC_STATE_POWER_OFF) == LILAC_STATE_POWER_OFF)
				{
					// 電源ＯＦＦ
					iRetVal = 4;
				}
				else if ( ( bStatus & LILAC_STATE_NOT_CONNECTED ) == LILAC_STATE_NOT_CONNECTED)
				{
					// ケーブル未接続
					iRetVal = 4;
				}
				else if((bStatus & LILAC_STATE_OFF_LINE) == LILAC_STATE_OFF_LINE)
				{
					iRetVal = 4;
				}
				else if((bStatus & LILAC_STATE_BUSY) == LILAC_STATE_BUSY)
				{
					iRetVal = 4;
				}
			}
			// A result of 4 is checked again with a device ID query. If the printer returns a
			// non-empty device ID, the result becomes 3; otherwise it stays 4. Example: status
			// byte 0x08 (offline bit) first gives 4, and a 40-byte device ID then turns it into 3.
			if(iRetVal == 4)
			{
				uint dwDeviceIDLength = 0;
				bool bGetDeviceIDResult = false;

				UnmanagedMemory objMem = new UnmanagedMemory();

				objMem.PinnedLock( m_abyDeviceID );
				bGetDeviceIDResult = SD_GetDeviceID( m_objPortHandle, m_abyDeviceID, LilacParallelIO.DEVICE_ID_SIZE, out dwDeviceIDLength);
				objMem.PinnedUnLock();

				if ( !bGetDeviceIDResult || dwDeviceIDLength == 0 )
				{
					iRetVal = 4;
				}
				else
				{
					iRetVal = 3;
				}
			}
			return iRetVal;
		}

		/// <summary>
		/// 通信ポートの通信ステータスを取得する。
		/// </summary>
		/// <returns>エラー時、 -1を戻す
		/// ステータスが正常の場合は０を戻す</returns>
		/// <remarks>
		/// </remarks>
		protected override int CheckPortStatusImpl()
		{
			// No port-level status is read here, so the result is 0 on every call.
			return 0;
		}
		
		/// <summary>
		/// フロー制御を設定する。
		/// </summary>
		/// <param name="iFlow">
		/// <para>FLOW_NONE:ソフトフロー制御</para>
		/// <para>FLOW_XONXOFF: XON/XOFFフロー制御</para>
		/// <para>FLOW_CTSRTS: CTS/RTSフロー制御</para>
		/// </param>
		/// <remarks>
		/// iFlowがNoFlowの場合、プリンタ起動時のフロー制御にかかわらずソフトフロー制御にセットされます。
		/// それ以外の設定をした場合、設定どおりにフロー制御が動作します。
		/// </remarks>
		protected override void SetFlowTypeImpl(int iFlow)
		{
			// The switch only validates. Any of the three known values is stored unchanged, and an
			// unknown value throws before the field changes.
			switch (iFlow)
			{
				case FlowControl.FLOW_NONE:
					break;

				case FlowControl.FLOW_XONXOFF:
					break;

				case FlowControl.FLOW_CTSRTS:
					break;

				default:
					ThrowCommException(CommControlException.EPTRN_ARGUMENT_ILLEGAL);
					break;
			}

			// The field is volatile, so PortWriteImpl on another thread reads the newly stored
			// flow type.
			m_iFlowValue = iFlow;
		}

		/// <summary>
		/// 現在設定されているフロー制御を取得する。
		/// </summary>
		/// <returns>フロー制御指定
		/// <para>FLOW_XONXOFF: XON/XOFFフロー制御</para>
		/// <para>FLOW_CTSRTS: CTS/RTSフロー制御</para>
		/// <para>FLOW_NONE:XON/XOFFフロー制御ではない場合。</para></returns>
		protected override int GetFlowTypeImpl()
		{
			return m_iFlowValue;
		}
		
		/// <summary>
		/// POWER状態を取得することを返します
		/// </summary>
		/// <returns></returns>
		protected override int GetCapPowerStatusImpl()
		{
			// 2固定
			return 2;
		}

		/// <summary>
		/// フロー制御状態を取得する
		/// </summary>
		/// <returns></returns>
		protected override int GetFlowControlImpl()
		{
			// FLOW_CTSRTS固定
			return FlowControl.FLOW_CTSRTS;
		}

		#endregion // プロテクト、プライベートメソッド
	}
}
