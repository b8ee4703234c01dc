/*
 * Runs one scan on a worker thread and feeds device packets one at a time to a BaseScanProcess.
 * InitializeThread must come first, because the cancel and packet calls lock m_objWaitData.
 * StartThread then starts and suspends the thread, and StartScan resumes it and starts the
 * process. SetPacketData stores each packet in a single slot and pulses the waiting worker, and
 * CancelScan pulses it too. ThreadProcess loops until a result ends the scan, then retries
 * EndScanProcess and reports a cancel.
 */
using System;
using System.Threading;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.check.scan
{
// <summary>
/// スキャンプロセススレック・クラス
/// </summary> 
public class ScanProcessThread : MivolixCommonThread {
	// スキャンプロセスのオブジェクト
	protected BaseScanProcess m_objProcess;
	// スキャンプロセス継続フラグ
	protected volatile bool m_bScanning = false;
	// 待ち用オブジェクト
	protected Object m_objWaitData;

	// デバイス送信データ
	protected byte[] m_abyReceivedData;
	// デバイス受信完了フラグ
	protected volatile bool m_bReceived = false;
	// 中断要求フラグ
	protected volatile bool m_bCanceled = false;
	// エラー通知フラグ
	protected volatile bool m_bError = false;
	// スレッド最終処理実行フラグ
	protected bool m_bStartThread = false;

	// デバイス受信待ちタイムアウト値
	protected int m_iPacketTimeout = 5000;
	// ファーストパケット受信待ちタイムアウト値
	protected int m_iFirstTimeout = 80000;
	// デバイス受信待ちタイムアウト値(現在)
	protected int m_iReadTimeout = 80000;

	// <summary>
	/// コンストラクタ。
	/// </summary>
	public ScanProcessThread() {
	}

	// <summary>
	/// スキャンプロセスが開始しているかを確認します。(get)
	/// </summary>
	/// 
	/// <returns>スキャンプロセスの状態</returns>
	/// <list>
	/// <item>true: スキャンプロセスが開始済み</item>
	/// <item>false: スキャンプロセスが開始していない</item>
	/// </list>
	public virtual bool IsScanning() {
		lock (this) {
			return m_bScanning;
		}
	}

	// <summary>
	/// スレッド開始時処理を行います。(set)
	/// </summary>
	/// 
	/// <param name="objProcess">デバイスデータ受信スキャンプロセス・クラスのインスタンス</param>
	public virtual void InitializeThread(BaseScanProcess objProcess) {
		m_objProcess = objProcess;
		m_objWaitData = new Object();
	}

	// <summary>
	/// スレッドを開始します。
	/// </summary>
	public virtual void StartThread() {
		// ThreadProcess returns at once until m_bStartThread is set, and that happens only after
		// Start and SuspendThread.
		Start();
		SuspendThread();
		m_bStartThread = true;
	}

	// <summary>
	/// スキャンに必要なタイムアウトを設定します。(set)
	/// </summary>
	/// 
	/// <param name="iFirst">ファーストパケット受信待ち時間</param>
	/// <param name="iPacket">デバイス受信待ち時間</param>
	public virtual void SetTimeout(int iFirst, int iPacket) {
		m_iFirstTimeout = iFirst;
		m_iPacketTimeout = iPacket;
	}

	// <summary>
	/// スレッドを停止します。
	/// </summary>
	public override void StopThread() {
		// Cancelling first wakes a worker blocked in WaitAndGetPacketData.
		CancelScan();
		base.StopThread();
		// A running scan's worker still uses both after it wakes.
		if (!m_bScanning) {
			m_objWaitData = null;
			m_objProcess = null;
		}
	}

	// <summary>
	/// デバイスからデータを送信された時の処理を行います。(set)
	/// </summary>
	/// 
	/// <param name="abyData">受信データ</param>
	/// <param name="bError">パケット送信時にエラーが発生しているか</param>
	public virtual void SetPacketData(byte[] abyData, bool bError) {
		// Packets that arrive outside a scan are dropped. There is only one slot, so a packet the
		// worker has not taken yet is overwritten by the next one.
		if (!m_bScanning) {
			return;
		}

		lock (m_objWaitData) {
			m_abyReceivedData = abyData;
			m_bError = bError;
			m_bReceived = true;
			Monitor.Pulse(m_objWaitData);
		}
	}

	// <summary>
	/// スキャン開始時処理を行います。
	/// </summary>
	/// <param name="objSetting">スキャン要求時に設定された設定値を格納したオブジェクト</param>
	public virtual void StartScan(ScanSettingStruct objSetting) {
		// A second StartScan during a scan returns without error. The read timeout restarts at the
		// first-packet value, and the thread resumes before StartScanProcess is called. If
		// StartScanProcess throws, the cancel lets the resumed worker leave.
		if (m_bScanning)
			return;

		m_bScanning  = true;
		m_bCanceled  = false;
		m_bError     = false;
		m_bReceived  = false;
		m_iReadTimeout = m_iFirstTimeout;
		ResumeThread();
		try {
			m_objProcess.StartScanProcess(objSetting);
		} catch(ScanException objSE) {
			CancelScan();
			throw objSE;
		}
	}

	// <summary>
	/// スキャン中止時に実行します。
	/// </summary>
	public virtual void CancelScan() {
		lock (m_objWaitData) {
			m_bCanceled = true;
			Monitor.Pulse(m_objWaitData);
		}
	}

	// <summary>
	/// デバイスからのデータ受信待ちを行います。(get)
	/// </summary>
	/// <returns>受信データ</returns>
	protected virtual byte[] WaitAndGetPacketData() {
		byte[] abyData = null;
		long lTimeout;
		long wait;

		// The deadline comes from the current read timeout: 80000 ms for the first packet and 5000
		// ms afterwards by default. The loop stops once less than 50 ms remain. It returns null on
		// timeout or cancel, and taking a packet clears m_bReceived.
		lTimeout = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + m_iReadTimeout;
		wait = m_iReadTimeout;
		lock (m_objWaitData) {
			while (!m_bReceived && !m_bCanceled) {
				wait = lTimeout - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				if (wait < 50) {
					break;
				}
				try {
					Monitor.Wait(m_objWaitData, TimeSpan.FromMilliseconds(wait));
				} catch (ThreadInterruptedException) {
				}
			}

			if (m_bReceived && !m_bCanceled) {
				abyData = m_abyReceivedData;
				m_bReceived = false;
			}
		}
		return(abyData);
	}

	// <summary>
	/// スレッドの処理を開始します。
	/// </summary>
	protected override void ThreadProcess() {
		if (!m_bStartThread)
			return;

		byte[] abyPacket = null;
		int iRet = 0;
		while (m_bScanning) {
			abyPacket = WaitAndGetPacketData();

			if (!m_bScanning) break;

			// Null with no error flag means a timeout or a cancel. Only a timeout calls
			// NotifyReceiveTimeout, and it marks the scan cancelled first; both cases then cancel
			// the process.
			if (abyPacket == null && !m_bError) {
				if (!m_bCanceled) {
					m_bCanceled = true;
					m_objProcess.NotifyReceiveTimeout();
				}
				m_objProcess.CancelScanProcess();
				break;
			}

			// An error packet goes to ReceiveErrorPacket, whatever data came with it.
			if (m_bError) {
				m_bError = false;
				iRet = m_objProcess.ReceiveErrorPacket();
			} else {
				iRet = m_objProcess.ReceiveDataPacket(abyPacket);
			}
			// Result 2 cancels the scan, 0 ends it normally, and any other value keeps reading
			// with the shorter per-packet timeout.
			if (iRet == 2) {
				m_bCanceled = true;
				m_objProcess.CancelScanProcess();
				break;
			}
			else if (iRet == 0) {
				break;
			}

			m_iReadTimeout = m_iPacketTimeout;
		}

		// EndScanProcess is retried every 50 ms until it succeeds; if m_bStop is already set, it
		// is never called.
		while (!m_bStop) {
			try {
				m_objProcess.EndScanProcess();
				break;
			} catch (ScanException) {
			}

			try {
				Thread.Sleep(50);
			} catch (ThreadInterruptedException) {
			}
		}

		// NotifyCanceled runs after the end processing, for cancels and timeouts alike.
		if (m_bCanceled) {
			m_objProcess.NotifyCanceled();
		}

		// Clearing m_bScanning lets the next StartScan through; the base's suspend flag is set
		// along with it.
		m_bScanning = false;
		m_bSuspend = true;
	}
}
}
