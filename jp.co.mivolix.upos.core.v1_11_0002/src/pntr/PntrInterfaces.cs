/*
 * Declares gradation type selection for bitmaps and a factory that wraps internal failures into
 * PosControlException from Microsoft.PointOfService.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    internal interface BaseBitmapGradation
    {
        void SetGradationType(int iGradationType);
        int GetGradationType();
    }

    /// <summary>
    /// UPOS例外の生成
    /// </summary>
    public interface BaseUPOSExceptionCreator
    {
        /// <summary>
        /// Both PrinterStateException overloads take bAfterQueue, and the second also takes a
        /// station index.
        /// </summary>
        Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException orgException, bool bAfterQueue);
        Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException orgException, int iStationIndex, bool bAfterQueue);
        Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.pos.comm.v3_0001.CommControlException orgException);
        /// <summary>
        /// The code-based overloads take an error code and a message, the second adds an extended
        /// error code, and both take the original exception alongside.
        /// </summary>
        Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, string strMessage, System.Exception orgException);
        Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, string strMessage, System.Exception orgException);
    }
}
