using System.Collections;
using jp.co.mivolix.pos.comm.v4_0001;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Class for holding locks for a printer.
    /// </summary>
    public class PrinterLock
    {
        /// <summary>
        /// Locks with hashtable for multiple services.
        /// </summary>
        protected Hashtable ht_LockTable;
        
        //printer locks to be used when polled.
        /// <summary>
        /// Constant whether or not to the printer is locked.
        /// </summary>
        public const int PRINTER_LOCK_FREE = 0;
        /// <summary>
        /// Printer has a lock.
        /// </summary>
        public const int PRINTER_LOCK_SELF = 1;
        /// <summary>
        /// Other services using the printer.
        /// </summary>
        public const int PRINTER_LOCK_OTHER = 2;

        /// <summary>
        /// total number of locks of all instances.
        /// </summary>
        protected int m_TotalLocks = 0;

        //printer lock suspension variables.
        /// <summary>
        /// Integer to hold the lock while we suspend one service's locks.
        /// </summary>
        protected int m_suspendTempLocks = 0;
        /// <summary>
        /// Service being suspended.
        /// </summary>
        protected object m_suspendedService = null;

        /// <summary>
        /// Instantiates the object.
        /// </summary>
        public PrinterLock()
        {
            ht_LockTable = new Hashtable();
        }
        
        //where synchronization is needed for duration,
        //acquire lock simply updates a counter and does not incure a wait.
        //hence polling by multiple services can be more frequent.

        /// <summary>
        /// Increases the number of locks held by the printer.
        /// </summary>
        /// <param name="service"></param>
        public void IncrementLockCount(object service)
        {
            // Rule: the caller's count must equal the total count, so only the service already
            // holding every lock can nest another one.
            lock (this)
            {
                //get the lock count
                object objCountPrinterLock = ht_LockTable[service];
                int thisSrvLockCount = 0;
                
                //if this is the first lock for this service, then set to 0
                if(objCountPrinterLock == null)
                {
                    thisSrvLockCount = 0;
                }
                else
                {
                    thisSrvLockCount = (int)objCountPrinterLock;
                }
            
            
                // While a service is suspended, its new locks go into the temporary counter; it
                // must hold zero recorded locks at that point.
                if(service !=null && service.Equals(m_suspendedService))
                {
                    //if suspended service is acquiring the lock, it
                    //cannot already have any lock for that service
                    if(thisSrvLockCount != 0)
                    {
                    		throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                    }

                    m_suspendTempLocks++;
                    return;
                }

                //at any point, calling service count should
                //be same as total count
                if(thisSrvLockCount != m_TotalLocks)
                {
                		throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                }

                thisSrvLockCount++;
                m_TotalLocks++;
                if(objCountPrinterLock == null)
                {
                    ht_LockTable.Add(service, thisSrvLockCount);
                }
                else
                {
                    ht_LockTable[service] = thisSrvLockCount;
                }
            }
        }

        /// <summary>
        /// Decreases the number of locks held by the printer.
        /// </summary>
        /// <param name="service"></param>
        public void DecrementLockCount(object service)
        {
            lock (this)
            {
                //get the lock count
                object objCountPrinterLock = ht_LockTable[service];
            
                
                if(service != null && service.Equals(m_suspendedService))
                {
                    if((int)objCountPrinterLock != 0)
                    {
                    		throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                    }
                    
                    ht_LockTable[service] = m_suspendTempLocks-1;
                    m_TotalLocks = m_suspendTempLocks-1;

                    m_suspendTempLocks = 0;
                    m_suspendedService = null;
                    return;
                }

                if(objCountPrinterLock == null)
                {
                    	throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                }

                // A count of zero or less resets the service and the total to 0 instead of going
                // negative.
                if((int)objCountPrinterLock < 1)
                {
                    ht_LockTable[service] = 0;
                    m_TotalLocks = 0;
                    return;
                }

                ht_LockTable[service] = (int)objCountPrinterLock - 1;
                m_TotalLocks--;
            
            }
            
        }

        /// <summary>
        /// Suspends right to access printer for a service.
        /// </summary>
        /// <param name="service"></param>
        public void SuspendLock(object service)
        {
            lock (this)
            {
                object objCountPrinterLock = ht_LockTable[service];

                if(objCountPrinterLock == null || (int)objCountPrinterLock < 1)
                {
                    	throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                }

                // The total is saved and then zeroed, so TestLock reports the printer free while
                // this service is suspended.
                m_suspendTempLocks = m_TotalLocks;
                m_suspendedService = service;
                ht_LockTable[service] = 0;
                m_TotalLocks = 0;
            }
        }

        /// <summary>
        /// Release suspension of printer lock that was held suspended for a particular service.
        /// </summary>
        /// <param name="service"></param>
        public void UnsuspendLock(object service)
        {
            lock (this)
            {
                object objCountPrinterLock = ht_LockTable[service];

                if(objCountPrinterLock == null || (int)objCountPrinterLock < 0)
                {
                    	throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
                    
                }

                m_suspendedService = null;
                // The saved total is given back to the service and becomes the total again.
                ht_LockTable[service] = m_suspendTempLocks;
                m_TotalLocks = m_suspendTempLocks;
                m_suspendTempLocks = 0;
            }
        }
        
        /// <summary>
        /// Returns whether the service can use the printer based on lock counters.
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public int TestLock(object service)
        {
            if (ht_LockTable[service] == null)
            {
                ht_LockTable.Add(service, 0);
            }

            if(m_TotalLocks == 0)
            {
                return PRINTER_LOCK_FREE;
            }

            if(m_TotalLocks > 0)
            {
                if(m_TotalLocks == (int)ht_LockTable[service])
                {
                    return PRINTER_LOCK_SELF;
                }
                return PRINTER_LOCK_OTHER;
            }
		throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1,"Illegal Lock Count");
        }
    }
}
