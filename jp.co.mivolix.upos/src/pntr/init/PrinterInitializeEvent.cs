/*
 * Carries a printer initialization report's reset count, stored and read back through two
 * overridable accessors.
 */
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	// 初期化報告クラス
	public class PrinterInitializeEvent
	{
		/// <summary>
		/// Reset counter this event reports.
		/// </summary>
		private int m_iResetCount;

		public virtual int GetResetCount()
		{
			return m_iResetCount;
		}

		/// <summary>
		/// Stores the value as given, with no range check, so zero or negative counts are kept too.
		/// </summary>
		public virtual void SetResetCount(int iResetCount)
		{
			m_iResetCount = iResetCount;
		}
	}
}
