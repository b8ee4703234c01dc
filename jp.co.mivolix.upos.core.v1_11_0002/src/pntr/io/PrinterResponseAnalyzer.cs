/*
 * Turns the byte stream from a printer port into typed response events and passes them to
 * registered listeners. SetBasePortControl subscribes the data, port and power handlers.
 * CommDataOccurred then feeds each received byte into a state machine keyed by m_iDataType: in the
 * OTHER state it tries each format recognizer in a fixed order, and the recognizer that matches
 * keeps taking bytes until it returns false. The recognizers share m_iDataCount, m_bDataFlag and
 * the m_abyTempData buffer, so each one resets them when a frame ends or fails. Completed frames
 * go to the state analyzer, to the output class and to NotifyResponseEvent, which calls every
 * listener whose type mask covers the event type. Power changes from port events and from in-band
 * frames both go through AnalyzePowerState under a lock.
 */
using System;
using System.Collections;

using ListenerClass = System.Collections.ArrayList;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using CommPortEvent = jp.co.mivolix.pos.comm.v3_0001.CommPortEvent;
using CommDataEvent = jp.co.mivolix.pos.comm.v3_0001.CommDataEvent;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// レスポンス解析クラス
	/// </summary>
	public class PrinterResponseAnalyzer : BasePrinterResponseAnalyzer
	{
		/// <summary> レスポンスの解析で使用するリスナー </summary>
		protected ListenerClass m_vResponseListener = new ListenerClass(0);
		/// <summary> 解析を行うLib側のクラスの参照 </summary>
		protected BaseOutputResponse m_OutputClass = null;
		/// <summary> レスポンスの解析で使用するリスナーの戻しフラグ </summary>
		protected Hashtable m_hResponseListenerFlag = new Hashtable(0);
		/// <summary> 状態解析クラスの参照 </summary>
		protected BaseStateAnalyzer m_StateAnalyze = null;
		/// <summary> ポート制御クラスの参照 </summary>
		protected jp.co.mivolix.pos.comm.v3_0001.BasePortControl m_PortControl = null;

		/// <summary> レスポンスのヘッダ部　ESC:=%?[{</summary>
		protected byte[] m_abyResponseHeader = { 0x3B, 0x37, 0x3D, 0x5F, 0x5B, 0x7B };
		/// <summary> 解析に使用する定数 </summary>
		protected int[] m_aiResponseConstant = { 8, 256, 128, 512, 4096, 16384 };
		/// <summary> 解析を実施するタイミングを取得するフラグ </summary>
		protected bool m_bDataFlag = false;
		/// <summary> 解析を再度実施するフラグ </summary>
		protected bool m_bReAnalyze = false;
		/// <summary> 通信の電源イベントの回数を取得・設定する。 </summary>
		protected int m_iPowerCounter = 0;
		/// <summary> ASB(リアルタイム応答)の値を保持する </summary>
		protected int m_iASB = 0;
		/// <summary> ASB(拡張リアルタイム応答)の値を保持する </summary>
		protected int m_iExtASB = 0;
		/// <summary> Ink-ASB(リアルタイム応答)の値を保持する </summary>
		protected int m_iInkASB = 0;
		/// <summary> 複数あるフォーマットを判断するための値 </summary>
		protected int m_iDataType = PrinterResponseType.OTHER;
		/// <summary> データ解析の際のカウンタ </summary>
		protected int m_iDataCount = 0;
		/// <summary> スキャン受信データの長さ</summary>
		protected int m_iDataLength = 0;

		/// <summary> プリンタのカバー開閉状態を保持する </summary>
		protected volatile int m_iPowerState = -1;

		/// <summary>
		/// Last power state passed to AnalyzePowerState. It is recorded even while no state
		/// analyzer is set, so SetStateAnalyze can replay it. -1 means none has been seen.
		/// </summary>
		protected volatile int m_iTempPowerState = -1;
		/// <summary> レスポンス解析のデータを仮に格納する配列 </summary>
		protected byte[] m_abyTempData = new byte[0];
		/// <summary> スキャン受信データ </summary>
		protected byte[] m_abyScanData = new byte[0];

		/// <summary> 入力待ち用のタイムアウト値（ミリ秒単位）</summary>
		protected long m_lScanDataIntervalTime = 0;
		/// <summary> データパケットの途中でポートエラーが発生しているかのフラグ  TRUE=エラー発生</summary>
		protected volatile bool m_bPortErrorFlag = false;
		/// <summary> 入力が終わっているかどうかのフラグ  TRUE=未終了</summary>
		protected volatile bool m_bInputWait = false;

		/// <summary> 電源状態解析の排他用オブジェクト </summary>
		protected object m_objPowerState = new object();

		/// <summary>
		/// Port type read from the port's init struct in SetBasePortControl, and -1 until a port is
		/// set. Types 2, 3 and 5 skip in-band power frames in AnalyzePower, and type 1 follows its
		/// own rules in AnalyzePowerState.
		/// </summary>
		protected int m_iPortType = -1;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrinterResponseAnalyzer() : base()
		{
		}


		#region メソッド

		#region 状態解析

		/// <summary>
		/// 状態解析クラスのセット
		/// </summary>
		/// <param name="stateAnalyze">状態解析クラスインスタンス</param>
		public virtual void SetStateAnalyze(BaseStateAnalyzer stateAnalyze)
		{
			// Replays a power state that arrived before any analyzer was attached. This happens
			// only when the first analyzer is set; replacing an existing analyzer does not replay.
			if (m_StateAnalyze == null && m_iTempPowerState != -1)
			{
				stateAnalyze.AnalyzePowerState(m_iTempPowerState);
			}
			m_StateAnalyze = stateAnalyze;
		}
		#endregion

		#region プリンタ応答

		/// <summary>
		/// プリンタの応答を受取るクラスのセット
		/// </summary>
		/// <param name="outputResponse">プリンタの応答を受取るクラスインスタンス</param>
		public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputClass = outputResponse;
			return;
		}
		#endregion

		#region ポート制御クラスのセット


		/// <summary>
		/// プリンタの応答を受取るクラスのセット
		/// </summary>
		/// <param name="portControl">プリンタの応答を受取るクラスインスタンス</param>
		public virtual void SetBasePortControl(BasePortControl portControl)
		{
			if (portControl != null)
			{
				// After this subscription, all incoming bytes, port errors and power changes from
				// the port reach this analyzer.
				portControl.DataEvent += new CommDataOccurred(CommDataOccurred);
				portControl.PortEvent += new CommPortOccurred(CommPortOccurred);
				portControl.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
				m_iPortType = portControl.GetPortInitStruct().GetPortType();
			}
			else
			{
				// Passing null detaches from the previously set port. A new delegate built from
				// the same method removes the earlier subscription, because delegate equality
				// compares target and method.
				m_PortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
				m_PortControl.PortEvent -= new CommPortOccurred(CommPortOccurred);
				m_PortControl.PowerEvent -= new jp.co.mivolix.pos.comm.v3_0001.CommPowerOccurred(CommPowerOccurred);
			}
			this.m_PortControl = portControl;
			return;
		}
		#endregion

		#region 非同期送信時用のタイムアウト確認

		/// <summary>
		/// 非同期送信時用のタイムアウトの確認
		/// </summary>
		/// <returns>true=タイムアウト false=タイムアウトでない</returns>
		public virtual bool IsTimeout()
		{
			bool bTimeout = false;
			// Only input-type responses can time out; every other type returns false.
			if (m_iDataType == PrinterResponseType.INPUT || m_iDataType == PrinterResponseType.INPUT_SCAN)
			{
				//入力待ち時は更新が無くても一定時間で取り込みを抜ける
				if (m_bInputWait)
				{
					// m_lScanDataIntervalTime is in milliseconds (Ticks / 10000) and is set 1500
					// ms ahead after each input chunk. This fires once 1.5 s pass with no new
					// data.
					if (m_lScanDataIntervalTime < DateTime.Now.Ticks / 10000)
					{
						bTimeout = true;
						// Clearing the wait flag makes later calls return false until more input
						// data arrives and re-arms it.
						m_bInputWait = false;
						m_bPortErrorFlag = false;
					}
				}
			}
			return bTimeout;
		}

		#endregion

		#region テンポラリーデータの取得

		/// <summary>
		/// 仮レスポンスデータの取り出し
		/// </summary>
		/// <returns>仮レスポンスデータ</returns>
		protected virtual byte[] GetTempData()
		{
			// Returns the live buffer rather than a copy. Appends replace the array instead of
			// changing it, so a fetched array keeps its contents.
			return m_abyTempData;
		}

		#endregion

		#region テンポラリーデータのサイズ取得

		/// <summary>
		/// 仮レスポンスデータのデータ数を取得
		/// </summary>
		/// <returns>仮レスポンスデータのデータ数</returns>
		protected virtual int GetTempDataSize()
		{
			return m_abyTempData.Length;
		}
		#endregion

		#region プリンタの応答を待つためのリスナー

		#region 無効化

		/// <summary>
		/// （無効）プリンタレスポンスを待つリスナーの追加
		/// </summary>
		/// <param name="notifyPrinterResponse">プリンタレスポンスを通知するC#LibのInvokeインスタンス</param>
		/// <param name="bPriority">true=優先的に受付　false=後から受付</param>
		public virtual void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, bool bPriority)
		{
			// 全てのレスポンスの通知
			AddPrinterResponseListener(notifyPrinterResponse, -1, bPriority);

			return;
		}
		#endregion

		#region 有効化

		/// <summary>
		/// プリンタレスポンスを待つリスナーの追加
		/// </summary>
		/// <param name="notifyPrinterResponse">プリンタレスポンスを通知するC#LibのInvokeインスタンス</param>
		/// <param name="iResponseType">通知するレスポンスの区分</param>
		/// <param name="bPriority">true=優先的に受付　false=後から受付</param>
		public virtual void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority)
		{
			//追加処理
			lock (m_vResponseListener)
			{
				int iType = iResponseType;
				if (bPriority)
				{
					// Priority listeners are put at the front, so NotifyResponseEvent calls them
					// before earlier-registered ones.
					m_vResponseListener.Insert(0, notifyPrinterResponse);
				}
				else
				{
					m_vResponseListener.Add(notifyPrinterResponse);
				}
				// The mask is keyed by the delegate. Adding an equal delegate twice puts it in the
				// list twice, while the hashtable keeps only the latest mask.
				m_hResponseListenerFlag[notifyPrinterResponse] = iType;
			}
			return;
		}
		#endregion

		#region プリンタレスポンスを待つリスナーの削除

		/// <summary>
		/// プリンタレスポンスを待つリスナーの削除
		/// </summary>
		/// <param name="objListener">インスタンスをキャストしたもの</param>
		public virtual void RemovePrinterResponseListener(NotifyPrinterResponse objListener)
		{
			lock (m_vResponseListener)
			{
				// Remove takes out only the first matching entry; TrimToSize then shrinks the
				// capacity to the count.
				if (m_vResponseListener.Contains(objListener))
				{
					m_vResponseListener.Remove(objListener);
					m_vResponseListener.TrimToSize();
					m_hResponseListenerFlag.Remove(objListener);
				}
			}
			return;
		}
		#endregion

		#endregion

		#region 上位との通信

		#region Dataイベント

		/// <summary>
		/// Dataイベントの処理
		/// </summary>
		/// <param name="e">Dataイベント情報</param>
		public virtual void CommDataOccurred(CommDataEvent e)
		{
			//リアルタイムのスキャンなど時間があく可能性がある応答の処理
			if (m_iDataType == PrinterResponseType.INPUT || m_iDataType == PrinterResponseType.INPUT_SCAN)
			{
				// Any new data ends the wait that the previous input chunk started.
				m_bInputWait = false;
				// If the 1.5 s deadline has passed, the partial input frame is dropped and parsing
				// restarts from detection. For example, a chunk at t=10000 ms sets the deadline to
				// 11500, and data arriving at 12000 resets the state.
				if (m_lScanDataIntervalTime < DateTime.Now.Ticks / 10000)
				{
					m_iDataType = PrinterResponseType.OTHER;
					m_lScanDataIntervalTime = 0;
					ClearTempData();
					m_iDataCount = 0;
					m_bDataFlag = false;
				}
			}

			//バイトからバイト配列に変換
			byte[] abyData = e.GetData();
			// Each byte goes to the recognizer for the current m_iDataType. When that recognizer
			// returns false, the type drops back to OTHER and the next byte starts detection
			// again.
			for (int i = 0; i < abyData.Length; i++)
			{
				// Cleared for each byte, so only a failure on this byte can ask for it to be read
				// again.
				m_bReAnalyze = false;
				switch (m_iDataType)
				{
					case PrinterResponseType.ASB:
						if (!AnalyzeASB(abyData[i]))
						{
							m_iDataType = PrinterResponseType.OTHER;
							if (m_bReAnalyze)
							{
								// When ASB matching fails partway through, the same byte is
								// examined again in the OTHER state so it can start a different
								// response. For example, a fourth byte with 0x80 set ends the ASB
								// attempt and is retried as a possible header.
								i--;
							}
						}
						break;
					case PrinterResponseType.EXT_ASB:
						if (!AnalyzeExtASB(abyData[i]))
						{
							// Unlike the ASB case, a byte that breaks an extended ASB or Ink-ASB
							// frame is not read again; it is dropped.
							m_iDataType = PrinterResponseType.OTHER;
						}
						break;
					//Ink-ASB(リアルタイム応答)
					case PrinterResponseType.INK_ASB:
						if (!AnalyzeInkASB(abyData[i]))
						{
							m_iDataType = PrinterResponseType.OTHER;
						}
						break;

					//リアルタイムのスキャン
					case PrinterResponseType.INPUT_SCAN:
						if (!Analyze53Header(abyData[i]))
						{
							m_iDataType = PrinterResponseType.OTHER;
						}
						break;

					//リアルタイムのスキャンではない応答か判定中の時
					//判定＆解析形成中の時
					case PrinterResponseType.OTHER:
						// Every detection attempt starts at count 0. The recognizers are tried in
						// this order, so a byte claimed by an earlier one is not offered to later
						// ones. For example, 0x10 passes the ASB first-byte test ((0x10 & 0x93) ==
						// 0x10).
						m_iDataCount = 0;
						if (AnalyzeASB(abyData[i]))
						{
							m_iDataType = PrinterResponseType.ASB;
						}
						else if (AnalyzeExtASB(abyData[i]))
						{
							m_iDataType = PrinterResponseType.EXT_ASB;
						}
						else if (AnalyzeInkASB(abyData[i]))
						{
							m_iDataType = PrinterResponseType.INK_ASB;
						}
						else if (AnalyzeDefineHeader(abyData[i]))
						{
							// GetDataType maps the header byte to the constant at the same index
							// in m_aiResponseConstant; for example, 0x37 is at index 1 and gives
							// 256.
							m_iDataType = GetDataType(abyData[i]);
						}
						else if (Analyze53Header(abyData[i]))
						{
							m_iDataType = PrinterResponseType.INPUT_SCAN;
						}
						else if (AnalyzeGSR(abyData[i]))
						{
							m_iDataType = PrinterResponseType.OTHER;
						}
						else
						{
						    // Bytes that no recognizer accepts are passed to listeners as
						    // single-byte events of type OTHER.
						    PrinterResponseEvent objEvent = new PrinterResponseEvent(m_iDataType, abyData[i]);
							NotifyResponseEvent(objEvent);
						}
						break;

					//定義フォーマットのレスポンスの場合
					default:
						//判定失敗の場合OTHER　OTHERからはじめの文字の判定に戻る
						if (!AnalyzeDefineHeader(abyData[i]))
						{
							// A frame opened by a header byte stays here until its 0x00
							// terminator. AnalyzeDefineHeader then returns false and detection
							// resumes.
							m_iDataType = PrinterResponseType.OTHER;
						}
						break;
				}
			}

			//リアルタイムのスキャンの場合,スキャン終了から1.5秒後にOTHERに移行
			if (m_iDataType == PrinterResponseType.INPUT || m_iDataType == PrinterResponseType.INPUT_SCAN)
			{
				// Arms the 1.5 s input deadline that IsTimeout and the next CommDataOccurred
				// check.
				m_lScanDataIntervalTime = DateTime.Now.Ticks / 10000 + 1500;
				m_bInputWait = true;
			}

			return;

		}
		#endregion

		#region Portイベント
		/// <summary>
		/// Portイベントの処理
		/// </summary>
		/// <param name="e">Portイベント情報</param>
		public virtual void CommPortOccurred(CommPortEvent e)
		{
			//データ取り込み通知
			//当クラスの通信の中でポートエラーが発生した場合
			m_bPortErrorFlag = true;

			return;

		}
		#endregion

		/// <summary>
		/// Set to 2 when the port power event reports code 4, set to 1 when an in-band frame
		/// reports 2002 while it is -1, and reset to -1 by power codes 0 and 2. AnalyzePower and
		/// AnalyzePowerState use it to decide which source's report counts.
		/// </summary>
		protected volatile int m_iNotifiedType = -1;

		#region Powerイベント
		/// <summary>
		/// Powerイベントの処理
		/// </summary>
		/// <param name="e">Powerイベント情報</param>
		public virtual void CommPowerOccurred(CommPowerEvent e)
		{

			int iPowerState = 0;
			// Port power codes are mapped to the state values that in-band frames also use: 4
			// gives 2002, 0 and 2 give 2001, and 1 and 3 give 2003. Any other code leaves 0, which
			// is still passed to AnalyzePowerState.
			switch (e.GetPower())
			{
				case 4:
					iPowerState = 2002;
					m_iNotifiedType = 2;
					break;
				case 0:
				case 2:
					iPowerState = 2001;
					m_iNotifiedType = -1;
					break;
				case 1:
				case 3:
					iPowerState = 2003;
					break;
			}
			AnalyzePowerState(iPowerState);
			return;

		}
		#endregion

		#region 入力エラー状態のクリア

		/// <summary>
		/// 入力エラー状態のクリア
		/// </summary>
		public virtual void ClearInputError()
		{
			// Drops a pending port-error mark, so the next input frame is reported with flag 0.
			m_bPortErrorFlag = false;
		}
		#endregion

		#region ASBの解析

		/// <summary>
		/// ASBの解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=ASB解析終了</returns>
		protected virtual bool AnalyzeASB(byte byData)
		{
			// Builds a four-byte ASB value one byte at a time, with the first byte ending up
			// highest. Byte 0 must satisfy (b & 0x93) == 0x10, and bytes 1 to 3 must have bits
			// 0x80 and 0x10 clear.
			bool bNext = false;
			switch (m_iDataCount)
			{

				case 0:
					m_iASB = 0;
					if ((byData & 0x93) == 0x10)
					{
						bNext = true;
					}
					else
					{
						bNext = false;
					}
					break;
				case 1:
				case 2:
				case 3:
					if ((byData & 0x90) == 0)
					{
						bNext = true;
					}
					else
					{
						bNext = false;
					}
					break;
				default:
					break;
			}
			//次の領域の解析に進める
			if (bNext)
			{
				// Example: the bytes 0x14, 0x00, 0x00, 0x0F accumulate to 0x1400000F.
				m_iASB <<= 8;
				m_iASB |= byData;
				m_iDataCount++;
			}
			else
			{
				//まだメッセージが続いた場合、ヘッダ判定に戻す
				m_bReAnalyze = true;
				// On failure the count is reset, so the next byte is examined as a possible first
				// byte.
				m_iDataCount = 0;
			}

			//ASBメッセージ領域分の受信が完了した場合
			if (m_iDataCount == 4)
			{
				// Once four bytes are in, the value goes to the state analyzer, the output class
				// is told -1, and listeners get the event. The method then returns false so the
				// caller leaves the ASB state.
				int iASB = m_iASB;
				if (m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeASB(iASB);
				}
				//内部状態変化中と判断する
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(-1);
				}

				PrinterResponseEvent objEvent = new PrinterResponseEvent(m_iDataType, iASB);
				NotifyResponseEvent(objEvent);
				m_iASB = 0;
				m_iDataCount = 0;
				ClearTempData();
				bNext = false;
			}
			return bNext;

		}
		#endregion

		#region 拡張ASBの解析

		/// <summary>
		/// 拡張ASBの解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=ASB解析終了</returns>
		protected virtual bool AnalyzeExtASB(byte byData)
		{
			//拡張ASBレスポンスの解析

			//Step.1	1バイト目が 57 であることを確認する。
			if (m_iDataCount == 0 && byData == 0x39)
			{
				//57を保持する
				m_iExtASB = 0;
				// Only the second byte's value is kept; the third and fourth bytes must be exactly
				// 0x40 and 0x00.
				m_iDataCount++;
				return true;
			}
			//Step.2	レスポンス内容が正しい場合は次へ　最上位ビットが1且つ14ビット以降が0となっていることを確認する
			else if (m_iDataCount == 1 && (byData & 0x40) == 0x40)
			{
				m_iExtASB = byData;
				m_iDataCount++;
				return true;
			}
			//Step.3	2バイト目が 40 であることを確認する。
			else if (m_iDataCount == 2 && byData == 0x40)
			{
				m_iDataCount++;
				return true;
			}
			//Step.4	3バイト目が 00 であることを確認する。
			else if (m_iDataCount == 3 && byData == 0x00)
			{
				// The kept byte is shifted into the top byte: second byte 0x41 gives 0x41000000,
				// and a byte with 0x80 set gives a negative int.
				int iExtASB = m_iExtASB;
				//25-32ビット目用の内容からフィールド名を考慮した値に変換する
				iExtASB <<= 24;


				if (m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeExtASB(iExtASB);
				}
				PrinterResponseEvent objEvent = new PrinterResponseEvent(m_iDataType, iExtASB);
				NotifyResponseEvent(objEvent);
				m_iExtASB = 0;
				m_iDataCount = 0;
				ClearTempData();
				return false;
			}
			else
			{
				// Any mismatch abandons the frame. In the OTHER state this only means the byte is
				// not the start of an extended ASB.
				m_bReAnalyze = true;
				m_iDataCount = 0;
				return false;
			}
		}
		#endregion

		#region Ink-ASBの解析

		/// <summary>
		/// Ink-ASBの解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=ASB解析終了</returns>
		protected virtual bool AnalyzeInkASB(byte byData)
		{
			//のStep.1～Stepにおいてぃエラーにならないことを確認し、次へ
			if (m_iDataCount == 0 && byData == 0x35)
			{
				// Same four-byte shape as the extended ASB, but with first byte 0x35. Here the
				// third byte only needs bit 0x40 and is kept too. For example, 0x35, 0x41, 0x42,
				// 0x00 gives 0x4142.
				m_iInkASB = 0;
				m_iDataCount++;
				return true;
			}
			//Step.2	レスポンス内容が正しい場合は次へ　最上位ビットが1且つ14ビット以降が0であることを確認する
			else if (m_iDataCount == 1 && (byData & 0x40) == 0x40)
			{
				m_iInkASB = byData;
				m_iDataCount++;
				return true;
			}
			//Step.3	2バイト目が 40 であることを確認する。
			else if (m_iDataCount == 2 && (byData & 0x40) == 0x40)
			{
				//7と8ビット目をセットする
				m_iInkASB <<= 8;
				m_iInkASB |= byData;
				m_iDataCount++;
				return true;

			}
			//Step.4	3バイト目が 00 であることを確認する。
			else if (m_iDataCount == 3 && byData == 0x00)
			{
				// Unlike AnalyzeASB, this does not tell the output class -1.
				int iInkASB = m_iInkASB;
				if (m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeInkASB(iInkASB);
				}
				PrinterResponseEvent objEvent = new PrinterResponseEvent(m_iDataType, iInkASB);
				NotifyResponseEvent(objEvent);
				m_iInkASB = 0;
				m_iDataCount = 0;
				ClearTempData();
				return false;
			}
			else
			{
				m_bReAnalyze = true;
				m_iDataCount = 0;
				return false;
			}
		}
		#endregion

		#region ヘッダによるデータ定義の解析

		/// <summary>
		/// ヘッダによる解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=データ解析終了</returns>
		protected virtual bool AnalyzeDefineHeader(byte byData)
		{
			//まだ解析を初めていないとき
			if (!m_bDataFlag)
			{
				//ヘッダ確認
				if (!ConfirmHeaderType(byData))
				{
					// While no frame is open, bytes outside m_abyResponseHeader are rejected and
					// the shared flags stay untouched.
					return false;
				}
				//ヘッダを一緒に格納
				ClearTempData();
				// The header byte is kept as element 0, so the dispatch below can switch on it.
				AddTempData(byData);
				// Analyze53Header uses the same m_bDataFlag, so header frames and scan frames
				// share one open-frame state.
				m_bDataFlag = true;
				return true;
			}
			//解析中の時
			else if (m_bDataFlag && byData == 0x00)
			{
				//終端文字を格納
				AddTempData(byData);
				// Frames are bounded only by the 0x00 terminator. Header, one byte and terminator
				// make length 3, the only length AnalyzePower accepts.
				byte[] abyData = GetTempData();
				PrinterResponseEvent objPrinterResponse = null;

				// Headers 0x3B, 0x37 and 0x5F get their own parsers. Any other header reaches
				// listeners as the raw frame, typed by m_iDataType.
				switch (abyData[0])
				{
					//Power
					case 0x3B:
						AnalyzePower(abyData);
						break;
					//プリンタ処理ID応答/データ取り込み応答/印字モード応答
					case 0x37:
						Analyze37Header(abyData);
						break;
					//外部周辺機器エラー応答/QR ｺｰﾄﾞ認証結果応答
					case 0x5F:
						Analyze5FHeader(abyData);
						break;
					default:
						//上記以外
						objPrinterResponse = new PrinterResponseEvent(m_iDataType, abyData);
						NotifyResponseEvent(objPrinterResponse);
						break;
				}
				//解析終了のため、フラグをOFFにする
				m_bDataFlag = false;
				// The state is reset after dispatch, so the next byte begins a new detection.
				ClearTempData();
				//解析完了のため、falseを返す
				return false;
			}
			//解析中の場合
			else if (m_bDataFlag)
			{
				//それ以外の場合は0x00でないため格納する
				AddTempData(byData);
				return true;
			}
			return false;

		}
		#endregion

		/// <summary>
		/// Power解析
		/// </summary>
		/// <param name="abyData">データ</param>
		protected virtual void AnalyzePower(byte[] abyData)
		{
			int iPowerState = -1;

			//長さが3でない場合
			if (abyData.Length != 3)
			{
				// Only three-byte frames (header, state byte, terminator) are considered.
				return;
			}

			//USB/LPT/COM は何もしない POS.PTRSpec.
			if (m_iPortType == 2 || m_iPortType == 3 || m_iPortType == 5)
			{
				// For port types 2, 3 and 5 the in-band frame is ignored, and power changes come
				// only from CommPowerOccurred.
				return;
			}

			if ( 0x30 == abyData[1] ) //cover open
			{
				// State byte 0x30 maps to 2002 and, if m_iNotifiedType is -1, sets it to 1. Port
				// type 1 records that but does not report the state here.
				iPowerState = 2002;

				if (m_iNotifiedType == -1)
					m_iNotifiedType = 1;

				if (m_iPortType == 1) return;
			}
			else if (0x31 == abyData[1]) //cover close
			{
				// 0x31 maps to 1. It is skipped while m_iNotifiedType is 2, that is, after the
				// port reported power code 4.
				iPowerState = 1;
				if (m_iNotifiedType == 2) return;
			}
			else
			{
				return;
			}

			AnalyzePowerState(iPowerState);
		}

		/// <summary>
		/// 電源状態の解析
		/// </summary>
		/// <param name="iPowerState">電源状態</param>
		protected virtual void AnalyzePowerState(int iPowerState)
		{
			// The lock serializes calls coming from CommPowerOccurred and from frame parsing.
			lock (m_objPowerState)
			{
				// Stored before any check, so SetStateAnalyze can replay the latest value even
				// when nothing was forwarded.
				m_iTempPowerState = iPowerState;
				// Only changes are forwarded, and m_iPowerState is not updated until a state
				// analyzer is set. For example, 2002 twice in a row is reported once.
				if (m_iPowerState != iPowerState && m_StateAnalyze != null)
				{
					switch (m_iPortType)
					{
						case 2:
						case 3:
						case 5:
							// For port types 2, 3 and 5, leaving 2002 for another state reports 1
							// first; for example, 2002 followed by 2001 notifies 1 and then 2001.
							if (m_iPowerState == 2002 && iPowerState != 2002)
							{
								m_StateAnalyze.AnalyzePowerState(1);
								NotifyPowerState(1);
							}
							break;
						case 1:
							// For port type 1, the same extra 1 is sent only when the earlier 2002
							// followed port power code 4.
							if (m_iNotifiedType == 2 && m_iPowerState == 2002 && iPowerState != 2002)
							{
								m_StateAnalyze.AnalyzePowerState(1);
								NotifyPowerState(1);
							}
							if (m_iPowerState == 2001 && iPowerState == 1)
							{
								// On port type 1, a move from 2001 to 1 is dropped entirely, and
								// m_iPowerState stays 2001.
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

		/// <summary>
		/// 電源状態の通知
		/// </summary>
		/// <param name="iPowerState">電源状態</param>
		protected virtual void NotifyPowerState(int iPowerState)
		{
			// Power events use response type 8. States 2002 and 1 also go to the output class and
			// advance the reset counter; for example, counter 3 and state 1 give an event carrying
			// 4. Other states send the current count unchanged.
			int iType = 8;
			int iCounter = 0;
			if (iPowerState == 2002 || iPowerState == 1)
			{
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(iPowerState);
				}
				iCounter = GetResetCounter(true);
			}
			else
			{
				iCounter = GetResetCounter(false);
			}
			PrinterResponseEvent objEvent = new PrinterResponseEvent(iType, iPowerState, iCounter);
			NotifyResponseEvent(objEvent);
		}

		#region 37ヘッダの解析

		/// <summary>
		/// 37ヘッダの解析を行う
		/// </summary>
		/// <param name="abyData">データ</param>
		protected virtual void Analyze37Header(byte[] abyData)
		{
			//プリンタ処理IDレスポンス判定
			if (abyData[1] == 0x22)
			{
				// A second byte of 0x22 is decoded as a process ID. It goes only to the output
				// class, and no listener event is raised.
				int iProcessID = ConvertProcessID(abyData);
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyID(iProcessID);
				}
				return;
			}
			//印字モードレスポンス判定
			else if (abyData[1] == 0x54)
			{
				// 0x54 frames go to listeners as PRINTMODE with the raw bytes.
				PrinterResponseEvent objPrinterResponse = new PrinterResponseEvent(PrinterResponseType.PRINTMODE, abyData);
				NotifyResponseEvent(objPrinterResponse);
				return;
			}

			//プリンタ制御言語解析
			if (m_StateAnalyze != null)
			{
				try
				{
					m_StateAnalyze.Analyze37Header(abyData);
				}
				catch (Exception)
				{
					// If the state analyzer throws, the frame is dropped, and neither the output
					// class call nor the listener event below happens.
					return;
				}
			}

			//N応答の時
			if (abyData[1] == 0x4E)
			{
				//外部周辺機器エラーを受信していないため、内部状態変化中と判断する
				if (m_OutputClass != null)
				{
					// 0x4E frames also tell the output class -1. Every 0x37 frame that reaches
					// this point then goes to listeners through Analyze5FHeader, typed by
					// DecodeData.
					m_OutputClass.NotifyStateResponse(-1);
				}
			}
			// QRコード認証があってもなくともデータ取り込み操作がある場合は解析する
			Analyze5FHeader(abyData);
		}

		#endregion

		#region 5Fヘッダの解析

		/// <summary>
		/// 5Fヘッダの解析を行う
		/// </summary>
		/// <param name="abyData">データ</param>
		protected virtual void Analyze5FHeader(byte[] abyData)
		{
			// The event type comes from DecodeData, which maps 0x5F frames to INPUT.
			int iType = DecodeData(abyData);
			int iFlag = 0;

			//ポート異常があったとき
			if (m_bPortErrorFlag)
			{
				// A port error flagged since the last input event is reported once, as flag 1 on
				// this frame, and then cleared.
				iFlag = 1;
				m_bPortErrorFlag = false;
			}

			PrinterResponseEvent objPrinterResponse = new PrinterResponseEvent(iType, abyData, iFlag);
			NotifyResponseEvent(objPrinterResponse);

		}
		#endregion

		#region 53ヘッダの解析

		/// <summary>
		/// 53ヘッダの解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=データ解析終了</returns>
		protected virtual bool Analyze53Header(byte byData)
		{
			//ヘッダ53を取得する
			if (!m_bDataFlag && byData == 0x53)
			{
				// 0x53 opens a scan frame at count 1. Counts 2 to 5 go to the temp buffer, and
				// counts from 6 on go into m_abyScanData.
				AddTempData(byData);
				m_bDataFlag = true;
				m_iDataCount = 1;
				m_abyScanData = new byte[0];
				return true;
			}
			else if (m_bDataFlag)
			{
				m_iDataCount++;
				//データ長さの指定場所(2,3)までは仮格納
				if (m_iDataCount < 6)
				{
					AddTempData(byData);
				}
				else
				{
					m_abyScanData[m_iDataCount - 6] = byData;
				}

				if (m_iDataCount == 5)
				{
					// The fourth and fifth bytes give the payload length, low byte first. For
					// example, 0x03, 0x00 gives 3, so the payload fills counts 6 to 8 and the
					// frame completes at count 8.
					m_iDataLength = (((GetTempData()[3] & 0xFF) | ((GetTempData()[4] & 0xFF) << 8)));
					m_abyScanData = new byte[m_iDataLength];
				}

				// With a length of 0, the frame completes at count 5 and holds only the five
				// leading bytes.
				if (m_iDataCount - 5 == m_iDataLength)
				{
					AddTempData(m_abyScanData);
					int iFlag = 0;
					//ポート異常があったとき
					if (m_bPortErrorFlag)
					{
						iFlag = 1;
						m_bPortErrorFlag = false;
					}
					// Listeners receive the leading bytes and the payload in one array.
					PrinterResponseEvent objPrinterResponse = new PrinterResponseEvent(PrinterResponseType.INPUT_SCAN, GetTempData(), iFlag);
					NotifyResponseEvent(objPrinterResponse);
					m_bDataFlag = false;
					m_iDataCount = 0;
					ClearTempData();
					m_abyScanData = new byte[0];
					//解析完了のため、falseを返す
					return false;
				}
				return true;
			}
			// Without an open frame, any byte other than 0x53 is rejected.
			return false;

		}
		#endregion

		#region GSR応答の解析

		/// <summary>
		/// GSR応答の解析を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=さらに解析を行う false=データ解析終了</returns>
		protected virtual bool AnalyzeGSR(byte byData)
		{
			//最上位ビット0x80＆0x7エラー 14bit 0x40 11bit 0x10
			//入力データ判定
			if ((byData & 0x90) == 0x00)
			{
				// Any byte with bits 0x80 and 0x10 clear counts as a one-byte response: the output
				// class gets ID 0 and listeners get a type 32 event. The caller stays in OTHER, so
				// each such byte is handled alone.
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyID(0);
				}
				PrinterResponseEvent objPrinterResponse = new PrinterResponseEvent(32, byData);
				NotifyResponseEvent(objPrinterResponse);
				return true;
			}
			return false;

		}
		#endregion

		#region データ定義解析

		/// <summary>
		/// 解析したデータの定義を行う
		/// </summary>
		/// <param name="abyData">データ</param>
		/// <returns>定義されたデータ</returns>
		protected virtual int DecodeData(byte[] abyData)
		{
			// Frames shorter than 2 bytes, and 0x5F frames, map to INPUT. Otherwise the second
			// byte selects the type, and unlisted values fall back to 64.
			int iType = PrinterResponseType.INPUT;

			if (abyData.Length < 2)
			{
				return iType;
			}
			//外部周辺機器エラーの場合
			if (abyData[0] == 0x5F)
			{
				return iType;
			}

			//印字モード判定
			switch (abyData[1])
			{
				case 0x22:
				case 0x23:
				case 0x24:
				case 0x25:
					iType = 64;
					break;

				case 0x3A:
				case 0x3B:
				case 0x3C:
				case 0x3D:
				case 0x3E:
				case 0x40:
				case 0x41:
				case 0x75:
				case 0x76:
					iType = 1024;
					break;
				case 0x2A:
				case 0x3F:
					iType = 8192;
					break;
				case 0x74:
					iType = PrinterResponseType.INPUT_SCAN;
					break;
				default:
					iType = 64;
					break;
			}
			return iType;

		}
		#endregion

		#region ヘッダ判定

		/// <summary>
		/// ヘッダ判定
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>true=解析開始 false=解析終了</returns>
		protected virtual bool ConfirmHeaderType(byte byData)
		{
			// Linear search of m_abyResponseHeader. GetDataType does the same search, so the
			// header and constant arrays must stay index-aligned.
			bool bAnalyze = false;
			int iResponseHeaderLength = m_abyResponseHeader.Length;
			for (int i = 0; i < iResponseHeaderLength; i++)
			{
				if (m_abyResponseHeader[i] == byData)
				{
					bAnalyze = true;
					break;
				}
			}
			return bAnalyze;
		}
		#endregion

		#region 判断IDの分離

		/// <summary>
		/// データタイプの取得を行う
		/// </summary>
		/// <param name="byData">データ</param>
		/// <returns>データタイプ</returns>
		protected virtual int GetDataType(byte byData)
		{
			// Returns -1 when the byte is not in the header table.
			int iData = -1;
			int iResponseHeaderLength = m_abyResponseHeader.Length;
			for (int i = 0; i < iResponseHeaderLength; i++)
			{
				if (m_abyResponseHeader[i] == byData)
				{
					iData = m_aiResponseConstant[i];
					break;
				}
			}
			return iData;
		}
		#endregion

		#region イベント通知

		/// <summary>
		/// イベント通知
		/// </summary>
		/// <param name="e">レスポンスイベント</param>
		protected virtual void NotifyResponseEvent(PrinterResponseEvent e)
		{
			//リスナを使用して通知するレスポンスをコールする
			//リストのコールバックと操作が非同期でアクセスされるため、ロックする
			lock (m_vResponseListener)
			{
				// Because the list lock is held during callbacks, add and remove calls from other
				// threads wait until every listener has run.
				int iType = e.GetResponseType();
				int iResponseCount = m_vResponseListener.Count;
				object obji = null;
				object objiFlag = null;
				int ifi = 0;
				//順番にリスナのコールバックを行う
				for (int i = 0; i < iResponseCount; i++)
				{
					obji = m_vResponseListener[i];
					objiFlag = m_hResponseListenerFlag[obji];
					ifi = (int)objiFlag;

					// A listener is called when its mask contains every bit of the event type. For
					// example, mask -1 accepts everything, and mask 8 accepts type 8 power events
					// but not type 64.
					if ((ifi & iType) == iType)
					{
						((NotifyPrinterResponse)m_vResponseListener[i])(e);
					}
				}
			}
		}
		#endregion

		#region Powerイベントの発生

		/// <summary>
		/// Powerイベントの発生（プリンタへの接続判断を行うために使用する）
		/// </summary>
		/// <param name="objResponse">レスポンス通知</param>
		public virtual void FirePowerEvent(NotifyPrinterResponse objResponse)
		{
			// Sends a power event with state 1 only to the given delegate, bypassing listener
			// masks, and advances the reset counter.
			PrinterResponseEvent objResponseEvent = new PrinterResponseEvent(8, 1, GetResetCounter(true));
			objResponse(objResponseEvent);
		}
		#endregion

		#region リカバリID通知用のカウンタ

		/// <summary>
		/// リカバリID通知用カウンタの取得
		/// </summary>
		/// <param name="bCounterFlag">true=カウンタの状態変化　false照会を行う</param>
		protected virtual int GetResetCounter(bool bCounterFlag)
		{
			// Advances only when asked; SetPowerCounter overwrites the value directly.
			if (bCounterFlag) m_iPowerCounter++;
			return m_iPowerCounter;
		}

		/// <summary>
		/// EOPによるリセットの回数を設定する
		/// </summary>
		/// <param name="iPowerCounter">EOPによるリセットの回数</param>
		public void SetPowerCounter(int iPowerCounter)
		{
			m_iPowerCounter = iPowerCounter;
		}

		/// <summary>
		/// リカバリ処理ID応答のデータを整数値に変換
		/// </summary>
		/// <param name="abyData">シリアルプリンタの応答</param>
		/// <returns>リカバリ処理ID</returns>
		protected virtual int ConvertProcessID(byte[] abyData)
		{
			// Reads bytes 2 to 5 as four base-95 digits offset by 0x20, so the frame needs at
			// least six bytes. For example, 0x20, 0x20, 0x21, 0x22 gives 1*95 + 2 = 97.
			int iProcessID = 0;
			for (int i = 2; i < 6; i++)
			{
				iProcessID = iProcessID * 95 + (abyData[i] - 0x20);
			}
			return iProcessID;
		}
		#endregion

		#region テンポラリーデータの追加

		/// <summary>
		/// 仮レスポンスバイトデータの追加
		/// </summary>
		/// <param name="byData">受信データ1バイト</param>
		protected virtual void AddTempData(byte byData)
		{
			//追加するデータの長さと受信データのバイト数の推定を作る
			int iLength1 = m_abyTempData.Length;
			// Each append allocates an array one byte longer and copies into it, so building a
			// frame copies the buffer once per byte.
			byte[] abyWork = new byte[iLength1 + 1];
			Array.Copy(m_abyTempData, 0, abyWork, 0, iLength1);
			abyWork[iLength1] = byData;
			m_abyTempData = abyWork;
			return;
		}

		/// <summary>
		/// 仮レスポンスバイトデータの追加
		/// </summary>
		/// <param name="abyData">受信データ</param>
		protected virtual void AddTempData(byte[] abyData)
		{
			//追加するデータの長さと受信データのバイト数の推定を作る
			int iLength1 = m_abyTempData.Length;
			int iLength2 = abyData.Length;
			// Same replace-and-copy approach as the single-byte overload, appending the whole
			// array after the existing bytes.
			byte[] abyWork = new byte[iLength1 + iLength2];
			Array.Copy(m_abyTempData, 0, abyWork, 0, iLength1);
			Array.Copy(abyData, 0, abyWork, iLength1, iLength2);
			m_abyTempData = abyWork;
			return;
		}

		#endregion

		#region テンポラリーデータの削除

		/// <summary>
		/// 仮レスポンスバイトデータのクリア
		/// </summary>
		protected virtual void ClearTempData()
		{
			// Swaps in a fresh empty array, so an array fetched earlier through GetTempData keeps
			// its contents.
			m_abyTempData = null;
			m_abyTempData = new byte[0];
			return;
		}

		#endregion

		#endregion

		#endregion
	}
	/// <summary>
	/// レスポンス解析クラス
	/// </summary>
	public class PrinterResponseAnalyzerForOfflineCommand : PrinterResponseAnalyzer
	{
		/// <summary>
		/// Same extended ASB parsing as the base class, except that a completed frame also tells
		/// the output class -1, as AnalyzeASB does.
		/// </summary>
		protected override bool AnalyzeExtASB(byte byData)
		{
			//拡張ASBレスポンスの解析

			//Step.1	1バイト目が 57 であることを確認する。
			if (m_iDataCount == 0 && byData == 0x39)
			{
				//57を保持する
				m_iExtASB = 0;
				m_iDataCount++;
				return true;
			}
			//Step.2	レスポンス内容が正しい場合は次へ　最上位ビットが1且つ14ビット以降が0となっていることを確認する
			else if (m_iDataCount == 1 && (byData & 0x40) == 0x40)
			{
				m_iExtASB = byData;
				m_iDataCount++;
				return true;
			}
			//Step.3	2バイト目が 40 であることを確認する。
			else if (m_iDataCount == 2 && byData == 0x40)
			{
				m_iDataCount++;
				return true;
			}
			//Step.4	3バイト目が 00 であることを確認する。
			else if (m_iDataCount == 3 && byData == 0x00)
			{
				int iExtASB = m_iExtASB;
				//25-32ビット目用の内容からフィールド名を考慮した値に変換する
				iExtASB <<= 24;


				if (m_StateAnalyze != null)
				{
					m_StateAnalyze.AnalyzeExtASB(iExtASB);
				}
				//内部状態変化中と判断する
				if (m_OutputClass != null)
				{
					m_OutputClass.NotifyStateResponse(-1);
				}
				PrinterResponseEvent objEvent = new PrinterResponseEvent(m_iDataType, iExtASB);
				NotifyResponseEvent(objEvent);
				m_iExtASB = 0;
				m_iDataCount = 0;
				ClearTempData();
				return false;
			}
			else
			{
				m_bReAnalyze = true;
				m_iDataCount = 0;
				return false;
			}
		}
	}
}
