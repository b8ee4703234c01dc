namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// Initialization completion event
	/// </summary>
	/// <since> UnifiedPOS 1.5
	/// </since>
	public class PrinterInitializeEvent
	{
		/// <summary>
		/// Number of resets
		/// </summary>
		private int m_iResetCount;

		/// <summary>
		/// Carries the reset counter an initialization was run for, so a listener can match it with
		/// CheckInitializeProgress.
		/// </summary>
		virtual public int GetResetCount()
		{
			return m_iResetCount;
		}
		virtual public void SetResetCount(int iResetCount)
		{
			m_iResetCount = iResetCount;
		}
	}
}
