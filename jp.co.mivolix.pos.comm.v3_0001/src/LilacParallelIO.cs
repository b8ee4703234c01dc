/*
 * Drives a printer through the ESDPAX01 native library and fills in the open, close, timeout,
 * read, write, status and flow hooks that CommonParallelIO declares. PortOpenImpl stores a handle
 * in m_objPortHandle. Every later native call uses that handle until PortCloseImpl sets it back to
 * INVALID_HANDLE_VALUE. The flow value chosen in SetFlowTypeImpl is kept only in m_iFlowValue, and
 * it decides which native write entry point PortWriteImpl calls. Power status comes from the
 * printer status byte and, when that byte looks bad, from a device ID query.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>USBポート用のクラス</summary>
	public class LilacParallelIO:CommonParallelIO
	{
		#region ESDPAX01
		/// <summary>プリンタの状態　(用紙切れ)</summary>
		protected const uint LILAC_STATE_PAPER_EMPTY		=  0x00000004;
		/// <summary>プリンタの状態　(オフライン)</summary>
		protected const uint LILAC_STATE_OFF_LINE			=  0x00000008;
		/// <summary>プリンタの状態　(電源断)</summary>
		protected const uint LILAC_STATE_POWER_OFF			=  0x00000010;
		/// <summary>プリンタの状態　(未接続)</summary>
		protected const uint LILAC_STATE_NOT_CONNECTED	=  0x00000020;
		/// <summary>プリンタの状態　(処理中)</summary>
		protected const uint LILAC_STATE_BUSY				=  0x00000040;
		/// <summary>プリンタの状態　(しめ秤取得中)</summary>
		protected const uint LILAC_STATE_SELECTED			=  0x00000080;

		/// <summary>デバイスIDのバイト数</summary>
		protected const int DEVICE_ID_SIZE = 1024;
		#endregion

		#region EDSPAX01.DLLのWin32API 関数群～
		/// <summary>ポートのオ－プン</summary>
		/// <param name="lpFileName">デバイス名（”ESD_LPT1:” “ESD_USB0:”）</param>
		/// <param name="dwDesiredAccess">ポートのアクセスモード（GENERIC_READ,GENERIC_WRITE</param>
		/// <param name="dwShareMode">ポートのオープン要求（0を固定的に指定）</param>
		/// <param name="lpSecurityAttributes">このパラメータは，子プロセスがポートハンドルを継承できるかどうかを指定する。NULLを指定するとポートハンドル
		/// は継承されない</param>
		/// <param name="dwCreationDisposition">オープンすべきポートの状態を指定（OPEN_EXISTING）</param>
		/// <param name="dwFlagsAndAttributes">ファイルの属性を設定する。</param>
		/// <param name="hTemplateFile">アクセスするポートに対して属性情報末持つテンプレートファイルのハンドルを指定。通常使用しないため，NULLを設定</param>
		/// <returns>ポートが正常にオープンした場合，ポートのハンドル値を返す。</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_CreateFile",SetLastError=true)]
		protected static extern IntPtr SD_CreateFile(IntPtr lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		/// <summary>ポートのクローズ</summary>
		/// <param name="hObject">ポートのハンドル</param>
		/// <returns>ポートが正常にクローズした場合はTRUEを返す．</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_CloseHandle")]
		protected static extern bool SD_CloseHandle(IntPtr hObject);

		/// <summary>タイムアウトの設定</summary>
		/// <param name="hFile">ポートのハンドル</param>
		/// <param name="lpCommTimeouts">タイムアウトの間隔を格納した構造体のアドレス</param>
		/// <returns>入力を行わない入力タイムアウトの間隔（ミリ秒単位）
		/// 一つの入力操作の終了から次の入力の開始までに経過できる最大のミリ秒数。
		/// 入力操作が ReadFile，WaitCommEventのどちらで行われているかには関係ない。
		/// この値が 0 のときは、入力タイムアウト間隔は適用されない
		/// ReadTotalTimeoutMultiple	読み取り操作の要求文字数に課される合計のタイムアウトを計算するために使われる乗数。
		/// この値が0のとき、読み取りタイムアウト間隔は読み取り操作に適用されない
		/// ReadTotalTimeoutConstant	読み取り操作の要求文字数に課される合計のタイムアウトを計算するために使われる乗数。
		/// この値が0のとき、読み取りタイムアウト間隔は読み取り手段に適用されない
		/// WriteTotalTimeoutMultiple	書き込み操作の要求文字数に課される合計のタイムアウトを計算するために使われる乗数
		/// この値が0のとき、書き込みタイムアウト間隔は書き込み手段に適用されない
		/// WriteTotalTimeoutConstant	書き込み操作の要求文字数に課される合計のタイムアウトを計算するために使われる定数
		/// この値が0のとき、書き込みタイムアウト間隔は書き込み手段に適用されない
		/// </returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_SetCommTimeouts")]
		protected static extern bool SD_SetCommTimeouts(IntPtr hFile,[In] ref Win32API.COMMTIMEOUTS lpCommTimeouts);

		/// <summary>ポートのデータ送信</summary>
		/// <param name="fFile">ポートのファイルハンドル値</param>
		/// <param name="lpBuffer">送信するデータを記録したメモリのアドレスを指定</param>
		/// <param name="nNumberOfBytesToWrite">送信するデータのバイト数を指定</param>
		/// <param name="lpNumberOfBytesWritten">実際に送信されたデータのバイト数で値を受け取る変数のアドレスを指定</param>
		/// <param name="lpOverlapped">このパラメータを使用しない場合は NULL を指定</param>
		/// <returns>実際に送信されたデータのバイト数では値を受け取る変数のアドレスを指定する。</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_WriteFile",SetLastError=true)]
		protected static extern bool SD_WriteFile(IntPtr fFile,byte[] lpBuffer,uint nNumberOfBytesToWrite,out uint lpNumberOfBytesWritten,IntPtr lpOverlapped);

		/// <summary>ポートのデータ送信</summary>
		/// <param name="fFile">ポートのファイルハンドル値</param>
		/// <param name="lpBuffer">送信するデータを記録したメモリのアドレスを指定</param>
		/// <param name="nNumberOfBytesToWrite">送信するデータのバイト数を指定</param>
		/// <param name="lpNumberOfBytesWritten">実際に送信されたデータのバイト数で値を受け取る変数のアドレスを指定</param>
		/// <param name="lpOverlapped">このパラメータを使用しない場合は NULL を指定</param>
		/// <returns>実際に送信されたデータのバイト数では値を受け取る変数のアドレスを指定する。</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_WriteFile2",SetLastError=true)]
		protected static extern bool SD_WriteFile2(IntPtr fFile,byte[] lpBuffer,uint nNumberOfBytesToWrite,out uint lpNumberOfBytesWritten,IntPtr lpOverlapped);

		/// <summary>デバイスからのデータ読込み</summary>
		/// <param name="hFile">デバイスのファイルハンドル</param>
		/// <param name="lpBuffer">ReadFileの引数であるpBufferは、呼び出し元が次のいずれかのポートからデータを受信するためのものである</param>
		/// <param name="nNumberOfBytesToRead">読み込みを行うデータのバイト数</param>
		/// <param name="nNumberOfBytesRead">実際に読み込まれたデータのバイト数では値を受け取る変数のアドレス</param>
		/// <param name="lpOverlapped">このパラメータを使用しない場合は NULL を指定</param>
		/// <returns>実際に送信されたデータのバイト数では値を受け取る変数のアドレスを指定する。</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_ReadFile",SetLastError=true)]
		protected static extern bool SD_ReadFile(IntPtr hFile,[Out]byte[] lpBuffer,uint nNumberOfBytesToRead,out uint nNumberOfBytesRead,IntPtr lpOverlapped);

		/// <summary>デバイスのリセット処理</summary>
		/// <param name="hFile">リセットを行うデバイスのファイルハンドル</param>
		/// <returns>リセットが成功すれば true を返却する，失敗の場合は false を返却する</returns>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_HWReset",SetLastError=true)]
		protected static extern bool SD_HWReset(IntPtr hFile);

		/// <summary>プリンタの状態情報を取得</summary>
		/// <param name="hFile">プリンタの状態を取得するプリンタのファイルハンドル</param>
		/// <param name="pbyStatus">取得した、プリンタの状態情報を格納する領域へのポインタ</param>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_GetPrinterStatus",SetLastError=true)]
		protected static extern bool SD_GetPrinterStatus(IntPtr hFile,out byte pbyStatus);

		/// <summary>デバイス情報の取得</summary>
		/// <param name="hFile">デバイスのファイルハンドル</param>
		/// <param name="lpBuffer">デバイスの情報を格納する領域へのポインタ。</param>
		/// <param name="dwBuffer">デバイスの情報を格納する領域のポインタ(lpBuffer)で指定した領域のバイト数</param>
		/// <param name="lpdwReturned">取得したデバイスの情報の格納サイズ</param>
		[DllImport("ESDPAX01.dll",EntryPoint="SD_GetDeviceID",SetLastError=true)]
		protected static extern bool SD_GetDeviceID(IntPtr hFile,[Out] byte[] lpBuffer,uint dwBuffer,out uint lpdwReturned);
		#endregion

		/// <summary>USBポートのハンドル番号</summary>
		protected IntPtr m_objPortHandle = IntPtr.Zero;
		/// <summary>デバイスID情報</summary>
		protected byte[] m_abyDeviceID = new byte[DEVICE_ID_SIZE];
		/// <summary>フロー制御状態</summary>
		protected volatile int m_iFlowValue = 1;

		/// <summary>コンストラクタ</summary>
		public LilacParallelIO()
		{
			// An unopened port starts with the same handle value that PortCloseImpl leaves behind,
			// so both states look alike to the rest of the class.
			m_objPortHandle = Win32API.INVALID_HANDLE_VALUE;
		}

		/// <summary>再接続処理</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">再接続に失敗した場合にスローする。</exception>
		public override void PortReconnect()
		{
			// 未接続なら復旧できない
			CheckOpenPort();

			//power確認
			int w_iPowerState = CheckPowerStatus();
			// Only a power-off reading fails the reconnect. Any other value from CheckPowerStatus
			// returns normally and keeps the existing handle.
			if(w_iPowerState == CommControlConst.PORT_POWER_POWEROFF){
				ThrowCommException(CommControlConst.PORT_ERROR_POWEROFF);
			}

			return;
		}

		/// <summary>プリンタのリセット処理</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">プリンタのリセットに失敗した場合にスローする。</exception>
		public override void PortReset()
		{
			CheckOpenPort();
			SD_HWReset(m_objPortHandle);
			return;
		}

		/// <summary>ポートのオープン処理</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートのオープン処理失敗</exception>
		protected override void PortOpenImpl()
		{
			String w_strDevicePortName = "";
			// For a port name such as USB0 this builds ESD_USB0:, the device name form given for
			// SD_CreateFile.
			w_strDevicePortName = String.Format("ESD_{0}:",m_strPortName);
			// The name goes to the native call as a BSTR pointer, so it is freed with FreeBSTR
			// once SD_CreateFile has returned.
			IntPtr w_objPointer = Marshal.StringToBSTR(w_strDevicePortName);
			UnmanagedMemory w_objUm = new UnmanagedMemory();
			w_objUm.PinnedLock(w_objPointer);
			m_objPortHandle = SD_CreateFile(
				w_objPointer,
				Win32API.GENERIC_READ | Win32API.GENERIC_WRITE,
				0,
				IntPtr.Zero,
				Win32API.OPEN_EXISTING,
				0x80000000u,
				IntPtr.Zero);
			w_objUm.PinnedUnLock();
			Marshal.FreeBSTR(w_objPointer);

			// The last Win32 error is read right away, since SD_CreateFile is declared with
			// SetLastError. Access denied is reported as port in use, file not found as a bad
			// port, and any other code as a native error with the number as text.
			if(m_objPortHandle.Equals(Win32API.INVALID_HANDLE_VALUE)){
				int w_iErrorCode = Marshal.GetLastWin32Error();
				switch(w_iErrorCode){
					case Win32API.ERROR_ACCESS_DENIED:
						ThrowCommException(CommControlConst.PORT_ERROR_PORTUSED);
						break;
					case Win32API.ERROR_FILE_NOT_FOUND:
						ThrowCommException(CommControlConst.PORT_ERROR_BADPORT);
						break;
					default:
						ThrowCommException(CommControlConst.PORT_ERROR_NATIVE,w_iErrorCode.ToString());
						break;
				}
			}
		}

		/// <summary>USBポートの読み取りおよび書き込みを行う前に、ID の設定、ボー 
		/// レート、パリティ、データ ビット、ストップ ビット、ハンドシェイク プロトコルといったパラメータを含む、USBポートの初期化を行う</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートの設定失敗</exception>
		protected override void InitializePortSetting()
		{
			// Only timeouts are set for this port: the output timeout becomes the write constant
			// and the input timeout the read constant.
			SetCommunicationTimeout(m_iOutputTimeout,m_iInputTimeout);
		}

		/// <summary>ポートの通信待ち時間を設定する</summary>
		/// <exception cref="jp.co.mivolix.pos.comm.v3_0001.CommException">ポートの設定失敗</exception>
		protected override void SetCommunicationTimeout(int iOutput, int iInput)
		{
			// 準備
			Win32API.COMMTIMEOUTS w_stCommTimeOuts = new Win32API.COMMTIMEOUTS();
			// 値の設定
			w_stCommTimeOuts.ReadIntervalTimeout = 1;
			// Both multipliers are zero, so a total limit does not grow with the byte count. With
			// iInput 500, reads of 1 or 1000 bytes get the same 500 ms. Negative arguments make
			// Convert.ToUInt32 throw OverflowException.
			w_stCommTimeOuts.ReadTotalTimeoutMultiplier = 0;
			w_stCommTimeOuts.ReadTotalTimeoutConstant = Convert.ToUInt32(iInput);
			w_stCommTimeOuts.WriteTotalTimeoutMultiplier = 0;
			w_stCommTimeOuts.WriteTotalTimeoutConstant = Convert.ToUInt32(iOutput);
			// GCアドレスの固定化
			UnmanagedMemory w_objUm = new UnmanagedMemory();
			w_objUm.PinnedLock(w_stCommTimeOuts);
			// 設定処理
			if(!SD_SetCommTimeouts(m_objPortHandle, ref w_stCommTimeOuts))
			{
				// The pin is released before ThrowCommException, so a failed setting does not
				// leave the struct pinned.
				w_objUm.PinnedUnLock();
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			w_objUm.PinnedUnLock();
		}

		/// <summary>ポートのクローズ処理</summary>
		protected override void PortCloseImpl()
		{
			SD_CloseHandle(m_objPortHandle);
			m_objPortHandle = Win32API.INVALID_HANDLE_VALUE;
		}

		/// <summary>ポートの書き込み処理
		/// <para>本メソッドを実装した場合、writeメソッド内のwaitTransmitStart()、waitTransmitEnd()の呼出前にinvokeLockObjectUseable()が呼ばれる。
		/// また、本メソッド抜けてから、releaseLockObject()が呼ばれる。</para></summary>
		protected override int PortWriteImpl(byte[] abyData,int iOffset,int iOutputLength)
		{
			// Writes are capped at the output buffer size. With a buffer size of 10 and 25 bytes
			// asked for, at most 10 bytes from iOffset are sent, and the return value says how
			// many went.
			if(m_iOutputBufferSize<iOutputLength){
				iOutputLength = m_iOutputBufferSize;
			}

			// This conversion sits outside the try block, so a negative length throws
			// OverflowException to the caller instead of returning 0.
			uint w_uiTargetLenth = Convert.ToUInt32(iOutputLength);
			uint w_uiWriteByte = 0;
			int w_iCommLength = 0;

			try{
				// The slice starting at iOffset is copied into its own array because the native
				// call reads from the start of its buffer. An offset plus length past the end of
				// abyData makes Array.Copy throw, and the catch turns that into 0.
				byte[] w_abyS1 = new byte[iOutputLength];
				Array.Copy(abyData,iOffset,w_abyS1,0,w_abyS1.Length);
				UnmanagedMemory w_objUm = new UnmanagedMemory();
				// 書き込みの場合は、下記ルーチン
				if(m_iFlowValue!=0){
					// GCアドレスの固定化
					w_objUm.PinnedLock(w_abyS1);
					// A nonzero flow value (1 or 2) uses SD_WriteFile and flow 0 uses
					// SD_WriteFile2. The value is whatever SetFlowTypeImpl last stored.
					SD_WriteFile(
						m_objPortHandle,
						w_abyS1,
						w_uiTargetLenth,
						out w_uiWriteByte,
						IntPtr.Zero);
					w_objUm.PinnedUnLock();
				// フロー制御がない場合は、下記ルーチン
				}else{
					// GCアドレスの固定化
					w_objUm.PinnedLock(w_abyS1);
					SD_WriteFile2(
						m_objPortHandle,
						w_abyS1,
						w_uiTargetLenth,
						out w_uiWriteByte,
						IntPtr.Zero);
					w_objUm.PinnedUnLock();
				}
				// The count reported by the native call is returned, not the length that was asked
				// for.
				w_iCommLength = Convert.ToInt32(w_uiWriteByte);
			}catch(Exception){
				w_iCommLength = 0;
			}

			return w_iCommLength;
		}

		/// <summary>ポートの読み込みを行う処理</summary>
		/// <remarks>最低、0～255バイトデータを受信後、受信時間をチェックして、60ms以上経っていたら、受信終了とする</remarks>
		protected override int PortReadImpl(byte[] abyDataBuffer,int iLength)
		{
			// 未接続時はリードしない
			if(m_iCurrentPowerState == CommControlConst.PORT_POWER_POWEROFF)
			{
				// スレッドウェイト処理
				try{
					// While the last known power state is off, the native read is skipped and a 10
					// ms pause keeps repeated calls from returning back to back.
					System.Threading.Thread.Sleep(10);
				}catch{}
				return 0;
			}

			int w_iReadLength = iLength;
			if(iLength>m_iInputBufferSize){
				w_iReadLength = m_iInputBufferSize;
			}

			int w_iCommLength = 0;
			uint w_uiReadByte = 0;
			// The native read asks for iLength bytes into the caller's buffer, which stays pinned
			// only for the length of the call.
			uint w_uiTragetLength = Convert.ToUInt32(iLength);

			// GCアドレスの固定化
			UnmanagedMemory w_objUm = new UnmanagedMemory();
			w_objUm.PinnedLock(abyDataBuffer);
			bool w_blBoolReturn = SD_ReadFile(m_objPortHandle,abyDataBuffer,w_uiTragetLength,out w_uiReadByte,IntPtr.Zero);
			w_objUm.PinnedUnLock();

			// A failed call returns 0 with no exception. A successful read of 0 bytes becomes a
			// native error only when the last Win32 error is nonzero, and the code is appended to
			// the Read error text.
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
				// When nothing arrived and m_bSleepRead is set, a 5 ms pause comes before 0 is
				// returned.
				try{
					System.Threading.Thread.Sleep(5);
				}catch{}
			}
			return w_iCommLength;
		}

		/// <summary>プリンタの状態を取得する処理。</summary>
		/// <returns>下記の定数のいずれかを返却する。</returns>
		protected override int CheckPowerStatusImpl()
		{
			byte w_byPrnStatus = 0;
			int  w_iStatus = 0;

			// Status starts at 0 and becomes 4 if the query fails or the byte has the power-off,
			// not-connected, offline or busy bit set. For example, 0x48 has offline bit 0x08 and
			// gives 4. The paper-empty and selected bits are not tested, so 0x04 alone stays 0.
			if(SD_GetPrinterStatus(m_objPortHandle,out w_byPrnStatus) == false)
			{
				w_iStatus = 4;
			}else{
				if((w_byPrnStatus & LILAC_STATE_POWER_OFF) == LILAC_STATE_POWER_OFF)
				{
					w_iStatus = 4;
				}else if((w_byPrnStatus & LILAC_STATE_NOT_CONNECTED) == LILAC_STATE_NOT_CONNECTED)
				{
					w_iStatus = 4;
				}else if((w_byPrnStatus & LILAC_STATE_OFF_LINE)==LILAC_STATE_OFF_LINE)
				{
					w_iStatus = 4;
				}else if((w_byPrnStatus & LILAC_STATE_BUSY)==LILAC_STATE_BUSY)
				{
					w_iStatus = 4;
				}
			}

			// A status of 4 is checked again with a device ID query into the shared 1024-byte
			// m_abyDeviceID. If data comes back the result is 3, which the code treats as on-line,
			// otherwise it stays 4. The method therefore returns only 0, 3 or 4.
			if(w_iStatus == 4){
				// 取得しなおし
				bool w_blBoolReturn = false;
				uint w_uiRetuned = 0;
				// GCアドレスの固定化
				UnmanagedMemory w_objUm = new UnmanagedMemory();
				w_objUm.PinnedLock(m_abyDeviceID);
				w_blBoolReturn = SD_GetDeviceID(m_objPortHandle,m_abyDeviceID,DEVICE_ID_SIZE,out w_uiRetuned);
				w_objUm.PinnedUnLock();
				if(!w_blBoolReturn || w_uiRetuned == 0){
					// 取得不可ならErrorの形跡あり
					w_iStatus = 4;
				}else{
					// 取得可能ならon-line
					w_iStatus = 3;
				}
			}
			return w_iStatus;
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
			// Only 0, 1 and 2 are accepted, and none of them sends anything to the printer; any
			// other value goes to ThrowCommException as a parameter error. The stored value only
			// changes which write entry point PortWriteImpl uses.
			switch(iFlow){
				case 0:
					// プリンタがしめ秤中の場合、SD_WriteFile2となっているのに、SD_WriteFileを呼ぶと、
					// 通信エラーとなり、切断につながる。よって、フロー制御の設定はしない。
					break;
				case 1:
					break;
				case 2:
					break;
				default:
					ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
					break;
			}
			// m_iFlowValueは変更を行う。
			m_iFlowValue = iFlow;
			return;
		}

		/// <summary>フロー制御設定取得処理</summary>
		protected override int GetFlowTypeImpl()
		{
			// 設定値はヒューリスティックになる。
			return m_iFlowValue;
		}

		/// <summary>プリンタ電源状態取得関数の取得レベル</summary>
		/// <returns>取得レベル。POWER_STATUS_LEVEL_DEVICE,POWER_STATUS_LEVEL_VENDOR_SERVER,POWER_STATUS_LEVEL_NOT_IMPLEMENT</returns>
		protected override int GetCapPowerStatusImpl()
		{
			// A fixed capability value, returned with no device query.
			return 2;
		}

		/// <summary>フロー制御の設定能力の値を取得するメソッド</summary>
		protected override int GetFlowControlImpl()
		{
			return 2;
		}
	}
}
