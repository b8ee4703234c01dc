// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/PrinterResponseAnalyzer.cs).
using System;
using System.Collections;

using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	/// <summary>
	/// 受信データを解析し表す、プリンタレスポンスアナライザクラス。
	/// 
	/// <para>本クラスは、プリンタからのレスポンス解析をすることを目的とする。
	/// プリンタの能力・エラー等の状態把握の他に、プリンタからのレスポンス成否も解析する。
	/// また、解析したレスポンス情報により、プリンタ状態を管理するステート管理クラスを操作する。</para>
	///
	///
	/// @see BasePrinterResponseAnalyzer
	/// </summary>
	public class PrinterResponseAnalyzer : BasePrinterResponseAnalyzer
	{
		#region メンバ変数
		/// <summary>
		/// アプリケーションへの通知等を行う、プリンタ出力レスポンスクラス。
		/// </summary>
		protected BaseOutputResponse			m_OutputClass				= null;

		/// <summary>
		/// プリンタ状態を管理する、プリンタステートアナライザクラス。
		/// </summary>
		protected BaseStateAnalyzer				m_StateAnalyze				= null;

		/// <summary>
		/// 処理対象となるポートを管理するポートコントロールクラス。
		/// </summary>
		protected BasePortControl				m_PortControl				= null;
		/// <summary>
		/// 解析するレスポンス種別。
		/// </summary>
		protected int							m_iDataType					= 65536;

		/// <summary>
		/// レスポンスイベントを振る為のレスポンスリスナ。
		/// </summary>
		protected ArrayList						m_vResponseListener			= new ArrayList(0);

		/// <summary>
		/// レスポンスリスナごとの受信するレスポンス種別。
		/// </summary>
		protected Hashtable						m_hResponseListenerFlag		= new Hashtable(0);

		/// <summary>
		/// 定義のヘッダ種別。
		/// </summary>
		protected byte[]						m_abyResponseHeader			=	{ 59, 55, 61, 95, 91, 123, 63 };

		/// <summary>
		/// レスポンスと対になる定義。
		/// </summary>
		protected int[]							m_aiResponseConstant		=	{ 8, 256, 128, 512, 4096, 16384, 5632 };

		/// <summary>
		/// 電源状態用オブジェクト。
		/// </summary>
		protected object						m_objPowerState				= new object();


		/// <summary>
		/// このクラスで保持しているプリンタの電源状態。
		/// </summary>
		protected volatile int					m_iPowerState				= -1;
		/// <summary>
		/// 一時的に保持しているプリンタの電源状態。
		/// </summary>
		protected volatile int					m_iTempPowerState			= -1;

		/// <summary>
		/// 接続しているポートの種別。
		/// </summary>
		protected int							m_iPortType					= -1;

		/// <summary>
		/// 通知済みの電源状態種別。
		/// </summary>
		protected volatile int					m_iNotifiedType				= -1;

		/// <summary>
		/// 一時格納領域のデータ。
		/// </summary>
		protected byte[]						m_abyTempData				= new byte[0];
		/// <summary>
		/// スキャナのレスポンス判読用一時格納領域のデータ。
		/// </summary>
		protected byte[]						m_abyScanData				=	new byte[0];
		/// <summary>
		/// <para>電源OFFの通知をした回数。</para>
		/// <para>  0 : 一度も出力していない</para>
		/// <para>  1 : 通知している ENABLED</para>
		/// <para>アプリにレスポンスを通知すると、0に戻す</para>
		/// </summary>
		protected int							m_iPowerCounter				= 0;

		/// <summary>
		/// リアルタイムステータス転送機能で送られる16byteステータスレスポンスのビット定義(1バイト目)。
		/// </summary>
		protected int							m_iASB						= 0;
		/// <summary>
		/// リアルタイムステータス転送機能で送られる11byteステータスレスポンス(ストップビット付)のビット定義3バイト(偶数ページ：ページモード、奇数ページ：スタンダードモード)。
		/// </summary>
		protected int							m_iExtASB					= 0;
		/// <summary>
		/// リアルタイムステータス転送機能で送られる4byteインクレンダリングステータスレスポンスのビット定義。
		/// </summary>
		protected int							m_iInkASB					= 0;
		/// <summary>
		/// ステータス解析カウンタ。
		/// </summary>
		protected int							m_iDataCount				= 0;

		/// <summary>
		/// スキャナのレスポンスで使用するデータ長。
		/// </summary>
		protected int							m_iDataLength				= 0;

		/// <summary>
		/// 定義区間への進入状態。
		/// </summary>
		protected bool							m_bDataFlag					= false;
		/// <summary>
		/// ポートエラー発生状態。
		/// </summary>
		protected volatile bool					m_bPortErrorFlag			= false;
		/// <summary>
		/// 再度解析の必要性有無。
		/// </summary>
		protected bool							m_bReAnalyze				= false;

		/// <summary>
		/// スキャナの2バイト目のデータ受信状態。
		/// </summary>
		protected volatile bool					m_bInputWait				= false;
		/// <summary>
		/// スキャナのレスポンスのSもしくは?からのレスポンスの判読用フラグ
		/// </summary>
		protected bool							m_bScannerData				= false;
		/// <summary>
		/// スキャナのレスポンスに次のレスポンスのTimeoutを判断する時間
		/// </summary>
		protected long							m_lScanDataIntervalTime		= 0;

		/// <summary>
		/// プリンタレスポンスコンスタラクタ。
		/// </summary>
		public PrinterResponseAnalyzer()
		{
			// 処理なし
		}

		/// <summary>
		/// プリンタ状態を管理する接続を行う。
		/// </summary>
		/// <param name="stateAnalyze">
		/// プリンタ状態情報を管理するプリンタステートアナライザクラス。
		/// @see BaseStateAnalyzer
		/// </param>
		public virtual void SetStateAnalyze(BaseStateAnalyzer stateAnalyze)
		{
			// A power state seen before any state analyzer was attached is replayed once into the
			// first analyzer, so that analyzer starts from the last known state; later
			// replacements get no replay.
			if (m_StateAnalyze == null)
			{
				if (m_iTempPowerState != -1)
				{
					stateAnalyze.AnalyzePowerState(m_iTempPowerState);
				}
			}
			m_StateAnalyze = stateAnalyze;
		}

		/// <summary>
		/// アプリケーションへの通知等を管理する接続を行う。
		/// </summary>
		/// <param name="outputResponse">
		/// アプリケーションとの通知等を行う、プリンタ出力レスポンスクラス。
		/// @see BaseOutputResponse
		/// </param>
		public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputClass = outputResponse;
		}

		/// <summary>
		/// デバイスポートと接続する。
		/// &lt;P&gt;本処理は、受信データを解析することを目的とする。
		/// デバイスポートから転送されたデータの解析を行い、プリンタの状態を取得する処理である。&lt;/P&gt;
		/// </summary>
		/// <param name="portControl">
		/// 受信データを解析するの対象となるデバイスポートクラス。<br />
		/// nullが指定された場合は動作を保証しません。
		/// @see BasePortControl
		/// </param>
		public virtual void SetBasePortControl(BasePortControl portControl)
		{
			// A non-null port subscribes this object to its data, port and power events and
			// records its port type; null unsubscribes from the port held now, so the current port
			// must be set before null is passed.
			if (portControl != null)
			{
				// 引数のポートと接続
				portControl.DataEvent	+= new CommDataOccurred(CommDataOccurred);
				portControl.PortEvent	+= new CommPortOccurred(CommPortOccurred);
				portControl.PowerEvent	+= new CommPowerOccurred(CommPowerOccurred);
				this.m_iPortType = portControl.GetPortInitStruct().GetPortType();
			}
			else
			{
				m_PortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
				m_PortControl.PortEvent -= new CommPortOccurred(CommPortOccurred);
				m_PortControl.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
			}
			m_PortControl = portControl;
		}

		/// <summary>
		/// 設定された時間内にレスポンスが無かったかを調べる。
		/// </summary>
		/// <returns>
		/// レスポンス受信がタイムアウトしたならtrue
		/// </returns>
		public virtual bool IsTimeout()
		{
			bool bTimeout = false;
			// The four scanner-related data types are the only ones with an input wait; for these,
			// a wait whose deadline is past counts as a timeout and clears the wait and port-error
			// flags.
			if (m_iDataType == 2048
			 || m_iDataType == 32768
			 || m_iDataType == 5632
			 || m_iDataType == 512)
			{
				if(m_bInputWait == true){
					// Ticks divided by 10000 gives milliseconds, the same unit as the deadline set
					// after each data block.
					if (m_lScanDataIntervalTime < DateTime.Now.Ticks / 10000)
					{
						bTimeout = true;
						m_bInputWait = false;
						m_bPortErrorFlag = false;
					}
				}
			}
			return bTimeout;
		}
		#endregion

		#region 受信データ解析処理
		/// <summary>
		/// 一時格納領域のデータを返す。
		/// </summary>
		/// <remarks>
		/// 本メソッドは継承先クラスで主にデフォルトポートを操作する時に使用する。
		/// </remarks>
		/// <returns>
		/// 一時格納領域のデータ。
		/// </returns>
		protected virtual byte[] GetTempData()
		{
			return m_abyTempData;
		}
		/// <summary>
		/// 一時格納領域のデータ長を返す。
		/// </summary>
		/// <remarks>
		/// 本メソッドは継承先クラスで主にデフォルトポートを操作する時に使用する。
		/// </remarks>
		/// <returns>
		/// 一時格納領域のデータ長。
		/// </returns>
		protected virtual int GetTempDataSize()
		{
			return m_abyTempData.Length;
		}

		/// <summary>
		/// プリンタレスポンスリスナを設定する。
		/// </summary>
		/// <remarks>
		/// 本メソッドは継承先クラスで主にデフォルトポートを操作する時に使用する。
		/// </remarks>
		/// <param name="notifyPrinterResponse">
		/// 追加するレスポンスリスナ。
		/// </param>
		/// <param name="bPriority">
		/// 優先度指定（trueの場合リスナ奥のほうを処理する）
		/// </param>
		[Obsolete("jp.co.mivolix.upos.pntr.PrinterResponseAnalyzer.AddPrinterResponseListenerメソッドは推奨しません。AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority)で同等の機能を実現できます。", false)]
		public virtual void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, bool bPriority)
		{
			AddPrinterResponseListener(notifyPrinterResponse, -1, bPriority);
		}

		/// <summary>
		/// プリンタレスポンスリスナを設定する。
		/// </summary>
		/// <param name="notifyPrinterResponse">
		/// 追加するレスポンスリスナ。
		/// </param>
		/// <param name="iResponseType">
		/// リスナが受信するレスポンスの種類
		/// </param>
		/// <param name="bPriority">
		/// 優先度指定（trueの場合リスナ奥のほうを処理する）
		/// </param>
		public virtual void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority)
		{
			lock (m_vResponseListener)
			{
				// A listener already present is ignored, so its position and response-type mask
				// stay as first registered.
				if (!m_vResponseListener.Contains(notifyPrinterResponse))
				{
					int iResType = 0;
					switch (iResponseType)
					{
						default:
							iResType = iResponseType;
							break;
					}
					// Priority listeners go to the front of the list and are called before the
					// others for each event.
					if (bPriority == true)
					{
						m_vResponseListener.Insert(0, notifyPrinterResponse);
					}
					else
					{
						m_vResponseListener.Add(notifyPrinterResponse);
					}
					// The stored mask must cover every bit of an event type for the listener to
					// receive it; -1 has all bits set and so receives every type.
					m_hResponseListenerFlag[notifyPrinterResponse] = iResType;
				}
			}
		}


		/// <summary>
		/// プリンタレスポンスリスナを解除する。
		/// </summary>
		/// <remarks>
		/// 本メソッドは継承先クラスで主にデフォルトポートを操作する時に使用する。
		/// </remarks>
		/// <param name="objListener">
		/// 解除するレスポンスリスナ。
		/// </param>
		public virtual void RemovePrinterResponseListener(NotifyPrinterResponse objListener)
		{
			lock (m_vResponseListener)
			{
				if (m_vResponseListener.Contains(objListener) == true)
				{
					m_vResponseListener.Remove(objListener);
					// TrimToSize only drops spare capacity; listener order is kept.
					m_vResponseListener.TrimToSize();
					m_hResponseListenerFlag.Remove(objListener);
				}
			}
		}
		#endregion

		#region デバイス制御クラスイベント処理
		/// <summary>
		/// <para>プリンタレスポンス解析処理。</para>
		/// <para>本処理はポートクラスで受信通知があった場合に実行される。
		/// ポート側で受信通知の処理を呼び出している部分は、ポート側のインスタンスがスレッドを所有しているので、それに呼応する処理は同期の処理に実装している。
		/// ステート解析クラスの操作やリスナへの値渡しを行うポイントであるので、同期処理を設ける必要がなかった。</para>
		/// </summary>
		/// <param name="e">　通信に成功した結果のイベント発生時に引き渡される CommDataEventArgsクラス。</param>
		public virtual void CommDataOccurred(CommDataEvent e)
		{
			// A scanner response that was left unfinished for longer than its 1500 ms window is
			// dropped here, so bytes from a new block are read from the idle state rather than
			// appended to stale data.
			if (m_iDataType == 2048
			 || m_iDataType == 32768
			 || m_iDataType == 5632
			 || m_iDataType == 512)
			{
				m_bInputWait = false;
				if (m_lScanDataIntervalTime < DateTime.Now.Ticks / 10000)
				{
					m_iDataType = 65536;
					m_lScanDataIntervalTime = 0;
					ClearTempData();
					m_iDataCount = 0;
					m_bDataFlag = false;
				}
			}
			byte[] abyData = e.GetData();
			int iLength = abyData.Length;

			for (int i = 0; i < iLength; i++)
			{
				m_bReAnalyze = false;
				// 65536 is the idle state; the byte there picks a parser, and any other value
				// means a multi-byte response is in progress and the byte goes to the parser for
				// that response.
				switch (m_iDataType)
				{
					case 65536:
						m_iDataCount = 0;
						// Order matters: the header checks are tried in turn, and AnalyzeGSR is
						// last because its mask also accepts bytes the earlier parsers may claim.
						if (AnalyzeASB(abyData[i]) == true)
						{
							m_iDataType = 1;
						}
						else if (AnalyzeExtASB(abyData[i]) == true)
						{
							m_iDataType = 2;
						}
						else if (AnalyzeInkASB(abyData[i]) == true)
						{
							m_iDataType = 4;
						}
						else if (AnalyzeDefineHeader(abyData[i]) == true)
						{
							m_iDataType = GetDataType(abyData[i]);
						}
						else if (Analyze53Header(abyData[i]) == true)
						{
							m_iDataType = 2048;
						}
						else if (Analyze3FHeader(abyData[i]) == true)
						{
							m_iDataType = 32768;
						}
						else if (AnalyzeGSR(abyData[i]) == true)
						{
							m_iDataType = 65536;
						}
						else
						{
							// A byte that matches no header is still passed to listeners as a
							// single-byte event of the idle type.
							PrinterResponseEvent response = new PrinterResponseEvent(m_iDataType, abyData[i]);
							this.NotifyResponseEvent(response);
						}
						break;
					case 1:
						// ASBレスポンス解析処理
						if (AnalyzeASB(abyData[i]) == false)
						{
							m_iDataType = 65536;
							if (m_bReAnalyze)
							{
								// When an ASB sequence breaks, the breaking byte is read again
								// from the idle state, so it can start a new response instead of
								// being lost.
								i--;
							}
						}
						break;
					case 2:
						// 追加ASBレスポンス解析処理
						if (AnalyzeExtASB(abyData[i]) == false)
						{
							m_iDataType = 65536;
						}
						break;
					case 4:
						// インクレンダリングASBレスポンス解析処理
						if (AnalyzeInkASB(abyData[i]) == false)
						{
							m_iDataType = 65536;
						}
						break;
					case 2048:
						// スキャンードデータ受信レスポンス解析処理
						if (Analyze53Header(abyData[i]) == false)
						{
							m_iDataType = 65536;
						}
						break;
					case 5632:
						// スキャンピュースタートデータ解析処理
						if (Analyze3FHeader(abyData[i]) == false)
						{
							m_iDataType = 65536;
						}
						break;
					default:
						// 定義ヘッダ解析処理
						if (AnalyzeDefineHeader(abyData[i]) == false)
						{
							m_iDataType = 65536;
						}
						break;
				}
			}
			// While a scanner response is still open after the block, a deadline 1500 ms from now
			// is set; the next block or IsTimeout checks it.
			if (m_iDataType == 2048
			 || m_iDataType == 32768
			 || m_iDataType == 5632
			 || m_iDataType == 512)
			{
				m_lScanDataIntervalTime = DateTime.Now.Ticks / 10000 + 1500;
				m_bInputWait = true;
			}

		}

		/// <summary>
		/// ポートに申請中の要求が失敗していると通知されたときに呼び出される。
		/// </summary>
		/// <param name="e">
		/// 通信に失敗した結果のイベント発生時に引き渡される CommPortEventArgsクラス。
		/// @see jp.co.mivolix.pos.comm.v4_0001.CommPortEvent
		/// </param>
		public virtual void CommPortOccurred(CommPortEvent e)
		{
			// ポートエラー発生
			m_bPortErrorFlag = true;
		}
		/// <summary>
		/// 電源イベント待ち通知クラスから電源イベントが発生した場合に呼び出される。
		/// </summary>
		/// <param name="e">
		/// 電源イベント時に引き渡される CommPowerEventArgsクラス
		/// @see jp.co.mivolix.pos.comm.v4_0001.CommPowerEvent
		/// </param>
		public virtual void CommPowerOccurred(CommPowerEvent e)
		{
			lock(m_objPowerState)
			{
				int iTempPowerState = 0;

				// Port power codes map as: 4 gives 2002 and marks type 2 as notified; 0 and 2 give
				// 2001 and clear the notified type; 1 and 3 give 2003. Any other code passes 0.
				switch (e.GetPower())
				{
					case 4:
						iTempPowerState = 2002;
						m_iNotifiedType = 2;
						break;
					case 0:
					case 2:
						iTempPowerState = 2001;
						m_iNotifiedType = -1;
						break;
					case 1:
					case 3:
						iTempPowerState = 2003;
						break;
				}	
				this.AnalyzePowerState(iTempPowerState);
			}
		}
		
		/// <summary>
		/// ポートエラー状態解除処理。
		/// </summary>
		public virtual void ClearInputError()
		{
			m_bPortErrorFlag = false;
		}
		#endregion

		#region 各ヘッダ別レスポンス解析処理
		/// <summary>
		/// ASBレスポンス解析処理。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool AnalyzeASB(byte byData)
		{
			bool bReturnValue = false;

			switch(m_iDataCount)
			{
				case 0:
					// チェックビット
					m_iASB = 0;
					// The first ASB byte must match 16 under mask 147, and the three following
					// bytes must have the bits under mask 144 clear; four good bytes make one
					// 32-bit status.
					bReturnValue = (byData & 147) == 16;
					break;
				case 1:
				case 2:
				case 3:
					bReturnValue = (byData & 144) == 0;
					break;
			}
			if(bReturnValue == true)
			{
				// Bytes are shifted in from the top, so the first byte ends up in the high byte;
				// for example 0x14, 0x00, 0x00, 0x0F gives 0x1400000F.
				m_iASB <<= 8;
				m_iASB |= byData;
				m_iDataCount++;
			}
			else
			{
				m_bReAnalyze = true;
				m_iDataCount = 0;
			}
			if(m_iDataCount == 4)
			{
				int iASB = m_iASB;
				if(m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeASB(iASB);
				}

				if(m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(-1);
				}
				PrinterResponseEvent response = new PrinterResponseEvent(m_iDataType, iASB);
				this.NotifyResponseEvent(response);

				m_iASB = 0;
				m_iDataCount = 0;
				this.ClearTempData();
				// Returning false after a complete status takes the main loop back to idle without
				// a re-read, since m_bReAnalyze is still false.
				bReturnValue = false;
			}
			return bReturnValue;
		}

		/// <summary>
		/// 追加ASBレスポンス解析処理。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool AnalyzeExtASB(byte byData)
		{
			// Extended status is four bytes: 57, one byte with bit 64 set that holds the status,
			// 64, then 0.
			if(m_iDataCount == 0 && byData == 57)
			{
				m_iExtASB = 0;
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 1 && (byData & 64) == 64)
			{
				m_iExtASB = byData;
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 2 && byData == 64)
			{
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 3 && byData == 0)
			{
				// The status byte moves to the top byte of the int before it is passed on; for
				// example 0x41 becomes 0x41000000.
				m_iExtASB <<= 24;

				if(m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeExtASB(m_iExtASB);
				}

				if(m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(-1);
				}
				PrinterResponseEvent response = new PrinterResponseEvent(m_iDataType, m_iExtASB);
				this.NotifyResponseEvent(response);

				m_iExtASB = 0;
				m_iDataCount = 0;
				this.ClearTempData();
				return false;
			}

			m_bReAnalyze = true;
			m_iDataCount = 0;
			return false;
		}

		/// <summary>
		/// インクレンダリングASBレスポンス解析処理。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool AnalyzeInkASB(byte byData)
		{
			// Ink status is four bytes: 53, two bytes with bit 64 set that become the high and low
			// byte, then 0.
			if(m_iDataCount == 0 && byData == 53)
			{
				m_iInkASB = 0;
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 1 && (byData & 64) == 64)
			{
				m_iInkASB = byData;
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 2 && (byData & 64) == 64)
			{
				m_iInkASB <<= 8;
				m_iInkASB |= byData;
				m_iDataCount++;
				return true;
			}
			else if(m_iDataCount == 3 && byData == 0)
			{
				if(m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeInkASB(m_iInkASB);
				}
				PrinterResponseEvent response = new PrinterResponseEvent(m_iDataType, m_iInkASB);
				this.NotifyResponseEvent(response);

				m_iInkASB = 0;
				m_iDataCount = 0;
				this.ClearTempData();
				return false;
			}

			m_bReAnalyze = true;
			m_iDataCount = 0;
			return false;
		}

		/// <summary>
		/// 定義ヘッダ別レスポンス解析処理。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool AnalyzeDefineHeader(byte byData)
		{
			// A defined response runs from a header byte in m_abyResponseHeader up to and
			// including a 0 terminator; all bytes are collected in the temp buffer.
			if(m_bDataFlag == false)
			{
				if(!ConfirmHeaderType(byData))
				{
					return false;
				}

				this.ClearTempData();
				this.AddTempData(byData);

				m_bDataFlag = true;
				return true;
			}
			else if(m_bDataFlag == true
				 && byData == 0)
			{
				this.AddTempData(byData);
				byte[] abyResponseData = this.GetTempData();
				PrinterResponseEvent response = null;

				switch(abyResponseData[0])
				{
					case 59:
						AnalyzePower(abyResponseData);
						break;

					case 55:
						Analyze37Header(abyResponseData);
						break;

					case 95:
						Analyze5FHeader(abyResponseData);
						break;

					default:
						response = new PrinterResponseEvent(m_iDataType, abyResponseData);
						this.NotifyResponseEvent(response);
						break;
				}
				m_bDataFlag = false;
				this.ClearTempData();
				
				return false;
			}
			else if(m_bDataFlag == true)
			{
				// チェックビット判定
				if(m_iDataType == 256 || m_iDataType == 512)
				{
					int iDataCount = this.GetTempDataSize();
					// A byte with the high bit set (negative as a signed byte) drops the frame when it
					// comes second, or third after a 512 or 64 type.
					if((sbyte)byData < 0 && iDataCount == 1)
					{
						//2バイト目まで判定してから次の文字を入れる
						m_bDataFlag = false;
						this.ClearTempData();
						return false;
					}
					else if((sbyte)byData < 0 && iDataCount == 2)
					{
						int iType = DecodeData(this.GetTempData());
						if(iType == 512
						|| iType == 64)
						{
							m_bDataFlag = false;
							this.ClearTempData();
							return false;
						}
					}
				}
				this.AddTempData(byData);
				return true;
			}

			return false;
		}

		/// <summary>
		/// パワーレスポンス解析処理。
		/// </summary>
		/// <param name="abyData">
		///	受信データ
		/// </param>
		protected virtual void AnalyzePower(byte[] abyData)
		{
			lock (m_objPowerState)
			{
				int iTempPowerState = -1;

				// Only a three-byte power response, header, state byte and terminator, is read;
				// other lengths are ignored.
				if (abyData.Length != 3)
				{
					return;
				}

				// On port types 2, 3 and 5 the printer's own power replies are dropped, because
				// power there comes from the port's power events.
				if (m_iPortType == 2 ||
					m_iPortType == 3 ||
					m_iPortType == 5)
				{
					// 上位層でオフライン判定するインターフェースの場合は電源ON情報は破棄
					return;
				}

				if (abyData[1] == 48)
				{
					iTempPowerState = 2002;

					// A power-on reply marks type 1 as notified only if nothing was notified
					// before, so a type 2 set by a port power event is kept.
					if (m_iNotifiedType == -1)
					{
						m_iNotifiedType = 1;
					}

					if (m_iPortType == 1)
					{
						// RS232CのインターフェースのときはONLINEは無視
						return;
					}
				}
				else if (abyData[1] == 49)
				{
					if (m_iPortType == 6)
					{
						// USBのインターフェースのときはOFFは無視
						return;
					}

					// Power-off is passed on as 1, but not while type 2 is notified, so the port's
					// power event stays in charge.
					iTempPowerState = 1;
					if (m_iNotifiedType == 2)
					{
						return;
					}
				}
				else
				{
					return;
				}

				// 電源情報通知
				AnalyzePowerState(iTempPowerState);
			}
		}

		/// <summary>
		/// 電源情報解析処理
		/// </summary>
		/// <param name="iPowerState">電源取得情報</param>
		protected virtual void AnalyzePowerState(int iPowerState)
		{
			lock (m_objPowerState)
			{
				// TempPowerStateは非連続値防止のため、状態がONLINEでも保持する
				m_iTempPowerState = iPowerState;

				if (m_iPowerState != iPowerState)
				{
					// The state changes only while a state analyzer is attached; without one the
					// change is held in m_iTempPowerState and m_iPowerState is left as is.
					if (m_StateAnalyze != null)
					{
						switch (m_iPortType)
						{
							case 2:
							case 3:
							case 5:
							case 6:

								// When leaving 2002 on these port types, 1 is reported first, so
								// listeners see that transition before the new state.
								if (m_iPowerState == 2002
									&& iPowerState != 2002)
								{
									// OfflineレスポンスをPrinterに置き換える(ネットワーク経由)
									m_StateAnalyze.AnalyzePowerState(1);
									NotifyPowerState(1);
								}
								break;
							case 1:
								if(m_iNotifiedType == 2
									&& m_iPowerState == 2002
									&& iPowerState != 2002)
								{
									// OfflineレスポンスをPrinterに置き換える(シリアル)
									m_StateAnalyze.AnalyzePowerState(1);
									NotifyPowerState(1);
								}
								// On type 1, a 1 that comes just after 2001 is dropped and
								// m_iPowerState stays 2001.
								if (m_iPowerState == 2001
									&& iPowerState == 1)
								{
									// OFF通知後のREGULAR(Printer)はDrawerBusy要因のため通知しない
									return;
								}
								break;
						}

						m_StateAnalyze.AnalyzePowerState(iPowerState);
						m_iPowerState = iPowerState;
						NotifyPowerState(iPowerState);
					}
				}
			}
		}

		/// <summary>
		/// 電源レスポンス通知処理(Printer:1以外は0通知)
		/// </summary>
		/// <param name="iPowerState">電源取得情報</param>
		protected virtual void NotifyPowerState(int iPowerState)
		{
			int iType = 8;
			int iPowerCounter = 0;
			// Only 2002 and 1 reach the output class and raise the counter; other states are sent
			// with the counter unchanged.
			if (iPowerState == 2002 || iPowerState == 1)
			{
				// OutputResponseでの読み込みを抑え上位層に返らないように修正
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(iPowerState);
				}
				iPowerCounter = GetResetCounter(true);
			}
			else
			{
				iPowerCounter = GetResetCounter(false);
			}
			PrinterResponseEvent response = new PrinterResponseEvent(iType, iPowerState, iPowerCounter);
			this.NotifyResponseEvent(response);
		}

		/// <summary>
		/// シリアル番号レスポンス解析処理。
		/// </summary>
		/// <param name="abyData">
		///	受信データ
		/// </param>
		protected virtual void Analyze37Header(byte[] abyData)
		{
			if(abyData[1] == 34)
			{
				// Bytes 2 to 5 are read as base-93 digits offset by 32; the reply must be at least
				// six bytes long.
				int iSerialNo = ConvertProcessID(abyData);
				if(m_OutputClass != null)
				{
					m_OutputClass.NotifyID(iSerialNo);
				}
			}
			else if(abyData[1] == 84)
			{
				PrinterResponseEvent response = new PrinterResponseEvent(256, abyData);
				this.NotifyResponseEvent(response);
			}
			else if(abyData[1] == 92)
			{
				Analyze5FHeader(abyData);
			}
			else
			{
				if(m_StateAnalyze != null)
				{
					// If the state analyzer rejects this reply, it is dropped without a notice or
					// query event.
					try
					{
						m_StateAnalyze.Analyze37Header(abyData);
					}
					catch(Exception)
					{
						return;
					}
				}

				if((abyData[1] == 78) &&
					(m_OutputClass != null))
				{
					m_OutputClass.NotifyStateResponse(-1);
				}
				Analyze5FHeader(abyData);
			}

		}

		/// <summary>
		/// Query状態保持レスポンス解析処理。
		/// </summary>
		/// <param name="abyData">
		///	受信データ
		/// </param>
		protected virtual void Analyze5FHeader(byte[] abyData)
		{
			int iType = this.DecodeData(abyData);
			int iPortError = 0;
			if(m_bPortErrorFlag == true)
			{
				iPortError = 1;
				m_bPortErrorFlag = false;
			}
			PrinterResponseEvent response = new PrinterResponseEvent(iType, abyData, iPortError);
			this.NotifyResponseEvent(response);
		}

		/// <summary>
		/// スキャンデータレスポンス解析処理
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool Analyze53Header(byte byData)
		{
			if (m_bDataFlag == false && byData == 83)
			{
				this.AddTempData(byData);
				m_bDataFlag = true;
				m_iDataCount = 1;
				m_abyScanData = new byte[0];
				m_bScannerData = true;
				return true;
			}
			else if (m_bDataFlag == true)
			{
				if (m_bScannerData == false)
				{
					m_iDataCount++;
					if (m_iDataCount < 6)
					{
						this.AddTempData(byData);
					}
					else
					{
						// m_iDataLength is the little-endian value of bytes 3 and 4; for example
						// 0x05 and 0x01 give 261 payload bytes. This branch runs only while
						// m_bScannerData is false, and Analyze53Header sets that flag true when a
						// response starts.
						this.m_abyScanData[m_iDataCount - 6] = byData;
					}
					if (m_iDataCount == 5)
					{
						m_iDataLength = (this.GetTempData()[3] & 255) | ((this.GetTempData()[4] & 255) << 8);
						m_abyScanData = new byte[m_iDataLength];
					}
					if ((m_iDataCount - 5) == m_iDataLength)
					{
						this.AddTempData(m_abyScanData);
						int iPortError = 0;
						if (m_bPortErrorFlag == true)
						{
							iPortError = 1;
							m_bPortErrorFlag = false;
						}
						PrinterResponseEvent response = new PrinterResponseEvent(2048, this.GetTempData(), iPortError);
						this.NotifyResponseEvent(response);
						m_bDataFlag = false;
						m_iDataCount = 0;
						this.ClearTempData();
						m_abyScanData = new byte[0];
						return false;
					}
				}
				else
				{
					m_iDataCount++;
					if (m_iDataCount < 7)
					{
						this.AddTempData(byData);
					}
					else
					{
						this.m_abyScanData[m_iDataCount - 7] = byData;
					}
					if (m_iDataCount == 6)
					{
						// In the scanner form the length is in bytes 4 and 5, and the payload
						// starts after six header bytes.
						m_iDataLength = (this.GetTempData()[4] & 255) | ((this.GetTempData()[5] & 255) << 8);
						m_abyScanData = new byte[m_iDataLength];
					}
					if ((m_iDataCount - 6) == m_iDataLength)
					{
						this.AddTempData(byData);
						int iPortError = 0;
						if (m_bPortErrorFlag == true)
						{
							iPortError = 1;
							m_bPortErrorFlag = false;
						}
						PrinterResponseEvent response = new PrinterResponseEvent(32768, this.GetTempData(), iPortError);
						this.NotifyResponseEvent(response);
						m_bDataFlag = false;
						m_bScannerData = false;
						m_iDataCount = 0;
						this.ClearTempData();
						m_abyScanData = new byte[0];
						return false;
					}
					// スキャンデータが含まれている場合はデータを取得するまで一時格納領域切り替え
					if (m_iDataCount > 6)
					{
						this.AddTempData(byData);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// スキャンピュースタートレスポンス解析処理
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool Analyze3FHeader(byte byData)
		{
			// A 63 header opens a fixed four-byte response, sent to listeners once the fourth byte
			// arrives.
			if (m_bDataFlag == false && byData == 63)
			{
				this.AddTempData(byData);
				m_bDataFlag = true;
				m_iDataCount = 1;
				m_abyScanData = new byte[0];
				return true;
			}
			else if (m_bDataFlag == true)
			{
				m_iDataCount++;
				if (m_iDataCount < 5)
				{
					this.AddTempData(byData);
				}
				else
				{
					this.m_abyScanData[m_iDataCount - 5] = byData;
				}
				if (m_iDataCount == 4)
				{
					int iPortError = 0;
					if (m_bPortErrorFlag == true)
					{
						iPortError = 1;
						m_bPortErrorFlag = false;
					}
					PrinterResponseEvent response = new PrinterResponseEvent(5632, this.GetTempData(), iPortError);
					this.NotifyResponseEvent(response);
					m_bDataFlag = false;
					m_iDataCount = 0;
					this.ClearTempData();
					m_abyScanData = new byte[0];
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// GSRレスポンス解析処理。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		/// </param>
		/// <returns>
		/// <para>true : 受信ヘッダの特定一時終了</para>
		/// <para>false : 受信ヘッダの特定終了</para>
		/// </returns>
		protected virtual bool AnalyzeGSR(byte byData)
		{
			// Any byte with the bits under mask 144 clear is a one-byte status; listeners get it
			// as type 32, and the output class gets ID 0.
			if ((byData & 144) == 0)
			{
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyID(0);
				}
				PrinterResponseEvent response = new PrinterResponseEvent(32, byData);
				this.NotifyResponseEvent(response);
				return true;
			}
			return false;
		}


		/// <summary>
		/// 受信データ解析処理(Printerのみを想定)
		/// </summary>
		/// <param name="abyData">
		///	受信データ
		///	</param>
		/// <returns>
		///	解析結果 
		///	</returns>
		protected virtual int DecodeData(byte[] abyData)
		{
			// 512 is returned for replies shorter than two bytes and for 95 headers; otherwise the
			// second byte picks the type, and unlisted codes give 64.
			int iReturnValue = 512;
			if(abyData.Length < 2)
			{
				return iReturnValue;
			}
			if (abyData[0] == 95)
			{
				return iReturnValue;
			}

			switch(abyData[1])
			{
				case 42:
				case 63:
					iReturnValue = 8192;
					break;
				case 34:
				case 35:
				case 36:
				case 37:
					iReturnValue = 64;
					break;
				case 58:
				case 59:
				case 60:
				case 61:
				case 62:
				case 64:
				case 65:
				case 117:
				case 118:
					iReturnValue = 1024;
					break;
				case 116:
					iReturnValue = 2048;
					break;
				case 92:
					iReturnValue = 90112;
					break;
				default:
					iReturnValue = 64;
					break;
			}

			return iReturnValue;
		}

		/// <summary>
		///	ヘッダーに合致するかを判定する。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		///	</param>
		/// <returns>
		///	定義のヘッダに合致する場合true、それ以外はfalse。
		/// </returns>
		protected virtual bool ConfirmHeaderType(byte byData)
		{
			bool iReturnValue = false;
			for(int i = 0, iMaxCount = m_abyResponseHeader.Length; i < iMaxCount; i++)
			{
				if(m_abyResponseHeader[i] == byData)
				{
					iReturnValue = true;
					break;
				}
			}
			return iReturnValue;
		}

		/// <summary>
		///	ヘッダーからデータタイプを取得する。
		/// </summary>
		/// <param name="byData">
		///	受信データ
		///	</param>
		/// <returns>
		///	Type値。ヘッダーが定義外の場合"-1"コードを返す。<br>
		/// <br>
		///	－定　数－　　　　　　　　　　－　概　　要　－ <br>
		/// PRN_RESPONSE_ASB PRN_RESPONSE_ASB_REGINFO ASBレスポンス<br>
		/// PRN_RESPONSE_DLE_EOT_1 リアルタイムステータスレスポンス<br>
		/// PRN_RESPONSE_DLE_EOT_2 リアルタイムステータスレスポンス<br>
		/// PRN_RESPONSE_QUERY_INFO リアルタイムステータスレスポンス<br>
		/// PRN_RESPONSE_POWER_STATE リアルタイムステータスレスポンス<br>
		/// PRN_RESPONSE_ASB_INIT 初期化ステータス　<br>
		///	その他：　未定義不明レスポンス
		/// </returns>
		protected virtual int GetDataType(byte byData)
		{
			int iDataType = -1;
			for(int i = 0, iMaxCount = m_abyResponseHeader.Length; i < iMaxCount; i++)
			{
				if(m_abyResponseHeader[i] == byData)
				{
					// The header and constant tables line up by index, so an entry added to one
					// needs an entry at the same place in the other.
					iDataType = m_aiResponseConstant[i];
					break;
				}
			}
			return iDataType;
		}

		/// <summary>
		/// プリンタレスポンスイベントを、プリンタレスポンスリスナに通知するため
		/// プリンタレスポンスリスナを参照する。
		/// </summary>
		/// <param name="e">
		/// プリンタレスポンスイベントを引き渡すプリンタレスポンスイベントクラスインスタンス。
		/// @see PrinterResponseEvent
		/// </param>
		protected virtual void NotifyResponseEvent(PrinterResponseEvent e)
		{
			// Listeners run under the list lock, so a listener that adds or removes listeners from
			// another thread will wait until dispatch ends.
			lock(m_vResponseListener)
			{
				int iType = e.GetResponseType();
				int iListnerCount = m_vResponseListener.Count;
				object objListener = null;
				for(int i = 0; i < iListnerCount; i++)
				{
					objListener = m_vResponseListener[i];
					if(((int)m_hResponseListenerFlag[objListener] & iType) == iType)
					{
						((NotifyPrinterResponse)m_vResponseListener[i])(e);
					}
				}
			}
		}

		/// <summary>
		/// リスナのインスタンスに電源情報を送信する
		/// </summary>
		/// <param name="objResponse">レスポンス受け取りクラス</param>
		public virtual void FirePowerEvent(NotifyPrinterResponse objResponse)
		{
			// 初回取得用にPowerOnレスポンスを発行する。
			// 初回はClaim時に取得するが、OPOSのClaimであり通知に間に合わないことがある。
			// OPOSの仕様を勘案して通知する方針。
			PrinterResponseEvent response = new PrinterResponseEvent(8, 1, GetResetCounter(true));
			// The listener is called straight away with a power-on event of 1, and the shared
			// counter goes up.
			objResponse.Invoke(response);
		}

		/// <summary>
		/// オフラインの連続通知カウンタを返す。
		/// </summary>
		/// <param name="bCounterFlag">通知カウンタの値を増加させたいときはtrueを指定する。</param>
		/// <returns>
		///	<para>  0 : オフラインの直前にオフラインを通知していない</para>
		///	<para>  1 : オフラインの直前にオフラインを通知した</para>
		///	<para>※ただしEpsonIOモジュールがオフラインを通知した場合に限る</para>
		/// </returns>
		protected virtual int GetResetCounter(bool bCounterFlag)
		{
			if (bCounterFlag)
			{
 				// The counter only grows here; only SetPowerCounter sets it back.
 				m_iPowerCounter++;
			}
			return m_iPowerCounter;
		}

		/// <summary>
		/// オフラインの通知カウンタを設定する
		/// </summary>
		/// <param name="iPowerCounter">設定する値</param>
		public void SetPowerCounter(int iPowerCounter)
		{
			m_iPowerCounter = iPowerCounter;
		}

		/// <summary>
		/// ID変換処理
		/// </summary>
		/// <param name="abyData">変換対象データ</param>
		protected virtual int ConvertProcessID(byte[] abyData)
		{
			int iValue = 0;
			for(int i=2 ; i < 6 ; i++)
			{
				iValue = (iValue * 93) + (abyData[i] - 32);
			}
			return iValue;
		}

		/// <summary>
		/// 一時格納領域にデータを追加
		/// </summary>
		/// <param name="byData">追加データ</param> 
		protected virtual void AddTempData(byte byData)
		{
			// Each call copies into a new array one byte longer, so building n bytes costs O(n²)
			// copies.
			int iIndex = m_abyTempData.Length;
			byte[] byResult = new byte[iIndex + 1];
			Array.Copy(m_abyTempData, 0, byResult, 0, iIndex);
			byResult[iIndex] = byData;
			m_abyTempData = byResult;
		}

		/// <summary>
		/// 一時格納領域にデータを追加
		/// </summary>
		/// <param name="abyData">追加データ</param> 
		protected virtual void AddTempData(byte[] abyData)
		{
			int iIndex = m_abyTempData.Length;
			int iIndex2 = abyData.Length;
			byte[] byResult = new byte[iIndex + iIndex2];
			Array.Copy(m_abyTempData, 0, byResult, 0, iIndex);
			Array.Copy(abyData, 0, byResult, iIndex, iIndex2);
			m_abyTempData = byResult;
		}

		/// <summary>
		/// 一時格納領域データをクリア
		/// </summary>
		protected virtual void ClearTempData()
		{
			// Callers keep a non-null, empty buffer after clearing, so length checks need no null
			// test.
			m_abyTempData = null;
			m_abyTempData = new byte[0];
		}
		#endregion
	}
}
