/*
 * Drives a display device through a communication port: it builds the port from a parameter
 * struct, opens it, turns text and blink, reverse, brightness and window settings into command
 * bytes, writes them and blocks until the port reports that the write finished. InitializeInstance
 * must run before OpenPort, and OpenPort before any output; ClosePort and FinalizeInstance undo
 * them in reverse order. Before each write, OutputToDisplay clears a completion record guarded by
 * m_objWaitingSendEnd; CommSendOccurred fills that record from the port's send event and wakes
 * WaitSendEnd. The current attributes, blink rate and brightness are cached in device units, so
 * only values that differ are sent. Power changes from the port are converted and passed on as
 * DisplayStatusEvent, while the printer state, initialization and response objects created at open
 * gate output and handle device re-initialization.
 */
using System;
using System.Collections;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io{
	/// <summary>
	/// DisplayPortControlクラスは、ポートを介してデバイス・ステータスを取得する為のクラスです。
	/// </summary>
	/// <seealso cref="BasePortControl">BasePortControl</seealso>
	/// <seealso cref="CommPowerEvent">CommPowerEvent</seealso>
	/// <seealso cref="CommSendEvent">CommSendEvent</seealso>
	/// <seealso cref="DisplayStatusEvent">DisplayStatusEvent</seealso>
	/// <seealso cref="DisplayStatusEventHandler">DisplayStatusEventHandler</seealso>
	/// <seealso cref="DisplayIOCommand">DisplayIOCommand</seealso>
	public class DisplayPortControl
	{
//--------------------------------------------------------------------
//	コンストラクタ
//--------------------------------------------------------------------
		/// <summary>
		/// DisplayPortControlの新しいインスタンスを初期化します。
		/// </summary>
		/// <seealso cref="InitializeInstance">InitializeInstance</seealso>
		/// <seealso cref="FinalizeInstance">FinalizeInstance</seealso>
		/// <seealso cref="CommPowerOccurred">CommPowerOccurred</seealso>
		/// <seealso cref="DisplayStatusEvent">DisplayStatusEvent</seealso>
		public DisplayPortControl()
		{
		}

//--------------------------------------------------------------------
//	パブリックメソッド
//--------------------------------------------------------------------
		/// <summary>
		/// 現在のデバイス・ステータスを通知するイベントです。
		/// </summary>
		public event DisplayStatusEventHandler DisplayStatusEvent;

		/// <summary>
		/// ポートを初期化する。
		/// </summary>
		/// <param name="objDisplayPortStruct">初期化パラメータ</param>
		/// <remarks>
		///		<para lang="ja">引数には<see cref="DisplayPortStruct"/>クラスのパラメータを指定する。<br/></para>
		///		<para lang="ja">後に<see cref="OpenPort"/>にてポートを開く。<br/></para>
		/// </remarks>
		/// <exception cref="IllegalParameterException">
		///		<para lang="ja">引数の値が不正な場合に、このエクセプションが放出されます。</para>
		/// </exception>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void InitializeInstance(DisplayPortStruct objDisplayPortStruct)
		{
			// The whole setup runs under the instance lock, so a concurrent OpenPort or
			// FinalizeInstance cannot see a half-built port.
			lock (this) {
				if (objDisplayPortStruct == null) {
					throw new IllegalParameterException(1004,
										"objDisplayPortStruct");
				}
				// A second call without FinalizeInstance fails here, because the factory instance
				// created by the first call is still held.
				if (m_objPort != null) {
					throw new DisplayIOException(1,
										"The port is already initialized.");
				}

				m_objDisplayPortStruct = objDisplayPortStruct;

				// The flow type is adjusted before the port is created, so the factory builds the
				// port with the corrected value.
				CheckFlowType();

				// FinalizeInstance later hands the same init struct to
				// PortControlFactory.DeleteInstance, so the struct is the key that pairs creation
				// with deletion.
				m_objPort = PortControlFactory.CreateInstance(m_objDisplayPortStruct.GetPortInitStruct());

				if (m_objPort == null) {
					throw new DisplayIOException(3,
										"The port name is illegal, or couldn't be connected to the device.");
				}
				m_objDisplayIOCommand = new DisplayIOCommand();

				// The port's raw capability is cached here; GetCapPowerReporting, CheckOnline and
				// the power conversions all read this cached value.
				m_iCapPowerReporting = m_objPort.GetCapPowerStatus();

				m_iXMLConnectionType = objDisplayPortStruct.GetConnectType();
				// With connection type 5, a port capability of 2 is lowered to 1, and everything
				// that reads m_iCapPowerReporting sees the lowered value.
				if ((m_iCapPowerReporting == 2) && 
					(m_iXMLConnectionType == 5) ) {
					m_iCapPowerReporting = 1;
				}
			}
		}

		/// <summary>
		/// 借りていたリソースを返却する。
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void FinalizeInstance()
		{
			lock (this) {
				// The port is closed first, so the printer objects and event handlers are released
				// while the port they use still exists.
				if (m_bPortOpen == true) {
					ClosePort();
				}
				// The port is handed back to the factory only when both the port and its init
				// struct are present, which means InitializeInstance got at least as far as
				// creating the port.
				if ((m_objPort != null) && (m_objDisplayPortStruct != null)) {
					PortControlFactory.DeleteInstance(m_objDisplayPortStruct.GetPortInitStruct());
				}

				m_objDisplayIOCommand = null;

				m_objDisplayPortStruct = null;

				if (m_vDisplayStatusListener != null) {
					m_vDisplayStatusListener.RemoveRange(0, m_vDisplayStatusListener.Count);
				}
				m_vDisplayStatusListener = null;

				// Clearing m_objPort allows InitializeInstance to be called again on the same
				// object.
				m_objPort = null;
			}
		}

		/// <summary>
		/// ポートにCommPowerEventハンドラを登録する。<br/>
		/// </summary>
		internal virtual void AddCommPowerListener()
		{
			// Removal in DeleteCommPowerListener works with a fresh delegate, because delegates
			// that share a target and a method compare equal.
			m_objPort.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
		}

		/// <summary>
		/// ポートからCommPowerEventハンドラを削除する。<br/>
		/// </summary>
		internal virtual void DeleteCommPowerListener()
		{
			m_objPort.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
		}

		/// <summary>
		/// ポートを開く。
		/// </summary>
		/// <remarks>
		///		<para lang="ja">
		///			<see cref="InitializeInstance(DisplayPortStruct)"/>で指定したポートを開く。
		///		</para>
		/// </remarks>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void OpenPort(UPOSEntry objEntry)
		{
			lock (this) {
				// A null entry is rejected before any port state changes, so nothing has to be
				// rolled back.
				if (objEntry == null) {
					throw new IllegalParameterException(1004,
										"objEntry");
				}
				CheckPortInstance();
				if (m_bPortOpen) {
					throw new DisplayIOException(4,
										"The port is already open.");
				}
				try {
					m_objPort.OpenPort();
				} catch (CommControlException objException) {
					throw new DisplayIOException(101,
										objException.GetMessage(),
										objException);
				}
				// The flag is set before the printer objects are created, because ClosePort on the
				// failure path below calls CheckPortOpen and would throw if the flag were still
				// false.
				m_bPortOpen = true;

				try {
					// Only DisplayIOException leads to ClosePort here; other exceptions from
					// printer setup leave the port open.
					CreatePrinterInstance(objEntry);
				} catch (DisplayIOException objDisplay) {
					ClosePort();
					throw objDisplay;
				}

				// The handlers are attached only once printer setup has succeeded; ClosePort
				// removes them again whether or not they were attached.
				m_objPort.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);

				try {
					// The initial power state is read now, so a later CommPowerOccurred can tell
					// whether the state really changed before it raises an event.
					int iCommPowerStatus = m_objPort.GetPowerStatus();

					m_iCurrentPowerState = CommHelper.GetPowerStatus(iCommPowerStatus, 
																	m_iCapPowerReporting, 
																	m_objDisplayPortStruct.GetPortInitStruct());
					m_iCurrentEventPowerState = CommHelper.GetEventPowerStatus(iCommPowerStatus, 
																	m_iCapPowerReporting, 
																	m_objDisplayPortStruct.GetPortInitStruct());
				} catch (CommControlException objException) {
					ClosePort();
					throw new DisplayIOException(101,
										objException.GetMessage(),
										objException);
				}
			}
		}

		/// <summary>
		/// ポートを閉じる。
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void ClosePort()
		{
			lock (this) {
				// Throws when the port is not initialized or not open, so calling this a second
				// time fails instead of closing twice.
				CheckPortOpen();

				// The printer objects are destroyed before the port closes, because their
				// factories delete instances by port.
				DestroyPrinterInstance();

				m_objPort.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
				m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);

				try {
					// Errors from closing the port are swallowed, so the open flag below is always
					// cleared once the earlier steps succeed.
					m_objPort.ClosePort();
				} catch (CommControlException) {
					/* ignore */
				}
				m_bPortOpen = false;
			}
		}

		/// <summary>
		/// データを出力ポートに出力する。
		/// </summary>
		/// <param name="abyOutputData">出力データ</param>
		/// <param name="iWindowNumber">出力するウィンドウ番号</param>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber)
		{
			lock (this) {
				int iCurrentAttributes = 0;

				// Only bits 1 and 2 of the cached attributes are kept.
				iCurrentAttributes = ConvertAttributes(m_iCurrentAttributes, false);

				// Flag 32768 makes CheckAttributeCommand return nothing, so this overload sends
				// the bytes without any attribute commands; with empty data the full overload
				// returns without writing.
				OutputToDisplay(abyOutputData, iWindowNumber, iCurrentAttributes, 32768);
			}
		}

		/// <summary>
		/// データを出力ポートに出力する。
		/// </summary>
		/// <param name="abyOutputData">出力データ</param>
		/// <param name="iWindowNumber">出力するウィンドウ番号</param>
		/// <param name="iAttributes">属性</param>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes)
		{
			lock (this) {
				// Flag 3 sets both the blink bit (1) and the reverse bit (2), so a blink or
				// reverse command is added for each attribute that differs from the cached one.
				OutputToDisplay(abyOutputData, iWindowNumber, iAttributes, 3);
			}
		}

		/// <summary>
		/// データを出力ポートに出力する。
		/// </summary>
		/// <param name="abyOutputData">出力データ</param>
		/// <param name="iWindowNumber">出力するウィンドウ番号</param>
		/// <param name="iAttributes">属性情報</param>
		///	<param name="iOutputCommandFlag">出力制御フラグ</param>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes, int iOutputCommandFlag)
		{
			lock (this) {
				// Window numbers start at 0; 999 is used by the blink and brightness setters and
				// skips window selection.
				if (abyOutputData == null) {
					throw new IllegalParameterException(1004,
										"abyOutputData");		
				}
				if (iWindowNumber < 0) {
					throw new IllegalParameterException(1004,
										"iWindowNumber");		
				}

				// All three checks run before anything is written: the port must be open, the
				// printer state must allow output, and the converted power status must not report
				// off, offline or busy.
				CheckPortOpen();
				CheckPOSPrinter();
				CheckOnline();

				iAttributes = ConvertAttributes(iAttributes, true);

				ByteArray byarrOutputData = new ByteArray(new byte[0]);

				// Without bit 131072, attribute commands come before the data, and when both are
				// empty nothing is sent. With that bit, the data is always sent and an initialize
				// sequence is put in front of it further down.
				if ((iOutputCommandFlag & 131072) == 0) {
					byarrOutputData.Append(CheckAttributeCommand(iAttributes, iOutputCommandFlag));
					byarrOutputData.Append(abyOutputData);

					if (byarrOutputData.Length() == 0) {
						return;
					}
				} else {
					byarrOutputData.Append(abyOutputData);
				}

				// With Z-order support, output to the graphic window is wrapped between a select
				// of that window and a select of window 0; other windows, except 999, get a select
				// of window 0 whose flag is the opposite of m_bTransparent.
				if (m_bSupportZOder == true) {
					if (m_iGraphicWindowNo == iWindowNumber) {
						byarrOutputData.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(iWindowNumber, true));
						byarrOutputData.Append(m_objDisplayIOCommand.GetSelectWindowCommand(0, false));
					} else if (iWindowNumber != 999) {
						byarrOutputData.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(0, !m_bTransparent));
					}
				}
				// Each Insert at 0 places its bytes ahead of the earlier ones, so the final order
				// is device select, initialize sequence, window select, attributes, data, then any
				// trailing window select.
				if ((iOutputCommandFlag & 131072) != 0) {
					byarrOutputData.Insert(0, CreateInitializeCommand());
				}
				// Bit 65536 leaves out the leading device-select command.
				if ((iOutputCommandFlag & 65536) == 0) {
					byarrOutputData.Insert(0, m_objDisplayIOCommand.GetSelectDeviceCommand());
				}

				byte[] abyWriteData = byarrOutputData.GetBytes();

				// Window 0 is sent and awaited under ID 300; the same value is passed to
				// WritePort, WaitSendEnd and OutputError.
				if (iWindowNumber == 0) {
					iWindowNumber = 300;
				}

				// The completion record is cleared before writing, so a completion left over from
				// an earlier write cannot end this wait.
				lock (m_objWaitingSendEnd) {
					m_iSendEventID = 0;
					m_bFireSendEvent = false;
					m_iSendEventType = 0;
				}
				try {
					m_objPort.WritePort(abyWriteData, abyWriteData.Length, m_iXmlOutputBufferSize, iWindowNumber,
							m_objDisplayPortStruct.GetFlowType(), -1, this);
				} catch (CommControlException objException) {
					// OutputError always throws, so a failed write never reaches the wait below.
					OutputError(101, iWindowNumber, objException);
				}
				// The timeout grows with the data length; see GetWaitingTime. The attributes are
				// cached only after a confirmed send, so the cache matches what the device
				// received.
				if (WaitSendEnd(GetWaitingTime(abyWriteData.Length), iWindowNumber) == true) {
					SaveAttributes(iAttributes, iOutputCommandFlag);
				} else {
					OutputError(7, iWindowNumber, null);
				}
			}
		}

		/// <summary>
		/// 点滅速度を返す。
		/// </summary>
		/// <returns>点滅速度[msec]</returns>
		/// <remarks>
		///		<para lang="ja">戻り値は、単位[msec]に変換される。</para>
		///		<para lang="ja">電文上の値から100倍して返す。</para>
		/// </remarks>
		public virtual int GetBlinkRate()
		{
			// The device value is multiplied by 100; the starting value 16 reads as 1600.
			return ConvertBlinkRate(m_iCurrentBlinkRate, false);
		}

		/// <summary>
		/// 点滅速度を設定する。
		/// </summary>
		/// <param name="iBlinkRate">点滅速度[msec]</param>
		/// <remarks>
		///		<para lang="ja">指定された値は、単位[100msec]に変換して送信される。</para>
		///		<para lang="ja">指定された値を100で割った値で送信される。</para>
		/// </remarks>
		/// <exception cref="IllegalParameterException">
		///		<para lang="ja">引数の値が不正な場合に、このエクセプションが放出されます。</para>
		/// </exception>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void SetBlinkRate(int iBlinkRate)
		{
			lock (this) {
				// Zero and negative rates are rejected; everything else is rounded and clamped by
				// ConvertBlinkRate.
				if (iBlinkRate <= 0) {
					throw new IllegalParameterException(1004,
										"iBlinkRate");
				}

				ByteArray byarrCommand = new ByteArray(new byte[0]);

				// For example, 1250 becomes 13 and 30000 becomes 254.
				iBlinkRate = ConvertBlinkRate(iBlinkRate, true);

				byarrCommand.Append(CheckBlinkRate(iBlinkRate));
				// A command is sent only when the rate differs from the cached one, the brightness
				// is not 0 and the port is open; the converted rate is cached in every case.
				if ((byarrCommand.Length() != 0) && m_bPortOpen) {
					try {
						// Window 999 makes OutputToDisplay skip the Z-order window selection.
						OutputToDisplay(byarrCommand.GetBytes(), 999);
					} catch (IllegalParameterException) {
						/* ignore */
					} catch (DisplayIOException objException) {
						throw objException;
					}
				}
				m_iCurrentBlinkRate = iBlinkRate;
			}
		}

		/// <summary>
		/// 表示デバイスの輝度を設定する。
		/// </summary>
		/// <param name="iDeviceBrightness">輝度[0～100%]</param>
		/// <exception cref="IllegalParameterException">
		///		<para lang="ja">引数の値が不正な場合に、このエクセプションが放出されます。</para>
		/// </exception>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public virtual void SetDeviceBrightness(int iDeviceBrightness)
		{
			lock (this) {
				// The 0 to 100 range is checked here; ConvertDeviceBrightness then maps it onto
				// device steps 0 to 4.
				if (iDeviceBrightness < 0 || iDeviceBrightness > 100) {
					throw new IllegalParameterException(1004,
										"iDeviceBrightness");
				}

				ByteArray byarrCommand = new ByteArray(new byte[0]);

				// For example, 55 becomes 2, 100 becomes 5 and is then capped at 4, and 19 becomes
				// 0.
				iDeviceBrightness = ConvertDeviceBrightness(iDeviceBrightness, true);

				// When the brightness rises from 0, the blink command is added too, because
				// CheckBlinkCommand sends nothing while the brightness is 0.
				byarrCommand.Append(CheckDeviceBrightness(iDeviceBrightness));
				if ((byarrCommand.Length() != 0) && m_bPortOpen) {
					try {
						OutputToDisplay(byarrCommand.GetBytes(), 999);
					} catch (IllegalParameterException) {
						/* ignore */
					} catch (DisplayIOException objException) {
						throw objException;
					}
				}
				// The new level is cached even while the port is closed, so
				// CreateInitializeCommand sends it on the next initialize sequence.
				m_iCurrentDeviceBrightness = iDeviceBrightness;
			}
		}

		/// <summary>
		/// Z-Order が可能かどうか。
		/// </summary>
		/// <param name="bSupport">サポートの有無（Trueのときはサポート可能）</param>
		public virtual void SetSupportZOder(bool bSupport)
		{
			lock (this) {
				// When this is false, OutputToDisplay adds no window-select commands at all.
				m_bSupportZOder = bSupport;
			}
		}

		/// <summary>
		/// グラフィック・ウィンドウに関する情報の登録をおこなう。
		/// </summary>
		/// <param name="iWindowNo">グラフィック・ウィンドウ番号</param>
		/// <param name="bTransparent">Z-Order属性</param>
		public virtual void SetGraphicWindowInfo(int iWindowNo, bool bTransparent)
		{
			lock (this) {
				m_iGraphicWindowNo = iWindowNo;
				m_bTransparent = bTransparent;
				// A negative window number means no graphic window. Since output rejects negative
				// window numbers, no output can match it, and transparency is switched off.
				if (iWindowNo < 0) {
					m_bTransparent = false;
				}
			}
		}

		/// <summary>
		/// ステータスインターフェースの取得機能
		/// </summary>
		/// <returns>機能フラグ</returns>
		/// <remarks>
		///		<para lang="ja">返却するフラグは、本クラスで定義してある機能フラグを使用する。
		///                     ここで返却するフラグは、共通仕様のフラグに変換して返却する。</para>
		/// </remarks>
		public virtual int GetCapPowerReporting()
		{
			// The cached capability, possibly lowered in InitializeInstance, is mapped so that
			// only 0, 1 or 2 comes back.
			return ConvertCapPowerReporting(m_iCapPowerReporting);
		}

		/// <summary>
		/// ポートにて、パワーステータスが変化したときに発生するイベント<br/>
		/// <br/>
		/// パワーステータスを判定して、ステータスイベントを発生する。<br/>
		/// </summary>
		/// <param name="objCommPowerEvent"><see cref="CommPowerEvent">CommPowerEvent</see>：イベント内容</param>
		public virtual void CommPowerOccurred(CommPowerEvent objCommPowerEvent)
		{
			// The handler takes no lock; it reads the cached capability and the port struct, so it
			// relies on both staying set while the port is open.
			int iCommPowerStatus = objCommPowerEvent.GetPower();

			int iCurrentPowerState = CommHelper.GetPowerStatus(iCommPowerStatus, 
																m_iCapPowerReporting, 
																m_objDisplayPortStruct.GetPortInitStruct());
			int iCurrentEventPowerState = CommHelper.GetEventPowerStatus(iCommPowerStatus, 
																m_iCapPowerReporting, 
																m_objDisplayPortStruct.GetPortInitStruct());

			// A status event is raised only on a change of the converted state, but both cached
			// values are updated either way for HandleDisplayPortStatusEvent.
			if (m_iCurrentPowerState != iCurrentPowerState) {
				FireDisplayPortStatusEvent(iCurrentPowerState, iCurrentEventPowerState, this);
			}
			m_iCurrentPowerState = iCurrentPowerState;
			m_iCurrentEventPowerState = iCurrentEventPowerState;
		}

		/// <summary>
		/// ポートにて、ポートへの書き込み完了または異常終了したときに発生するイベント<br/>
		/// <br/>
		/// 書き込み完了であるか、異常終了の情報をメンバ変数に設定する。<br/>
		/// 書き込み完了・異常終了を待っているスレッドにPulseで通知する。<br/>
		/// </summary>
		/// <param name="objCommSendEvent"><see cref="CommSendEvent">CommSendEvent</see>：イベント内容</param>
		public virtual void CommSendOccurred(CommSendEvent objCommSendEvent)
		{
			// Called from the port; the lock and Pulse pair with Monitor.Wait in WaitSendEnd, and
			// all three fields are set before the waiter wakes.
			lock (m_objWaitingSendEnd) {
				m_iSendEventID = objCommSendEvent.GetID();
				m_iSendEventType = objCommSendEvent.GetType();
				m_bFireSendEvent = true;
				System.Threading.Monitor.Pulse(m_objWaitingSendEnd);
			}
		}

		/// <summary>
		/// Reacts only to a response of type 8 with object type 1073741824 and an int value of 1; a
		/// reset counter of 0 is ignored, otherwise the device is initialized again under that
		/// counter.
		/// </summary>
		public virtual void NotifyPrinterResponse(PrinterResponseEvent objEvent)
		{
			if ((objEvent.GetResponseType() == 8) &&
				(objEvent.GetResponseObjectType() == 1073741824) &&
				(objEvent.GetResponseInt() == 1))
			{
				int resetCounter = objEvent.GetResetCounter();
				if (resetCounter != 0)
				{
					m_objPrinterInit.InitializeDevice(resetCounter);
					// State tracking starts only when the initialization's progress for that
					// counter is not 2.
					if (m_objPrinterInit.CheckInitializeProgress(resetCounter) != 2)
					{
						m_objBaseConfirmState.StartInitialize(resetCounter);
					}
				}
			}
		}


		/// <summary>
		/// Must be called before Device_Intialize or NotifyInitComplete, which both dereference
		/// this service.
		/// </summary>
		internal virtual void setDisplayservice(CommonDisplayService obj)
		{
			m_objDisplayService = obj;
		}


		/// <summary>
		/// Called by the printer initialization object when an initialization completes; in the
		/// "false" mode the display service is told the initialization finished and is then marked
		/// initialized.
		/// </summary>
		public virtual void NotifyInitComplete(PrinterInitializeEvent objEvent)
		{
			string d_check = CommonProperties.GetUposVersion();

			// While the device is being enabled, the power handler is detached so that the
			// initialize commands cannot raise power events, and the finally block attaches it
			// again even if sending fails.
			if (d_check == "false" && m_objDisplayService.DuringDeviceEnable == true)
			{
				DeleteCommPowerListener();
				try
				{
					m_objBaseConfirmState.EndInitialize(objEvent.GetResetCount());
					m_objDisplayService.SendInitializeCommand();
				}
				catch
				{
					throw;
				}
				finally
				{
					AddCommPowerListener();
				}

				m_objDisplayService.DuringDeviceEnable = false;
			}

			if (d_check == "false" && m_objDisplayService.Device_Intialized == false)
			{
				m_objDisplayService.Device_Intialized = true;
			}

			m_objPrinterInit.GetPrinterStateCapStruct();
			// The offline-execution flag read from the entry at open is replaced here by the
			// capability reported after initialization.
			m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();
			
			// EndInitialize is reached on every path, so in the enabling case it runs twice for
			// the same reset count.
			m_objBaseConfirmState.EndInitialize(objEvent.GetResetCount());
		}
		
		
		/// <summary>
		/// 先に受けた<see cref="CommPowerOccurred">CommPowerOccurred</see>の状態で、ステータスイベントを発生させる。<br/>
		/// <br/>
		/// イベントスレッド用。<br/>
		/// </summary>
		public virtual void HandleDisplayPortStatusEvent()
		{
			// Unlike CommPowerOccurred, this raises the stored state whether or not it changed,
			// and it throws when the port is not open.
			CheckPortOpen();

			FireDisplayPortStatusEvent(m_iCurrentPowerState, m_iCurrentEventPowerState, this);
		}

		/// <summary>
		/// DisplayStatusEventを発生させる。<br/>
		/// <br/>
		/// DisplayStatusEventを引数で渡した3つの引数で初期化してインスタンス化し、<br/>
		/// 発生させる。<br/>
		/// </summary>
		/// <param name="iPowerStatus">PSNow値</param>
		/// <param name="iEventPowerStatus">PSNotly値</param>
		/// <param name="objSource">object：イベントの発生源</param>
		protected virtual void FireDisplayPortStatusEvent(int iPowerStatus, int iEventPowerStatus, Object objSource)
		{
			// The event object is built even when nobody has subscribed; it is raised only when at
			// least one handler is attached.
			DisplayStatusEvent objDisplayStatusEvent = new DisplayStatusEvent(iPowerStatus, iEventPowerStatus,
																objSource);
			if (DisplayStatusEvent != null) {
				DisplayStatusEvent(objDisplayStatusEvent);
			}
		}

		/// <summary>
		/// ポートが有効かチェック。
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void CheckPortInstance()
		{
			if (m_objPort == null) {
				throw new DisplayIOException(2,
					"The port is not initialized.");
			}
		}

		/// <summary>
		/// ポートが開かれているかチェック。
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void CheckPortOpen()
		{
			// Error 2 means no port was created, error 5 means the port exists but is closed.
			CheckPortInstance();
			if (m_bPortOpen == false) {
				throw new DisplayIOException(5,
					"The port is not open.");
			}
		}

		/// <summary>
		/// CommSendOccurredメソッドからの通信結果通知を待つ。<br/>
		/// <br/>
		/// ループ内でCommSendOccurred内でPulseが来るまで、Monitor.Waitで待つ。<br/>
		/// 割り込まれた場合は経過時間を確認し、タイムアウトしていれば抜ける。<br/>
		/// </summary>
		/// <param name="lTimeout">Monitor.Waitに指定したタイムアウト値</param>
		/// <param name="iCurrentID">処理ID</param>
		/// <returns>True：書き込みが完了した場合<br/>False：それ以外の場合</returns>
		protected virtual bool WaitSendEnd(long lTimeout, int iCurrentID)
		{
			// The timeout is in milliseconds. The result is true only if the send event type
			// recorded at exit is 1, so a timeout with no event ends false, because
			// OutputToDisplay cleared the type to 0.
			bool blResult = false;
			long startTime = 0;
			long endTime = 0;
			long elapsedTime = lTimeout;

			lock (m_objWaitingSendEnd) {
				// Times come from the wall clock in milliseconds, so the remaining time is
				// lTimeout minus the time already spent.
				startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

				// Loops until a completion with this ID arrives. The remaining time is recomputed
				// after every wake, timeout or interrupt, and the wait ends once it runs out.
				while ((m_bFireSendEvent != true) ||
						(m_iSendEventID != iCurrentID)) {
					try {
						// Wait releases the lock while sleeping, so CommSendOccurred can take it
						// and pulse.
						System.Threading.Monitor.Wait(m_objWaitingSendEnd, TimeSpan.FromMilliseconds(elapsedTime));
						if ((m_bFireSendEvent == true) &&
							(m_iSendEventID == iCurrentID)) {
							break;
						}
						endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
						// For example, with lTimeout 1000, a wake after 300 ms for another ID
						// leaves 700 ms for the next wait.
						elapsedTime = lTimeout - (endTime - startTime);
						if (elapsedTime <= 0 ) {
							break;
						}
					} catch (System.Threading.ThreadInterruptedException) {
						// タイムアウトしたかチェックする（0なら抜ける）
						endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
						elapsedTime = lTimeout - (endTime - startTime);
						if (elapsedTime <= 0 ) {
							break;
						}
					}
				}
				// The type is read while still holding the lock, so it cannot change between the
				// loop ending and this check.
				if (m_iSendEventType == 1) {
					blResult = true;
				}
			}

			return blResult;
		}

		/// <summary>
		/// 印刷タイムアウト時間計算
		/// </summary>
		/// <param name="iOutputLength">送信バイト数</param>
		/// <returns>印刷タイムアウト時間</returns>
		protected virtual int GetWaitingTime(int iOutputLength)
		{
			// 10(bit)×送信バイト数×計算比係数
			// TIMEOUT≦20[ms]のときは、タイムアウト時間を 20[ms]とする
			int timeout = iOutputLength * 10;
			// The bytes are costed at 10 bits each and scaled by the port speed factor. For
			// example, 100 bytes at 9600 baud give 1000 times 1.0417, which is 1041 ms.
			float m_fBaseTime = GetBaseTime();

			timeout = (int)(timeout * m_fBaseTime);
			// Short writes get at least 20 ms; a single byte at 9600 baud would otherwise get 10
			// ms.
			if (timeout < 20) {
				timeout = 20;
			}
			return timeout;
		}

		/// <summary>
		/// 通信速度を算出する。
		/// </summary>
		/// <returns>通信速度補正値</returns>
		protected virtual float GetBaseTime()
		{
			int iPortRate = 0;

			// Connection type 5 is checked first and wins over the port type; the rates used are
			// 11520, 19200, the serial struct's baud rate, or 9600.
			if (m_iXMLConnectionType == 5) {
				iPortRate = 11520;
			} else 	if (m_objDisplayPortStruct.GetPortType() == 2) {
				iPortRate = 19200;
			} else if (m_objDisplayPortStruct.GetPortType() == 0) {
				if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct) {
					iPortRate = ((SerialInitStruct)m_objDisplayPortStruct.GetPortInitStruct()).GetBaudRate();
				}
			} else {
				iPortRate = 9600;
			}
			// The factor is 10000 divided by the rate. For example, 9600 gives about 1.042 and
			// 19200 about 0.521.
			return ((float)10000) / iPortRate;
		}

		/// <summary>
		/// 送信データを破棄して、エラーコードに応じたDisplayIOExceptionを放出する。<br/>
		/// </summary>
		/// <param name="iErrorCode">エラーコード<br/>値は<see cref="DisplayIOException"/>参照</param>
		/// <param name="iSendID">送信ID</param>
		/// <param name="objException">Exception</param>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">常にこのエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void OutputError(int iErrorCode, int iSendID, Exception objException)
		{
			try {
				// The data queued for this send ID is removed first, so a failed or timed-out
				// write is not delivered later; errors from the removal are ignored.
				m_objPort.RemoveData(3, iSendID, this);
			} catch (CommControlException) {
				/* ignore */
			}

			string strMessage = "";

			// Codes other than 7 and 101 are thrown with an empty message.
			switch (iErrorCode) {
			case 7:
					strMessage = "The transmission became timeout.";
					break;
			case 101:
					strMessage = objException.Message;
					break;
			}
			throw new DisplayIOException(iErrorCode, strMessage, objException);
		}

		/// <summary>
		/// パワーステータスを取得する。
		/// </summary>
		/// <returns>ポートのパワーステータス</returns>
		public virtual int checkPowerstatus()
		{
			// Returns the port's raw status without CommHelper conversion and without locking; the
			// port must already be initialized.
			return m_objPort.GetPowerStatus();
		}

		/// <summary>
		/// パワーステータスをチェックする。
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void CheckOnline()
		{
			int iPowerStatus = 0;
			bool blError = false;
			int iError = 0;
			string strMessage = "";

			try {
				// The raw status is converted with the cached capability before it is checked, the
				// same conversion OpenPort and CommPowerOccurred use.
				iPowerStatus = CommHelper.GetPowerStatus(m_objPort.GetPowerStatus(),
															m_iCapPowerReporting, 
															m_objDisplayPortStruct.GetPortInitStruct());
			} catch (CommControlException objException) {
				throw new DisplayIOException(101,
													objException.GetMessage(),
													objException);
			}
			// 2002, 2003 and 2004 map to errors 30, 31 and 32 with the messages below; 2000, 2001
			// and any other value let output go ahead.
			switch (iPowerStatus) {
			case 2002:
				blError = true;
				iError = 30;
				strMessage = "The power supply of the device is off.";
				break;
			case 2003:
				blError = true;
				iError = 31;
				strMessage = "The device is offline.";
				break;
			case 2004:
				blError = true;
				iError = 32;
				strMessage = "The device is busy.";
				break;
			case 2000:
			case 2001:
			default:
				break;
			}
			if (blError) {
				throw new DisplayIOException(iError, strMessage);
			}
		}

		/// <summary>
		/// フロー制御タイプをチェックする。<br/>
		/// </summary>
		protected virtual void CheckFlowType()
		{
			// Only the case of connection type 2, port type 0 and flow type 1 is changed: flow
			// type 2 is written into the port struct and, when the init struct is serial, into it
			// as well.
			if ((m_objDisplayPortStruct.GetConnectType() == 2)
					&& (m_objDisplayPortStruct.GetPortType() == 0)
					&& (m_objDisplayPortStruct.GetFlowType() == 1)) {
				if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct) {
					m_objDisplayPortStruct.SetFlowType(2);
					((SerialInitStruct)m_objDisplayPortStruct.GetPortInitStruct()).SetFlowType(2);
				}
				if (m_objDisplayPortStruct.GetPortType() == 0) {
					m_objDisplayPortStruct.SetFlowType(2);
				}
			}
		}

		/// <summary>
		/// Used in the "false" mode when enabling the device: it attaches the response listener
		/// and, if the device has not been initialized yet, starts initialization under a new reset
		/// counter.
		/// </summary>
		public void Device_Intialize(CommonServiceHelper m_objServiceHelper)
		{
			string d_check = CommonProperties.GetUposVersion();
			if (d_check == "false" && m_objPrinterInit != null)
			{
				try
				{
					m_objBasePrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false);
				}
				catch (IllegalParameterException objIlle)
				{
					throw new PosControlException(objIlle.GetMessage(), (ErrorCode)(-1), 0, objIlle);
				}

				// The flag stays set until NotifyInitComplete sees it, detaches the power handler
				// around the initialize commands, and clears it.
				m_objDisplayService.DuringDeviceEnable = true;
				if (m_objDisplayService.Device_Intialized != true)
				{
					// The new counter is one above the initialization object's current one and is
					// given to the response analyzer first, so responses for this round match it.
					int resetCounter = m_objPrinterInit.GetResetCounter();
					++resetCounter;
					m_objBasePrinterResponse.SetPowerCounter(resetCounter);
					m_objPrinterInit.InitializeDevice(resetCounter);
					// The service helper and the state object are told only when the progress for
					// this counter is not 2.
					if (m_objPrinterInit.CheckInitializeProgress(resetCounter) != 2)
					{
						m_objServiceHelper.NotifyInitialization(true, resetCounter);
						m_objBaseConfirmState.StartInitialize(resetCounter);
					}
				}
			}
			else if (d_check == "false" &&
				m_objPrinterInit == null &&
				m_objDisplayService.m_InitThread != null &&
				m_objDisplayService.Device_Intialized == false)
			{
				try
				{
					m_objDisplayService.ThreadIntialize_Display();
				}
				catch (PosControlException)
				{
					m_objDisplayService.m_InitThread.ResumeThread();
				}
			}
		}

		/// <summary>
		/// ADMIN/ステートクラスを用意して、常時受信スレッドを開始する。<br/>
		/// </summary>
		/// <param name="objEntry">UPOSEntry:XMLの情報</param>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void CreatePrinterInstance(UPOSEntry objEntry)
		{
			// Printer objects are created only for connection types 1, 2, 3 and 5. With port type
			// 2 they are also skipped for connection type 2 and when the first byte of the
			// GetUSBPortType reply is 3.
			string d_check = CommonProperties.GetUposVersion();
			bool blPrinterCreate = false;

			if ((m_objDisplayPortStruct.GetConnectType() == 1) ||
				(m_objDisplayPortStruct.GetConnectType() == 2) ||
				(m_objDisplayPortStruct.GetConnectType() == 3) ||
				(m_objDisplayPortStruct.GetConnectType() == 5)) {
				if (m_objDisplayPortStruct.GetPortType() == 2) {
					if (m_objDisplayPortStruct.GetConnectType() != 2 ) {
						if (GetUSBPortType(m_objPort).GetRecvData()[0] != 3) {
							blPrinterCreate = true;
						}
					}
				}
				else {
					blPrinterCreate = true;
				}
			}

			if (blPrinterCreate) {
				try {
					// Both entry values are optional; a missing or unreadable value keeps the
					// field's default of false.
					m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue("OfflineExecutionDevice");
				} catch (Exception) {
					/* ignore */
				}
				try {
					m_bOfflineCommandExecute = objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
				} catch (Exception) {
					/* ignore */
				}
				// All three objects must come back non-null, otherwise error 20 is thrown and
				// OpenPort closes the port again.
				m_objBaseConfirmState
						= PrinterStateFactory.CreateInstance(objEntry,
															 m_objDisplayPortStruct.GetPOSPrinterName() );
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance(
						m_objPort,
						m_objDisplayPortStruct.GetPrinterInitClassName(),
						m_objDisplayPortStruct.GetPrinterInitAssemName());

				if (m_objPrinterInit != null) {
					m_objPrinterInit.SetInitializeObjectByUposEntry(objEntry);
					// The extra settings are passed on only when the entry update returns a table.
					m_hmEntry = objEntry.UpdateEntryForHydra();
	            	if ( m_hmEntry != null ) {
	        			m_objPrinterInit.SetInitializeObjectByUposEntryForHydra(m_hmEntry);
	            	}
				}

				m_objBasePrinterResponse = ResponseAnalyzerFactory.CreateInstance(
						m_objPort,
						m_objDisplayPortStruct.GetPrinterAnalyzerClassName(),
						m_objDisplayPortStruct.GetPrinterAnalyzerAssemName());

				if (IsPOSPrinterInstance() == false) {
					throw new DisplayIOException(20,
							"Failed to create an instance of the printer.");
				}
				// InitalizePrinter sends the initial settings now, so its errors reach OpenPort
				// and close the port.
				InitalizePrinter();
				// In the "true" mode the response listener is attached here; in the "false" mode
				// Device_Intialize attaches it instead.
				if (d_check == "true") {
					m_objBasePrinterResponse
						.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false);
				}
				m_objPrinterInit
						.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
			}

			try {
				// This is read after the printer setup above, so the value handed to
				// InitalizePrinter in this call is the one held before it; later writes use the
				// new value.
				m_iXmlOutputBufferSize = objEntry.GetIntValue("OutputBufferSize");
			} catch (Exception) {
				/* ignore */
			}

		}
		
		/// <summary>
		/// 用意したプリンタのインスタンスを破棄する。<br/>
		/// </summary>
		protected virtual void DestroyPrinterInstance()
		{
			string d_check = CommonProperties.GetUposVersion();
			// The objects are released in reverse order of creation; the response and
			// initialization factories are keyed by port, the state factory by instance.
			if (m_objBasePrinterResponse != null) {
				if (d_check == "true")
				{
					// Only the "true" mode removes the response listener here, matching where
					// CreatePrinterInstance attached it.
					m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				}
				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objBasePrinterResponse = null;
			}
			if (m_objPrinterInit != null) {
				m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}
		
			if (m_objBaseConfirmState != null) {
				PrinterStateFactory.DeleteInstance(m_objBaseConfirmState);
				m_objBaseConfirmState = null;
			}
		}
		
		/// <summary>
		/// プリンタのインスタンスが用意出来たか調べる。<br/>
		/// </summary>
		/// <returns>プリンタのインスタンスが用意出来たか</returns>
		protected virtual bool IsPOSPrinterInstance()
		{
			// True only when all three printer objects exist; otherwise output goes ahead without
			// any printer state check.
			if (m_objBaseConfirmState != null) {
				if (m_objPrinterInit != null) {
					if (m_objBasePrinterResponse != null) {
						return true;
					}
				}
			}
			return false;
		}
		

		internal virtual void deleteResponseListener()
		{
			try
			{
				if (m_objBasePrinterResponse != null)
				{
					// Removal uses a new delegate, which compares equal to the one added with the
					// same target and method; IllegalParameterException from the analyzer is
					// ignored.
					m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				}
			}
			catch (IllegalParameterException)
			{
				/* ignore */
			}
		}

		/// <summary>
		/// 判断用関数にパワーステータスを渡して判断する。<br/>
		/// <br/>
		/// パワーステータスが異常の場合は、DisplayIOExceptionを発生させる。<br/>
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void CheckPOSPrinter()
		{
			// Without printer objects the check is skipped and output is allowed.
			if (IsPOSPrinterInstance()) {
				try {
					// Condition 7 is passed to the state object; a PrinterStateException becomes
					// DisplayIOException 102, while IllegalParameterException is ignored.
					m_objBaseConfirmState.ConfirmCondition(7);
				} catch (IllegalParameterException) {
					/* ignore */
				} catch (PrinterStateException objException) {
					throw new DisplayIOException(102,
										objException.GetMessage(),
										objException);
				}
			}
		}

		/// <summary>
		/// プリンタの状態をチェックする。<br/>
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		public void CheckPrinterOnline()
		{
			CheckPOSPrinter();
		}
		
		/// <summary>
		/// プリンタの初期化を行う。<br/>
		/// <br/>
		/// 保持している機能情報を取得し、デバイスにコマンドを送信して
		/// デバイスの初期化設定を行う。<br/>
		/// </summary>
		/// <exception cref="DisplayIOException">
		///		<para lang="ja">本メソッド内でエラーが発生した場合に、このエクセプションが放出されます。</para>
		/// </exception>
		protected virtual void InitalizePrinter()
		{
			string d_check = CommonProperties.GetUposVersion();

			if (IsPOSPrinterInstance()) {
				PrinterStateCapStruct pscsStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				try {
					// The capability struct is handed to the state object before the busy check
					// and again after initialization, so the state object works with the latest
					// capabilities.
					m_objBaseConfirmState.SetPrinterCapStruct(pscsStruct);
				} catch (IllegalParameterException) {
					/* ignore */
				}
				
				try 
				{
					if (m_objBaseConfirmState.GetAsyncOutputStatus()) 
					{
						// Busy is thrown as PosControlException, not DisplayIOException, so
						// OpenPort's cleanup catch does not handle it.
						throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
					}
				}
				catch (PosControlException objExce)
				{
					throw objExce;
				}

				// Settings 7, 13 and 14 take the memory switch, the output buffer size and the
				// maximum image size from the struct and the fields.
				m_objPrinterInit.SetDeviceSetting(7,
												  m_objDisplayPortStruct.GetPrinterMemorySwitch());

				// The cast requires the state object from PrinterStateFactory to also be a
				// BaseStateAnalyzer; otherwise an InvalidCastException is thrown.
				m_objBasePrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objBaseConfirmState);

				m_objPrinterInit.SetInitializeThreadTime(m_objDisplayPortStruct.GetPrinterInitThreadInterval());
				m_objPrinterInit.SetInitializeTimeout(m_objDisplayPortStruct.GetPrinterInitResponseTimeout());
				m_objPrinterInit.CheckDetailInformation(m_objDisplayPortStruct.GetSupportStatistics());
				m_objPrinterInit.SetDeviceSetting(13,
												  m_iXmlOutputBufferSize);
				m_objPrinterInit.SetDeviceSetting(14,
												  m_objDisplayPortStruct.GetPrinterDisplayMaxImageSize());
				try {
					if (d_check == "true") {
						// Only the "true" mode initializes the device here; the "false" mode does
						// it later through Device_Intialize.
						m_objPrinterInit.InitializeDevice();
						m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();
					}
				} catch (PosControlException objException) {
					try { // 前回の状態を確認する
						// After a failed initialization, the last recorded state is checked first;
						// errors -2 and 2004 are tolerated so the next checks can still run.
						m_objBaseConfirmState.ConfirmCondition(-1);
					} catch (IllegalParameterException) {
						/* ignore */
					} catch (PrinterStateException objExceptionSource) {
						if ((objExceptionSource.GetErrorCode() != -2) && 
							(objExceptionSource.GetErrorCode() != 2004)) {
							throw new DisplayIOException(102,
								objExceptionSource.GetMessage(), objExceptionSource);
						}
					}
					int iLastASB = 0;
					int iLastInkASB = 0;

					iLastASB = m_objPrinterInit.GetLastASB();
					iLastInkASB = m_objPrinterInit.GetLastInkASB();

					// int.MinValue means no ASB has been recorded, so the detail check is skipped
					// and the final error 100 is thrown.
					if (iLastASB != int.MinValue) {
						try {
							m_objBaseConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
						} catch (PrinterStateException objPrinterException) {
							throw new DisplayIOException(102,
								objPrinterException.GetMessage(), objPrinterException);
						}
					}
					throw new DisplayIOException(100, objException);
				}
				PrinterStateCapStruct objCap = m_objPrinterInit.GetPrinterStateCapStruct();

				try {
					m_objBaseConfirmState.SetPrinterCapStruct(objCap);
				} catch (IllegalParameterException) {
					/* ignore */
				}
			}
		}
		
		
		/// <summary>
		/// 点滅属性が設定されているかを返す。
		/// </summary>
		/// <param name="iAttributes">属性</param>
		/// <returns>点滅属性が設定されているか</returns>
		protected virtual bool IsBlinkAttribute(int iAttributes)
		{
			// Bit 1 of an attribute value is blink.
			return((iAttributes & 1) != 0);
		}
		
		/// <summary>
		/// 反転属性が設定されているかを返す。
		/// </summary>
		/// <param name="iAttributes">属性</param>
		/// <returns>反転属性が設定されているか</returns>
		protected virtual bool IsReverseAttribute(int iAttributes)
		{
			// Bit 2 of an attribute value is reverse.
			return((iAttributes & 2) != 0);
		}

		/// <summary>
		/// Flag bit 32768 suppresses all attribute commands; bit 256 sends the full cached
		/// attribute state whether or not it changed; otherwise bits 1 and 2 allow a blink or
		/// reverse command when the new value differs.
		/// </summary>
		protected virtual byte[] CheckAttributeCommand(int iNewAttributes, int iOutputCommandFlag)
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);

			if ((iOutputCommandFlag & 32768) == 0) {

				if ((iOutputCommandFlag & 256) != 0) {
					byarrTmp.Append(GetCurrentAttributeCommand());
				} else {
					if ((iOutputCommandFlag & 1) != 0) {
						byarrTmp.Append(CheckBlinkAttribute(IsBlinkAttribute(iNewAttributes)));
					}
					if ((iOutputCommandFlag & 2) != 0) {
						byarrTmp.Append(CheckReverseAttribute(IsReverseAttribute(iNewAttributes)));
					}
				}
			}
			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// Builds both the blink and the reverse command from the cache, with no change check; used
		/// by flag 256 and by the initialize sequence.
		/// </summary>
		protected virtual byte[] GetCurrentAttributeCommand()
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);

			byarrTmp.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
			byarrTmp.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(IsReverseAttribute(m_iCurrentAttributes)));

			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// Only the attributes selected by flag bits 1 and 2 are updated, mirroring what
		/// CheckAttributeCommand sent; flag 32768 alone leaves the cache unchanged.
		/// </summary>
		protected virtual void SaveAttributes(int iNewAttributes, int iOutputCommandFlag)
		{
			if ((iOutputCommandFlag & 1) != 0) {
				if (IsBlinkAttribute(iNewAttributes)) {
					m_iCurrentAttributes |= 1;
				} else {
					m_iCurrentAttributes &= ~1;
				}
			}
			if ((iOutputCommandFlag & 2) != 0) {
				if (IsReverseAttribute(iNewAttributes)) {
					m_iCurrentAttributes |= 2;
				} else {
					m_iCurrentAttributes &= ~2;
				}
			}
		}

		/// <summary>
		/// Keeps the cached rate and varies only the blink on or off value.
		/// </summary>
		protected virtual byte[] CheckBlinkAttribute(bool bNewBlinkAttribute)
		{
			return CheckBlinkCommand(bNewBlinkAttribute, m_iCurrentBlinkRate);
		}

		/// <summary>
		/// Keeps the cached blink attribute and varies only the rate, which must already be in
		/// device units.
		/// </summary>
		protected virtual byte[] CheckBlinkRate(int iNewBlinkRate)
		{
			return CheckBlinkCommand(IsBlinkAttribute(m_iCurrentAttributes), iNewBlinkRate);
		}

		/// <summary>
		/// 点滅速度に関する電文を取得する<br/>
		/// <br/>
		/// 送信する場合と送信しない場合は以下の通り<br/>
		/// 	1：輝度0以外であれば送信対象<br/>
		/// 	　以下に該当する場合のみ送信<br/>
		/// 	2：点滅属性が異なる<br/>
		/// 	3：点滅属性が同じで、点滅速度が異なる<br/>
		/// </summary>
		/// <param name="bNewBlinkAttribute">点滅属性</param>
		/// <param name="iNewBlinkRate">点滅速度</param>
		/// <returns>点滅属性コマンド</returns>
		protected virtual byte[] CheckBlinkCommand(bool bNewBlinkAttribute, int iNewBlinkRate)
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);
			
			// At brightness 0, blink changes produce no command and are sent later by
			// CheckDeviceBrightness when the brightness rises.
			if (m_iCurrentDeviceBrightness != 0) {
				if ((bNewBlinkAttribute != IsBlinkAttribute(m_iCurrentAttributes))
						|| (iNewBlinkRate != m_iCurrentBlinkRate)) {
					byarrTmp.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(bNewBlinkAttribute, iNewBlinkRate));
				}
			}

			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// 必要に応じて、リバースのコマンドを取得する。<br/>
		/// <br/>
		/// 現在の反転属性と引数の反転属性が異なる場合のみ取得する。<br/>
		///	（同じ場合送信しない）<br/>
		/// </summary>
		/// <param name="bNewReverseAttribute">反転属性</param>
		/// <returns>反転属性コマンド</returns>
		protected virtual byte[] CheckReverseAttribute(bool bNewReverseAttribute)
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);

			// For example, cached attributes 3 and a request for no reverse give a reverse-off
			// command, while a request for reverse gives nothing.
			if (IsReverseAttribute(m_iCurrentAttributes) != bNewReverseAttribute) {
				byarrTmp.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(bNewReverseAttribute));
			}
			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// 必要に応じて、輝度のコマンドを取得する。<br/>
		/// <br/>
		/// 送信する場合と送信しない場合は以下の通り<br/>
		/// 	引数の値が、現在の値と異なる<br/>
		///	　（同じ場合送信しない）<br/>
		/// 現在の輝度が0の場合は、点滅属性のコマンドも付加する。<br/>
		/// </summary>
		/// <param name="iNewDeviceBrightness">輝度</param>
		/// <returns>輝度コマンド</returns>
		protected virtual byte[] CheckDeviceBrightness(int iNewDeviceBrightness)
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);

			// The argument is in device steps 0 to 4 and is compared with the cached step.
			if (iNewDeviceBrightness != m_iCurrentDeviceBrightness) {

				byarrTmp.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(
											iNewDeviceBrightness));

				if (m_iCurrentDeviceBrightness == 0) {
					byarrTmp.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(
							IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
				}
			}
			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// ステータスインターフェースの取得機能の機能フラグを変換<br/>
		/// <br/>
		/// ここで返却するフラグは、共通仕様のフラグに変換して返却する。<br/>
		/// </summary>
		/// <param name="iCapPowerReportingValue">機能フラグ</param>
		/// <returns>共通仕様の機能フラグ</returns>
		protected virtual int ConvertCapPowerReporting(int iCapPowerReportingValue)
		{
			// Values 0, 1 and 2 pass through unchanged; any other value, such as 3 or -1, gives 0.
			int iResult = 0;

			switch (iCapPowerReportingValue) {
			case 0:
				iResult = 0;
				break;
			case 1:
				iResult = 1;
				break;
			case 2:
				iResult = 2;
				break;
			default:
				break;
			}
			return iResult;
		}

		/// <summary>
		/// 点滅速度を、デバイスの値(1～254)に変換する。<br/>
		/// </summary>
		/// <param name="iBlinkRate">点滅速度</param>
		/// <param name="bConvertToDeviceValue">デバイスの値に変換するか</param>
		/// <returns>変換後の点滅速度</returns>
		protected virtual int ConvertBlinkRate(int iBlinkRate, bool bConvertToDeviceValue)
		{
			if (bConvertToDeviceValue) {
				// The value is rounded to the nearest 100 ms with halves rounding up. For example,
				// 1249 becomes 12 and 1250 becomes 13.
				if ((iBlinkRate % 100) >= 50) {
					iBlinkRate /= 100;
					iBlinkRate++;
				} else {
					iBlinkRate /= 100;
				}
				// The result is clamped to 1 to 254. For example, 30 becomes 0 and is raised to 1,
				// and 30000 becomes 300 and is lowered to 254.
				if (iBlinkRate == 0) {
					iBlinkRate = 1;
				}
				if (iBlinkRate >= 255) {
					iBlinkRate = 254;
				}
			} else {
				iBlinkRate *= 100;
			}
			return iBlinkRate;
		}

		/// <summary>
		/// 輝度を、デバイスの値に変換する。<br/>
		/// </summary>
		/// <param name="iDeviceBrightness">輝度</param>
		/// <param name="bConvertToDeviceValue">デバイスの値に変換するか</param>
		/// <returns>変換後の輝度</returns>
		protected virtual int ConvertDeviceBrightness(int iDeviceBrightness, bool bConvertToDeviceValue)
		{
			if (bConvertToDeviceValue) {
				// Integer division by 20 gives steps of 20 percent. For example, 99 becomes 4, 100
				// becomes 5 and is capped at 4, and 39 becomes 1.
				iDeviceBrightness /= 20;
				if (iDeviceBrightness > 4) {
					iDeviceBrightness = 4;
				}
			} else {
				// Going back, the top step 4 reads as 100 rather than 80; for example, 2 reads as
				// 40.
				iDeviceBrightness *= 20;
				if (iDeviceBrightness == 80) {
					iDeviceBrightness = 100;
				}
			}
			return iDeviceBrightness;
		}

		/// <summary>
		/// 外部定義属性をデバイスの値に変換する。<br/>
		/// <br/>
		/// 点滅属性と反転属性を相互に変換する。<br/>
		/// </summary>
		/// <param name="iAttributes">属性</param>
		/// <param name="bConvertToOriginalValue">デバイスの値に変換するか</param>
		/// <returns>変換後の属性</returns>
		protected virtual int ConvertAttributes(int iAttributes, bool bConvertToOriginalValue)
		{
			int iDeviceAttributes = 0;

			// Both directions give the same result: only bits 1 and 2 are kept. For example, 7
			// becomes 3.
			if (bConvertToOriginalValue) {
				if ((iAttributes & 1) != 0) {
					iDeviceAttributes |= 1;
				}
				if ((iAttributes & 2) != 0) {
					iDeviceAttributes |= 2;
				}
			} else {
				if (IsBlinkAttribute(iAttributes)) {
					iDeviceAttributes |= 1;
				}
				if (IsReverseAttribute(iAttributes)) {
					iDeviceAttributes |= 2;
				}
			}
			return iDeviceAttributes;
		}

		/// <summary>
		///	初期化要求電文を作成<br/>
		///	<br/>
		/// ①初期化要求電文<br/>
		/// ②現在の属性の電文<br/>
		/// ③現在の輝度の電文<br/>
		///	①～③の順に連結して返却する。<br/>
		/// </summary>
		/// <returns>初期化要求電文</returns>
		protected virtual byte[] CreateInitializeCommand()
		{
			ByteArray byarrTmp = new ByteArray(new byte[0]);

			// The cached attributes and brightness are resent after the initialize command, so the
			// device returns to the state this object has recorded.
			byarrTmp.Append(m_objDisplayIOCommand.GetInitializeCommand());
			byarrTmp.Append(GetCurrentAttributeCommand());
			byarrTmp.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(m_iCurrentDeviceBrightness));
			return byarrTmp.GetBytes();
		}

		/// <summary>
		/// USB種別コマンドを送信し、USB種別を取得する。
		/// </summary>
		/// <param name="objPort">ポート制御</param>
		/// <returns>USB種別コマンドレスポンス</returns>
		protected virtual PortHandlerIOStruct GetUSBPortType(BasePortControl objPort)
		{
			// The receive buffer starts as 127 zero bytes, so when the port is null or the call
			// fails, the first byte read by the caller is 0.
			PortHandlerIOStruct iostruct = new PortHandlerIOStruct();
			byte[] sdbuff = null;
			byte[] rvbuff = new byte[127];

			iostruct.SetCommandID(1);
			iostruct.SetSendData(sdbuff, 0);
			iostruct.SetRecvBuffer(rvbuff);
			iostruct.SetRecvByte(0);

			if (objPort == null)
			{
				return iostruct;
			}
			// The async mode is switched off only for this query and restored in finally; errors
			// at every step are swallowed, so the caller sees only the buffer contents.
			bool blasync = objPort.GetAsyncMode();
			try
			{
				objPort.SetAsyncMode(false); // 非同期通信モードをOFFにする
			}
			catch (Exception)
			{
			}
			try
			{
				objPort.IoControl(iostruct);
			}
			catch (Exception)
			{
			}
			finally
			{
				try
				{
					objPort.SetAsyncMode(blasync); // 非同期通信モードを元の値に戻す
				}
				catch (Exception)
				{
				}
			}

			return iostruct;
		}

		public void setStandardMode(bool bStandardMode)
		{
			// The value is stored under the instance lock; nothing in this class reads it.
			lock (this) {
				m_bStandardMode = bStandardMode;
			}
		}

