using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Thread for detecting events relating to Medium Full and Near Full.
    /// </summary>
    public class FreeSpaceMonitorThread : MivolixCommonThread
    {
        /// <summary>
        /// Service instance required for events and state information.
        /// </summary>
        protected AccessToEJService m_EJService;
        
        /// <summary>
        /// Limit for Near Full Status.
        /// </summary>
        protected decimal m_lNearFullSize;
        /// <summary>
        /// Whether or not Medium Full.
        /// </summary>
        protected bool m_bMediumFull;

        /// <summary>
        /// Creates the thread.
        /// </summary>
        /// <param name="EJService"></param>
        /// <param name="NearFullSize"></param>
        public FreeSpaceMonitorThread(AccessToEJService EJService, decimal NearFullSize)
        {
            m_EJService = EJService;
            m_lNearFullSize = NearFullSize;
        }
        
        
        /// <summary>
        /// Implements the thread functionallity.
        /// </summary>
        protected override void ThreadProcess()
        {
            decimal fileSize = m_EJService.GetEJProperties().GetMediumFreeSpace();
            EJState state = m_EJService.GetEJProperties().GetStateStruct();
            
            try
            {
                //check for medium almost full
                if(!state.GetIsMediumNearFull() && fileSize < m_lNearFullSize && fileSize > 0)
                {
                    state.SetIsMediumNearFull(true);
                    m_EJService.FireOposEvent(new StatusUpdateEventArgs(1), this);
                }
                //check to unset near full
                else if(state.GetIsMediumNearFull() && fileSize > m_lNearFullSize)
                {
                    state.SetIsMediumNearFull(false);
                }
                //check to see if its full since the near full detection may have been missed if properties where not pulled at correct time
                else if(fileSize < 1 && !m_bMediumFull)
                {
                    m_EJService.FireOposEvent(new StatusUpdateEventArgs(2), this);
                    m_bMediumFull = true;
                }
                else if(fileSize > 1)
                {
                    m_bMediumFull = false;
                }
            }
            catch(Exception)
            {
            }
        }
    }
}
