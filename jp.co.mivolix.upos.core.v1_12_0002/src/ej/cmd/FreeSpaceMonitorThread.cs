namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	using System;
	using Microsoft.PointOfService;
	using jp.co.mivolix.upos.core.v1_12_0002.ej.state;
	using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

    //	Polling class that monitors empty space of a magnetic medium and generates an event.
	public class FreeSpaceMonitorThread : MivolixCommonThread
	{
		//	Instance of EJ Printer control.
		protected AccessToEJService m_EJService = null;
		//	Nearly defined byte value of magnetic medium end.
		protected decimal m_lNearFullSize = 0;
		//	Whether the medium full event has been fired.
		protected bool m_bMediumFull = false;


		public FreeSpaceMonitorThread(AccessToEJService EJService, decimal NearFullSize)
		{
			m_EJService = EJService;
			m_lNearFullSize = NearFullSize;
		}


		protected override void ThreadProcess()
		{
			decimal lMediumFree = m_EJService.GetEJProperties().GetMediumFreeSpace();
			EJState stateStruct = m_EJService.GetEJProperties().GetStateStruct();

			try
			{
				// Near full fires only while free space is above zero and below the threshold,
				// once per transition.
				if (!stateStruct.GetIsMediumNearFull() && lMediumFree < m_lNearFullSize && lMediumFree > 0)
				{
					//	It is transition to a nearly end state.
					stateStruct.SetIsMediumNearFull(true);
					m_EJService.FireOposEvent(new StatusUpdateEventArgs(1), this);
				}
				else if (stateStruct.GetIsMediumNearFull() && lMediumFree > m_lNearFullSize)
				{
					//	Transition to a non-nearly-end-state.
					stateStruct.SetIsMediumNearFull(false);
				}
				else if (lMediumFree < 1 && !m_bMediumFull)
				{
					//	Transition to an end state.
					m_EJService.FireOposEvent(new StatusUpdateEventArgs(2), this);
					m_bMediumFull = true;
				}
				else if (lMediumFree > 1)
				{
					m_bMediumFull = false;
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
