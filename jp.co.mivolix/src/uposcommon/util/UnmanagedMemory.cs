namespace jp.co.mivolix.uposcommon.util
{
	using System;
	using System.Runtime;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds at most one pinned GCHandle; the finalizer frees it if the owner never called
	/// PinnedUnLock.
	/// </summary>
	public class UnmanagedMemory
	{
		/// <summary>
		/// Pinned End Address
		/// </summary>
		protected System.Nullable<GCHandle> m_stPinnedMem = null;

		public UnmanagedMemory()
		{
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~UnmanagedMemory()
		{
			PinnedUnLock();
		}

		public void PinnedLock(Object lockMem)
		{
			// if already locked, it unlocks and again locking.
			PinnedUnLock();

			try
			{
				// Pinned Object
				// To avoid GC deals a object.
				m_stPinnedMem = GCHandle.Alloc(lockMem, GCHandleType.Pinned);
			}
			catch(System.ArgumentException)
			{
                // An object that cannot be pinned leaves no handle, so callers must check
                // IsPinnedLock.
                m_stPinnedMem = null;
			}
		}

		public bool IsPinnedLock()
		{
			return (m_stPinnedMem.HasValue == true);
		}

		public void PinnedUnLock()
		{
			if(IsPinnedLock() == true)
			{
				// Unlock pinned memory
				m_stPinnedMem.Value.Free();
				// Clearing after Free keeps the finalizer from freeing the handle a second time.
				m_stPinnedMem = null;
			}
		}
	}
}
