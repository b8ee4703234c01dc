/*
 * Drives a customer display over a communication port. For a COM-port setup that names a POS
 * printer, it also creates and drives the printer-side state, initialization and response-analyzer
 * objects. Callers call InitializeInstance and then OpenPort before any output, and ClosePort and
 * FinalizeInstance undo those steps under the same lock(this). Each OutputToDisplay call that has
 * bytes to send builds one sequence of device-select, initialize, window-select and attribute
 * commands around the data and writes it with the window number as send ID. It then blocks in
 * WaitSendEnd until CommSendOccurred records a matching completion under m_objWaitingSendEnd.
 * Blink rate, brightness and attributes are cached in device form so that only changed settings
 * produce commands, and power changes arrive through CommPowerOccurred and leave as
 * DisplayStatusEvent.
 */
using System;
using System.Collections;
using System.Threading;

using jp.co.mivolix.pos.comm;
using jp.co.mivolix.posbase.io;
using PosCommon = Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.state;

namespace jp.co.mivolix.upos.disp.io
{
    /// <summary> 通信層クラス</summary>
    /// <version> 1.00</version>
	public class DisplayPortControl
	{
		/// <summary> 表示器制御コマンドクラス</summary>
		protected DisplayIOCommand m_objDisplayIOCommand;
		/// <summary> 表示器制御割り込み通知リスナクラス</summary>
		protected System.Collections.ArrayList m_vDisplayStatusListener;
		/// <summary> インタフェースのパワー通知対応状況</summary>
		protected int m_iCapPowerReporting;

        /// <summary> 表示器サービスオブジェクト</summary>
		private CommonDisplayService m_objDisplayService;

		/// <summary> 通信ポートを扱うオブジェクト</summary>
		protected BasePortControl m_objPort;
		/// <summary> ポートオープン状態を保持する変数</summary>
		protected bool m_bPortOpen;
		/// <summary> 状態遷移を扱うクラスの基底クラス変数</summary>
		protected BaseConfirmState m_objBaseConfirmState;
		/// <summary> プリンタのセットアップを扱うクラスの基底クラス変数</summary>
		public BasePrinterInitialization m_objPrinterInit;
		/// <summary> イベントを扱うクラスの基底クラス変数</summary>
		protected BasePrinterResponseAnalyzer m_objBasePrinterResponse;

        /// <summary> 送信完了イベント発生指示</summary>
		protected bool m_bFireSendEvent;
		/// <summary> 送信完了イベント種別</summary>
		protected int m_iSendEventType;
		/// <summary> 送信完了イベントID</summary>
		protected int m_iSendEventID;

		/// <summary> 現在の電源・デバイスの状態を保持する変数</summary>
		protected int m_iCurrentPowerState = DisplayConst.DISP_SUE_POWER_ONLINE;
		/// <summary> 現在のイベントで通知する電源・デバイスの状態を保持する変数</summary>
		protected int m_iCurrentEventPowerState = DisplayConst.DISP_SUE_POWER_ONLINE;

		/// <summary> 送信完了待ちを排他制御するための変数</summary>
		protected Object m_objWaitingSendEnd = new Object();

		/// <summary> 点滅の設定値を保持するクラスメンバ変数</summary>
		protected volatile int m_iCurrentBlinkRate = 16;
		/// <summary> デバイスの輝度の設定値を保持するクラスメンバ変数</summary>
		protected volatile int m_iCurrentDeviceBrightness = 4;
		
		
		/// <summary> 画像ウィンドウ番号を保持するクラスメンバ変数</summary>
		protected int m_iGraphicWindowNo = -1;
		/// <summary> XML印刷の出力分割サイズを保持するクラスメンバ変数</summary>
		protected int m_iXmlOutputBufferSize = 10;



		/// <summary> 表示器のパラメータを格納するクラスメンバ変数</summary>
		protected DisplayPortStruct m_objDisplayPortStruct;
		/// <summary> 現在の表示器の属性を保持するクラスメンバ変数</summary>
		protected int m_iCurrentAttributes;
		/// <summary> Zオーダをサポートするかどうかを保持するクラスメンバ変数</summary>
		protected bool m_bSupportZOder;
		/// <summary> 画像ウィンドウが透明かどうかを保持するクラスメンバ変数</summary>
		protected bool m_bTransparent;

		/// <summary> 表示器制御割り込み通知リスナクラス</summary>
		public event DisplayStatusEventHandler DisplayStatusEvent;

		/// <summary> [Method] :DisplayPortControlオブジェクトを初期化する。</summary>
		/// <param name="objDisplayPortStruct">サポート情報格納クラス</param>
		public virtual void InitializeInstance(DisplayPortStruct objDisplayPortStruct)
		{
			// The same lock(this) guards open, close, output and the setters, so they cannot
			// interleave. A repeat call is rejected because m_objPort is already set, and
			// FinalizeInstance clears it so the object can be initialized again.
			lock (this)
			{
				// nullの場合は例外とする
                if (null == objDisplayPortStruct) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "objDisplayPortStruct");
                if (null != m_objPort) throw new DisplayIOException(ErrorCodeValue.ALREADY_INITIALIZED, "The port is already initialized." );

				// The struct is stored before CheckFlowType runs because that method reads it and
				// may rewrite its flow type and serial settings, which the port factory then
				// receives.
				m_objDisplayPortStruct = objDisplayPortStruct;
				// フロー制御を"シリアル直結"に修正する
				CheckFlowType();
				// ポートのインスタンスを作成する
				m_objPort = PortControlFactory.CreateInstance(m_objDisplayPortStruct.GetPortInitStruct());
				
				// ポートのインスタンスが作成できなかった場合は例外とする
				if (null == m_objPort)
				{
					// m_objDisplayPortStruct stays assigned when this throws, but m_objPort is
					// still null, so a later call passes the already-initialized check.
					throw new DisplayIOException(ErrorCodeValue.CANT_INITIALIZED_PORT, "The port name is illegal, or couldn't be connected to the device.");
				}
				
				// DisplayIOCommandクラスのインスタンスを作成する
                m_objDisplayIOCommand = new DisplayIOCommand();
				
				// ポートのパワー通知状態を取得する
				m_iCapPowerReporting = m_objPort.GetCapPowerStatus();
			}
		}

		/// <summary> [Method] :DisplayPortControlオブジェクトを破棄する。</summary>
		public virtual void FinalizeInstance()
		{
			// Tears down in reverse order of setup. It closes the port (which also destroys the
			// printer objects), releases the factory's port instance, then drops the references.
			lock (this)
			{
				// ポートがOPENの場合はポートをCloseする
				if (m_bPortOpen)
				{
					ClosePort();
				}
				
				// ポートのインスタンスを削除する
				if (null != m_objPort && null != m_objDisplayPortStruct)
				{
					// The factory entry is released through the same port init struct used to
					// create it, so this must run before m_objDisplayPortStruct is cleared below.
					PortControlFactory.DeleteInstance(m_objDisplayPortStruct.GetPortInitStruct());
				}
				
				// クラスメンバ変数を初期化する
                m_objDisplayIOCommand = null;
				m_objDisplayPortStruct = null;
				
				if (null != m_vDisplayStatusListener)
				{
					// Removing the whole range empties the list before the reference is dropped.
					// When the list was never created, the null check skips this.
					m_vDisplayStatusListener.RemoveRange(0, m_vDisplayStatusListener.Count);
				}
				m_vDisplayStatusListener = null;
                m_objPort = null;
			}
		}

		/// <summary> [Method] :ポートのパワー通知リスナを登録する。</summary>
		internal virtual void AddCommPowerListener()
		{
			// NotifyInitComplete uses this to resume power notifications after a send. OpenPort
			// subscribes the same handler itself, so this pairs with DeleteCommPowerListener and
			// not with OpenPort.
			m_objPort.PowerEvent += new CommPowerOccurred(this.CommPowerOccurred);
		}

		/// <summary> [Method] :ポートのパワー通知リスナを削除する。</summary>
		internal virtual void DeleteCommPowerListener()
		{
			// Removal works with a freshly built delegate because delegates with the same target
			// and method compare equal.
			m_objPort.PowerEvent -= new CommPowerOccurred(this.CommPowerOccurred);
		}

