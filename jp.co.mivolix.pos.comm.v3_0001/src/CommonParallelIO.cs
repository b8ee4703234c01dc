using System;
using System.Threading;
using jp.co.mivolix.pos.comm.v3_0001;



namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Base class for parallel-port access. It enforces the ordering Init → PortOpen → I/O →
	/// PortClose → Term, serialises native calls on m_objSyncObject, and uses a named mutex so only
	/// one holder can open a port name at a time. Subclasses supply the Impl methods.
	/// </summary>
	public abstract class CommonParallelIO:CommonPortIO
	{
		
		
		#region プロトコル部用抽象メソッド
		
		/// <summary>
		/// ポートオープン処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">オープンに失敗した場合</excetpion>
		protected abstract void  PortOpenImpl();
		
		
		/// <summary>
		/// ポートに対して、ビュー固有の初期化処理を行います。
		/// </summary>
		/// <exception cref = "CommControlException">設定に失敗した場合</excetpion>
		protected abstract void  InitializePortSetting();
		
		
		/// <summary>
		/// 指定した時間でタイムアウトするように設定を行います。
		/// </summary>
		/// <param name="iOutput">出力のタイムアウト時間。</param>
		/// <param name="iInput">入力のタイムアウト時間。</param>
		/// <exception cref = "CommControlException">設定に失敗した場合</excetpion>
		protected abstract void  SetCommunicationTimeout(int iOutput, int iInput);
		
		/// <summary>
		/// ポートクローズ処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">クローズに失敗した場合</excetpion>
		protected abstract void  PortCloseImpl();
		
		/// <summary>
		/// ポート書き込み処理の実装部。
		/// </summary>
		/// 
		/// <param name="abyData">出力データ。</param>
		/// <param name="iOffset">出力開始位置。</param>
		/// <param name="iOutputLength">出力バイト数。</param>
		/// 
		/// <exception cref = "CommControlException">書き込みに失敗した場合</excetpion>
		/// <returns>実際に出力したデータ数。</returns>
		protected abstract int PortWriteImpl(byte[] abyData,int iOffset, int iOutputLength);
		
		
		/// <summary>
		/// ポート読込処理の実装部。
		/// </summary>
		/// 
		/// <param name="abyDataBuffer">入力データ格納バッファ。</param>
		/// <param name="iLength">入力バッファのサイズ。</param>
		/// 
		/// <exception cref = "CommControlException">読み込みに失敗した場合</excetpion>
		/// <returns>実際に入力したデータ数。</returns>
		protected abstract int PortReadImpl(byte[] abyDataBuffer, int iLength);
		
		/// <summary>
		/// ポート接続確認処理の実装部。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ドライバ取得、または取得したドライバの解析に失敗した場合</excetpion>
		/// <returns>電源の状態。</returns>
		protected abstract int CheckPowerStatusImpl();
		
		
		/// <summary>
		/// ポート状態確認処理の実装部。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ドライバ取得、または取得したドライバの解析に失敗した場合</excetpion>
		/// <returns>接続している状態。</returns>
		protected abstract int CheckPortStatusImpl();
		
		/// <summary>
		/// フロー制御変更処理の実装部。
		/// <br>無効な値を指定したとき、インバリッドパラメータ例</br>
		/// </summary>
		/// 
		/// <param name="iFlow">フロー制御。</param>
		/// 
		/// <exception cref = "CommControlException">変更に失敗した場合</excetpion>
		abstract protected void  SetFlowTypeImpl(int iFlow);
		
		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>フロー制御</returns>
		protected abstract int GetFlowTypeImpl();
		
		/// <summary>
		/// ネゴシエーションパケットのかたちを求める
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>ネゴシエーションパケットの形</returns>
		protected abstract  int GetCapPowerStatusImpl();
		
		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">取得に失敗した場合</excetpion>
		/// <returns>フロー制御</returns>
		protected abstract int GetFlowControlImpl();
		#endregion
		
		#region 変数
		/// <summary>
		/// 同期用オブジェクト
		/// </summary>
		protected object m_objSyncObject = new object();
		
		/// <summary>
		/// 現在のパワーステート
		/// </summary>
		protected volatile int m_iCurrentPowerState = CommControlConst.PORT_POWER_UNKNOWN;
		/// <summary>
		/// ポートアクセス用Mutex
		/// </summary>
		protected System.Threading.Mutex m_objPortMutex = null;
		
		/// <summary>
		/// Mutexの名前
		/// </summary>
		protected string m_strMutexNameTemplate=null;
		#endregion

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public CommonParallelIO()
		{
			// Each port name is appended to this prefix to form the mutex name. Any process
			// building the same name shares the same lock.
			m_strMutexNameTemplate = "MIVOLIX OPOS ADK Port Manger Version 1.0 - ";
		}
		
		#region PortFunction for iCommControl
		#region besicFunction
		/// <summary>
		/// ポートの初期化。
		/// </summary>
		/// 
		/// <param name="pii">イベント受信の有無を示す値。</param>
		/// <exception cref="CommControlException">初期化失敗時</exception>
		public override void Init(PortInitStruct pii)
		{
			
			// A second Init without Term is rejected.
			if (m_bInitialize)
			{
				ThrowCommException( CommControlConst.PORT_ERROR_INITIALIZED);
			}
			
			// This check runs before any common settings are applied, so a wrong struct type
			// leaves the object uninitialised.
			if (!(pii is ParallelInitStruct))
			{
				ThrowCommException( CommControlConst.PORT_ERROR_PARAM);
			}
			
			InitializeCommonSettings(pii);
			
			ParallelInitStruct pis = (ParallelInitStruct) pii;
			
			//ビュー製作者による、固有の初期化処理を実行

			// Parallel port DM流用
			// 20090929 パラレルとDM流用がどのように別ポートからの利用を前提としているのか不明であったためそのままとしている			
			InitializeParallelSettings(pis);

			// The mutex is created without being owned. Ownership is taken in PortOpen and
			// released in PortClose or on open failure.
			m_objPortMutex = new System.Threading.Mutex(false, m_strMutexNameTemplate + m_strPortName);
			
			//初期化完了に設定
			m_bInitialize = true;
		}
		
		
		/// <summary>
		/// ポートの終わり処理。
		/// </summary>
		/// 
		/// <exception cref="CommControlException">終了失敗時</exception>
		public override void Term()
		{
			// Term runs the base clean-up first, then discards the mutex. Calling it before a
			// successful Init leaves m_objPortMutex null here.
			base.Term();
            m_objPortMutex.Close();
            m_objPortMutex = null;
		}
		
		/// <summary>
		/// 各ポートの固有設定を実装する。
		/// </summary>
		/// 
		/// <param name="pis">イベント受信の有無を示す値。</param>
		/// <exception cref="CommControlException">初期化失敗時</exception>
		protected virtual void  InitializeParallelSettings(ParallelInitStruct pis)
		{
		}
		
		
		/// <summary>
		/// ポートのオープン、及び、ポートがオープンされてない場合、
		/// 各ポートの後処理及び、ポートの遅延オープンを実行し、
		/// タイムアウトを設定する。
		/// </summary>
		/// 
		/// <exception cref="CommControlException">PORTSTATE_INITIALIZED：先に INIT が行われていない。
		/// PORT_ERROR_PORTUSED：他が使用中。
		///  PORT_ERROR_BADPORT：プリンタの電源が切られている</exception>
		public override void PortOpen()
		{
			//Initializeされているか確認し、されてない場合はエラーを発生する。
			CheckInitialize();
			
			
			// Rejected before the mutex wait, so a double open does not take or lose ownership of
			// the mutex.
			if (m_bOpen == true)
			{
				ThrowCommException( CommControlConst.PORT_ERROR_ALREADYOPEN);
			}
			
			//Mutexを獲得。
			if (!m_objPortMutex.WaitOne(0, false))
			{
				// A timeout of zero means the mutex is only tried once. If another holder owns the
				// port name, the call fails at once with PORTUSED instead of blocking.
				ThrowCommException( CommControlConst.PORT_ERROR_PORTUSED);
			}
			
			try
			{
				lock (m_objSyncObject)
				{
					bool bTemp;
					int iPowerStatus;
					
					//ポートオープン
					PortOpenImpl();
					
					//仮にポートオープンに成功したものとして、ポートの状態確認を行う。
					bTemp = m_bOpen;
					// CheckPowerStatus starts with CheckOpenPort, so m_bOpen has to be true for
					// that probe to run. It is restored afterwards so that the port only counts as
					// open once setup has succeeded.
					m_bOpen = true;
					
					try
					{
						iPowerStatus = CheckPowerStatus();
					}
					catch (System.Exception)
					{
						m_bOpen = bTemp;
						PortCloseImpl();
						throw;
					}
					
					// Only POWEROFF aborts the open. OFFLINE and the other states still let it
					// proceed.
					if (iPowerStatus == CommControlConst.PORT_POWER_POWEROFF)
					{
						m_bOpen = false;
						PortCloseImpl();
						ThrowCommException( CommControlConst.PORT_ERROR_BADPORT);
					}
					
					m_bOpen = bTemp;
					
					try
					{
						//ビュー固有の後処理を実装。
						InitializePortSetting();
					}
					catch  (CommControlException ex)
					{
						//後処理に失敗した場合はClose後、
						PortCloseImpl();
						//例外をThrowする。
						throw ex;
					}
				}
			}
			catch  (System.Exception ex)
			{
				// Every failure after the mutex was taken releases it, so a failed open does not
				// lock the port name for other users.
				m_objPortMutex.ReleaseMutex();
				throw ex;
			}
			
			// Set only after open, power check and port setup have all succeeded.
			m_bOpen = true;
		}
		
		
		/// <summary>
		/// ネイティブのポートのクローズを実行する。
		/// </summary>
		/// 
		/// <exception cref="CommControlException">PORTSTATE_NOT_OPEN：先に Open していない</exception>
		public override void PortClose()
		{
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
			// Cleared before the native close, so a concurrent caller's CheckOpenPort fails
			// instead of using a handle that is closing.
			m_bOpen = false;
			//ポートクローズ
			lock (m_objSyncObject)
			{
				PortCloseImpl();
			}
			
			// ReleaseMutex must run on the thread that opened the port, because a Mutex is owned
			// by a thread.
			m_objPortMutex.ReleaseMutex();
		}
		
		
		/// <summary>
		/// ポートの再接続
		/// </summary>
		/// <exception cref="CommControlException">PORTSTATE_NOT_OPEN：先に Open していない</exception>
		public override void PortReconnect()
		{
			
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
		}
		/// <summary>
		/// ポートをリセットする
		/// </summary>
		public override void PortReset()
		{
			CheckOpenPort();
		}
		#endregion
		
		#region Read/Write
		/// <summary>
		/// 指定したタイムアウト時間を超えない範囲で、指定したバイト数をポートに
		/// 出力する。
		/// </summary>
		/// 
		/// <param name="abyData">出力データ配列。</param>
		/// <param name="iOffset">出力する先頭位置。</param>
		/// <param name="iOutputLength">出力バイト数。</param>
		/// <param name="iTimeout">タイムアウト時間(Windows依存)。(ms単位)</param>
		/// 
		/// <exception cref="CommControlException">
		///		PORT_ERROR_WRITE：出力に失敗した場合
		///		PORT_ERROR_NOT_OPEN 先に Open していない
		/// </exception>
		/// <returns>実際に出力したデータ数。</returns>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			
			// CommonPortWrite validates offset, length and timeout itself. A timeout of zero is
			// allowed.
			CheckOpenPort();
			
			return CommonPortWrite(abyData, iOffset, iOutputLength, iTimeout);
		}
		
		
		/// <summary>
		/// 設定済みのタイムアウト時間で、指定したバイト数をポートに出力する。
		/// </summary>
		/// 
		/// <param name="abyData">出力データ配列。</param>
		/// <param name="iOffset">出力する先頭位置。</param>
		/// <param name="iOutputLength">出力バイト数。</param>
		/// <returns>実際に出力したデータ数。</returns>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			CheckOpenPort();
			
			return CommonPortWrite(abyData, iOffset, iOutputLength, m_iOutputTimeout);
		}
		
		
		/// <summary>
		/// Write処理共通実装部。
		/// </summary>
		/// 
		/// <param name="abyData">出力データ。</param>
		/// <param name="iOffset">出力開始位置。</param>
		/// <param name="iOutputLength">出力バイト数。</param>
		/// 
		/// <exception cref = "CommControlException">不正なパラメータを検出した場合</excetpion>
		/// <returns>実際に出力したデータ数。</returns>
		protected virtual int CommonPortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			// Validation happens before the lock. Writing zero bytes is rejected, and so are a
			// negative offset and a negative timeout.
			int iResult  = 0;
			
			if (abyData == null)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
			}
			
			//データの先頭位置が不正な場合
			if (iOffset < 0 || iOutputLength <= 0 || iTimeout < 0)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
			}
			
			//データ長が配列の長さを超える場合
			if (abyData.Length < iOffset + iOutputLength)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
			}

			lock (m_objSyncObject)
			{
				bool bTimeoutChanged;
				//タイムアウト時間を変更する必要の有無を示す変数。
				bTimeoutChanged = false;
				
				//プロパティに保持している時間が引数の時間と
				//同じならば変更する必要はない。
				if (iTimeout != m_iOutputTimeout)
				{
					
					SetCommunicationTimeout(iTimeout, m_iInputTimeout);
					
					//フラグを変更
					bTimeoutChanged = true;
				}
				
				try
				{
					iResult = PortWriteImpl(abyData, iOffset, iOutputLength);
				}
				finally
				{
					//タイムアウト時間を変更してたならば、
					//設定している時間に戻す。
					//タイムアウト変更中にCommControlExceptionが発生した場合は無視する。
					if (bTimeoutChanged)
					{
						try
						{
							// Restoring the stored timeouts is best-effort. A failure here is
							// swallowed so it cannot hide the outcome of the write.
							SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
						}
						catch  (CommControlException)
						{
						}
					}
				}
			}
			
			return iResult;
		}
		
		
		/// <summary>
		/// 指定したタイムアウト時間を超えない範囲で、指定したバイト数をポートから
		/// 入力する。
		/// </summary>
		/// 
		/// <param name="abyDataBuffer">入力バッファ。</param>
		/// <param name="iLength">入力バッファのサイズ。</param>
		/// <param name="iTimeout">タイムアウト時間。(ms単位)</param>
		/// 
		/// <exception cref="CommControlException">
		///			PORT_ERROR_READ：入力に失敗した場合
		///			PORT_ERROR_NOT_OPEN 先に Open していない
		///	</exception>
		/// <returns>実際に入力したデータ数。</returns>
		public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			//Read前にOpenされているか確認し、
			//されてない場合はエラーを発生する。
			CheckOpenPort();

			return CommonPortRead(abyDataBuffer, iLength, iTimeout);
		}
		
		
		/// <summary>
		/// 設定済みのタイムアウト時間で、指定したバイト数をポートから入力する。
		/// </summary>
		/// 
		/// <param name="abyDataBuffer">入力バッファ。</param>
		/// <param name="iLength">入力バッファのサイズ。</param>
		/// <returns>実際に入力したデータ数。</returns>
		public override int PortRead(byte[] abyDataBuffer, int iLength)
		{
			CheckOpenPort();

			return CommonPortRead(abyDataBuffer, iLength, m_iInputTimeout);
		}
		
		
		/// <summary>
		/// Read処理共通実装部。
		/// </summary>
		/// 
		/// <param name="abyDataBuffer">入力データ格納バッファ。</param>
		/// <param name="iLength">入力バッファのサイズ。</param>
		/// 
		/// <exception cref = "CommControlException">不正なパラメータを検出した場合</excetpion>
		/// <returns>実際に入力したデータ数。</returns>
		protected virtual int CommonPortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			int iResult = 0;
			
			//受信バッファがNULL、もしくは長さが1バイト未満の場合
			if (abyDataBuffer == null || iLength <= 0)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
			}
			
			//受信バッファが指定サイズより小さい場合
			if (abyDataBuffer.Length < iLength)
			{
				ThrowCommException(CommControlConst.PORT_ERROR_PARAM);
			}
			lock (m_objSyncObject)
			{
				bool bTimeoutChanged;
				//タイムアウト時間を変更する必要の有無を示す変数。
				bTimeoutChanged = false;
				
				//プロパティに保持している時間が引数の時間と
				//同じならば変更する必要はない。
				if (iTimeout != m_iInputTimeout)
				{
					// Only the input timeout changes. The output timeout stays as stored.
					SetCommunicationTimeout(m_iOutputTimeout, iTimeout);
					
					//フラグを変更
					bTimeoutChanged = true;
				}

				try
				{
					iResult = PortReadImpl(abyDataBuffer, iLength);
				}
				finally
				{
					//タイムアウト時間を変更してたならば、
					//設定している時間に戻す。
					//タイムアウト変更中にCommControlExceptionが発生した場合は無視する。
					if (bTimeoutChanged)
					{
						try
						{
							SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
						}
						catch  (CommControlException)
						{
						}
					}
				}
			}
			
			return iResult;
		}
		#endregion
		
		#region Etc
		/// <summary>
		/// 各ポートのバッファをクリアする
		/// </summary>
		/// 
		/// <param name="iClear">クリア内容指定(CommControlConst.OPTI_CLEARBUFFER_INPUT または CommControlConst.OPTI_CLEARBUFFER_OUTPUT)</param>
		/// <exception cref="CommControlException">初期化、PortOpenがされていない
		/// ポートのオープンに失敗したもしくはポートがオープンされていない。</exception>
		public override void  PortClear(int iClear)
		{

			// Apart from the open-state check, no buffer is cleared here.
			CheckOpenPort();
			
		}
		
		
		/// <summary>
		/// ポートに対して、固有の制御命令を送る。
		/// </summary>
		/// <param name="cis">コントロールストラクト。</param>
		/// <exception cref="CommControlException">初期化、PortOpenがされていない
		/// PORT_ERROR_PARAM：出力パラメータ不正のとき</exception>
		public override void  PortIoControl(CommonIOStruct cis)
		{
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
			//パラメータの確認
			if (cis == null)
			{
				ThrowCommException( CommControlConst.PORT_ERROR_PARAM);
			}
		}
		#endregion
		
		#region STATUS
		/// <summary>
		/// 接続確認処理。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ポートを閉じれなた場合。
		/// ポートのオープンに失敗したもしくはポートがオープンされていない。</excetpion>
		/// <returns>電源の状態。</returns>
		public override int CheckPowerStatus()
		{

			// Returns ONLINE or UNKNOWN at once. Otherwise it polls again up to
			// SP_GETSTATUS_RETRY_COUNT times and stops early as soon as ONLINE is seen.
			// m_iCurrentPowerState is updated on every path.
			CheckOpenPort();

			Object objMonitor;
			int iTemp;
			bool bInterrupted;
			long lStartTime;
			int i;

			// A private monitor is used only as an interruptible sleep. Nothing ever pulses it, so
			// every Wait runs for its full timeout.
			objMonitor = new object();
			iTemp = CommControlConst.PORT_POWER_UNKNOWN;
			bInterrupted = false;

			lock (m_objSyncObject)
			{
				lStartTime = System.DateTime.Now.Ticks;
				iTemp = CheckPowerStatusImpl();
				// Ticks are 100 ns units, so dividing by 10000 gives milliseconds. For example,
				// 250000 ticks is 25 ms.
				lStartTime = (System.DateTime.Now.Ticks - lStartTime) / 10000;

				if (iTemp == CommControlConst.PORT_POWER_POWEROFF)
				{
					// Once any probe reports POWEROFF, bInterrupted stays set until a later probe
					// returns ONLINE.
					bInterrupted = true;
				}

				if (iTemp == CommControlConst.PORT_POWER_ONLINE || iTemp == CommControlConst.PORT_POWER_UNKNOWN)
				{
					m_iCurrentPowerState = iTemp;
					return iTemp;
				}

				// リトライ回数分確認する
				for (i = 0; i < CommControlConst_Const.SP_GETSTATUS_RETRY_COUNT; i++)
				{
					try
					{
						lock (objMonitor)
						{
							// 指定した時間より IO にかかる時間が長い時は 指定時間 + IOにかかった時間待つ
							if (m_iCurrentPowerState == CommControlConst.PORT_POWER_POWEROFF && iTemp == CommControlConst.PORT_POWER_POWEROFF)
							{
								System.Threading.Monitor.Wait(objMonitor, (int) lStartTime);
							}
							else
							{
								System.Threading.Monitor.Wait(objMonitor, m_iOfflineRetryIntervalTime);
							}
						}
					}
					catch
					{
					}

					lStartTime = System.DateTime.Now.Ticks;
					iTemp = CheckPowerStatusImpl();
					lStartTime = (System.DateTime.Now.Ticks - lStartTime) / 10000;
					if (iTemp == CommControlConst.PORT_POWER_POWEROFF)
					{
						bInterrupted = true;
					}

					if (iTemp == CommControlConst.PORT_POWER_ONLINE)
					{
						bInterrupted = false;
						break;
					}
				}

			}

			// If a probe saw POWEROFF and that state was not yet recorded, POWEROFF is reported
			// even when the last probe returned something else, such as OFFLINE.
			if (bInterrupted && m_iCurrentPowerState != CommControlConst.PORT_POWER_POWEROFF)
			{
				m_iCurrentPowerState = CommControlConst.PORT_POWER_POWEROFF;
				iTemp = m_iCurrentPowerState;
			}
			else
			{
				m_iCurrentPowerState = iTemp;
			}

			return iTemp;
		}
		
		
		/// <summary>
		/// ポート状態確認。
		/// </summary>
		/// 
		/// <exception cref = "CommControlException">ドライバ取得、または取得したドライバの解析に失敗した場合
		/// ポートのオープンに失敗したもしくはポートがオープンされていない。</excetpion>
		/// <returns>接続している状態。</returns>
		public override int CheckPortStatus()
		{
			
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
			lock (m_objSyncObject)
			{
				return CheckPortStatusImpl();
			}
		}
		#endregion
		#region FLOW
		
		
		/// <summary>
		/// フロー制御変更処理。
		/// パラメータ例
		/// </summary>
		/// 
		/// <param name="iFlow">フロー制御。</param>
		/// 
		/// <exception cref = 'CommControlException' >不正なパラメータを検知した場合</excetpion>
		public override void  SetFlowType(int iFlow)
		{
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
			lock (m_objSyncObject)
			{
				SetFlowTypeImpl(iFlow);
			}
		}
		
		
		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// <returns>フロー制御</returns>
		public override int GetFlowType()
		{
			//Openされているか確認し、されてない場合はエラーを発生する。
			CheckOpenPort();
			
			lock (m_objSyncObject)
			{
				return GetFlowTypeImpl();
			}
		}
		#endregion
		
		#region CHECKABILITY
		/// <summary>
		/// ネゴシエーションパケットのかたちを求める 
		/// </summary>
		/// <returns>形をあらわす種類</returns>
		public override int GetCapPowerStatus()
		{
			//Initializeされているか確認し、されてない場合はエラーを発生する。
			CheckInitialize();
			
			return GetCapPowerStatusImpl();
		}

		/// <summary>
		/// フロー制御取得処理
		/// </summary>
		/// <returns>フロー制御</returns>
		public override int GetFlowControl()
		{
			CheckInitialize();

			return GetFlowControlImpl();
		}
		#endregion
		#endregion
	}
}
