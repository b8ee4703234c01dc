namespace jp.co.mivolix.upos.msr.io
{
	
	/// <summary> Event information which the MSR device occurs is enumerated while using the MSR service.
	/// 
	/// </summary>	
	public class CardDataEvent
	{
		/// <summary> It returns decoding data from the device.<BR></summary>
		/// <returns> Decoding data array
		/// </returns>
        public virtual System.String[] GetData()
        {
            // The stored arrays are returned as they are, not copied, so callers share them with
            // this event.
            return m_astrTrackData;
        }

        /// <summary>It returns decoding data status from the device.</summary>
        /// <returns>The status of each track</returns>
        public virtual int[] GetTrackStatus()
        {
            return m_aiTrackStatus;
        }

        /// <summary>It returns MSR status from the device.</summary>
        /// <returns>Card information(MSRConst.MSR_SUCCESS/MSRConst.MSR_E_READ)</returns>
        public virtual int GetDeviceStatus()
        {
            return m_iDeviceStatus;
        }

        /// <summary> Constructor</summary>
        /// <param name="astrDataArray">Decoding data array</param>
        /// <param name="aiStatArray">Card Status Array</param>
        /// <param name="iDeviceStatus">Device Status array</param>
        public CardDataEvent(string[] astrDataArray, int[] aiStatArray, int iDeviceStatus)
        {
            // The arrays are kept by reference and are not checked for null.
            this.m_astrTrackData = astrDataArray;
            this.m_aiTrackStatus = aiStatArray;
            this.m_iDeviceStatus = iDeviceStatus;
        }

        /// <summary>It stores the value where it gets from the device.</summary>
        private string[] m_astrTrackData;

        /// <summary>It stores decoding data status from the device.</summary>
        private int[] m_aiTrackStatus;

        /// <summary>It stores card information from the device.</summary>
        private int m_iDeviceStatus;
	}
}