//--------------------------------------------------------------------
//	プロパティ
//--------------------------------------------------------------------
		/// <summary>
		/// ディスプレイへのコマンドを取得する。
		/// </summary>
		protected DisplayIOCommand m_objDisplayIOCommand;

		/// <summary>
		/// デバイス・ステータス管理を格納する配列<br/>
		/// </summary>
		protected ArrayList m_vDisplayStatusListener;

		/// <summary>
		/// デバイスがサポートしているステータス交信のサポート・フラグ<br/>
		/// </summary>
		protected int m_iCapPowerReporting;

		/// <summary>
		/// データの送受信の制御を行うクラスのインスタンス
		/// </summary>
		protected BasePortControl m_objPort;

		/// <summary>
		/// Set through setDisplayservice; Device_Intialize and NotifyInitComplete read and set its
		/// initialization flags.
		/// </summary>
		private CommonDisplayService m_objDisplayService;
		
		
		/// <summary>
		/// Converted power state from the last port reading; it starts at 2000, which CheckOnline
		/// lets pass.
		/// </summary>
		protected int m_iCurrentPowerState =  2000;

		protected int m_iCurrentEventPowerState =  2000;

		/// <summary>
		/// ポートが開いているかどうかのフラグ<br/>
		/// 
		/// True：開いている<br/>
		/// False：閉じている<br/>
		/// </summary>
		protected bool m_bPortOpen;

		/// <summary>
		/// IOクラスにて使用するパワーステータス用の状態クラス
		/// </summary>
		protected BaseConfirmState m_objBaseConfirmState;

		/// <summary>
		/// IOクラスにて使用するプリンタ初期化用の状態クラス
		/// </summary>
		public BasePrinterInitialization m_objPrinterInit;

		/// <summary>
		/// IOクラスにて使用する特殊Analyze用の状態クラス
		/// </summary>
		protected BasePrinterResponseAnalyzer m_objBasePrinterResponse;

		/// <summary>
		/// 送信の通知
		/// </summary>
		protected bool m_bFireSendEvent;
		/// <summary>
		/// Written by CommSendOccurred and cleared before each write; WaitSendEnd reports success
		/// only when it is 1.
		/// </summary>
		protected int m_iSendEventType;
		/// <summary>
		/// ID of the last send event; WaitSendEnd waits until it equals the window number used as
		/// the send ID.
		/// </summary>
		protected int m_iSendEventID;

		/// <summary>
		/// 送信完了待ちに使用する同期オブジェクト
		/// </summary>
		protected Object m_objWaitingSendEnd = new Object();

		/// <summary>
		/// DisplayPortControl初期化時に取得した情報が格納される
		/// </summary>
		protected DisplayPortStruct m_objDisplayPortStruct;

		/// <summary>
		/// 現在の属性<br/>
		/// </summary>
		protected int m_iCurrentAttributes;
		
		/// <summary>
		/// 現在の点滅速度<br/>
		/// </summary>
		protected volatile int m_iCurrentBlinkRate = 16;
		
		/// <summary>
		/// 現在の輝度<br/>
		/// </summary>
		protected volatile int m_iCurrentDeviceBrightness = 4;

		/// <summary>
		/// Set through SetSupportZOder; it enables the window-select commands in OutputToDisplay.
		/// </summary>
		protected bool m_bSupportZOder = false;

		/// <summary>
		/// -1 means no graphic window is registered.
		/// </summary>
		protected int m_iGraphicWindowNo = -1;

		/// <summary>
		/// Read from the OutputBufferSize entry when it is present; passed to WritePort and to
		/// device setting 13.
		/// </summary>
		protected int m_iXmlOutputBufferSize = 10;

		/// <summary>
		/// Decides the flag of the window 0 select sent before output to other windows; it is
		/// forced to false when no graphic window is set.
		/// </summary>
		protected bool m_bTransparent;

		/// <summary>
		/// Cached in InitializeInstance; value 5 lowers the power capability and fixes the rate
		/// used for the timeout.
		/// </summary>
		protected int m_iXMLConnectionType;

        protected bool m_bStandardMode = false;

		/// <summary>
		/// Read from the OfflineExecutionDevice entry on open; it stays false when the entry is
		/// missing.
		/// </summary>
		protected internal bool m_bOfflineCommandExecuteSetting = false;
		
		/// <summary>
		/// Read from the OfflineExecutionInitializeSetting entry on open, then replaced by the
		/// device capability after initialization.
		/// </summary>
		protected internal bool m_bOfflineCommandExecute = false;

		/// <summary>
		/// Table from the entry update on open, passed to the printer initialization object when it
		/// is not null.
		/// </summary>
		protected Hashtable m_hmEntry;
	}
}
