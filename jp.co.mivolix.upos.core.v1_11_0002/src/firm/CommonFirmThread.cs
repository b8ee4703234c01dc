namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
    
    /// <summary>
    /// The thread that manage firm update status </summary>
    /// <seealso cref="MivolixCommonThread"></seealso>
    public class CommonFirmThread : uposcommon.core.v1_14_0001.util.MivolixCommonThread
	{


        /// <summary>
        /// The object to manage firm update status </summary>
		protected internal BaseNotifyFirmCondition m_objNotifyFirmCondition;

        /// <summary>
        /// Sets the object to manage firm update status. </summary>
        /// <param name="value"> the object to manage firm update status </param>
        public void SetNotifyFirmCondition(BaseNotifyFirmCondition value)
        {
            // Replaces any earlier condition object; ThreadProcess does not read it.
            m_objNotifyFirmCondition = value;
        }
		
        /// <summary>
        /// The flag to indicate if the firm update is suspended
        /// </summary>
		protected internal bool m_bFirmThreadSuspend = true;
		
		/// <summary>
		/// Sets the suspend flag.
		/// </summary>
		/// <param name="value">
        /// flag to indicate if the firm update is suspended</param>
		public void SetFirmThreadSuspend(bool value)
		{
			// The flag starts as true, so the thread counts as suspended until this is called with
			// false.
			m_bFirmThreadSuspend = value;
		}
		
		/// <summary>
		/// Runs on each pass of the base thread loop; with the flag set or cleared it takes no
		/// action.
		/// </summary>
		override protected void  ThreadProcess()
		{
			if (m_bFirmThreadSuspend)
			{
			}
		}
	}
}
