namespace jp.co.mivolix.uposcommon.util
{
	using System;

	/// <summary>
	/// This class discloses the Exception class of UPOSEntry.
	/// </summary>
	public class UPOSEntryException : Exception
	{
		/// <summary>
		/// Error value<br>
		/// Range: Under the positive number regulated by UPOSEntryConst class <br>
		/// UPOSEntryConst.ENTRY_ERROR_PARAM      = 1	// [IN] Parameter error <br> 
		/// UPOSEntryConst.ENTRY_ERROR_LOAD_CONFIG = 2 	// Information read error  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_LOAD    = 3	// Not read at reference to information  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_ENTRY   = 4	// The entry setting be missing  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOTFOUND   = 5	// Cannot search the specified device name from the specified file  <br>
		/// UPOSEntryConst.ENTRY_ERROR_REGISTEREDENTRY = 6 	// Registry key get error
		/// </summary>
		private int m_iErrorCode = 0;
		
		/// <summary>
		///	Constructor . <br>
		/// </summary>
		/// <param name="iErrorCode">
		/// Error value <br>
		/// Range: Under the positive number regulated by UPOSEntryConst class <br>
		/// UPOSEntryConst.ENTRY_ERROR_PARAM      = 1	// [IN] Parameter error <br> 
		/// UPOSEntryConst.ENTRY_ERROR_LOAD_CONFIG = 2 	// Information read error  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_LOAD    = 3	// Not read at reference to information  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_ENTRY   = 4	// The entry setting be missing  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOTFOUND   = 5	// Cannot search the specified device name from the specified file  <br>
        /// UPOSEntryConst.ENTRY_ERROR_REGISTEREDENTRY = 6 	// Registry key get error
		/// </param>
		public UPOSEntryException(int iErrorCode) : this(iErrorCode, "")
		{
		}
		
		/// <summary>
		/// Constructor <br>
		/// </summary>
		/// <param name="iErrorCode">
		/// Error value <br>
		/// Range: Under the positive number regulated by UPOSEntryConst class
		/// UPOSEntryConst.ENTRY_ERROR_PARAM      = 1	// [IN] Parameter error <br> 
		/// UPOSEntryConst.ENTRY_ERROR_LOAD_CONFIG = 2 	// Information read error  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_LOAD    = 3	// Not read at reference to information  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOT_ENTRY   = 4	// The entry setting be missing  <br>
		/// UPOSEntryConst.ENTRY_ERROR_NOTFOUND   = 5	// Cannot search the specified device name from the specified file  <br>
        /// UPOSEntryConst.ENTRY_ERROR_REGISTEREDENTRY = 6 	// Registry key get error
		/// </param>
		/// <param name="strMessage">- Error description</param>
		public UPOSEntryException(int iErrorCode, string strMessage) : base(strMessage)
		{
			// The code is stored as given; a negative code is accepted and only normalized when
			// read.
			m_iErrorCode = iErrorCode;
		}
		
		/// <summary>
		///	Error value acquisition (unpack the inversion)
		/// </summary>
		/// <returns>Error value</returns>
		public virtual int GetErrorCode()
		{
			// Returns the magnitude of the stored code, so a code stored as -4 reads as 4, the
			// same as ENTRY_ERROR_NOT_ENTRY.
			int iErrCode = m_iErrorCode;
			if(iErrCode < 0)
			{
				iErrCode = (iErrCode * - 1);
			}
			
			return iErrCode;
		}
	}
}
