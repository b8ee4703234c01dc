/*
 * Sends output, together with the base's EJ handling, to a printer and tracks completion by
 * transmit ID, requesting status with a fixed three-byte command. The response analyzer set up in
 * Open calls NotifyID and NotifyStateResponse, which advance the printed or failed ID under
 * m_objLockPrinted and pulse it to release WaitEndOfPrint. Close detaches the analyzer before the
 * base close runs.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	using System;

    using jp.co.mivolix.pos.comm.v4_0001;
	
	using Microsoft.PointOfService;
	
	public class OutputToPrinterForGSR_EJ:CommonOutputToPrinterAndEJ, BaseOutputResponse
	{
		public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
        {
			base.Open(port, service);
			if (responseAnalyzer != null)
			{
				m_ResponseAnalyzer = responseAnalyzer;
				m_ResponseAnalyzer.SetOutputResponse(this);
			}
		}
		
		public override void  Close()
		{
			if (m_ResponseAnalyzer != null)
			{
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}
			
			base.Close();
		}
		
		/// <summary>
		/// iTransmitID has no effect on the returned bytes.
		/// </summary>
		protected override byte[] GetResponseCommand(int iTransmitID)
		{
			byte[] data = new byte[3];
			
			// GS r n
			data[0] = 0x1d;
			data[1] = 114;
			data[2] = 1;
			
			return data;
		}
		
		/// <summary>
		/// Returns true only when the ID has printed. A failed ID or an expired timeout returns
		/// false. Each wake recomputes the remaining milliseconds from the start time: for example,
		/// 5000 total and 1200 elapsed leaves 3800.
		/// </summary>
		protected override bool WaitEndOfPrint(int iTransmitID, long lTimeout)
		{
			long lRestTimeout = lTimeout;
			long lStartTimeMillis = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			
			lock (m_objLockPrinted)
			{
				do 
				{
					if (m_iLastPrintedID >= iTransmitID || m_iLastErrorID >= iTransmitID)
					{
						break;
					}
					try
					{
						System.Threading.Monitor.Wait(m_objLockPrinted, TimeSpan.FromMilliseconds(lRestTimeout));
					}
					catch (System.Threading.ThreadInterruptedException e)
					{
					}				
					lRestTimeout = lTimeout - (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - lStartTimeMillis);
				}
				while (lRestTimeout > 0);
				
				if (m_iLastPrintedID >= iTransmitID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		/// <summary>
		/// Treats everything transmitted up to now as printed, ignoring iID, then wakes one waiter.
		/// </summary>
		public virtual void  NotifyID(int iID)
		{
			lock (m_objLockPrinted)
			{
				m_iLastPrintedID = m_iLastTransmitID;
				System.Threading.Monitor.Pulse(m_objLockPrinted);
			}
		}
		
		/// <summary>
		/// The locks are taken in printed-then-transmitted order. A power notification marks all
		/// transmitted IDs as failed and sets the power-on point. A CheckError failure marks them
		/// failed only. Both wake both monitors and end any pending waits.
		/// </summary>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					if (iStateType == PrinterIOConst.PTR_POWER_NOTIFY_RESPONSE)
					{
						m_iLastErrorID = m_iLastTransmitID;
						m_iLastPowerONID = m_iLastTransmitID;
						
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
						
						return ;
					}
					
					try
					{
						if (m_aiStationIndex != null)
						{
							CheckError(m_aiStationIndex);
						}
					}
					catch (PosControlException e)
					{
						// 給紙ユニットのエラーを解除した後、シリアルpolling送信完了により再度開封直後処理の再印刷送信がされないように、m_iLastErrorIDをセットしてPulseをかける処理を行う
						m_iLastErrorID = m_iLastTransmitID;
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
					}
				}
			}
		}
	}
}
