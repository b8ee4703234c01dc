/*
 * Keeps at most one pinned GCHandle so native calls can use an object's address. PinnedLock frees
 * any earlier pin before pinning, PinnedUnLock frees and clears it, and the finalizer frees a pin
 * that was never released.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// 非管理対象メモリに対してのユーティリティクラス
	/// </summary>
	public class UnmanagedMemory
	{
		/// <summary>固定化したメモリ参照</summary>
		protected Nullable<GCHandle> m_stPinnedMem = null;

		/// <summary>コンストラクタ。特に何もしない</summary>
		public UnmanagedMemory()
		{
		}

		/// <summary>デストラクタ。固定化の解除を行う</summary>
		~UnmanagedMemory()
		{
			PinnedUnLock();
		}

		/// <summary>pinnedを行う</summary>
		/// <param name="lockMem">固定化するメモリオブジェクト</param>
		public void PinnedLock(Object lockMem)
		{
			// あらかじめロックしているメモリに対して、固定化しようとしている場合は、ロック解除を行っておく
			PinnedUnLock();

			try{
				// Objects that cannot be pinned raise ArgumentException. The handle is then left
				// empty, so IsPinnedLock reports false and a later unlock does nothing.
				m_stPinnedMem = GCHandle.Alloc(lockMem, GCHandleType.Pinned);
			}catch(ArgumentException){
				// pin化できないオブジェクト場合は、nullを入れておく
				m_stPinnedMem = null;
			}
		}

		/// <summary>pinnedが行われているかの確認を行う</summary>
		/// <returns>true：pinnedを行っている場合、false：pinnedを行っていない場合</returns>
		public bool IsPinnedLock()
		{
			if (!m_stPinnedMem.HasValue)
			{
				return false;
			}
			return m_stPinnedMem.HasValue;
		}

		/// <summary>pinnedを解除を行う。行ってない場合は、何もしない</summary>
		public void PinnedUnLock()
		{
			// 固定化している場合に、固定化の解除をしとく
			if (IsPinnedLock())
			{
				m_stPinnedMem.Value.Free();
				m_stPinnedMem = null;
			}
		}
	}
}
