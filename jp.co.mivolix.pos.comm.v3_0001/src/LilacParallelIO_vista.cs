/*
 * Implements CommonParallelIO's protocol hooks over a native driver library reached by P/Invoke.
 * CommonParallelIO's public methods check state and lock m_objSyncObject before calling these
 * overrides. PortOpenImpl fills m_objPortHandle, and SetCommunicationTimeout pushes timeouts to
 * the driver. PortWriteImpl and PortReadImpl move bytes, and CheckPowerStatusImpl maps the
 * driver's status byte to PORT_POWER_* values. m_objPortHandle holds -1 whenever no handle is
 * open. PortReadImpl reads the base's cached m_iCurrentPowerState to skip driver reads while the
 * printer is seen as powered off.
 */
using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.pos.comm.v3_0001;



namespace jp.co.mivolix.pos.comm.v3_0001
{
	public class LilacParallelIO_vista:CommonParallelIO
	{
		#region Constant Decleaer.
		/// <summary>
		/// Bits tested against the status byte in CheckPowerStatusImpl. POWER_OFF, NOT_CONNECTED,
		/// OFF_LINE and BUSY each give a provisional power-off. PAPER_EMPTY and SELECTED are not
		/// examined.
		/// </summary>
		protected const uint LILAC_STATE_PAPER_EMPTY		=	4;         // 用紙無し 
		protected const uint LILAC_STATE_OFF_LINE 			=	8;         // オフライン 
		protected const uint LILAC_STATE_POWER_OFF			=	16;        // パワーオフ
		protected const uint LILAC_STATE_NOT_CONNECTED		=	32;        // 未接続
		protected const uint LILAC_STATE_BUSY				=	64;        // ビジー
		protected const uint LILAC_STATE_SELECTED			=	128;       // 稼動中
		/// <summary>
		/// Passed as the buffer length to SD_GetDeviceID, so it must not exceed the length of
		/// m_abyDeviceID (also 1024).
		/// </summary>
		protected const int DEVICE_ID_SIZE					=	1024;      // デバイスＩＤのサイズ
		#endregion
		#region Native Interface Decleaer.
		/// <summary>
		/// SetLastError is needed so Marshal.GetLastWin32Error in PortOpenImpl and PortReadImpl
		/// sees the driver's error code.
		/// </summary>
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern IntPtr SD_CreateFile(IntPtr lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
		[DllImport("ESDPAX04.dll")]
		protected static extern bool SD_CloseHandle(IntPtr hObject);
		[DllImport("ESDPAX04.dll")]
		protected static extern bool SD_SetCommTimeouts(IntPtr hFile,[In] ref Win32API.COMMTIMEOUTS lpCommTimeouts);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_WriteFile(IntPtr fFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_WriteFile2(IntPtr fFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_ReadFile(IntPtr hFile, [Out] byte[] lpBuffer, uint nNumberOfBytesToRead, out uint nNumberOfBytesRead, IntPtr lpOverlapped);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_HWReset(IntPtr hFile);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_GetPrinterStatus(IntPtr hFile, out byte pbyStatus);
		[DllImport("ESDPAX04.dll", SetLastError = true)]
		protected static extern bool SD_GetDeviceID(IntPtr hFile, [Out] byte[] lpBuffer, uint dwBuffer, out uint lpdwReturned);
		#endregion
		#region Member veriable

		
		/// <summary> ポートハンドル
		/// 
		/// </summary>
		protected IntPtr m_objPortHandle = System.IntPtr.Zero;
		/// <summary>
		/// デバイスＩＤ
		/// </summary>
		protected byte[] m_abyDeviceID = new byte[1024];
		/// <summary>
		/// フロー制御指定
		/// </summary>
		protected volatile int m_iFlowValue = 1;
		#endregion
		
		public LilacParallelIO_vista()
		{
			// -1 is the invalid-handle value that PortOpenImpl tests for and PortCloseImpl
			// restores, so the handle reads as not open before the first open.
			m_objPortHandle = new IntPtr(-1);
		}
		#region IO controller
		/// <summary>
		/// 接続確認処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">パワーオフ状態の場合</excetpion>
		/// <returns>なし</returns>
		public override void PortReconnect()
		{
			CheckOpenPort();

			// The handle is not reopened; the base's retrying power check runs instead. Only a
			// final POWEROFF raises PORT_ERROR_POWEROFF, so an OFFLINE result passes silently.
			int iStatus = CheckPowerStatus();

			if (iStatus == CommControlConst.PORT_POWER_POWEROFF)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_POWEROFF);
			}
		}

		/// <summary>
		/// ポートをリセットする
		/// </summary>
		public override void PortReset()
		{
			CheckOpenPort();
			// The driver's boolean result is not examined, so this method raises nothing after the
			// open check.
			SD_HWReset(m_objPortHandle);
		}
		#endregion
		#region Check Status
		#endregion
		#region IO Controller

		/// <summary>
		/// ポートオープン処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">オープンに失敗した場合</excetpion>
		protected override void PortOpenImpl()
		{
			string strCreateHandleRetObj = "";
			// The device path is "ESD_" plus the port name plus a colon; port name "LPT1" gives
			// "ESD_LPT1:".
			strCreateHandleRetObj = string.Format("ESD_{0}:", m_strPortName);
			// The path goes to the driver as a BSTR pointer that is freed right after
			// SD_CreateFile returns, so the driver may use it only during that call.
			IntPtr pStr = Marshal.StringToBSTR(strCreateHandleRetObj);
			UnmanagedMemory lock_pStr = new UnmanagedMemory();
			lock_pStr.PinnedLock(pStr);

			// FILE_FLAG_WRITE_THROUGH
			m_objPortHandle = SD_CreateFile(pStr, Win32API.GENERIC_WRITE | Win32API.GENERIC_READ, 0, System.IntPtr.Zero, Win32API.OPEN_EXISTING, 0x80000000, System.IntPtr.Zero);

			lock_pStr.PinnedUnLock();

			Marshal.FreeBSTR(pStr);

			// Failure is detected by the -1 handle. Access denied maps to PORT_ERROR_PORTUSED,
			// file not found maps to PORT_ERROR_BADPORT, and any other code maps to
			// PORT_ERROR_NATIVE with the number as text. The base PortOpen releases the port mutex
			// on any of these.
			if (m_objPortHandle.Equals(new IntPtr(-1)))
			{
				// GetLastError の値
				int iErrorCode = Marshal.GetLastWin32Error();

				switch (iErrorCode)
				{
					
					case Win32API.ERROR_ACCESS_DENIED : 
						
						/* 	ポーﾄがドライバによりアクセス制限されていると考えられます。
						*  つまり、COMポート、等で制限されているということです。
						*/
						ThrowCommException(CommControlConst.PORT_ERROR_PORTUSED);
						break;
					
					case Win32API.ERROR_FILE_NOT_FOUND : 
						ThrowCommException(CommControlConst.PORT_ERROR_BADPORT);
						break;
					
					default: 
						ThrowCommException(CommControlConst.PORT_ERROR_NATIVE, System.Convert.ToString(iErrorCode));
						break;
					
				}
			}
		}
		#endregion

		/// <summary>
		/// ポートに対して、ビュー固有の初期化処理を行います。
		/// </summary>
		/// <exception cref = "CommControlException">設定に失敗した場合</excetpion>
		protected override void InitializePortSetting()
		{
			// Runs from the base PortOpen after the power check and pushes the configured timeouts
			// to the new handle.
			SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
		}

		/// <summary>
		/// 指定した時間でタイムアウトするように設定を行います。
		/// </summary>
		/// <param name="iOutput">出力のタイムアウト時間。</param>
		/// <param name="iInput">入力のタイムアウト時間。</param>
		/// 
		/// <exception cref = "CommControlException">設定に失敗した場合</excetpion>
		protected override void SetCommunicationTimeout(int iOutput, int iInput)
		{
			Win32API.COMMTIMEOUTS ct;
			ct = new Win32API.COMMTIMEOUTS();

			//--------------------------------------------------------------------
			//  ReadInterval を 1 に設定、 0 以下にしても わかれて届くことがあるため
			ct.ReadIntervalTimeout = 1;

			//  TotalTimeoutMultiplier は 0に固定
			ct.ReadTotalTimeoutMultiplier = 0;

			//  設定したいタイムアウト値を代入
			ct.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iInput);
			ct.WriteTotalTimeoutMultiplier = 0;
			// Both multipliers are 0, so totals do not grow with length: with iOutput 3000, a
			// 10-byte and a 10000-byte write both get 3000 ms. Convert.ToUInt32 throws on negative
			// values, which CommonPortWrite already rejects.
			ct.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iOutput);
			//----------------------------------------------------------------
			//  通信タイムアウト設定
			UnmanagedMemory lock_ct = new UnmanagedMemory();
			lock_ct.PinnedLock(ct);
			if (!SD_SetCommTimeouts(m_objPortHandle, ref ct))
			{
				// The pin is released before throwing so the struct is not left pinned on failure.
				lock_ct.PinnedUnLock();

				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			lock_ct.PinnedUnLock();
		}
		/// <summary>
		/// ポートクローズ処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">クローズに失敗した場合</excetpion>
		protected override void PortCloseImpl()
		{
			// The close result is ignored and the handle is reset to -1 in every case, so later
			// open checks see the port as closed.
			SD_CloseHandle(m_objPortHandle);
			m_objPortHandle = new System.IntPtr(-1);
		}
		#region "IO functions.
		/// <summary>
		/// ポート書き込み処理の実装部。
		/// </summary>
		/// 
		/// <param name="abyData">出力(->プリンタ)バッファ。</param>
		/// <param name="iOffset">出力データの位置。</param>
		/// <param name="iOutputLength">出力(->プリンタ)データバイト数。</param>
		/// 
		/// <exception cref = "CommControlException">書き込みに失敗した場合</excetpion>
		/// <returns>実際に出力したデータ数。</returns>
		protected override int PortWriteImpl(byte[] abyData,int iOffset, int iOutputLength)
		{
			//出力バッファサイズ
			if (m_iOutputBufferSize < iOutputLength)
			{
				// Writes are capped at the driver buffer size: with m_iOutputBufferSize 512, a
				// 2000-byte request sends at most 512 bytes. The returned count tells the caller
				// how far to advance.
				iOutputLength = m_iOutputBufferSize;
			}

			uint iNumberOfBytesToWritten = System.Convert.ToUInt32(iOutputLength);
			uint iNumberOfBytesWritten = 0;
			int ret = 0;
			try
			{
				// The slice starting at iOffset is copied to a zero-based array because the native
				// write takes only a buffer start and a length.
				byte[]  abyTemp = new byte[iOutputLength];
				UnmanagedMemory lock_g = new UnmanagedMemory();
				//2点間コピー（始点のbyte型配列，配列要素の開始値，終点のbyte型配列，配列要素の開始値，コピーする要素数）
				System.Array.Copy(abyData, iOffset, abyTemp, 0, abyTemp.Length);

				//フロー制御の有無で書き込み関数を切り替える
				if (m_iFlowValue != CommControlConst.PORT_FLOW_OFF)
				{
					// Any flow value other than PORT_FLOW_OFF (1 or 2) goes through SD_WriteFile;
					// flow off goes through SD_WriteFile2.
					lock_g.PinnedLock(abyTemp);
					SD_WriteFile(m_objPortHandle, abyTemp, iNumberOfBytesToWritten, out iNumberOfBytesWritten, System.IntPtr.Zero);
			        lock_g.PinnedUnLock();
				}
				else
				{
					lock_g.PinnedLock(abyTemp);
					SD_WriteFile2(m_objPortHandle, abyTemp, iNumberOfBytesToWritten, out iNumberOfBytesWritten, System.IntPtr.Zero);
					lock_g.PinnedUnLock();
				}
				// The native boolean result is not read; the reported byte count alone becomes the
				// return value.
				ret = System.Convert.ToInt32(iNumberOfBytesWritten);
			}
			catch (Exception)
			{
				// Any exception, including from the copy or a conversion, is turned into a result
				// of 0 bytes written rather than propagated.
				ret = 0;
			}

			return ret;

			
		}
		
