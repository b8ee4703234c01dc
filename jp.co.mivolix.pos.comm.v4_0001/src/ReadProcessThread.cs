// comm v4_0001's copy of the comm v3_0001 (054) ReadProcessThread (in WinSerialIO.cs there), which takes v3_0001 types and so does not fit here.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001
{
  #region クラス ReadProcessThread
	/// <summary>			
	/// スレッド内で常にポートをリードするクラスです。
	/// </summary>
	/// <remarks>			
	///  Platform: Microsoft, Win32			
	/// すでに同期データ交換の開始イベントを受け取っている汎用的な用途のクラスを継承しています。
	/// データのバッファリングが必要な場合は、ReadDataBufferクラスのタイムスレッドに
	/// OPOSのReadConcurrency()に相当する関数内で、keyboardのバッファにデータを積む処理を実現する
	/// UpdateBufferのイベントハンドラを登録してください。通常USB連続受信はRead()関数を
	/// 呼ぶための入出力で、それに相当するデバイスの排他ロック→Read()関数コール→イベント通知
	/// といった処理をスレッドで実現するサンプルとした位置づけです。
	/// また、シリアルI/Oの設定によってはずっとTimeoutで返ってくるドライバもあるため、
	///	長いTimeoutにするとイベント通知ができなくなるので注意が必要です。
	/// </remarks>
	public class ReadProcessThread : PortProcessThread
	{
		/// <summary>
		/// Empty until InitializeThread sizes it. Reading with a zero length throws E_PARAM, so
		/// ThreadProcess relies on InitializeThread running first.
		/// </summary>
		protected byte[] m_abyDataBuffer = new byte[0];
		protected int m_iLength  = 4096;
		protected int m_iTimeout = POSConst.MAX_TIMEOUT;


		/// <summary>
		/// ReadProcessThreadのインスタンスを初期化します。 
		/// </summary>
		public ReadProcessThread()
		{
		}


		protected virtual void SetLength(int iLength)
		{
			m_iLength = iLength;
			m_abyDataBuffer = new byte[m_iLength];
		}



		/// <summary>
		/// Capped at MAX_TIMEOUT. A long read timeout delays the status and data events, because
		/// they are raised only after each read returns.
		/// </summary>
		protected virtual void SetTimeout(int iTimeout)
		{
			if (iTimeout > POSConst.MAX_TIMEOUT)
			{
				m_iTimeout = POSConst.MAX_TIMEOUT;
			}
			else 
			{
				m_iTimeout = iTimeout;
			}
		}


		protected override void InitializeThread()
		{
			//ウェイト情報をユーザ指定のsleep値で基本スリープ項目に設定
			m_iThreadInterval = (m_objPortInitStruct.GetReadThreadInterval());
			// On runtimes above ID_COMM_VERSION_1, the configured interval is replaced by 5.
			if (System.Environment.Version.Major > POSConst.ID_COMM_VERSION_1)
 				m_iThreadInterval = 5;

			//con 受信データ格納バッファ
			SetLength(m_objPortInitStruct.GetInputBufferSize());
			SetTimeout(m_objPortInitStruct.GetInputTimeout());
		}
		

		protected override void ThreadProcess()
		{
			//ドライバイベント処理部
			int iReadedBytes = 0;
			int iPortStatus = 0;
			// Confirm.221対策
			try
			{
				// The whole buffer is offered to each read, so the same array is reused from one
				// cycle to the next.
				iReadedBytes = m_objBasePortIO.PortRead(m_abyDataBuffer, m_abyDataBuffer.GetLength(0), m_iTimeout);
				// Port status is checked after every read, even one that returned no data, and
				// status errors are ignored so that data received is still reported.
				try
				{
					iPortStatus = m_objBasePortIO.CheckPortStatus();
					if(iPortStatus != 0)
					{
						CommPortEvent ev = new CommPortEvent(iPortStatus,m_objBasePortControl);
						FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_PORT, ev);
					}
				}
				catch (CommControlException ex)
				{
				}
				//conおおよそ受信完了なのでデータ到着通知
				if (iReadedBytes > 0)
				{
					CommDataEvent DataEvent = new CommDataEvent(m_abyDataBuffer,iReadedBytes,m_objBasePortControl);
					FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_DATA, DataEvent);
				}
			}
			catch (CommControlException e)
			{
				// After a failed read the port status is still checked, so line errors get
				// reported and, through ClearCommError, cleared.
				try
				{
					iPortStatus = m_objBasePortIO.CheckPortStatus();
					if(iPortStatus != 0)
					{
						CommPortEvent ev = new CommPortEvent(iPortStatus,m_objBasePortControl);
						FireEventsForCallback(POSConst.CMN_PORT_EVTYPE_PORT, ev);
					}
				}
				catch (CommControlException ex)
				{
				}
			}
		}
	}
  #endregion
}
