using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
    /// <summary>
    /// This background thread runs the printer initialization once for each reset counter value it
    /// receives, then suspends itself until ResumeThread is called again.
    /// </summary>
    public class InitializationThread : MivolixCommonThread
    {
        private BaseInitializationCallback m_Init;

        /// <summary>
        /// Wake-up cycle.
        /// </summary>
        private long m_lTempSleepTime = 25;

        /// <summary>
        /// This is the latest reset number handed in by ResumeThread.
        /// </summary>
        private int m_iResetCounter;
        /// <summary>
        /// This is the reset number that was last initialized successfully. It starts at 0, so a
        /// reset counter of 0 never triggers initialization.
        /// </summary>
        private int m_iLastInitCounter;

        public InitializationThread()
        {
        }

        public virtual void SetSleepTime(long lSleepTime)
        {
            // The live cycle stays at 25 ms. The requested value takes effect only when Start
            // copies it in.
            lock(this)
            {
                // Wake-up cycle is fixed in 25ms usually.
                m_lSleepTimeout = 25;
                // The value is set in the variable used after the initialization.
                m_lTempSleepTime = lSleepTime;
            }
        }

        /// <summary>
        /// Start a thread.
        /// </summary>
        /// <param name="init">Initialization object</param>
        public virtual void Start(BaseInitializationCallback init)
        {
            // m_bSuspend is set after base.Start, still under the lock, so the first ThreadProcess
            // call cannot see an unsuspended state before ResumeThread runs.
            lock (this)
            {
                // Hold initialization object.
                m_Init = init;
                // Start
                base.Start();

                // The suspension state is forcibly set to make the state definite when Start.
                m_bSuspend = true;
                // Set cyclic value.
                m_lSleepTimeout = m_lTempSleepTime;
            }
        }
        
        /// <summary>
        /// Resumes the thread from the suspension state.
        /// </summary>
        /// <param name="iResetCounter"></param>
        public virtual void ResumeThread(int iResetCounter)
        {
            // The counter and the suspend flag are updated together under this lock before the
            // thread is woken.
            lock (this)
            {
                // Resume suspension to normally.
                m_bSuspend = false;

                // Hold reset counter.
                m_iResetCounter = iResetCounter;

                // Interrupt wakes the thread early from its sleep cycle instead of waiting for the
                // next cycle.
                try
                {
                    Interrupt();
                }
                catch (ThreadInterruptedException)
                {
                    // Cancels the interrupt.
                }
            }
        }

        /// <summary>
        /// Describe contents of this thread.
        /// </summary>
        protected override void ThreadProcess()
        {
            // Do not process if no initialization object is set or if it is in the suspension state.
            if ((m_Init == null) || (m_bSuspend == true))
            {
                // When m_Init is null or the thread is suspended, this cycle does nothing.
                return;
            }

            // Do not initialize the printer again if it is already initialized for this reset.
            if (m_iLastInitCounter >= m_iResetCounter)
            {
                // A counter that is equal or lower means this reset has already been handled.
                // Repeated ResumeThread calls with the same counter do not initialize again.
                return;
            }


            // Initialization
            try
            {
                
                // Locking on m_Init serializes this call against other code that locks the same
                // object.
                lock (m_Init)
                {
                    int iResetCounter = m_iResetCounter;
                    // Initialize the printer.
                    m_Init.Initialize(iResetCounter);

                    // Update the reset counter.
                    m_iLastInitCounter = iResetCounter;


                    lock (this)
                    {
                        if (m_iLastInitCounter >= m_iResetCounter)
                        {
                            // Since it is stationary next in a while, it passes in the suspension process.
                            m_bSuspend = true;

                            // Mark the thread itself as suspended.
                            m_bSuspendedThread = true;
                        }
                    }
                }

            }
            catch (PosControlException)
            {
                //Failure event.
            }
            catch (ThreadInterruptedException)
            {

            }

        }
    }
}