		/// <summary> [Method] :通信ポートをOpenする</summary>
		/// <param name="objEntry">ADDでレジストリに書いた上位印字から渡される情報</param>
		public virtual void OpenPort(UPOSEntry objEntry)
		{
			// Preconditions are checked in this order: entry not null, InitializeInstance done,
			// port not yet open.
			lock (this)
			{
				if (null == objEntry) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "objEntry" );
				CheckPortInstance();
				if (m_bPortOpen) throw new DisplayIOException(ErrorCodeValue.PORT_ALREADY_OPENED, "The port is already open." );
				
                try 
				{
					// Port failures are rewrapped as DisplayIOException with CTRL_PORT_EXCEPTION
					// so callers see one exception family.
					m_objPort.OpenPort();
				}
				catch (CommControlException ex)
				{
					throw new DisplayIOException(ErrorCodeValue.CTRL_PORT_EXCEPTION, ex.GetMessage(), ex);
				}
				// The flag is set before the printer objects are created because ClosePort, used
				// for rollback below, throws when the port is not marked open.
				m_bPortOpen = true;
				
				// ポートをOpenした後にプリンタのインスタンスを作成する
				try 
				{
					// A failure here closes the port again, so the caller gets either a fully
					// opened port or a closed one.
					CreatePrinterInstance(objEntry);
				}
				catch (DisplayIOException ex)
				{
					ClosePort();
					throw ex;
				}

				// リスナをポートオブジェクトに登録する。
				m_objPort.PowerEvent += new CommPowerOccurred(this.CommPowerOccurred);
				// Handlers are attached only after the printer objects exist. CommPowerOccurred
				// reads m_objDisplayPortStruct and may fire DisplayStatusEvent as soon as it is
				// subscribed.
				m_objPort.SendEvent += new CommSendOccurred(this.CommSendOccurred);				
				
				// 初期の電源状態を取得する
                try
				{
					// The raw status is mapped twice: once into the device state that CheckOnline
					// and later changes are judged by, and once into the state reported in events.
					// Both seed the values CommPowerOccurred compares against.
					int iPowerStatus = m_objPort.GetPowerStatus();
					m_iCurrentPowerState = CommHelper.GetPowerStatus(iPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
					m_iCurrentEventPowerState = CommHelper.GetEventPowerStatus(iPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
				}
				catch (CommControlException ex)
				{
					// Reading the initial status failed, so the port is closed (dropping printer
					// objects and handlers) before the error is rethrown.
					ClosePort();
					throw new DisplayIOException(ErrorCodeValue.CTRL_PORT_EXCEPTION, ex.GetMessage(), ex);
				}
			}
        }

		/// <summary> [Method] :通信ポートをCloseする</summary>
		public virtual void ClosePort()
		{
			lock (this)
			{
				// Throws when the port was never initialized or is not open, so a second ClosePort
				// fails instead of doing nothing.
				CheckPortOpen();
				
				// プリンタのインスタンスを削除する
				DestroyPrinterInstance();
				
				// リスナをポートオブジェクトから削除する
				m_objPort.PowerEvent -= new CommPowerOccurred(this.CommPowerOccurred);
				// Handlers are detached before the physical close so no power or send notification
				// arrives for a port being shut.
				m_objPort.SendEvent -= new CommSendOccurred(this.CommSendOccurred);
				
				try 
				{
					// CommControlException from the physical close is ignored so that m_bPortOpen
					// is still cleared.
					m_objPort.ClosePort();
				}
				catch (CommControlException)
				{
				}
				m_bPortOpen = false;
			}
		}

		/// <summary> [Method] :出力  表示器の同指定時に使用する</summary>
		/// <param name="abyOutputData">出力データ(設定した属性に従い出力を行う。)</param>
		/// <param name="iWindowNumber">ウィンドウ番号</param>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber)
		{
			lock (this)
			{
				int iAttributes = 0;
				// Stored attributes are in the internal bit form. They are converted to the
				// caller-facing key form here because the four-argument overload converts its
				// input back with ConvertAttributes(..., true); a stored blink bit becomes the
				// blink key and then the blink bit again.
				iAttributes = ConvertAttributes(m_iCurrentAttributes, false);
				// With DISP_ATTRIBUTE_OUTPUT_NONE, CheckAttributeCommand adds no attribute bytes,
				// so only the data plus window and device-select commands are sent.
				OutputToDisplay(abyOutputData, iWindowNumber, iAttributes, DisplayConst.DISP_ATTRIBUTE_OUTPUT_NONE);
			}
		}

		/// <summary> [Method] :出力</summary>
		/// <param name="abyOutputData">出力データ(コマンドで属性の指定がない場合は、設定したプロパティの属性により出力を行う。)</param>
		/// <param name="iWindowNumber">ウィンドウ番号</param>
		/// <param name="iAttributes">属性</param>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes)
		{
            // Requests both blink and reverse handling. CheckAttributeCommand then emits a command
            // only for an attribute that differs from m_iCurrentAttributes, and SaveAttributes
            // records both after a confirmed send.
            lock (this)
            {
                // 点滅と反転の属性を出力する
                OutputToDisplay(abyOutputData, iWindowNumber, iAttributes, DisplayConst.DISP_ATTRIBUTE_OUTPUT_BLINK | DisplayConst.DISP_ATTRIBUTE_OUTPUT_REVERSE);
            }
		}
		
		/// <summary> [Method] :出力</summary>
		/// <param name="abyOutputData">出力データ</param>
		/// <param name="iWindowNumber">ウィンドウ番号</param>
		/// <param name="iAttributes">属性</param> 
		/// <param name="iOutputCommandFlag">出力フラグ</param>
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes, int iOutputCommandFlag)
		{
            lock (this)
            {
                // Checks run in this order: arguments, port open, printer state (only when the
                // printer objects exist), then device online. Any failure throws before anything
                // is written.
                if (null == abyOutputData) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "abyOutputData");
				// ウィンドウ番号が0より小さい場合は例外とする
                if (iWindowNumber < 0) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "iWindowNumber");

                CheckPortOpen();
				CheckPOSPrinter();
				CheckOnline();
				
				// From here on, iAttributes is in the internal bit form that is compared with
				// m_iCurrentAttributes.
				iAttributes = ConvertAttributes(iAttributes, true);
				ByteArray objOutputData = new ByteArray(new byte[0]);
				
