/*
 * Polls the EJ medium's free space on each pass and keeps the near-full flag in the shared EJState
 * in step with it. It fires a status update with value 1 when space first drops below the
 * threshold while still above zero, and one with value 2 once when space falls below 1.
 */
using System;
using jp.co.mivolix.upos.core.v1_11_0002.ej.state;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	/// <summary>
	/// FreeSpaceMonitor.cs に関する概要の説明です。
	/// </summary>
	public class FreeSpaceMonitorThread : MivolixCommonThread
	{
		protected AccessToEJService m_EJService;
		protected Decimal m_lNearFullSize;
		protected bool m_bMediumFull = false;

		public FreeSpaceMonitorThread(AccessToEJService EJService, Decimal NearFullSize)
			: base()
		{
			m_EJService = EJService;
			m_lNearFullSize = NearFullSize;
		}

		protected override void ThreadProcess()
		{
			Decimal lFreeSpace = m_EJService.GetEJProperties().GetMediumFreeSpace();
			EJState state = m_EJService.GetEJProperties().GetStateStruct();

			try
			{
				if (!state.GetIsMediumNearFull() && lFreeSpace < m_lNearFullSize && lFreeSpace > 0)
				{
					state.SetIsMediumNearFull(true);
					m_EJService.FireOposEvent(new StatusUpdateEventArgs(1), this);
				}
				else
					if ((state.GetIsMediumNearFull() == true) && (lFreeSpace > m_lNearFullSize))
					{
						state.SetIsMediumNearFull(false);
					}
				else if(lFreeSpace < 1 && !m_bMediumFull)
				{
					m_EJService.FireOposEvent(new StatusUpdateEventArgs(2), this);
					// m_bMediumFull stops value 2 from firing again on later passes. It clears
					// only once free space rises above 1, so a value of exactly 1 changes neither
					// branch.
					m_bMediumFull = true;
				}
				else if (lFreeSpace > 1)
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