		/// <summary>
		/// ポート読込処理の実装部。
		/// </summary>
		/// 
		/// <param name="abyDataBuffer">入力データ格納バッファ。</param>
		/// <param name="iLength">入力バッファのサイズ。</param>
		/// 
		/// <exception cref = "CommControlException">読み込みに失敗した場合</excetpion>
		/// <returns>実際に入力したデータ数。</returns>
		protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
		{
			// While the cached power state is POWEROFF, the driver is not touched. The 10 ms sleep
			// slows a caller polling in a loop, and the method reports 0 bytes.
			if (m_iCurrentPowerState == CommControlConst.PORT_POWER_POWEROFF)
			{
				try
				{
					System.Threading.Thread.Sleep(10);
				}
				catch
				{
				}
				return 0;
			}
			// since inputbuffer size may be too small, we have to bo prepared.
			// ステータスマーカーを受け取る際に見られる現象
			// 入力バッファが足りない→結果破棄される。
			// 各ポートの最高受信量以下は動的バッファのため必要ないが・・・
			int iInputMin;
			iInputMin = iLength;
			//入力バッファサイズ
			if (iLength > m_iInputBufferSize)
			{
				iInputMin = m_iInputBufferSize;
			}
			int ret = 0;
			uint iNumberOfBytesRead = 0;
			// The driver is asked for iLength bytes; CommonPortRead has already checked that the
			// buffer holds at least that many.
			uint iNumberOfBytesReadLocal = System.Convert.ToUInt32(iLength);
			UnmanagedMemory lock_g = new UnmanagedMemory();
			lock_g.PinnedLock(abyDataBuffer);
			bool tmp = SD_ReadFile(m_objPortHandle, abyDataBuffer, iNumberOfBytesReadLocal, out iNumberOfBytesRead, System.IntPtr.Zero);
			lock_g.PinnedUnLock();
			
			// When SD_ReadFile returns false, ret stays 0 and no exception is raised; only a
			// successful call with zero bytes consults the last error.
			if (tmp==true)//readFileは正常
			{
				 ret = System.Convert.ToInt32(iNumberOfBytesRead);
				
				if (ret == 0)
				{
					
					int iErrorCode = Marshal.GetLastWin32Error(); 
					
					// A zero last error with zero bytes means nothing arrived within the timeout
					// and yields 0; any other code raises PORT_ERROR_NATIVE with the "Read error
					// :" text.
					if ((iErrorCode) != 0)// errorCode==0 successifully finished.
					{
						string sErrorCode = "Read error :" + System.Convert.ToString(iErrorCode);
						
						ThrowCommException(CommControlConst.PORT_ERROR_NATIVE, sErrorCode);
					}
				}
			}

			// m_bSleepRead adds a 5 ms pause after an empty read, so a polling caller does not
			// loop continuously.
			if (ret == 0 && m_bSleepRead)
			{
				try
				{
					System.Threading.Thread.Sleep(5);
				}
				catch
				{
				}
			}
			return ret;
		}
		#endregion
		/// <summary>
		/// 接続確認処理実装部。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ドライバ取得、または取得したドライバの解析に失敗した場合</excetpion>
		/// <returns>接続確認状態。</returns>
		protected override int CheckPowerStatusImpl()
		{
			byte bybit = 0;
			int iPowerState = CommControlConst.PORT_POWER_ONLINE;
			// If the status query itself fails, the result starts as power-off and then goes
			// through the device-ID check below.
			if (!SD_GetPrinterStatus(m_objPortHandle, out bybit))
			{
				// SD_GetPrinterStatus() が失敗した場合
				iPowerState = CommControlConst.PORT_POWER_POWEROFF;
			}
			else
			{
				if ((bybit & LILAC_STATE_POWER_OFF) == LILAC_STATE_POWER_OFF)
				{
					iPowerState = CommControlConst.PORT_POWER_POWEROFF;
				}
				else if ((bybit & LILAC_STATE_NOT_CONNECTED) == LILAC_STATE_NOT_CONNECTED)
				{
					iPowerState = CommControlConst.PORT_POWER_POWEROFF;
				}
				else if ((bybit & LILAC_STATE_OFF_LINE) == LILAC_STATE_OFF_LINE)
				{
					iPowerState = CommControlConst.PORT_POWER_POWEROFF;
				}
                else if ((bybit & LILAC_STATE_BUSY) == LILAC_STATE_BUSY)
                {
                    iPowerState = CommControlConst.PORT_POWER_POWEROFF; 
                }
			}
			// A device-ID reply separates offline from power-off. For example, status byte 72
			// (offline 8 plus busy 64) is provisionally POWEROFF; if the ID query returns 30
			// bytes, the result becomes OFFLINE (3), and with no bytes it stays POWEROFF (4).
			if (iPowerState == CommControlConst.PORT_POWER_POWEROFF)
			{
				bool bRet = false;
				uint iRet;
				UnmanagedMemory lock_g = new UnmanagedMemory();
				// m_abyDeviceID is reused as scratch space, and its contents are overwritten on
				// every power-off check.
				lock_g.PinnedLock(m_abyDeviceID);
				bRet = SD_GetDeviceID(m_objPortHandle, m_abyDeviceID, DEVICE_ID_SIZE, out iRet);
				lock_g.PinnedUnLock();

				//SD_GetDeviceID が失敗した場合、または取得しきれなかった場合は Pow Off
				if (!bRet || iRet == 0)
				{
					iPowerState = CommControlConst.PORT_POWER_POWEROFF;
				}
				else
				{
					iPowerState = CommControlConst.PORT_POWER_OFFLINE;
				}
			}

			return iPowerState;
				
		}
		
