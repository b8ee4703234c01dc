namespace jp.co.mivolix.upos.pntr
{
    using System;
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos.pntr.state;
    using jp.co.mivolix.pos.comm.v3_0001;

    /// <summary>
    /// Since the return code of this class can be better than the partners! If you get an exception thrown at
    /// Please write the process corresponding to the return code from the return value of GetErrorCode () of the exception received I!
    /// If the value is null or empty is empty in strMessage, the string value assigned into the argument message of  
    /// the Exception object is used as the error information as to send to UPOSException.
    /// </summary>
    public interface BaseUPOSExceptionCreator
    {
        /// <summary>
        /// This function converting it as a UPOS exception from PrinterStatusException
        /// </summary>
        /// <param name="orgException">original exception</param>
        /// <param name="bAfterQueue">State after queued</param>
        /// <returns>UPOS Exception</returns>
        PosControlException CreatePosControlException(PrinterStateException orgException, bool bAfterQueue);

        /// <summary>
        /// Overload that also takes the station index, so the exception can refer to that station.
        /// </summary>
        PosControlException CreatePosControlException(PrinterStateException orgException, int iStationIndex, bool bAfterQueue);

        /// <summary>
        /// Converts a communication layer failure instead of a printer state failure.
        /// </summary>
        PosControlException CreatePosControlException(CommControlException orgException);

        /// <summary>
        /// Builds the exception from a code and message. The cause exception is given alongside.
        /// </summary>
        PosControlException CreatePosControlException(int iErrorCode, String strMessage, Exception orgException);

        /// <summary>
        /// This function gets Error code and Extended error code.
        /// </summary>
        PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, String strMessage, Exception orgException);
    }
}
