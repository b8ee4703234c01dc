// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/ej/cmd/PrinterLock.cs).
using System;
using System.Threading;
using System.Collections;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	public class PrinterLock
	{
		/// <summary>
		///Returned by TestLock. <br />
		///Printer is usable from any AP. <br />
		///Only Temporarily suspend can be executed.
		/// </summary>
		public const int PRINTER_LOCK_FREE = 0;

		/// <summary>
		/// Returned by TestLock. <br />
		/// Process by the Lock that is having its own value(Service Object Reference)at ej Lock.<br />
		/// Printer is initiated by its own and not usable from other AP. <br />
		/// It does not become PRINTER_LOCK_FREE unless it releases it's own monopoly.
		/// </summary>
		public const int PRINTER_LOCK_SELF = 1;

		/// <summary>
		/// Returned by TestLock. <br />
		/// Process by the AP different from Lock that is having its own value(Service Object Reference) at ej Lock.<br />
		/// Printer is initiated by some other AP and not usable from its own AP. <br />
		/// It does not become PRINTER_LOCK_FREE unless they release the monopoly.
		/// </summary>
		public const int PRINTER_LOCK_OTHER = 2;

		/// <summary>
		///Hashtable that stores total value of ej Lock for each AP (Service Object). <br />
		/// 
		///If ej Lock is obtained by AP, AP and necessary information are set to this Hashtable. <br />
		///When ej Lock is obtained by AP of service object with the AP (service object), the ej lock count value is incremented by 1.<br />
		///When ej Lock is released by an AP (service object) holding ej Lock, ej Lock count value is decremented by 1. <br />
		///
		///When a Service Object holding ej Lock is released, Service Object corresponding to ej Lock is also removed at the same time. <br />
		/// </summary>
		protected Hashtable ht_LockTable;

		/// <summary>
		///Total value of ej Lock. <br />
		///The total value of all Service Objects actually holding ej Lock is set.
		/// </summary>
		protected int m_TotalLocks;

		/// <summary>
		/// Hold ej Lock value when EJ Lock is Suspended. 
		///Set 0 for nothing is Suspended. <br />
		///When ej Lock Suspend is executed, current m_TotalLocks value is substituted for this value. <br />
		///After this, ej Lock is released temporarily (substitute 0 for m_TotalLocks).
		/// </summary>
		protected int m_suspendTempLocks;

		/// <summary>
		///When ej Lock is suspended, the service object which hold the ej Lock is set to this value.
		/// </summary>
		protected object m_suspendedService;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PrinterLock()
		{
			ht_LockTable = new Hashtable();
		}

		/// <summary>
		/// This method is a increment number of locks for Printer SP monopolize.
		/// </summary>
		/// <param name="service">specify instance of UPOSPRinter</param>
		public void IncrementLockCount(Object service)
		{
			Monitor.Enter(this);

			try
			{
				Object objCount = ht_LockTable[service];
				int iCount = 0;
				if(objCount == null)
				{
					iCount = 0;
				}
				else
				{
					iCount = (int)objCount;
				}
	
				// While suspended, the suspended service must show zero in the table; its new
				// locks are counted only in the saved total.
				if(service != null && service.Equals(m_suspendedService)) 
				{
					if(iCount != 0)
					{
						throw new IllegalParameterException(-1, "Illegal Lock Count");
					}
					m_suspendTempLocks++;
				}
				else 
				{
					// A service may add a lock only when it already holds every lock, or when none
					// are held, so two services can never hold locks together.
					if(iCount != m_TotalLocks)
					{
						throw new IllegalParameterException(-1, "Illegal Lock Count");
					}
		
					iCount++;
					m_TotalLocks++;
	
					if(objCount == null)
					{
						ht_LockTable.Add(service, iCount);
					}
					else
					{
						ht_LockTable[service] = iCount;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// This method is a decrement number of locks for Printer SP monopolize.
		/// </summary>
		/// <param name="service">specify instance of UPOSPRinter</param>
		public void DecrementLockCount(Object service)
		{
			Monitor.Enter(this);

			try
			{
				Object objCount = ht_LockTable[service];
	
				if(service != null && service.Equals(m_suspendedService)) 
				{
					if((int)objCount != 0)
					{
						throw new IllegalParameterException(-1, "Illegal Lock Count");
					}
					// Releasing a lock while suspended also ends the suspension: the saved total
					// minus one becomes the live count for this service.
					ht_LockTable[service] = m_suspendTempLocks - 1;
					m_TotalLocks = m_suspendTempLocks - 1;
					m_suspendTempLocks = 0;
					m_suspendedService = null;
				}
				else 
				{
					if(objCount == null)
					{
						throw new IllegalParameterException(-1, "Illegal Lock Count");
					}
					int iCount = (int)objCount;
					if(iCount < 1)
					{
						throw new IllegalParameterException(-1, "Illegal Lock Count");
					}
					ht_LockTable[service] = iCount - 1;
					m_TotalLocks--;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}		

		/// <summary>
		/// This method suspends the exclusive control of Printer SP temporarily. <br />
		/// </summary>
		/// <param name="service">specify instance of UPOSPRinter</param>
		public void SuspendLock(Object service)
		{
			Monitor.Enter(this);

			try
			{
				Object objCount = ht_LockTable[service];
				if(objCount == null || (int)objCount < 1)
				{
					throw new IllegalParameterException(-1, "Illegal Lock Count");
				}
				// The whole total is saved and the live count set to zero, so TestLock reports
				// free until the lock is unsuspended.
				m_suspendTempLocks = m_TotalLocks;
				m_suspendedService = service;
				ht_LockTable[service] = 0;
				m_TotalLocks = 0;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// This method is unsuspendlock after low-level processing of detect printer.
		/// </summary>
		/// <param name="service">service</param>
		public void UnsuspendLock(Object service)
		{
			Monitor.Enter(this);

			try
			{
				Object objCount = ht_LockTable[service];
				if(objCount == null || (int)objCount < 0)
				{
					throw new IllegalParameterException(-1, "Illegal Lock Count");
				}
				m_suspendedService = null;
				// The saved total is given back to this service alone, restoring its ownership of
				// the lock.
				ht_LockTable[service] = m_suspendTempLocks;
				m_TotalLocks = m_suspendTempLocks;
				m_suspendTempLocks = 0;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// This method is to test exclusive control of Printer SP. <br />
		/// </summary>
		/// <param name="service">specify instance of UPOSPRinter</param>
		/// <returns>Printer SP exclusive state</returns>
		public int TestLock(Object service)
		{
			// This method does not take the monitor, so its read can interleave with updates made
			// by the other methods.
			if(ht_LockTable[service] == null)
			{
				ht_LockTable.Add(service, 0);
			}
			if(m_TotalLocks == 0)
			{
				return PrinterLock.PRINTER_LOCK_FREE;
			}
			else if(m_TotalLocks > 0)
			{
				// A service owns the lock only when its own count equals the total; any other
				// positive total belongs to another service.
				if(m_TotalLocks == (int)ht_LockTable[service])
				{
					return PrinterLock.PRINTER_LOCK_SELF;
				}
				else
				{
					return PrinterLock.PRINTER_LOCK_OTHER;
				}
			}
			else
			{
				throw new IllegalParameterException(-1, "Illegal Lock Count");
			}
		}
	}
}