				// 初期化指定されているか確認
				if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_INITIALIZE) == 0)
				{
					// Without the initialize flag, attribute commands precede the data. When both
					// are empty nothing is sent, no completion is awaited and the cached
					// attributes stay unchanged.
					objOutputData.Append(CheckAttributeCommand(iAttributes, iOutputCommandFlag));
					objOutputData.Append(abyOutputData);
					if (objOutputData.Length() == 0)
					{
						return;
					}
				}
				else
				{
					// With the initialize flag no attribute difference is built here.
					// CreateInitializeCommand, inserted below, emits the full cached attributes
					// and brightness instead.
					objOutputData.Append(abyOutputData);
				}
				
				// With Z-order support, a window-select command goes before the attribute and data
				// bytes. For the graphic window, a select of window 0 is also appended so later
				// output returns to window 0. A window number of 999 gets no select command.
				if (m_bSupportZOder)
				{
					if (m_iGraphicWindowNo == iWindowNumber)
					{
						// 画像ウィンドウ
						objOutputData.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(iWindowNumber, true));
						objOutputData.Append(m_objDisplayIOCommand.GetSelectWindowCommand(0, false));
					}
					else if (iWindowNumber != 999)
					{
						// 画像ウィンドウ以外
						objOutputData.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(0, !m_bTransparent));
					}
				}
				
				// 初期化指定されているか確認
				if ((iOutputCommandFlag & (DisplayConst.DISP_ATTRIBUTE_OUTPUT_INITIALIZE)) != 0)
				{
					// Inserted at position 0 after the window select was added, so the initialize
					// sequence comes before the window select.
					objOutputData.Insert(0, CreateInitializeCommand());
				}
				
				// デバイス指定処理は、一番先頭に付加する
				if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_NOT_DEVICE_SELECT) == 0)
				{
					// Inserted last at position 0, so the final order is device select,
					// initialize, window select, attributes, data, and a trailing select of window
					// 0 for the graphic window. DISP_ATTRIBUTE_OUTPUT_NOT_DEVICE_SELECT omits only
					// the first part.
					objOutputData.Insert(0, m_objDisplayIOCommand.GetSelectDeviceCommand());
				}
				
				byte[] abyData = objOutputData.GetBytes();
				
				// ウィンドウ番号が0の場合は、300とする
                if (iWindowNumber == 0)
                {
                    // The window number doubles as the send ID given to WritePort, matched in
                    // WaitSendEnd and used by RemoveData in OutputError. Window 0 is therefore
                    // sent under ID 300, and the window-select commands above were already built
                    // with the original number.
                    iWindowNumber = 300;
                }

				// 送信が正しく完了しているか確認するために、初期化する
				lock (m_objWaitingSendEnd)
				{
					// Clearing the completion state before writing keeps a completion recorded by
					// an earlier send from satisfying the wait below. It is done under the same
					// lock that CommSendOccurred takes.
					m_iSendEventID = 0;
					m_bFireSendEvent = false;
					m_iSendEventType = 0;
				}
				
				// ポートに送信する
				try 
				{
					// m_iXmlOutputBufferSize and the flow type from the struct go to the port with
					// the data. This object is passed as the last argument, as it is to RemoveData
					// in OutputError.
					m_objPort.WritePort(abyData, abyData.Length, m_iXmlOutputBufferSize, iWindowNumber, m_objDisplayPortStruct.GetFlowType(), -1, this);
				}
				catch (CommControlException ex)
				{
					// OutputError removes the queued data for this ID and throws, so the wait
					// below is not reached when the write itself fails.
					OutputError(ErrorCodeValue.CTRL_PORT_EXCEPTION, iWindowNumber, ex);
				}
				
				// 送信が終わったかどうかを確認する
				if (WaitSendEnd(GetWaitingTime(abyData.Length), iWindowNumber))
				{
					// Only a confirmed send end updates m_iCurrentAttributes, which keeps the
					// cached attributes equal to what the device has received.
					SaveAttributes(iAttributes, iOutputCommandFlag);
				}
				else
				{
					// A timeout, or a completion of another type, discards the pending data for
					// this ID and throws a DisplayIOException with CTRL_TIMEOUT.
					OutputError(ErrorCodeValue.CTRL_TIMEOUT, iWindowNumber, null);
				}				
            }
		}

		/// <summary> [Method] :点滅間隔の取得</summary>
		/// <returns> 点滅間隔</returns>
		public virtual int GetBlinkRate()
		{
			// The cached value is in device units of 100 ms, so the default 16 is returned as
			// 1600.
			return ConvertBlinkRate(m_iCurrentBlinkRate, false);
		}

		/// <summary> [Method] :点滅間隔の設定</summary>
		/// <param name="iBlinkRate">点滅間隔(msec)</param>
		public virtual void SetBlinkRate(int iBlinkRate)
		{
			// Rejects 0 or less, converts to device units, and sends a command only when the
			// result differs from the cached state and brightness is not 0.
			lock (this)
			{
				// 点滅間隔が0以下の場合は、設定値として異常とし、例外とする。
                if (iBlinkRate <= 0) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "iBlinkRate");
                ByteArray objSendData = new ByteArray(new byte[0]);
				
				// 指定された点滅間隔がデバイスに送れる値になっているか確認し、必要なら補正する。
				iBlinkRate = ConvertBlinkRate(iBlinkRate, true);
				
				// CheckBlinkRate compares against the cached rate and blink attribute, so an
				// unchanged rate adds nothing. For example, 1640 ms becomes 16, which equals the
				// default and sends nothing.
				objSendData.Append(CheckBlinkRate(iBlinkRate));
				if (objSendData.Length() != 0)
				{
					// With the port closed, only the cached value changes. The next initialize or
					// default-attribute output sends it.
					if (m_bPortOpen)
					{
						try
						{
							// OutputToDisplay can still throw for an offline device, a printer
							// state error or a timeout. Those DisplayIOExceptions leave
							// m_iCurrentBlinkRate unchanged.
							OutputToDisplay(objSendData.GetBytes(), DisplayConst.DISP_WINDOW_NO_999);
						}
						catch(IllegalParameterException)
						{
							// ウィンドウ番号が合ってないので、無視する
						}
						catch(DisplayIOException exp)
						{
							// Rethrown so that the new rate is not stored when the device did not
							// confirm it.
							throw exp;
						}
					}
				}
				// Stored after a successful send, or when no send was needed or the port was
				// closed.
				m_iCurrentBlinkRate = iBlinkRate;
			}
		}

		/// <summary> [Method] :デバイス輝度設定</summary>
		/// <param name="iDeviceBrightness">デバイス輝度</param>
		public virtual void SetDeviceBrightness(int iDeviceBrightness)
		{
            lock (this)
            {
                // 0以上100以下でない場合は、設定値として異常とし、例外とする。
                if (iDeviceBrightness < 0 || iDeviceBrightness > 100) throw new IllegalParameterException(ErrorCodeValue.ILLEGAL_PARAMETER, "iDeviceBrightness");
                 // The range 0 to 100 is checked before conversion to the device scale of 0 to 4.
                 ByteArray objSendData = new ByteArray(new byte[0]);
				
				// 指定されたデバイス輝度がデバイスに送れる値になっているか確認し、必要なら補正する。
				iDeviceBrightness = ConvertDeviceBrightness(iDeviceBrightness, true);
				// Example: 75 / 20 gives 3 and 100 / 20 gives 5, limited to 4.
				// CheckDeviceBrightness adds a command only if the level differs from the cached
				// one, plus a blink command when leaving level 0.
				objSendData.Append(CheckDeviceBrightness(iDeviceBrightness));
				if (objSendData.Length() != 0)
				{
					// As in SetBlinkRate, with the port closed only the cached level changes, and
					// CreateInitializeCommand sends it later.
					if (m_bPortOpen)
					{
						try
						{
							OutputToDisplay(objSendData.GetBytes(), DisplayConst.DISP_WINDOW_NO_999);
						}
						catch(jp.co.mivolix.uposcommon.IllegalParameterException)
						{
							// ウィンドウ番号が合ってないので、無視する
						}
						catch(DisplayIOException exp)
						{
							// Rethrown so the cached level is not changed when the send failed.
							throw exp;
						}
					}
				}
				// The cached level also gates CheckBlinkCommand, which emits no blink command
				// while it is 0.
				m_iCurrentDeviceBrightness = iDeviceBrightness;
            }
		}
		
		/// <summary> [Method] :Zオーダ対応フラグの設定</summary>
		/// <param name="bSupport">Zオーダ対応フラグ</param>
		public virtual void SetSupportZOder(bool bSupport)
		{
			lock (this)
			{
				// OutputToDisplay reads this on each call to decide whether window-select commands
				// are added.
				m_bSupportZOder = bSupport;
			}
		}
		
		/// <summary> [Method] :画像ウィンドウ情報の設定</summary>
		/// <param name="iWindowNo">画像ウィンドウ番号</param>
		/// <param name="bTransparent">透過指定</param>
		public virtual void SetGraphicWindowInfo(int iWindowNo, bool bTransparent)
		{
			lock (this)
			{
				// Compared with each output window number. A negative number never matches,
				// because OutputToDisplay rejects negative window numbers.
				m_iGraphicWindowNo = iWindowNo;
				m_bTransparent = bTransparent;

				// ウィンドウ番号が負の場合は、透過はなしとみなす
				if (iWindowNo < 0)
				{
					// Transparency matters only for non-graphic windows in OutputToDisplay, where
					// it sets the second argument of the window-0 select command.
					m_bTransparent = false;
				}
			}
		}

		/// <summary> [Method] :インタフェースのパワー通知対応状況</summary>
		/// <returns> 0:なし、 1:標準、 2:拡張</returns>
		public virtual int GetCapPowerReporting()
		{
			// The capability is read from the port in InitializeInstance. Values other than 0, 1
			// or 2 are reported as 0.
			return ConvertCapPowerReporting(m_iCapPowerReporting);
		}

		/// <summary> [Method] :ポートのパワー状態変化通知を受け取る</summary>
		/// <param name="objCommPowerEvent">CommPowerOccurredのパラメータ</param>
		public virtual void CommPowerOccurred(CommPowerEvent objCommPowerEvent)
		{
			// パワーの通知状況
			int iAcqPowerStatus = objCommPowerEvent.GetPower();
			// 電源・デバイスの状態
			int iPowerStatus = CommHelper.GetPowerStatus(iAcqPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
			// イベントで通知する電源・デバイスの状態
			int iEventPowerStatus = CommHelper.GetEventPowerStatus(iAcqPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
			
			// 状態が変わった場合は、リスナ通知をする
			if (m_iCurrentPowerState != iPowerStatus)
			{
				// An event fires only when the mapped device state changes; a change in the event
				// state alone is stored below without notification. Handlers run on the calling
				// thread, and this method takes no lock.
				FireDisplayPortStatusEvent(iPowerStatus, iEventPowerStatus, this);
			}
			
			// 電源・デバイスの状態
			m_iCurrentPowerState = iPowerStatus;
			// イベントで通知する電源・デバイスの状態
			m_iCurrentEventPowerState = iEventPowerStatus;
		}

		/// <summary> [Method] :送信完了通知を行う。</summary>
		/// <param name="objCommSendEvent">CommSendOccurredのパラメータ</param>
		public virtual void CommSendOccurred(CommSendEvent objCommSendEvent)
		{
			lock (m_objWaitingSendEnd)
			{
				// The ID, type and flag are stored together under m_objWaitingSendEnd so
				// WaitSendEnd sees a consistent set.
				m_iSendEventID = objCommSendEvent.GetID();
				m_iSendEventType = objCommSendEvent.GetType();
				m_bFireSendEvent = true;
				// Pulse wakes a thread blocked in Monitor.Wait inside WaitSendEnd. The waiter
				// rechecks the flag and ID itself, so a pulse for another ID only leads to another
				// wait.
				System.Threading.Monitor.Pulse(m_objWaitingSendEnd);
			}
		}

		/// <summary>
		/// Reacts only to an unsolicited reset response and ignores every other response. It is
		/// registered in CreatePrinterInstance or Device_Intialize, depending on the string that
		/// GetUposVersion returns.
		/// </summary>
		public virtual void NotifyPrinterResponse(PrinterResponseEvent objEvent)
		{
			// プリンタリセットの応答か確認する
			if (objEvent.GetResponseType() == DEF.ASYNC_UNSOLICITED_MSG &&
				objEvent.GetResponseObjectType() == DEF.ASYNC_RESPONSETYPE_NONASYNC &&
				objEvent.GetResponseInt() == DEF.ASYNC_RESPONSE_RESET)
			{
				// A reset counter of 0 starts no initialization. Otherwise the state object starts
				// initializing unless CheckInitializeProgress, given the same counter, reports
				// INITIALIZE_CONTINUOUSLY.
				int iPowerSeacutCounter = objEvent.GetResetCounter();
				if (iPowerSeacutCounter != 0)
				{
					// プリンターをinit状態に設定する
					m_objPrinterInit.InitializeDevice(iPowerSeacutCounter);
					if (m_objPrinterInit.CheckInitializeProgress(iPowerSeacutCounter) != PrinterInitialize.INITIALIZE_CONTINUOUSLY )
					{
						// リセット通知により自らプリンターイニシャライズ開始したとき
						m_objBaseConfirmState.StartInitialize(iPowerSeacutCounter);
					}
				}
			}
		}

        /// <summary>
        /// When GetUposVersion returns "false", both NotifyInitComplete and Device_Intialize
        /// dereference m_objDisplayService, so this must be called before they run.
        /// </summary>
        internal virtual void setDisplayservice(CommonDisplayService obj)
		{
			m_objDisplayService = obj;
		}

		/// <summary>
		/// Called by the printer initializer when initialization completes. It is registered in
		/// CreatePrinterInstance.
		/// </summary>
		public virtual void NotifyInitComplete(PrinterInitializeEvent objEvent)
		{
            // The service-side work runs only when GetUposVersion returns the string "false".
            // EndInitialize below runs in both modes.
            if (CommonProperties.GetUposVersion() == "false")
            {
                //APの指示によりEnable中の印字系通信である場合はバッファをクリアする
                if (m_objDisplayService.DuringDeviceEnable == true)
                {
                    //通信状態の通信を止めるため一旦パワー状態受信スレッドを止める
                    DeleteCommPowerListener();
                    //受信スレッドを止めた状態で印字系送信を発生させる
                    try
                    {
                        // The power listener is removed around this send and re-added in finally,
                        // so it is restored even when the send throws. The bare catch rethrows
                        // unchanged.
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

                    //印字系送信終了したのでフラグを初期化しておく
                    m_objDisplayService.DuringDeviceEnable = false;
                }
                // DuringDeviceEnable above is cleared only when SendInitializeCommand returns
                // normally. Device_Intialized is set once here, and Device_Intialize checks it to
                // skip a repeated initialization.
                if (m_objDisplayService.Device_Intialized == false)
                {
                    m_objDisplayService.Device_Intialized = true;
                }
            }
            //状態遷移用挿入処理(stateからevent)
            m_objBaseConfirmState.EndInitialize(objEvent.GetResetCount());	
		}

		/// <summary> [Method] :表示器制御割り込み通知生成を行う。</summary>
		public virtual void HandleDisplayPortStatusEvent()
		{
			// Resends the cached states to subscribers without querying the port. An open port is
			// required.
			CheckPortOpen();
			FireDisplayPortStatusEvent(m_iCurrentPowerState, m_iCurrentEventPowerState, this);
		}

		/// <summary> [Method] :電源状態、デバイス共有状態変化通知生成を行う。</summary>
		/// <param name="iPowerStatus">デバイス状態</param>
		/// <param name="iEventPowerStatus">発生種別</param>
		/// <param name="objSource">割り込み発生源</param>
		protected virtual void FireDisplayPortStatusEvent(int iPowerStatus, int iEventPowerStatus, Object objSource)
		{
            // The event object is built even with no subscriber, and handlers are invoked
            // synchronously.
            DisplayStatusEvent objEvent = new DisplayStatusEvent(iPowerStatus, iEventPowerStatus, objSource);
			if (null != DisplayStatusEvent)
			{
				DisplayStatusEvent(objEvent);
			}
		}

		/// <summary> [Method] :ポートが初期化されているか確認する</summary>
		protected virtual void CheckPortInstance()
		{
			// Used by OpenPort directly and by OutputToDisplay through CheckPortOpen.
			if (null == m_objPort) throw new DisplayIOException(ErrorCodeValue.NOT_INITIALIZED, "The port is not initialized.");
		}

		/// <summary> [Method] :ポートオープン状態を確認する</summary>
		protected virtual void CheckPortOpen()
		{
			// Checks in order that the instance exists (NOT_INITIALIZED) and then that the port is
			// open (PORT_NOT_OPENED).
			CheckPortInstance();
			if (!m_bPortOpen)
			{
				throw new DisplayIOException(ErrorCodeValue.PORT_NOT_OPENED, "The port is not open.");
			}
		}

		/// <summary> [Method] :送信処理設定完了を確認する。</summary>
		/// <param name="lTimeout">タイムアウト</param>
		/// <param name="iCurrentID">SendEvent に通知されるIDと照合するための値</param>
		/// <returns> 一連の送信、ならびに印刷が完了したら true。</returns>
		protected virtual bool WaitSendEnd(long lTimeout, int iCurrentID)
		{
			// Waits under m_objWaitingSendEnd until CommSendOccurred reports the given ID or
			// lTimeout ms pass. The result depends on the last recorded type being SEND_END.
			// Example: with lTimeout 1041, a wait that wakes after 600 ms without a match leaves
			// 441 ms; the loop ends once the remainder is 0 or less.
			bool bSuccess = false;
			long ltime1 = 0;
			long ltime2 = 0;
			// ltime3 holds the remaining time in ms and is recomputed from ltime1 after each wake.
			long ltime3 = lTimeout;
			
			lock (m_objWaitingSendEnd)
			{
				// DateTime ticks are 100 ns, so dividing by 10000 gives ms.
				ltime1 = System.DateTime.Now.Ticks / 10000L;
				while (true)
				{
					// This check before waiting covers a completion that arrived between WritePort
					// returning and this lock being taken. Without it that pulse would be missed
					// and the wait would run to timeout.
					if (m_bFireSendEvent && m_iSendEventID == iCurrentID) break;
					try 
					{
						// A normal timeout of Monitor.Wait also returns here; the remaining time
						// is recomputed after every wait, and the loop ends once it is used up.
						System.Threading.Monitor.Wait(m_objWaitingSendEnd, TimeSpan.FromMilliseconds(ltime3));
						if (m_bFireSendEvent && m_iSendEventID == iCurrentID) break;
						ltime2 = System.DateTime.Now.Ticks / 10000L;
						ltime3 = lTimeout - (ltime2 - ltime1);
						if (ltime3 <= 0) break;
					}
					catch (System.Threading.ThreadInterruptedException )
					{
						// An interrupt is treated like an early wake: the remaining time is
						// recomputed and waiting continues.
						ltime2 = System.DateTime.Now.Ticks / 10000L;
						ltime3 = lTimeout - (ltime2 - ltime1);
						if (ltime3 <= 0) break;
					}
				}
				// On timeout with no event, the type is still the value OutputToDisplay reset it
				// to before the write.
				if (m_iSendEventType == CommSendEvent.SEND_END) bSuccess = true;
			}
			return bSuccess;
		}

		/// <summary> [Method] :送信時の待ち時間を求める</summary>
		/// <param name="iOutputLength">出力データ長</param>
		/// <returns> 待ち時間</returns>
		protected virtual int GetWaitingTime(int iOutputLength)
		{
			// Example: 100 bytes at 9600 baud gives 1000 × 1.0417 = 1041 ms, ten times the roughly
			// 104 ms the bytes take on the line. A result below DISP_SENDEND_WAITING_TIME_MINIMUM
			// is raised to that minimum.
			int iDataTransTime = iOutputLength * 10;
			float fBaseTime = GetBaseTime();
			
			int iCalcTime = (int)(iDataTransTime * fBaseTime);
			if (iCalcTime < DisplayConst.DISP_SENDEND_WAITING_TIME_MINIMUM)
			{
				iCalcTime = DisplayConst.DISP_SENDEND_WAITING_TIME_MINIMUM;
			}
			return iCalcTime;
		}

		/// <summary> [Method] :送信時の待ち時間を求める際に使うベース時間をMilliseconds換算で求める。</summary>
		/// <returns> ベース時間</returns>
		protected virtual float GetBaseTime()
		{
			int iBaudRate = 0;
			
			// USB and other port types use fixed default baud rates. A COM port uses the rate
			// configured in its SerialInitStruct.
			if (DisplayConst.DISP_PORT_TYPE_USB == m_objDisplayPortStruct.GetPortType())
			{
				iBaudRate = DisplayConst.DISP_DEFAULT_USB_BAUD_RATE;
			}
			else if (DisplayConst.DISP_PORT_TYPE_COM == m_objDisplayPortStruct.GetPortType())
			{
				if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct)
				{
					iBaudRate = ((SerialInitStruct) m_objDisplayPortStruct.GetPortInitStruct()).GetBaudRate();
				}
			}
			else
			{
				iBaudRate = DisplayConst.DISP_DEFAULT_SERIAL_BAUD_RATE;
			}
            // 10000 / baud is the time in ms for one 10-bit character; at 9600 baud that is about
            // 1.0417.
            return 10000f / iBaudRate;
		}

		/// <summary> [Method] :送信エラー内容を保存する。</summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iSendID">データの送信の終了を確認するための値</param>
		/// <param name="objException">ポート制御に関わる例外クラス</param>
		protected virtual void OutputError(int iErrorCode, int iSendID, Exception objException)
		{
			try 
			{
				// Removes the data queued under this send ID. Failures are ignored so the
				// DisplayIOException below is still thrown.
				m_objPort.RemoveData(CommConst.Remove_Output, iSendID, this);
			}
			catch (CommControlException)
			{
			}
			string strMsg = "";
			// The method ends in a throw for every code. A timeout gets a fixed message, a port
			// error reuses the exception's message, and any other code gets an empty message.
			switch (iErrorCode)
			{
				
				case ErrorCodeValue.CTRL_TIMEOUT: 
					strMsg = "The transmission became timeout.";
					break;

                case ErrorCodeValue.CTRL_PORT_EXCEPTION: 
                    strMsg = objException.Message;
					break;

                default:
                    break;
            }
            throw new DisplayIOException(iErrorCode, strMsg, objException);
        }

		/// <summary> [Method] :Estatus取得</summary>
		public virtual int checkPowerstatus()
		{
			// Returns the raw port status without CommHelper mapping.
			return m_objPort.GetPowerStatus();
		}

		/// <summary> [Method] :オンライン状態のチェック</summary>
		protected virtual void CheckOnline()
		{
			int iPowerStatus = 0;
			bool bException = false;
			int iErrorCode = 0;
			string strMsg = "";

			try 
			{
				// Uses the same mapping as OpenPort and CommPowerOccurred, but reads the port
				// fresh instead of using the cached state.
				iPowerStatus = CommHelper.GetPowerStatus(m_objPort.GetPowerStatus(), m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
			}
			catch (CommControlException exp)
			{
				throw new DisplayIOException(ErrorCodeValue.CTRL_PORT_EXCEPTION, exp.GetMessage(), exp);
			}
			
			// Off, offline and busy throw with their own error codes. Online,
			// DISP_SUE_POWER_OFF_OFFLINE and any unlisted value let output continue.
			switch (iPowerStatus)
			{
				
				case DisplayConst.DISP_SUE_POWER_OFF: 
					bException = true;
                    iErrorCode = ErrorCodeValue.POWER_OFF;
                    strMsg = "The power supply of the device is off.";
					break;
				
				case DisplayConst.DISP_SUE_POWER_OFFLINE: 
					bException = true;
                    iErrorCode = ErrorCodeValue.OFF_LINE;
                    strMsg = "The device is offline.";
					break;
				
				case DisplayConst.DISP_SUE_POWER_DEV_BUSY: 
					bException = true;
                    iErrorCode = ErrorCodeValue.DEV_BUSY;
                    strMsg = "The device is busy.";
					break;
				
				case DisplayConst.DISP_SUE_POWER_ONLINE: 
					break;
				
				case DisplayConst.DISP_SUE_POWER_OFF_OFFLINE: 
					break;
			}
			
			if (bException)
			{
				throw new DisplayIOException(iErrorCode, strMsg);
			}
		}

		/// <summary> [Method] :フロー制御の判定と、必要ならば補正</summary>
		protected virtual void CheckFlowType()
		{
			// Applies only to a direct connection on a COM port with software flow control. The
			// display struct and, when present, its serial init struct are switched to
			// serial-direct before the port is created from that init struct.
			if (DisplayConst.DISP_CONNTCT_DIRECT == m_objDisplayPortStruct.GetConnectType() && DisplayConst.DISP_PORT_TYPE_COM == m_objDisplayPortStruct.GetPortType() && DisplayConst.DISP_FLOW_SOFTWARE == m_objDisplayPortStruct.GetFlowType())
			{
				if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct)
				{
					m_objDisplayPortStruct.SetFlowType(DisplayConst.DISP_FLOW_SERIAL_DIRECTLY);
					((SerialInitStruct) m_objDisplayPortStruct.GetPortInitStruct()).SetFlowType(DisplayConst.DISP_FLOW_SERIAL_DIRECTLY);
				}
				
				// COMポートの場合は補正する
				if (DisplayConst.DISP_PORT_TYPE_COM == m_objDisplayPortStruct.GetPortType())
				{
					// This also runs when the init struct is not a SerialInitStruct, so the
					// display struct's flow type, later passed to WritePort, changes in every
					// matching case.
					m_objDisplayPortStruct.SetFlowType(DisplayConst.DISP_FLOW_SERIAL_DIRECTLY);
				}
			}
		}


        					/// <summary> [Method] :プログレス回避用処理</summary>
		///	<param name="m_objServiceHelper">ヘルパークラス</param>
		public void Device_Intialize(CommonServiceHelper m_objServiceHelper)
		{
			//Upos1.12対応
            string UPOSLimit = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			//4)UPOSの実装が1.13にバージョンアップされたなら

            if (UPOSLimit == "false")
            {
                //4-9)プリンターエミュレーションとDeviceクラス間のスレッド解放処理(リスナーを登録
                if (m_objPrinterInit != null)
                {
                    // In "false" mode the response listener is registered here instead of in
                    // CreatePrinterInstance. DuringDeviceEnable is set so that NotifyInitComplete
                    // sends the service's initialize command.
                    try
                    {
                        m_objBasePrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse), false);
                    }
                    catch (IllegalParameterException exp)
                    {
                        // An invalid listener argument surfaces to the caller as a
                        // PosControlException wrapping the original.
                        throw new PosCommon.PosControlException(exp.GetMessage(), (PosCommon.ErrorCode)(-1), 0, exp);
                    }

                    //4-10)Enable中に印字系応答トークン受信か判定させるためのフラグON
                    m_objDisplayService.DuringDeviceEnable = true;

                    // A new initialization starts only while Device_Intialized is false, which
                    // NotifyInitComplete sets.
                    if (m_objDisplayService.Device_Intialized == false)
                    {
                        // The same incremented counter goes to the analyzer, InitializeDevice and
                        // the progress check; a current counter of 3 gives 4 for all three calls.
                        int iResetCounter = m_objPrinterInit.GetResetCounter();
                        iResetCounter++;
                        m_objBasePrinterResponse.SetPowerCounter(iResetCounter);

                        m_objPrinterInit.InitializeDevice(iResetCounter);

                        if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != PrinterInitialize.INITIALIZE_CONTINUOUSLY)
                        {
                            //4-13)InitializationRun(true)呼び出しスレッド解放処理
                            m_objServiceHelper.NotifyInitialization(true, iResetCounter);
                            // Unless initialization is already continuing, the helper is notified
                            // with true and the state object starts initializing with the same
                            // counter.
                            m_objBaseConfirmState.StartInitialize(iResetCounter);
                        }

                    }
                }
                else
                {
                    // Without printer objects, the service's own initialization thread is run if
                    // it exists and initialization has not completed.
                    if (m_objDisplayService.m_InitThread != null && m_objDisplayService.Device_Intialized == false)
                    {
                        try
                        {
                            // A PosControlException here resumes the initialization thread instead
                            // of propagating.
                            m_objDisplayService.ThreadIntialize_Display();

                        }
                        catch (Microsoft.PointOfService.PosControlException)//リセット要求受信した
                        {
                            //スレッド起動のため一律空白文字を送信
                            m_objDisplayService.m_InitThread.ResumeThread();
                        }
                    }
                }
            }
					
		}


		/// <summary> [Method] :表示器制御以外に使われるプリンタのインスタンスを生成する</summary>
		/// <param name="objEntry">UPOSPropertyで使われるパラメータを参照</param>
		protected virtual void CreatePrinterInstance(UPOSEntry objEntry)
		{
			//UPOS1.12対応
            string UPOSLimit = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// Printer objects are created only for a COM port with a non-empty printer name.
			// Otherwise only the output buffer size below is read.
			if (!(m_objDisplayPortStruct.GetPOSPrinterName().Equals("")) && DisplayConst.DISP_PORT_TYPE_COM == m_objDisplayPortStruct.GetPortType())
			{
				m_objBaseConfirmState = PrinterStateFactory.CreateInstance(objEntry, m_objDisplayPortStruct.GetPOSPrinterName());
				// If any of the three factory objects is null, the DisplayIOException below makes
				// OpenPort close the port, and DestroyPrinterInstance releases whichever ones were
				// created.
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, m_objDisplayPortStruct.GetPrinterInitClassName(), m_objDisplayPortStruct.GetPrinterInitAssemName());
				m_objBasePrinterResponse = ResponseAnalyzerFactory.CreateInstance(m_objPort, m_objDisplayPortStruct.GetPrinterAnalyzerClassName(), m_objDisplayPortStruct.GetPrinterAnalyzerAssemName());
				if (!IsPOSPrinterInstance())
				{
					throw new DisplayIOException(ErrorCodeValue.CREATE_POSPRINTER_INSTANCE_FAULE, "Failed to create an instance of the printer.");
				}
				
				// InitalizePrinter runs before OutputBufferSize is read below, so it passes the
				// m_iXmlOutputBufferSize held at that moment (10 on this object's first open).
				InitalizePrinter();
				//UPOS1.12
                if (UPOSLimit == "true")
                {
                    // In "true" mode the response listener is registered here; in "false" mode
                    // Device_Intialize registers it.
                    m_objBasePrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse), false);
                }
				// The completion listener is registered in both modes and removed in
				// DestroyPrinterInstance.
				m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(this.NotifyInitComplete));
			}
			
			
			try
			{
                // A missing or unreadable value keeps the current size, because every exception
                // here is ignored.
                m_iXmlOutputBufferSize = objEntry.GetIntValue("OutputBufferSize");
			}
			catch (System.Exception)
			{
            }
		}

		/// <summary> [Method] :インスタンスを破棄する</summary>
		protected virtual void DestroyPrinterInstance()
		{
			//UPOS1.12
            string UPOSLimit = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// Released in order: analyzer, initializer, state object. Each field is nulled so that
			// IsPOSPrinterInstance reports false afterwards.
			if (m_objBasePrinterResponse != null)
            {
                //UPOS1.12
				if (UPOSLimit == "true")
                {
                    // Removed here only in "true" mode, matching where CreatePrinterInstance
                    // registered it. deleteResponseListener offers a separate removal.
                    m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse));
                }
                // The analyzer and initializer are released by port, the state object by instance.
                ResponseAnalyzerFactory.DeleteInstance(m_objPort);
                m_objBasePrinterResponse = null;
			}
			if (m_objPrinterInit != null)
			{
				m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(this.NotifyInitComplete));
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}
			if (m_objBaseConfirmState != null)
			{
				PrinterStateFactory.DeleteInstance(m_objBaseConfirmState);
				m_objBaseConfirmState = null;
			}
		}

		/// <summary> [Method] :プリンタインスタンスが生成されているかの判定を行う</summary>
		/// <returns>
		/// 生成している場合:true
		/// 生成していない場合:false
		/// </returns>
		protected virtual bool IsPOSPrinterInstance()
		{
			// True only when all three printer objects exist. OutputToDisplay then also checks the
			// printer state.
			return (m_objBaseConfirmState != null && m_objPrinterInit != null && m_objBasePrinterResponse != null);
		}

		//UPOS1.12
        internal virtual void deleteResponseListener()
		{
			//リスナー削除
			try
			{
				if (m_objBasePrinterResponse !=null)
				{
					// Does nothing when no analyzer exists, and an invalid listener argument is
					// ignored.
					m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse (this.NotifyPrinterResponse));

				}
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				//リスナー削除時の引数が異常であれば、何もしない
			}
		}

		/// <summary> [Method] :印刷系で準備中かステータスなどで判断されるのでそのための状態判定を行う</summary>
		protected virtual void CheckPOSPrinter()
		{
			//該当印刷系が生まれていなければチェックを行わない
			if (IsPOSPrinterInstance())
			{
                try
                {
                    // Runs the normal ASB check. An IllegalParameterException is ignored, while a
                    // PrinterStateException blocks display output as INVALID_POS_PRINTER_STATE.
                    m_objBaseConfirmState.ConfirmCondition(DEF.ASB_NORMAL_CHECK);
                }
                catch (IllegalParameterException)
                {
                    //ASBの異常の場合は例外が発生せず、ログも出力されたままでもよい
                }
                catch (PrinterStateException exp)
                {
                    throw new DisplayIOException(ErrorCodeValue.INVALID_POS_PRINTER_STATE, exp.GetMessage(), exp);
                }
			}
		}

		/// <summary> [Method] :印刷系で準備中かステータスなどで判断されるのでそのための状態判定を行う(外部用)</summary>
		public void CheckPrinterOnline()
		{
			// Same check as CheckPOSPrinter, without the port-open and online checks that
			// OutputToDisplay adds.
			CheckPOSPrinter();
		}

		/// <summary> [Method] :プリンターステートから取得できる情報を印字系でのインスタンス生成後に収集する</summary>
		protected virtual void InitalizePrinter()
		{
			//Upos1.12対応
            string UPOSLimit = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// Steps in order: push capability info to the state object, refuse while asynchronous
			// output is active, configure the initializer, run InitializeDevice in "true" mode,
			// then read and push the capability info again.
			if (IsPOSPrinterInstance())
			{
				PrinterStateCapStruct structPrinterStateCap = m_objPrinterInit.GetPrinterStateCapStruct();
				try
				{
					m_objBaseConfirmState.SetPrinterCapStruct(structPrinterStateCap);
				}
				catch (IllegalParameterException)
				{
					//この時点で引数の異常は無いため、何も処理はしない
				}
                try
                {
                    if (m_objBaseConfirmState.GetAsyncOutputStatus() == true)
                    {
                        // The next catch rethrows this unchanged, so the caller receives a
                        // PosControlException with ErrorCode.Busy.
                        throw new Microsoft.PointOfService.PosControlException("Under asynchronous output.",
                                                                                Microsoft.PointOfService.ErrorCode.Busy);
                    }
                }
                catch (PosCommon.PosControlException exp)
                {

                    throw exp;
                }
                m_objPrinterInit.SetDeviceSetting(PrinterInitialize.KEEP_MEMORY_SWITCH, m_objDisplayPortStruct.GetPrinterMemorySwitch());
				//プリンター応答解析子に登録
				m_objBasePrinterResponse.SetStateAnalyze((BaseStateAnalyzer) m_objBaseConfirmState);
				
                //プリンターエミュレーションの初期処理に必要な設定の設定を行う
				m_objPrinterInit.SetInitializeThreadTime(m_objDisplayPortStruct.GetPrinterInitThreadInterval());
				//イニシャライズスレッドのタイムアウトを設定
				m_objPrinterInit.SetInitializeTimeout(m_objDisplayPortStruct.GetPrinterInitResponseTimeout());
				m_objPrinterInit.CheckDetailInformation(m_objDisplayPortStruct.GetSupportStatistics());
				m_objPrinterInit.SetDeviceSetting(PrinterInitialize.SET_XML_OUTPUT_BUFFER_SIZE, m_iXmlOutputBufferSize);
				
                //プリンターの初期化処理
				try
				{
					if (UPOSLimit == "true")
					{
						// In "false" mode no initialization runs here, and Device_Intialize starts
						// it later.
						m_objPrinterInit.InitializeDevice();
					}
				}
				catch (PosCommon.PosControlException exp)
				{
					// プリンタの状態を確認する
					try
					{
						// After a failed initialization the printer state is checked first. State
						// errors with codes -2 and 2004 are not rethrown here; any other code
						// becomes INVALID_POS_PRINTER_STATE.
						m_objBaseConfirmState.ConfirmCondition(-1);
					}
					catch (IllegalParameterException)
					{
					}
					catch (PrinterStateException expState)
					{
						if (expState.GetErrorCode() != -2 && expState.GetErrorCode() != 2004)
						{
							throw new DisplayIOException(ErrorCodeValue.INVALID_POS_PRINTER_STATE, expState.GetMessage(), expState);
						}
					}

					// 最後に受信したASBの詳細を確認する
					int iLastASB = m_objPrinterInit.GetLastASB();
					int iLastInkASB = m_objPrinterInit.GetLastInkASB();
					// The last ASB is checked only when it differs from int.MinValue. A state
					// error found there is thrown instead of the generic error below.
					if (iLastASB != int.MinValue)
					{
						try
						{
							m_objBaseConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
						}
						catch (PrinterStateException expASB)
						{
							throw new DisplayIOException(ErrorCodeValue.INVALID_POS_PRINTER_STATE, expASB.GetMessage(), expASB);
						}
					}
					// Without a more specific state error, the original PosControlException is
					// wrapped in a DisplayIOException with code 100.
					throw new DisplayIOException(100, exp);
				}
				//プリンターエミュレーションの初期処理に必要な設定の取得・再設定を行う
				PrinterStateCapStruct structPrinterStateCap2 = m_objPrinterInit.GetPrinterStateCapStruct();
				try
				{
					m_objBaseConfirmState.SetPrinterCapStruct(structPrinterStateCap2);
				}
				catch (IllegalParameterException)
				{
					//この時点で引数の異常は無いため、何も処理はしない
				}
			}
		}

		/// <summary> [Method] :点滅の属性を設定しているかどうか</summary>
		/// <param name="iAttributes">属性</param>
		/// <returns>
		/// true:　点滅の属性を設定している。
		/// false: 点滅の属性を設定していない。
		/// </returns>
		protected virtual bool IsBlinkAttribute(int iAttributes)
		{
            // Tests the internal attribute bits as stored in m_iCurrentAttributes, not the
            // caller-facing keys handled by ConvertAttributes.
            return ((iAttributes & DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_BLINK) != 0);
		}

		/// <summary> [Method] :反転の属性を設定しているかどうか</summary>
		/// <param name="iAttributes">属性</param>
		/// <returns> true:　反転の属性を設定している。
		/// false: 反転の属性を設定していない。
		/// </returns>
		protected virtual bool IsReverseAttribute(int iAttributes)
		{
            return ((iAttributes & DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_REVERSE) != 0);
		}

		/// <summary> [Method] :表示器の属性変更コマンドの生成を行う。</summary>
		/// <param name="iNewAttributes">属性</param>
		/// <param name="iOutputCommandFlag">属性制御用のフラグ設定</param>
		/// <returns>属性制御コマンド</returns>
		protected virtual byte[] CheckAttributeCommand(int iNewAttributes, int iOutputCommandFlag)
		{
			// Three cases by flag. DISP_ATTRIBUTE_OUTPUT_NONE gives empty bytes, and
			// DISP_ATTRIBUTE_OUTPUT_DEFAULT gives the full cached attributes whether or not they
			// changed. Otherwise blink and reverse are each compared with the cache only when
			// their flag is set.
			ByteArray objSendByte = new ByteArray(new byte[0]);
			
			// 属性出力なしが指定されているか確認する
			if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_NONE) == 0)
			{
                if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_DEFAULT) != 0)
				{
					// デフォルト属性の出力が行われるか確認する
					objSendByte.Append(GetCurrentAttributeCommand());
				}
				else
				{
					// 属性出力が行われているか確認する
					
					// 点滅指定処理が行われたか判定する。
                    if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_BLINK) != 0)
					{
						objSendByte.Append(CheckBlinkAttribute(IsBlinkAttribute(iNewAttributes)));
					}

					// 反転指定処理が行われたか判定する。
                    if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_REVERSE) != 0)
					{
						objSendByte.Append(CheckReverseAttribute(IsReverseAttribute(iNewAttributes)));
					}
				}
			}
			return objSendByte.GetBytes();
		}

		/// <summary> [Method] :表示器の属性を制御するコマンドの生成を行う。</summary>
		/// <returns> 表示器属性のバイト列コマンド</returns>
		protected virtual byte[] GetCurrentAttributeCommand()
		{
			ByteArray objSendByte = new ByteArray(new byte[0]);
			// Unlike CheckBlinkCommand, this always emits both commands and ignores brightness 0.
			objSendByte.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
			objSendByte.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(IsReverseAttribute(m_iCurrentAttributes)));
			return objSendByte.GetBytes();
		}

		/// <summary> [Method] :指定された属性を現在の属性として保存する。</summary>
		/// <param name="iNewAttributes">属性</param>
		/// <param name="iOutputCommandFlag">属性制御用のフラグ設定</param>
		protected virtual void SaveAttributes(int iNewAttributes, int iOutputCommandFlag)
		{
			
			// 点滅設定が行われたか判定する
            if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_BLINK) != 0)
			{
                // Only attributes whose flag was set are updated, so a reverse-only output leaves
                // the cached blink bit unchanged.
                if (IsBlinkAttribute(iNewAttributes))
                {
                    m_iCurrentAttributes |= DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_BLINK;
                }
                else
                {
                    m_iCurrentAttributes &= ~DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_BLINK;
 	            }
			}
			
			// 反転設定が行われたか判定する
            if ((iOutputCommandFlag & DisplayConst.DISP_ATTRIBUTE_OUTPUT_REVERSE) != 0)
			{
                if (IsReverseAttribute(iNewAttributes)) 
                {
                    m_iCurrentAttributes |= DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_REVERSE;
                }
                else
                {
                    m_iCurrentAttributes &=  ~DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_REVERSE;
                }
            }
		}
		
		/// <summary> [Method] :点滅属性が現在の属性と差があるか確認し、差がある場合は制御コマンドを生成する。</summary>
		/// <param name="bNewBlinkAttribute">点滅属性</param>
		/// <returns>点滅属性を制御するコマンド</returns>
		protected virtual byte[] CheckBlinkAttribute(bool bNewBlinkAttribute)
		{
			// Uses the cached rate, so only the on/off state can differ.
			return CheckBlinkCommand(bNewBlinkAttribute, m_iCurrentBlinkRate);
		}

		/// <summary> [Method] :指定された点滅間隔が現在の設定と差があるか確認し、差がある場合は制御コマンドを生成する。</summary>
		/// <param name="iNewBlinkRate">点滅間隔</param>
		/// <returns> 点滅間隔を制御するコマンド</returns>
		protected virtual byte[] CheckBlinkRate(int iNewBlinkRate)
		{
			// Uses the cached on/off state, so only the rate can differ.
			return CheckBlinkCommand(IsBlinkAttribute(m_iCurrentAttributes), iNewBlinkRate);
		}

		/// <summary> [Method] :点滅属性を制御するコマンドを生成する。  デバイス輝度が0の場合は生成しない。</summary>
		/// <param name="bNewBlinkAttribute">点滅属性</param>
		/// <param name="iNewBlinkRate">点滅間隔</param>
		/// <returns>点滅属性を制御するコマンド</returns>
        protected virtual byte[] CheckBlinkCommand(bool bNewBlinkAttribute, int iNewBlinkRate)
        {
            ByteArray objSendByte = new ByteArray(new byte[0]);
            if (m_iCurrentDeviceBrightness != 0)
            {
                // Example: with blink cached off at rate 16, requesting blink on at 16 gives one
                // command and requesting off at 16 gives none. At brightness 0 nothing is emitted,
                // and CheckDeviceBrightness restores blink when brightness rises.
                if (bNewBlinkAttribute != IsBlinkAttribute(m_iCurrentAttributes) || iNewBlinkRate != m_iCurrentBlinkRate)
                {
                    objSendByte.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(bNewBlinkAttribute, iNewBlinkRate));
                }
            }
            return objSendByte.GetBytes();
        }


		/// <summary> [Method] :反転属性が現在の属性と差があるかを確認し、差がある場合は制御コマンドを生成する。</summary>
		/// <param name="bNewReverseAttribute">反転属性</param>
		/// <returns>反転属性を制御するコマンド</returns>
		protected virtual byte[] CheckReverseAttribute(bool bNewReverseAttribute)
		{
			// The result is empty when the reverse state is unchanged.
			ByteArray objSendByte = new ByteArray(new byte[0]);
			
			// 現在と指定された属性が異なるかを確認する。
            if (IsReverseAttribute(m_iCurrentAttributes) != bNewReverseAttribute)
			{
				objSendByte.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(bNewReverseAttribute));
			}
			
			return objSendByte.GetBytes();
		}


		/// <summary> [Method] :指定されたデバイス輝度が現在の輝度と差があるかを確認し、差がある場合は制御コマンドを生成する。</summary> 
		/// <param name="iNewDeviceBrightness">デバイス輝度</param>
		/// <returns>デバイス輝度を制御するコマンド</returns>
		protected virtual byte[] CheckDeviceBrightness(int iNewDeviceBrightness)
		{
			ByteArray objSendByte = new ByteArray(new byte[0]);
			// Example: a cached level of 0 and a new level of 3 give a brightness command followed
			// by the cached blink state and rate, because blink commands were suppressed while
			// brightness was 0.
			if (iNewDeviceBrightness != m_iCurrentDeviceBrightness)
			{
				objSendByte.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(iNewDeviceBrightness));
                if (m_iCurrentDeviceBrightness == 0)
				{
					// 輝度0の間は点滅コマンドを送っていないので、点滅状態を戻す
					objSendByte.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
				}
			}
			return objSendByte.GetBytes();
		}

		/// <summary> [Method] :パワー通知の対応状況</summary>
        /// <param name="iCapPowerReportingValue">インタフェースのパワー通知対応状況</param>
		/// <returns> 0:なし、 1:標準、 2:拡張</returns>
		protected virtual int ConvertCapPowerReporting(int iCapPowerReportingValue)
		{
			int iConvertedValue = 0;
			
			// Passes 0, 1 and 2 through; any other value becomes 0.
			switch (iCapPowerReportingValue)
			{
				
				case 0: 
					iConvertedValue = 0;
					break;
				
				case 1: 
					iConvertedValue = 1;
					break;
				
				case 2: 
					iConvertedValue = 2;
					break;
			}
			return iConvertedValue;
		}

		/// <summary> [Method] :点滅間隔の設定、取得のブリッジ処理</summary>
        /// <param name="iBlinkRate">点滅間隔</param>
		/// <param name="bConvertToDeviceValue">true:ユーザー指定値→デバイス設定値変換 false:デバイス設定値→ユーザー指定値変換</param>
		/// <returns>対象点滅値</returns>
		protected virtual int ConvertBlinkRate(int iBlinkRate, bool bConvertToDeviceValue)
		{
            // 点滅間隔の設定、取得を行うメソッド(ユーザー指定値→デバイス設定値)
            if (bConvertToDeviceValue)
            {
                // Converts ms to units of 100 ms, rounding half up, then limits the result to 1
                // through 254. Examples: 1250 gives 13, 1249 gives 12, 30 gives 0 raised to 1, and
                // 30000 gives 300 lowered to 254.
                if (iBlinkRate % 100 >= 50)
                {
                    iBlinkRate /= 100;
                    iBlinkRate++;
                }
                else
                {
                    iBlinkRate /= 100;
                }

                if (iBlinkRate == 0)
                {
                    iBlinkRate = 1;
                }
                if (iBlinkRate >= 255)
                {
                    iBlinkRate = 254;
                }
            }
			// 点滅間隔の設定、取得を行うメソッド(デバイス設定値→ユーザー指定値)
			else
			{
				// Converts device units back to ms, so 13 gives 1300 and a rate set as 1250 reads
				// back as 1300.
				iBlinkRate *= 100;
			}
			return iBlinkRate;
		}

		/// <summary> [Method] :デバイス輝度の設定、取得のブリッジ処理</summary>
		/// <param name="iDeviceBrightness">デバイス輝度</param>
		/// <param name="bConvertToDeviceValue">true:ユーザー指定値→デバイス設定値変換 false:デバイス設定値→ユーザー指定値変換</param>
		/// <returns>対象デバイス輝度</returns>
		protected virtual int ConvertDeviceBrightness(int iDeviceBrightness, bool bConvertToDeviceValue)
		{
			int iConvertedValue = iDeviceBrightness;
			
			if (bConvertToDeviceValue)
			{
                // ユーザー指定値→デバイス設定値
				iConvertedValue /= 20;
				// Integer division maps 0-19 to 0, 20-39 to 1, and 80-100 to 4.
				if (iConvertedValue > 4)
				{
					iConvertedValue = 4;
				}
			}
			else
			{
				// デバイス設定値→ユーザー指定値
				iConvertedValue *= 20;
				// Multiplies the level by 20 but reports 4 as 100 instead of 80, so 100 set reads
				// back as 100 and 75 reads back as 60.
				if (iConvertedValue == 80)
				{
					iConvertedValue = 100;
				}
			}
			
			return iConvertedValue;
		}

		/// <summary> [Method] :属性の設定、取得のブリッジ処理</summary>
		/// <param name="iAttributes">属性</param>
		/// <param name="bConvertToOriginalValue">true:600の属性値を想定 false:300印刷系の属性値を想定</param>
		/// <returns>変換済み属性</returns>
		protected virtual int ConvertAttributes(int iAttributes, bool bConvertToOriginalValue)
		{
			int iConvertedValue = 0;
			
			// Only blink and reverse are carried across; every other bit of the input is dropped
			// in both directions.
			if (bConvertToOriginalValue)
			{
				// 600のプロパティの属性→300のプロパティの属性
               if ((iAttributes & DisplayConst.DISP_ATTRIBUTE_CONVERT_KEY_BLINK) != 0)
				{
                    iConvertedValue |= DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_BLINK;
				}
                if ((iAttributes & DisplayConst.DISP_ATTRIBUTE_CONVERT_KEY_REVERSE) != 0)
				{
                    iConvertedValue |= DisplayConst.DISP_DISPLAYDATA_ATTRIBUTE_REVERSE;
				}
			}
			else
			{
				// 300のプロパティの属性→600のプロパティの属性
				if (IsBlinkAttribute(iAttributes))
				{
                    iConvertedValue |= DisplayConst.DISP_ATTRIBUTE_CONVERT_KEY_BLINK;
				}
				if (IsReverseAttribute(iAttributes))
				{
                    iConvertedValue |= DisplayConst.DISP_ATTRIBUTE_CONVERT_KEY_REVERSE;
				}
			}
			return iConvertedValue;
		}

		/// <summary> [Method] :初期化する属性を制御するためのコマンド生成を行う。</summary>
		/// <returns>初期化の属性制御コマンド</returns>
		protected virtual byte[] CreateInitializeCommand()
		{
			ByteArray objSendByte = new ByteArray(new byte[0]);
			// The initialize sequence is the initialize command, then the full cached blink and
			// reverse commands, then the cached brightness, which restores the cached settings
			// after the reset.
			objSendByte.Append(m_objDisplayIOCommand.GetInitializeCommand());
			objSendByte.Append(GetCurrentAttributeCommand());
			objSendByte.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(m_iCurrentDeviceBrightness));
			
			return objSendByte.GetBytes();
		}
	}
}
