using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	/// <summary>
	/// ESC/POS output that tracks print completion with a response command and notices from the
	/// response analyzer.
	/// </summary>
	public class OutputToPrinterForGSR_EJ : CommonOutputToPrinterAndEJ, BaseOutputResponse
	{
		public OutputToPrinterForGSR_EJ ()
		{
		}
		public override void Open ( BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer )
		{
			base.Open ( port, service );
			// open responseAnalyzer when it is not null 
			if ( responseAnalyzer != null )
			{
				// register response notice beggar to response analytical ability object 
				m_ResponseAnalyzer = responseAnalyzer;
				// The analyzer calls back NotifyID and NotifyStateResponse on its own thread.
				m_ResponseAnalyzer.SetOutputResponse ( this );
			}
		}
		public override void Close ()
		{
			// cancel response notice beggar registration
			if ( m_ResponseAnalyzer != null )
			{
				m_ResponseAnalyzer.SetOutputResponse ( null );
				m_ResponseAnalyzer = null;
			}
			base.Close ();
		}
		
		/**
		 * <p>Acquire the command to track an error state of the printer since printing the command. </p>
		 * <p>Request the G s r n (70,114, *1) command. </p>
		 * 
		 * @param iTransmitID Request ID of the printer 
		 * @return ESC / POS response command 
		 */
		protected override byte[] GetResponseCommand ( int iTransmitID )
		{
			// The same fixed request is sent whatever transmit ID is given. Completion is matched
			// by ordering, not by an ID in the reply.
			byte[] responseCommand = { 0x1D, 0x72, 0x01 };
			return responseCommand;
		}
		
		//______________________________CommonOutputToPrinter___________________________________
		/**
		 * <p>Wait until the G s j r n sn ESC m which comes five times from the printer comes. </p>
		 * 
		 * @param iTransmitID Request ID of the printer 
		 * @param lTimeout Timeout time 
		 * @return false in the abnormal case 
		 */
		protected override bool WaitEndOfPrint ( int iTransmitID, long lTimeout )
		{
			long oldTime = lTimeout;
			// pass time from when it begins to wait for the notification ID 
			long diffTime;
			DateTime crntTime = DateTime.Now;
			// Times are in milliseconds taken from DateTime ticks (10,000 ticks = 1 ms). With a
			// 5000 ms timeout and 1200 ms elapsed, the next wait is 3800 ms.
			diffTime = crntTime.Ticks / 10000;
			lock ( m_objLockPrinted )
			{
				do
				{
					// Either completion or an error for this ID or a later one ends the wait. Only
					// completion returns true.
					if ( m_iLastPrintedID >= iTransmitID ||
					    m_iLastErrorID >= iTransmitID )
					{
						break;
					}
					try
					{
						System.Threading.Monitor.Wait ( m_objLockPrinted,
						                               TimeSpan.FromMilliseconds ( oldTime ) );
					}
					catch ( ThreadInterruptedException )
					{
					}
					// the passing time which oneself remains from m_objLockPrinted.wait () to myself 
					crntTime = DateTime.Now;
					oldTime = lTimeout - ( crntTime.Ticks / 10000 - diffTime );
				}
				while ( oldTime > 0 );
				if ( m_iLastPrintedID >= iTransmitID )
				{
					return true;
				}
				return false;
			}
		}
		
		//______________________________BaseOutputResponse___________________________________
		/**
		 * <p>When there is a request to receive a notification from ResponseAnalyzer, 
		 *    because a request of notification T type is received, the processing is executed. </p>
		 * <p>When printing ends, the other thread notes it because m_iLastPrintedID is updated. </p>
		 * 
		 * @param iID Notification ID of the ResponseAnalyzer
		 */
		public virtual void NotifyID ( int iID )
		{
			lock ( m_objLockPrinted )
			{
				// The notified ID is ignored. Any notice marks everything sent so far as printed.
				m_iLastPrintedID = m_iLastTransmitID;
				Monitor.Pulse ( m_objLockPrinted );
			}
		}
		/**
		 * <p>When there is a request to receive a notification from ResponseAnalyzer, 
		 * the processing is executed to receive an error notification from the printer. </p>
		 * <p>Because there is a response of the G s r n sn ESC = (70,114, *1) command as for the receipt printer usually, 
		 *    printing completes because m_iLastPrintedID isn't updated and it is the same as if it were waiting. </p>
		 * 
		 * @param iStateType State type notified by the ResponseAnalyzer
		 */
		public virtual void NotifyStateResponse ( int iStateType )
		{
			//transmit completion flag update
			lock ( m_objLockPrinted )
			{
				// Locks are taken printed-then-transmitted; other code that takes both must use
				// the same order to avoid deadlock.
				lock ( m_objLockTransmitted )
				{
					// State 1 is taken as a power-on notice. It marks the current transmit as both
					// errored and power-restored, which OutputToPrinterImp reports as 5009.
					if ( iStateType == 1 )
					{
						m_iLastErrorID = m_iLastTransmitID;
						m_iLastPowerONID = m_iLastTransmitID;
						Monitor.Pulse ( m_objLockTransmitted );
						Monitor.Pulse ( m_objLockPrinted );
						return;
					}
					try
					{
						//error occurrence 
						if ( m_aiStationIndex != null )
						{
							CheckError ( m_aiStationIndex );
						}
					}
					catch ( PosControlException )
					{
						m_iLastErrorID = m_iLastTransmitID;
						Monitor.Pulse ( m_objLockTransmitted );
						Monitor.Pulse ( m_objLockPrinted );
					}
				}
			}
		}
		//______________________________BaseOutputResponse___________________________________
	}
}
