/*
 * Implements the shared USB port logic on top of abstract device hooks that subclasses supply.
 * Init checks a UsbInitStruct and chooses the pipe type from its in/out pipe pair. PortOpen and
 * PortReconnect either reuse an existing port or create one, then cache the device's serial
 * number. Read, write, clear and I/O control calls check their arguments and forward to the hooks
 * with m_iPipeType. Init must come before PortOpen, and the other public operations check that the
 * port is open first. m_bPortConnect is false while the port is closed or being reconnected, and
 * data calls then return 0 without using the device.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// USB 通信ポートインタフェース基底クラス
	/// </summary>
	public abstract class CommonUsbIO : CommonPortIO
	{
		/// <summary>
		/// フロー型定数データ。XON/XOFFフロー制御指定。
		/// </summary>
		protected int m_iFlowControl = 1;

		/// <summary>
		/// Cap POWER 状態定数データ。
		/// </summary>
		protected int m_iCapPower = 2;

		/// <summary>
		/// 出力パイプ番号。
		/// </summary>
		protected int m_iOutPipe = WIN32USBClass.WINDOWS_OUT_PIPE;

		/// <summary>
		/// 入力パイプ番号。
		/// </summary>
		protected int m_iInPipe = WIN32USBClass.WINDOWS_IN_PIPE;

		/// <summary>
		/// ポート名の指定方法
		/// </summary>
		protected int m_iPortNameType = UsbInitStruct.PORT_NAME_TYPE_INDEX;

		/// <summary>
		/// Number of CheckPowerStatusImpl polls made in each inner round of CheckPowerStatus while
		/// the status stays non-zero.
		/// </summary>
		protected const int MAX_RETRY_CNT = 3;

		/// <summary>
		/// パイプの接続方式
		/// </summary>
		protected int m_iPipeType = WIN32USBClass.PIPE_USB_DIRECT;

		/// <summary>
		/// 複数ポート管理用テーブル
		/// </summary>
		protected static System.Collections.IDictionary g_mapPortInstance = null;

		/// <summary>
		/// ポート接続可能状態
		/// </summary>
		protected bool	m_bPortConnect = false;

		/// <summary>
		/// シリアル番号
		/// </summary>
		protected string m_strSerialNumber = null;

		/// <summary>
		/// シンボリックリンクネームを保持します。
		/// </summary>
		protected internal string m_strSymbolicLinkName = null;

		/// <summary>
		/// 複数ポート管理用テーブルを生成する。
		/// </summary>
		static CommonUsbIO()
		{
			// The table is static, so its SyncRoot, which PortReconnect locks, is a single lock
			// shared by every instance of every subclass.
			g_mapPortInstance = new System.Collections.Hashtable();
		}

		public CommonUsbIO()
		{
		}

		/// <summary>
		/// 現在のフロー制御状態を取得する。
		/// </summary>
		/// <returns>フロー制御ありならtrue</returns>
		protected abstract bool GetFlow();

		/// <summary>
		/// フロー制御状態を設定する。
		/// </summary>
		/// <param name="bFlow">フロー制御ありならtrue</param>
		protected abstract void SetFlow( bool bFlow );

		/// <summary>
		/// 受信タイムアウトを設定する。
		/// </summary>
		/// <param name="iTimeout">タイムアウト値</param>
		protected abstract void SetReadTimeout( int iTimeout );

		/// <summary>
		/// 送信タイムアウトを設定する。
		/// </summary>
		/// <param name="iTimeout">タイムアウト値</param>
		protected abstract void SetWriteTimeout( int iTimeout );

		/// <summary>
		/// 通信ポートを新規に生成する。
		/// </summary>
		protected abstract void PortOpenImpl();

		/// <summary>
		/// 既存のポートを使用できるか確認する。
		/// </summary>
		/// <returns>既存のポートを使用する場合true</returns>
		protected abstract bool CheckExistingPort();

		/// <summary>
		/// USB ポートを開く。
		/// </summary>
		/// <param name="strPortName">ポート名</param>
		/// <param name="iPipe">パイプの接続方式</param>
		protected abstract void OpenUsbPort( string strPortName, int iPipe );

		/// <summary>
		/// USB ポートを閉じる。
		/// </summary>
		protected abstract void CloseUsbPort();

		/// <summary>
		/// 指定パイプでデータを送出する。
		/// </summary>
		/// <param name="iPipe">パイプの接続方式</param>
		/// <param name="abyData">送出するデータが格納された領域</param>
		/// <param name="iOffset">送出するデータのオフセット</param>
		/// <param name="iOutputLength">送出するデータ長</param>
		/// <returns>送出したデータ長</returns>
		protected abstract int PortWriteImpl( int iPipe, byte[] abyData, int iOffset, int iOutputLength );

		/// <summary>
		/// 指定パイプでデータを受信する。
		/// </summary>
		/// <param name="iPipe">パイプの接続方式</param>
		/// <param name="abyDataBuffer">受信バッファ</param>
		/// <param name="iLength">受信バッファサイズ</param>
		/// <returns>受信したデータ長</returns>
		protected abstract int PortReadImpl( int iPipe, byte[] abyDataBuffer, int iLength );

		/// <summary>
		/// USB のIOControlを呼び出す。
		/// </summary>
		/// <param name="uis">USBIO制御構造体</param>
		protected abstract void UsbIoControl( UsbIOStruct uis );

		/// <summary>
		/// 送出、受信データをクリアする。
		/// </summary>
		/// <param name="iClear">クリア指定</param>
		protected abstract void PortClearImpl( int iClear );

		/// <summary>
		/// プリンタ電源状態を取得する。
		/// </summary>
		/// <returns>プリンタ電源状態</returns>
		protected abstract int CheckPowerStatusImpl();

		/// <summary>
		/// 通信ポートのステータスを取得する。
		/// </summary>
		/// <returns>ステータス</returns>
		protected abstract int CheckPortStatusImpl();

		/// <summary>
		/// 接続しているプリンタにリセット信号を送出する。
		/// </summary>
		protected abstract void PortResetImpl();

		/// <summary>
		/// タイムアウト値を初期値に戻す。
		/// </summary>
		protected abstract void InitializeTimeout();

		/// <summary>
		/// 番号からポート名を作成する。
		/// </summary>
		/// <param name="iIndex">番号</param>
		/// <returns>ポート名。作成できない場合はnull</returns>
		protected abstract string CreatePortName( int iIndex );

		/// <summary>
		/// シリアル番号を取得する。
		/// </summary>
		/// <returns>シリアル番号</returns>
		protected abstract string GetSerialNumber();

		/// <summary>
		/// 初期化情報を記憶する。
		/// </summary>
		/// <param name="pii">初期化情報</param>
		public override void Init( PortInitStruct pii )
		{
			// A second Init on the same instance is refused. m_bInitialize is set only at the very
			// end, so a failed Init leaves the instance uninitialised and Init can be called
			// again.
			if ( m_bInitialize )
			{
				throw new CommControlException( CommControlException.EPTRN_NO_EXCLUSIVE );
			}
			// Only USB init data is accepted, because the pipe numbers and the port-name type
			// below are read from UsbInitStruct.
			if ( !( pii is UsbInitStruct ) )
			{
				throw new CommControlException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// Common settings are stored before the pipe pair is checked, so if the pair is
			// rejected below, those values are already stored even though m_bInitialize stays
			// false.
			InitializeCommonSettings( pii );

			UsbInitStruct uii = (UsbInitStruct)pii;
			m_iOutPipe = uii.GetOutPipe();
			m_iInPipe = uii.GetInPipe();
			m_iPortNameType = uii.GetPortNameType();

			// The in and out pipes must form one of two matching pairs. The
			// WINDOWS_IN_PIPE/WINDOWS_OUT_PIPE pair selects direct USB access and the _2 pair
			// selects PIPE_WINDOWS. A mixed pair, such as WINDOWS_IN_PIPE with WINDOWS_OUT_PIPE_2,
			// falls into the error branch.
			if( ( m_iInPipe == WIN32USBClass.WINDOWS_IN_PIPE )
				&& ( m_iOutPipe == WIN32USBClass.WINDOWS_OUT_PIPE ) )
			{
				m_iPipeType = WIN32USBClass.PIPE_USB_DIRECT;
			}
			else if( ( m_iInPipe == WIN32USBClass.WINDOWS_IN_PIPE_2 )
						&& ( m_iOutPipe == WIN32USBClass.WINDOWS_OUT_PIPE_2 ) )
			{
				m_iPipeType		= WIN32USBClass.PIPE_WINDOWS;
			}
			else
			{
				ThrowCommException( CommControlConst.PORT_ERROR_INIT_INFO );
			}

			// The reported capability drops from its field default of 2 to 1 only for the
			// PIPE_WINDOWS connection. GetCapPowerStatus returns this value.
			if ( m_iPipeType == WIN32USBClass.PIPE_WINDOWS )
			{
				m_iCapPower = 1;
			}

			// Hook for subclasses to read further USB settings. It runs after the pipe type is
			// fixed, so an override can rely on m_iPipeType.
			InitializeUsbSettings( uii );

			m_bInitialize = true;
		}

		/// <summary>
		/// USB 初期化設定
		/// </summary>
		/// <param name="uii">USB初期化情報</param>
		protected virtual void InitializeUsbSettings( UsbInitStruct uii )
		{
		}

		/// <summary>
		/// 通信ポート用リソースを確保する。
		/// </summary>
		public override void PortOpen()
		{
			// Opening needs a completed Init and a port that is not already open.
			CheckInitialize();

			if ( m_bOpen )
			{
				ThrowCommException(CommControlException.EPTRN_PORT_ALREADY_OPEN);
			}

			// CheckExistingPort decides whether an existing port can be reused. A new port is
			// created through PortOpenImpl only when it returns false.
			if( ! CheckExistingPort() )
			{
				// ポートを新規に生成する場合
				PortOpenImpl();
			}

			// The serial number is read after the port exists, so GetSerialNumber runs against the
			// port just created or reused.
			m_strSerialNumber = GetSerialNumber();

			// Both flags are set only after every step above succeeded, so an exception leaves the
			// object closed and PortOpen can be called again.
			m_bOpen = true;
			m_bPortConnect = true;
		}
		
		/// <summary>
		/// 通信ポート用リソースを開放する。
		/// </summary>
		public override void PortClose()
		{
			CheckOpenPort();

			// The flags are cleared before the device is released, so the object counts as closed
			// and disconnected even if CloseUsbPort throws.
			m_bOpen = false;
			m_bPortConnect = false;

			PortCloseImpl();
		}

		/// <summary>
		/// 通信ポート用リソースを開放する。
		/// </summary>
		protected void PortCloseImpl()
		{
			// Shared by PortClose and PortReconnect, so both release the device through the same
			// CloseUsbPort hook.
			CloseUsbPort();
		}

		/// <summary>
		/// 通信ポートを再接続する。
		/// </summary>
		/// <remarks>
		/// クローズおよびオープン状態であることが前提条件。
		/// プリンタの再起動直後など、再接続できない場合は、通信ポートをクローズし再度オープンする。
		/// プリンタにリセット信号を送出できる場合は機種依存の通信ポートの
		/// PortReset()メソッドを呼び出す。
		/// </remarks>
		public override void PortReconnect()
		{
			CheckOpenPort();

			// Because the lock object is static, reconnects are serialised across all instances,
			// and no two ports close and reopen their devices at the same time.
			lock( g_mapPortInstance.SyncRoot )
			{
				// While the port is being replaced, data calls see m_bPortConnect as false and
				// return 0 without using the device. If reopening throws, the flag stays false,
				// and the object stays open but disconnected until a later reconnect succeeds.
				m_bPortConnect = false;
				
				PortCloseImpl();

				if( ! CheckExistingPort() )
				{
					// ポートを新規に生成する場合
					PortOpenImpl();
				}

				// The serial number is read again from the reopened port and replaces the value
				// cached at open.
				m_strSerialNumber = GetSerialNumber();

				m_bPortConnect = true;
			}
		}

		/// <summary>
		/// 接続しているプリンタにリセット信号を送出する。
		/// </summary>
		public override void PortReset()
		{
			CheckOpenPort();

			PortResetImpl();
		}

		/// <summary>
		/// 通信ポートにデータを送出する。
		/// </summary>
		/// <remarks>
		/// <para>送出するデータ長は、OutputBufferSizeを越えることは出来ない。</para>
		/// </remarks>
		/// <param name="abyData">送出するデータが格納された領域</param>
		/// <param name="iOffset">送出するデータのオフセット</param>
		/// <param name="iOutputLength">送出するデータ長</param>
		/// <returns>送出したデータ長</returns>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			// Argument checks come before the connection check, so bad arguments throw even while
			// the port is disconnected.
			CheckOpenPort();

			if ( abyData == null )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// A zero length is rejected as well as a negative offset.
			if ( iOffset < 0 || ! ( iOutputLength > 0 ) )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// Example: a 10-byte array with offset 4 and length 7 needs 11 bytes, so the call is
			// rejected.
			if ( abyData.Length < ( iOffset + iOutputLength ) )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			int iRealSendLength = iOutputLength;

			// Longer requests are cut to the output buffer size instead of failing. With
			// m_iOutputBufferSize at 4096, a 10000-byte request sends at most 4096 bytes, and the
			// caller must use the returned count to send the rest.
			if ( m_iOutputBufferSize < iOutputLength )
			{
				iRealSendLength = m_iOutputBufferSize;
			}

			// A disconnected port, during a reconnect or after a failed one, reports 0 bytes sent
			// and raises no error.
			if(! m_bPortConnect )
			{
				return 0;
			}

			// The write goes to the pipe type chosen at Init, and the returned count comes
			// straight from the subclass hook.
			return PortWriteImpl( m_iPipeType, abyData, iOffset, iRealSendLength );
		}

		/// <summary>
		/// 通信ポートにデータを送出する。
		/// </summary>
        /// <remarks>
        /// <para>送出するデータ長は、OutputBufferSizeを越えることは出来ない。</para>
        /// <para>機種によっては、設定を変更できないものがある。</para>
		/// </remarks>
		/// <param name="abyData">送出するデータが格納された領域</param>
		/// <param name="iOffset">送出するデータのオフセット</param>
		/// <param name="iOutputLength">送出するデータ長</param>
		/// <param name="iTimeout">設定するタイムアウト値</param>
		/// <returns>送出したデータ長</returns>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			CheckOpenPort();

			if ( abyData == null )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// Same checks as the plain PortWrite, plus a negative timeout is rejected.
			if ( !( iOffset >= 0 && iOutputLength > 0 ) || iTimeout < 0 )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			if ( abyData.Length < ( iOffset + iOutputLength ) )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			if ( !m_bPortConnect )
			{
				return 0;
			}

			int iResult = 0;
			bool blTimeoutSet = false;

			// タイムアウト値設定開始
			if ( iTimeout != m_iOutputTimeout )
			{
				try
				{
					SetWriteTimeout( iTimeout );
					// Records that the timeout was changed, so the finally block restores it only
					// in that case.
					blTimeoutSet = true;
				}
				catch ( CommControlException )
				{
				}
			}

			int iRealSendLength = iOutputLength;

			// Clamped in the same way as in the plain overload.
			if ( m_iOutputBufferSize < iOutputLength )
			{
				iRealSendLength = m_iOutputBufferSize;
			}

			try
			{
				iResult = PortWriteImpl( m_iPipeType, abyData, iOffset, iRealSendLength );
			}
			catch ( CommControlException cce )
			{
				throw cce;
			}
			finally
			{
				// The default timeouts are restored after the write, whether it succeeded or
				// threw. A failure while restoring is ignored, so it cannot replace the write's
				// result or exception.
				if ( blTimeoutSet )
				{
					// タイムアウト値設定終了
					try
					{
						InitializeTimeout();
					}
					catch ( CommControlException )
					{
					}
				}
			}
			return iResult;
		}

		/// <summary>
		/// 通信ポートよりデータを受信する。
		/// </summary>
		/// <remarks>
		/// <para>受信するデータ長はInputBufferSizeを越えることは出来ない。</para>
		/// </remarks>
		/// <param name="abyDataBuffer">受信バッファ</param>
		/// <param name="iLength">受信バッファサイズ</param>
		/// <returns>受信したデータ長</returns>
		public override int PortRead(byte[] abyDataBuffer, int iLength)
		{
			CheckOpenPort();

			// A null buffer, a zero or negative length, and a buffer shorter than iLength are all
			// rejected.
			if ( abyDataBuffer == null || !( iLength > 0 ) )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			if ( abyDataBuffer.Length < iLength )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// When disconnected, the read returns 0. If m_bSleepRead is set it first sleeps 25 ms,
			// so a caller polling in a loop does not spin at full speed while the port is down.
			if( ! m_bPortConnect )
			{
				if ( m_bSleepRead )
				{
					try
					{
						Thread.Sleep( 25 );
					}
					catch ( ThreadInterruptedException )
					{
					}
				}
				return 0;
			}

			int iTmpLength = iLength;
			// The read size is capped at the input buffer size: a 2048-byte request with
			// m_iInputBufferSize at 1024 reads at most 1024 bytes.
			if ( m_iInputBufferSize < iLength )
			{
				iTmpLength = m_iInputBufferSize;
			}

			return PortReadImpl( m_iPipeType, abyDataBuffer, iTmpLength );
		}
		
		/// <summary>
		/// タイムアウトを指定して通信ポートよりデータを受信する。
		/// </summary>
		/// <remarks>
		/// <para>受信するデータ長はInputBufferSizeを越えることは出来ない。</para>
		/// <para>機種によっては、設定を変更できないものがある。</para>
		/// </remarks>
		/// <param name="abyDataBuffer">受信バッファ</param>
		/// <param name="iLength">受信バッファサイズ</param>
		/// <param name="iTimeout">設定するタイムアウト値</param>
		/// <returns>受信したデータ長</returns>
		public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			CheckOpenPort();

			if ( abyDataBuffer == null || !( iLength > 0 ) || iTimeout < 0 )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			if ( abyDataBuffer.Length < iLength )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			// Handles a disconnected port the same way as the plain PortRead, including the
			// optional 25 ms sleep.
			if( ! m_bPortConnect )
			{
				if ( m_bSleepRead )
				{
					try
					{
						Thread.Sleep( 25 );
					}
					catch ( ThreadInterruptedException )
					{
					}
				}
				return 0;
			}

			int iResult = 0;
			bool blTimeoutSet = false;

			// タイムアウト値設定開始
			if ( iTimeout != m_iInputTimeout )
			{
				try
				{
					SetReadTimeout( iTimeout );
					blTimeoutSet = true;
				}
				catch ( CommControlException )
				{
				}
			}

			int iResultlength = iLength;
			if ( m_iInputBufferSize < iLength )
			{
				iResultlength = m_iInputBufferSize;
			}

			try
			{
				iResult = PortReadImpl( m_iPipeType, abyDataBuffer, iResultlength );
			}
			catch ( CommControlException cce )
			{
				throw cce;
			}
			finally
			{
				// Timeouts are reset through InitializeTimeout only when they were actually
				// changed above.
				if ( blTimeoutSet )
				{
					// タイムアウト値設定終了
					try
					{
						InitializeTimeout();
					}
					catch ( CommControlException )
					{
					}
				}
			}
			return iResult;
		}

		/// <summary>
		/// 送出、受信データをクリアする。
		/// </summary>
		/// <remarks>
		/// 送出、受信データをクリアする。（システム対応）
		/// iClear	CLEAR_INPUT|CLEAR_OUTPUT：	両方クリア
		///			CLEAR_OUTPUT：				送信のみクリア
		///			CLEAR_INPUT：				受信のみクリア
		/// </remarks>
		/// <param name="iClear">クリア指定</param>
		public override void PortClear( int iClear )
		{
			CheckOpenPort();

			// The clear flags go to the hook unchanged. Unlike read and write, no connection check
			// is made here.
			PortClearImpl( iClear );
		}

		/// <summary>
		/// 制御コードでポートのIOControlを呼び出す。
		/// </summary>
		/// <remarks>
		/// <para>機種によっては、サポートしていない制御コードを指定すると例外を発生させる。</para>
		/// 引数がUSBIO制御構造体ではない場合、IAEが発出する。
		/// </remarks>
		/// <param name="cis">I/O制御構造体</param>
		public override void PortIoControl( CommonIOStruct cis )
		{
			CheckOpenPort();

			// The type check comes before the connection check, so a wrong structure type throws
			// even while disconnected. A disconnected port skips the control call without error.
			if ( !( cis is UsbIOStruct ) )
			{
				ThrowCommException( CommControlException.EPTRN_ARGUMENT_ILLEGAL );
			}

			if( ! m_bPortConnect )
			{
				return;
			}

			UsbIOStruct uis = (UsbIOStruct)cis;
			UsbIoControl( uis );
		}

		/// <summary>
		/// プリンタ電源状態を取得する。
		/// </summary>
		/// <returns>プリンタ電源状態
		/// <para>EPTRN_POWER_ONLINE: 動作停止状態（オンライン状態）</para>
		/// <para>EPTRN_POWER_CUT: 動作停止状態（電源オフなど）</para>
		/// <para>EPTRN_POWER_OFFLINE: オフライン状態</para>
		/// </returns>
		public override int CheckPowerStatus()
		{
			CheckOpenPort();

			// While disconnected, status 4 is returned without querying the device.
			if( ! m_bPortConnect )
			{
				return 4;
			}

			int	iPowerStatus;
	
			// Any non-zero status starts retries inside a 50 ms window that begins now. The tick
			// offset is subtracted from both times and cancels out, so only the difference in
			// milliseconds counts.
			iPowerStatus = CheckPowerStatusImpl();

			// Check発行周期が250msより早いため、プリンターの応答を待ち、状態確認をする
			// プリンターの状態が正常になるまで待つ
			long lEndTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000 + 50;
			// A private object serves only as a wait handle, so Monitor.Wait works as a sleep of
			// m_iOfflineRetryIntervalTime milliseconds. Any exception from the wait is ignored.
			object objSync = new object();
			// Each outer pass polls up to MAX_RETRY_CNT times and stops as soon as the status is
			// 0. Example: with a 100 ms retry interval, the first pass alone can take 300 ms,
			// which is past the 50 ms window, so the loop ends after that pass and returns the
			// last status read.
			while((iPowerStatus != 0) && 
				((System.DateTime.Now.Ticks - 621355968000000000) / 10000 < lEndTime))
			{
				int i = 0;
				do
				{
					try
					{
						lock(objSync)
						{
							Monitor.Wait(objSync, m_iOfflineRetryIntervalTime);
						}
					}
					catch{}
					iPowerStatus = CheckPowerStatusImpl();
					if(iPowerStatus == 0)
					{
						break;
					}
					i++;
				}
				while (i < MAX_RETRY_CNT);
			}
			return iPowerStatus;
		}

		/// <summary>
		/// 通信ポートのステータスを取得する。
		/// </summary>
		/// <returns>エラーの場合、-1を戻す(ステータスがあればOR演算で戻す)
		/// <para>COMN_PORT_STATUS_CR(0x01):受信データ</para>
		/// <para>COMN_PORT_STATUS_OVERRUN(0x02):受信データ領域溢れ</para>
		/// <para>COMN_PORT_STATUS_PARITY(0x04):パリティエラー</para>
		/// <para>COMN_PORT_STATUS_FRAME(0x08):フレーミグエラー</para>
		/// <para>COMN_PORT_STATUS_BREAK(0x10):ブレーク状態検出</para>
		/// <para>COMN_PORT_STATUS_RECEIPT_CLEAR(0x20):送受信クリア中になったら</para>
		/// </returns>
		public override int CheckPortStatus()
		{
			CheckOpenPort();
			return CheckPortStatusImpl();
		}

		/// <summary>
		/// フロー制御を設定する。
		/// </summary>
		/// <remarks>
		/// iFlowがNoFlowの場合、プリンタ起動時のフロー制御にかかわらずソフトフロー制御にセットされます。
		/// それ以外の設定をした場合、設定どおりにフロー制御が動作します。
		/// </remarks>
		/// <param name="iFlow">FLOW_NONE:ソフトフロー制御<para>FLOW_XONXOFF: XON/XOFFフロー制御</para><para>FLOW_CTSRTS: CTS/RTSフロー制御</para></param>
		public override void SetFlowType(int iFlow)
		{
			CheckOpenPort();

			// Each accepted flow type other than FLOW_NONE means flow on, and an unknown value
			// throws.
			bool bFlow = true;
			switch (iFlow)
			{
				case FlowControl.FLOW_NONE:
					bFlow = false;
					break;
				case FlowControl.FLOW_XONXOFF:
					break;
				case FlowControl.FLOW_CTSRTS:
					break;
				default:
					ThrowCommException(CommControlException.EPTRN_ARGUMENT_ILLEGAL);
					break;
			}

			// m_iFlowControl limits what this device allows. When it is FLOW_XONXOFF, turning flow
			// off is refused, and when it is FLOW_NONE, turning flow on is refused. Any other
			// value, such as FLOW_CTSRTS, allows both.
			switch (m_iFlowControl)
			{
				case FlowControl.FLOW_XONXOFF:
					if (!bFlow){ThrowCommException(CommControlException.EPTRN_NOT_SUPPORT);}												
					break;
				case FlowControl.FLOW_NONE:
					if (bFlow){ThrowCommException(CommControlException.EPTRN_NOT_SUPPORT);}												
					break;
			}

			// A disconnected port accepts the request after validation but does not change the
			// device.
			if( ! m_bPortConnect )
			{
				return;
			}

			// SetFlow is repeated until GetFlow reports the requested state, so the method returns
			// only once the device shows the change.
			while (GetFlow() != bFlow)
			{
				SetFlow( bFlow );
			}
		}

		/// <summary>
		/// 現在設定されているフロー制御を取得する。
		/// </summary>
		/// <returns>フロー制御指定
		/// <para>FLOW_XONXOFF:XON/XOFFフロー制御</para>
		/// <para>FLOW_NONE:フロー制御なし</para>
		/// </returns>
		public override int GetFlowType()
		{
			CheckOpenPort();

			// Only two results are possible: any flow-on state, including one set with
			// FLOW_CTSRTS, reads back as FLOW_XONXOFF.
			int iFlow = FlowControl.FLOW_XONXOFF;

			if(!GetFlow())
			{
				iFlow = FlowControl.FLOW_NONE;
			}

			return iFlow;
		}		
		
		/// <summary>
		/// POWER状態を取得する。（システム対応）
		/// </summary>
		/// <returns>状態</returns>
		public override int GetCapPowerStatus()
		{
			// Needs only Init, not an open port, because the value is fixed when Init runs.
			CheckInitialize();

			return m_iCapPower;
		}

		/// <summary>
		/// FLOW_CTSRTS状態を取得する。（システム対応）
		/// </summary>
		/// <returns>状態（FLOW_CTSRTS: FLOW_CTSRTS/FLOW_XONXOFF: FLOW_XONXOFF/FLOW_NONE: FLOW_NONE）</returns>
		public override int GetFlowControl()
		{
			// Needs only Init. m_iFlowControl keeps its field default, since nothing in this class
			// assigns it.
			CheckInitialize();

			return m_iFlowControl;
		}

		/// <summary>
		/// デバイスIDからWin32デバイスパス名を取得する。
		/// </summary>
		/// <param name="strDevice">デバイスID</param>
		/// <returns>Win32デバイスパス名</returns>
		virtual protected string GetPortNameFromDevice( string strDevice )
		{
			// A null device ID ends the search at once with null.
			if ( strDevice == null )
			{
				return null;
			}

			string strReturnPath = null;
			int iIndex = 0;
			// Candidate names are tried in index order from 0 until CreatePortName returns null.
			// The result is the first name whose device passes CheckPtrID, or null when none
			// passes.
			strReturnPath = CreatePortName( iIndex );

			while( strReturnPath != null )
			{
				try
				{
					// Each candidate is opened for direct USB access whatever m_iPipeType is,
					// because CheckPtrID writes and reads over PIPE_USB_DIRECT.
					OpenUsbPort( strReturnPath, WIN32USBClass.PIPE_USB_DIRECT );
					// デバイスＩＤ指定の場合
					if ( CheckPtrID( strDevice ) )
					{
						// Found!!
						CloseUsbPort();
						break;
					}
				}
				catch ( CommControlException )
				{
					// OpenUsbPort(), CheckPtrID()で他、ポート接続中やアクセス拒否の為発生
				}
				finally
				{
					// The candidate port is closed in every case, including the matching one, so
					// the scan leaves no device open.
					CloseUsbPort();
				}

				iIndex++;
				strReturnPath = CreatePortName( iIndex );
			}

			return strReturnPath;

		}

		/// <summary>
		/// プリンター名の比較をする。
		/// </summary>
		/// <param name="strPtrName">プリンタ名</param>
		/// <returns>一致ならtrue/不一致ならfalse</returns>
		virtual protected bool CheckPtrName( string strPtrName )
		{
			// A null name never matches.
			if ( strPtrName == null )
			{
				return false;
			}

			// プリンタ名の検出
			string strSrcName = strPtrName;
			// One model string is checked under the name of another, so a request for the first is
			// satisfied by a device that reports the second.
			if( strSrcName.Equals( "TM-U210" ) )
			{
				strSrcName = "TM-U200";
			}

			byte[] abyDeviceName = { 0x1D, 0x49, 0x43 };
			int iBufferSize = 0;
			int iStartSize = 0;
			// The three-byte query is written, possibly in pieces, for up to 500 ms. Each pass
			// adds the number of bytes accepted and then waits.
			long lCurrentTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000;
			object objSync = new object();
			while( iStartSize < abyDeviceName.Length && lCurrentTime + 500 > (System.DateTime.Now.Ticks - 621355968000000000) / 10000 )
			{
				iBufferSize = PortWriteImpl( WIN32USBClass.PIPE_USB_DIRECT, abyDeviceName, iStartSize, abyDeviceName.Length - iStartSize );
				iStartSize += iBufferSize;
				try
				{
					lock( objSync )
					{
						// TimeSpan(250000) is 250,000 ticks, which is 25 ms. The wait on a private
						// object acts as a sleep.
						Monitor.Wait( objSync, new TimeSpan( 250000 ) );
					}
				}
				catch ( ThreadInterruptedException )
				{
					// 何もしなくて良い!
				}
			}

			// If the whole query could not be written within the time limit, no name can be read
			// back, so the device does not match.
			if ( iStartSize < abyDeviceName.Length )
			{
				return false;
			}

			byte[] abyReadBuffer = new byte[1024];
			iBufferSize = 0;
			StringBuilder strDeviceName = new StringBuilder();
			// Replies are collected for up to 1000 ms. Bytes after a 0x5F byte are appended to the
			// name, and a following zero byte completes it. For example, the bytes 0x5F, 'A', 'B',
			// 0x00 give the name "AB". Bytes before the first 0x5F are skipped.
			lCurrentTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000 + 1000;
			bool blHitFlag = false;
			bool blDeviceCheckOK = false;

			while( !blDeviceCheckOK && lCurrentTime > (System.DateTime.Now.Ticks - 621355968000000000) / 10000 )
			{
				iBufferSize = PortReadImpl( WIN32USBClass.PIPE_USB_DIRECT, abyReadBuffer, 1024 );
				if ( iBufferSize > 0 )
				{
					for ( int i = 0 ; i < iBufferSize ; i++ )
					{
						switch ( abyReadBuffer[i] )
						{
							case 0x5F:
								blHitFlag = true;
								break;
							case (byte)'\0':
								if ( blHitFlag )
								{
									blDeviceCheckOK = true;
									blHitFlag = false;
								}
								break;
							default:
								if ( blHitFlag )
								{
									strDeviceName.Append( (char)abyReadBuffer[i] );
								}
								break;
						}
					}
				}
				else
				{
					try
					{
						// An empty read waits 25 ms before polling again.
						lock( objSync )
						{
							Monitor.Wait( objSync, new TimeSpan( 250000 ) );
						}
					}
					catch ( ThreadInterruptedException )
					{
						// 何もしなくて良い!
					}
				}
			}

			// If no complete name arrives within the time limit, the device does not match.
			if ( !blDeviceCheckOK )
			{
				return false;
			}

			string strTmpDeviceName = strDeviceName.ToString();

			bool blCheckOK = false;

			// An exact match with the requested name, after the mapping above, passes. Two
			// specific reported model strings fail otherwise. For three specific requested names,
			// the one-byte device ID check decides. Every other mismatch fails.
			if( strSrcName.Equals( strTmpDeviceName ) )
			{
				blCheckOK = true;
			}
			else if ( strTmpDeviceName.Equals( "TM-H6000II" ) || strTmpDeviceName.Equals( "TM-T88III" ) )
			{
				blCheckOK = false;
			}
			else if ( ( strPtrName.Equals( "TM-H5000II" ) || strPtrName.Equals( "TM-H6000" ) ) ||strPtrName.Equals( "TM-T88II" ) )
			{
				// デバイスIDでチェック
				blCheckOK = CheckPtrID( strPtrName );
			}
			return blCheckOK;
		}

		/// <summary>
		/// デバイスIDでのプリンタ名の確認をます
		/// </summary>
		/// <param name="strPtrName">プリンタ名</param>
		/// <returns>一致したかどうか</returns>
		protected virtual bool CheckPtrID( string strPtrName )
		{
			// A null name never matches.
			if ( strPtrName == null )
			{
				return false;
			}

			// Printer Flush
			byte[] abyFulushBuffer = new byte[16];
			int iFlushBuffeWriteSize = 0;
			// Pending input is drained first by reading 16-byte chunks until a read returns 0, so
			// older bytes are not taken as the answer to the query below.
			do
			{
				iFlushBuffeWriteSize = PortReadImpl( WIN32USBClass.PIPE_USB_DIRECT, abyFulushBuffer, abyFulushBuffer.Length );
			}
			while ( iFlushBuffeWriteSize != 0 );
			// デバイスIDの検出
			byte[] abyDeviceID = { 0x1D, 0x49, 0x31 };	// GS I 1
			int iStartSize = 0;
			int iBufferSize = 0;
			// The three-byte query is written, possibly in parts, for at most 500 ms, with a 25 ms
			// wait (250,000 ticks) after each attempt.
			long lCurrentTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000 + 500;
			object objSync = new object();
			do
			{
				iBufferSize = PortWriteImpl( WIN32USBClass.PIPE_USB_DIRECT, abyDeviceID, iStartSize, abyDeviceID.Length - iStartSize );
				iStartSize += iBufferSize;
				try
				{
					lock( objSync )
					{
						Monitor.Wait( objSync, new TimeSpan( 250000 ) ); // 250ms
					}
				}
				catch ( ThreadInterruptedException )
				{
					// 何もしなくて良い!
				}
			}
			while( iStartSize < 3 && (System.DateTime.Now.Ticks - 621355968000000000) / 10000 < lCurrentTime );

			if ( iStartSize < 3 )
			{
				return false;
			}

			byte[] abyReadBuffer	= new Byte[16];
			iBufferSize = 0;
			// The reply is polled for up to 1000 ms, and the loop ends at the first read that
			// returns data.
			lCurrentTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000 + 1000;

			// 受信の待ち
			do
			{
				iBufferSize			= PortReadImpl( WIN32USBClass.PIPE_USB_DIRECT, abyReadBuffer, abyReadBuffer.Length );
				if ( iBufferSize > 0 )
				{
					break; // データがあったら抜ける
				}
				try
				{
					lock( objSync )
					{
						Monitor.Wait( objSync, new TimeSpan( 250000 ) ); // 250ms
					}
				}
				catch ( ThreadInterruptedException )
				{
					// 何もしなくて良い!
				}
			}
			while ( (System.DateTime.Now.Ticks - 621355968000000000) / 10000 < lCurrentTime );
			// The answer must be exactly one byte. No reply, or a longer one, counts as no match.
			if ( iBufferSize != 1 )
			{
				return false;
			}

			bool blCheckOK = false;

			// The byte matches if it equals any entry of m_aiDeviceIDs, compared as an unsigned
			// value from 0 to 255.
			for ( int i = 0 ; i < m_aiDeviceIDs.Length ; i++ )
			{
				if ( m_aiDeviceIDs[i] == Convert.ToInt32( abyReadBuffer[0] ) )
				{
					blCheckOK = true;
					break;
				}
			}

			return blCheckOK;
		}

		/// <summary>
		/// 番号検出方式で、win32デバイスパス名を作成する
		/// </summary>
		/// <returns>win32デバイスパス名</returns>
		virtual protected string GetPortNameFromFirst()
		{
			string strReturnPath = null;
			int iIndex = 0;
			// Returns the first candidate name, in index order from 0, that opens with the
			// configured pipe type, or null when CreatePortName runs out. The probe port is closed
			// again in the finally block every time.
			strReturnPath = CreatePortName( iIndex );

			while( strReturnPath != null )
			{
				try
				{
					OpenUsbPort( strReturnPath, m_iPipeType );
					break;
				}
				catch ( CommControlException )
				{
					// OpenUsbPort() 等で発生
				}
				finally
				{
					CloseUsbPort();
				}

				iIndex++;
				strReturnPath = CreatePortName( iIndex );				
			}

			return strReturnPath;
		}

		/// <summary>
		/// 使用しているポート名を取得する
		/// </summary>
		/// <returns>使用しているポート名。整備されうえでポート名が取得できなかった場合はnullを返す。</returns>
		virtual protected internal string GetUsePortName()
		{
			//登録型以外の場合はnullを返す
			return null;
		}

		/// <summary>
		/// シンボリックリンクネームを取得します。
		/// </summary>
		/// <returns>USBデバイスのシンボリックリンクネーム</returns>
		public override string GetPortName()
		{
			// The name is available only after m_strSymbolicLinkName has been assigned. Until
			// then, the call fails as if the port were not open.
			if(null == m_strSymbolicLinkName)
			{	// まだシンボリックリンクネームを取得していないのはJPOSの状態がおかしい
				ThrowCommException( CommControlException.EPTRN_NOTOPENED );
			}
			return m_strSymbolicLinkName;
		}

		/// <summary>
		/// シリアル番号からWin32デバイスパスを取得する。
		/// </summary>
		/// <param name="strSerialNumber">シリアル番号</param>
		/// <returns>Win32デバイスパス名</returns>
		virtual protected string GetPortNameFromSerialNumber( string strSerialNumber )
		{
			if ( strSerialNumber == null )
			{
				return null;
			}

			string strReturnPath = null;
			int iIndex = 0;
			// Works like GetPortNameFromFirst, but a candidate matches only when the serial number
			// read from the opened port equals the requested one. Failures to open or read move on
			// to the next index.
			strReturnPath = CreatePortName( iIndex );

			while( strReturnPath != null )
			{
				try
				{
					OpenUsbPort( strReturnPath, m_iPipeType );
					if ( strSerialNumber.Equals( GetSerialNumber() ) )
					{
						// Found!!
						break;
					}
				}
				catch ( CommControlException )
				{
					// OpenUsbPort() GetSerialNumber() で発生
				}
				finally
				{
					CloseUsbPort();
				}

				iIndex++;
				strReturnPath = CreatePortName( iIndex );
			}

			return strReturnPath;
		}
	}
}