		/// <summary>
		/// ポート状態確認処理の実装部。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ドライバ取得、または取得したドライバの解析に失敗した場合</excetpion>
		/// <returns>接続確認状態。</returns>
		protected override int CheckPortStatusImpl()
		{
			// Returns PORT_POWER_ONLINE in every case without querying the driver.
			return CommControlConst.PORT_POWER_ONLINE;
		}
		
		/// <summary>
		/// フロー制御変更処理。
		/// <br>無効な値を指定したとき、インバリッドパラメータ例</br>
		/// </summary>
		/// 
		/// <param name="iFlow">フロー制御。</param>
		/// 
		/// <exception cref = "CommControlException">変更に失敗した場合</excetpion>
		protected override void SetFlowTypeImpl(int iFlow)
		{
			// Only 0, 1 and 2 pass. The special value 100 and anything else throw before the
			// assignment, so the previous flow value is kept.
			switch (iFlow)
			{
				case CommControlConst.PORT_FLOW_OFF: 
				case CommControlConst.PORT_FLOW_DTR_DSR: 
				case CommControlConst.PORT_FLOW_RTS_CTS: 
				{
					break;
				}
				
				case CommControlConst.PORT_FLOW_OFF_SPECIAL:
				default: 
				{
					ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
					break;
				}
				
			}
			m_iFlowValue = iFlow;
		}
		
		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>フロー制御</returns>
		protected override int GetFlowTypeImpl()
		{
			// Returns the last accepted flow value; it is 1 until SetFlowTypeImpl changes it.
			return m_iFlowValue;
		}
		
		/// <summary>
		/// ネゴシエーションパケットのかたちを求める
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>ネゴシエーションパケットの形</returns>
		protected override int GetCapPowerStatusImpl()
		{
			// アドバンスト
			return CommControlConst.PORT_CAP_POWER_ADVANCED;
		}

		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>フロー制御</returns>
		protected override int GetFlowControlImpl()
		{
			// Reports the PORT_FLOW_CONTROL_FREE capability (2) unconditionally.
			return CommControlConst.PORT_FLOW_CONTROL_FREE;
		}
	}
}
