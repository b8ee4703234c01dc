/*
 * Holds at most one pinned GC handle at a time. PinnedLock releases any earlier pin before pinning
 * a new object. PinnedUnLock may be called repeatedly, and the finalizer releases any pin left
 * behind. An object that cannot be pinned leaves the instance unpinned instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm
{
	public class UnmanagedMemory
	{   
		protected GCHandle? m_stPinnedMem = null;  
       
		public UnmanagedMemory()
		{
		}
		
		// Called by garbage collection
		~UnmanagedMemory()
		{
			PinnedUnLock();
		}
		
		public void PinnedLock(object lockMem)
		{
			PinnedUnLock();
            try
            {
                m_stPinnedMem = GCHandle.Alloc(lockMem, GCHandleType.Pinned);
            }
            catch(ArgumentException){
                m_stPinnedMem = null;
            }
		}

        public bool IsPinnedLock()
        {
            if (! (m_stPinnedMem.HasValue))
            {
                return false;
            }
            return m_stPinnedMem.HasValue;
        }

		public void PinnedUnLock()
		{
			if (IsPinnedLock())
			{
                m_stPinnedMem.Value.Free();
                m_stPinnedMem = null;
			}
		}
	}
}
