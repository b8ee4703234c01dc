/*
 * Drives a port opened by name through the Win32 CreateFile, ReadFile, WriteFile and
 * SetCommTimeouts wrappers, filling the hooks CommonParallelIO declares. Open stores the handle,
 * later calls use it, and close sets it back to INVALID_HANDLE_VALUE. Only timeouts are
 * configured, power status is reported as unavailable, and flow control is fixed at 1.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>標準ポート用のクラス</summary>
	public class StandardParallelIO:CommonParallelIO
	{
		/// <summary>ポートハンドル番号</summary>
		protected IntPtr m_objPortHandle = IntPtr.Zero;

		/// <summary>コンストラクタ</summary>
		public StandardParallelIO():base()
		{
			m_objPortHandle = Win32API.INVALID_HANDLE_VALUE;
		}
		
		/// <summary>ポートのオープン処理</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートのオープン処理失敗</exception>
		protected override void PortOpenImpl()
		{
			// m_strPortName is passed to CreateFile unchanged, with no device prefix and no flags.
			// The error mapping that follows is the same as in LilacParallelIO.
			m_objPortHandle = Win32API.CreateFile(
				m_strPortName,
				Win32API.GENERIC_READ | Win32API.GENERIC_WRITE,
				0,
				IntPtr.Zero,
				Win32API.OPEN_EXISTING,
				0,
				IntPtr.Zero);

			if(m_objPortHandle.Equals(Win32API.INVALID_HANDLE_VALUE)){
				int w_iErrCode = Marshal.GetLastWin32Error();
				switch(w_iErrCode){
					case Win32API.ERROR_ACCESS_DENIED:
						ThrowCommException(CommControlConst.PORT_ERROR_PORTUSED);
						break;
					case Win32API.ERROR_FILE_NOT_FOUND:
						ThrowCommException(CommControlConst.PORT_ERROR_BADPORT);
						break;
					default:
						ThrowCommException(CommControlConst.PORT_ERROR_NATIVE,w_iErrCode.ToString());
						break;
				}
			}
		}

		/// <summary>シリアルポートの読み取りおよび書き込みを行う前に、ID の設定、ボー レート、パリティ、データ ビット、ストップ ビット、ハンドシェイク プロトコルといったパラメータを含む、シリアル ポートの初期化を行う</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートの設定失敗</exception>
		protected override void InitializePortSetting()
		{
			SetCommunicationTimeout(m_iOutputTimeout,m_iInputTimeout);
		}

		/// <summary>ポートの通信待ち時間を設定する</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートの設定失敗</exception>
		protected override void SetCommunicationTimeout(int iOutput, int iInput)
		{
			bool w_blBoolReturn;

			// 準備
			Win32API.COMMTIMEOUTS w_stCommTimeOuts = new Win32API.COMMTIMEOUTS();
			// 値の設定
			w_stCommTimeOuts.ReadIntervalTimeout = 1;
			// ReadIntervalTimeout of 1 with zero multipliers gives fixed totals: iInput 300 limits
			// a read to 300 ms whatever its length, and iOutput does the same for writes. A
			// negative value throws OverflowException.
			w_stCommTimeOuts.ReadTotalTimeoutMultiplier = 0;
			w_stCommTimeOuts.ReadTotalTimeoutConstant = Convert.ToUInt32(iInput);
			w_stCommTimeOuts.WriteTotalTimeoutMultiplier = 0;
			w_stCommTimeOuts.WriteTotalTimeoutConstant = Convert.ToUInt32(iOutput);

			// GCアドレスの固定化
			UnmanagedMemory w_objUm = new UnmanagedMemory();
			w_objUm.PinnedLock(w_stCommTimeOuts);
			// 設定処理
			w_blBoolReturn = Win32API.SetCommTimeouts(m_objPortHandle, ref w_stCommTimeOuts);
			// GCアドレスの固定化解除
			w_objUm.PinnedUnLock();

			// The result is checked only after the struct is unpinned, so the throw cannot leave
			// the pin held.
			if(!w_blBoolReturn){
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
		}

		/// <summary>ポートのクローズ処理</summary>
		protected override void PortCloseImpl()
		{
			Win32API.CloseHandle(m_objPortHandle);
			m_objPortHandle = Win32API.INVALID_HANDLE_VALUE;
		}

		/// <summary>ポートの書き込み処理
		/// <para>本メソッドを実装した場合、writeメソッド内のwaitTransmitStart()、waitTransmitEnd()の呼出前にinvokeLockObjectUseable()が呼ばれる。
		/// また、本メソッド抜けてから、releaseLockObject()が呼ばれる。</para></summary>
		protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
		{
			// Same cap as LilacParallelIO: a 25-byte request with an output buffer size of 10
			// writes at most 10 bytes, and the count WriteFile reports is returned.
			if(m_iOutputBufferSize<iOutputLength){
				iOutputLength = m_iOutputBufferSize;
			}

			uint w_uiTargetLenth = Convert.ToUInt32(iOutputLength);
			uint w_uiWriteByte = 0;
			int w_iCommLength = 0;

			UnmanagedMemory w_objUm = new UnmanagedMemory();
			try{
				byte[] w_abyS1 = new byte[iOutputLength];
				System.Array.Copy(abyData,iOffset,w_abyS1,0,w_abyS1.Length);
				// GCアドレスの固定化
				w_objUm.PinnedLock(w_abyS1);

				// A false return from WriteFile leaves the count at 0, and an exception from the
				// copy also gives 0. The finally block releases the pin on every path.
				if(Win32API.WriteFile(m_objPortHandle,w_abyS1,w_uiTargetLenth,out w_uiWriteByte,IntPtr.Zero)){
					w_iCommLength = Convert.ToInt32(w_uiWriteByte);
				}
			}catch(Exception){
				w_iCommLength = 0;
			}finally{
				w_objUm.PinnedUnLock();
			}

			return w_iCommLength;
		}

		/// <summary>ポートの読み込みを行う処理</summary>
		/// <remarks>最低、0～255バイトデータを受信後、受信時間をチェックして、60ms以上経っていたら、受信終了とする</remarks>
		protected override int PortReadImpl(byte[] abyDataBuffer,int iLength)
		{
			int w_iReadLength = iLength;
			if(iLength>m_iInputBufferSize){
				w_iReadLength = m_iInputBufferSize;
			}

			int w_iCommLength = 0;
			uint w_uiReadByte = 0;
			uint w_uiTragetLength = Convert.ToUInt32(iLength);

			// GCアドレスの固定化
			UnmanagedMemory w_objUm = new UnmanagedMemory();
			w_objUm.PinnedLock(abyDataBuffer);
			// No power-state check comes before this read. iLength bytes are asked for straight
			// from ReadFile.
			bool w_blBoolReturn = Win32API.ReadFile(m_objPortHandle,abyDataBuffer,w_uiTragetLength,out w_uiReadByte,IntPtr.Zero);
			w_objUm.PinnedUnLock();

			// A failed call returns 0. A successful read of zero bytes throws only when
			// GetLastWin32Error is nonzero.
			if(w_blBoolReturn){
				w_iCommLength = Convert.ToInt32(w_uiReadByte);
				if(w_iCommLength==0){
					int w_iErrorCode = Marshal.GetLastWin32Error();
					if(w_iErrorCode != 0){
						string w_strErrorCode = "Read error :"+Convert.ToString(w_iErrorCode);
						ThrowCommException(CommControlConst.PORT_ERROR_NATIVE,w_strErrorCode);
					}
				}
			}

			// スレッドウェイト処理
			if(w_iCommLength==0&&m_bSleepRead){
				try{
					// After an empty read the pause here is 25 ms.
					System.Threading.Thread.Sleep(25);
				}catch{}
			}
			return w_iCommLength;
		}

		/// <summary>プリンタの電源状態を取得する処理。</summary>
		/// <returns>取得不可能の場合は-1を返すこと。</returns>
		protected override int CheckPowerStatusImpl()
		{
			// -1 is the value the doc comment sets aside for a status that cannot be obtained.
			return -1;
		}
		
		/// <summary>ポートの状態を取得する処理</summary>
		protected override int CheckPortStatusImpl()
		{
			return 0;
		}

		/// <summary>フロー制御設定処理</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">フロー制御の設定ができなかった場合</exception>
		protected override void SetFlowTypeImpl(int iFlow)
		{
			// Only flow type 1 is accepted, and anything else goes to ThrowCommException as not
			// supported. GetFlowTypeImpl reports 1 either way.
			if(iFlow!=1){
				ThrowCommException(CommControlConst.PORT_ERROR_NOTSUPPORT);
			}
			return;
		}

		/// <summary>フロー制御設定取得処理</summary>
		protected override int GetFlowTypeImpl()
		{
			return 1;
		}

		/// <summary>プリンタ電源状態取得関数の取得レベル</summary>
		/// <returns>取得レベル。POWER_STATUS_LEVEL_DEVICE,POWER_STATUS_LEVEL_VENDOR_SERVER,POWER_STATUS_LEVEL_NOT_IMPLEMENT</returns>
		protected override int GetCapPowerStatusImpl()
		{
			return 0;
		}

		/// <summary>フロー制御の設定能力の値を取得するメソッド</summary>
		/// <returns>能力</returns>
		protected override int GetFlowControlImpl()
		{
			return 1;
		}
	}
}
