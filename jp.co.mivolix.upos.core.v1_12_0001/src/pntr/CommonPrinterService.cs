using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.core.v1_12_0001.firm;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using Service.jp.co.mivolix.upos;
using CheckHealthTextKind = jp.co.mivolix.uposcommon.CheckHealthTextKind;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
    /// <summary>
    /// Printer Control Common Library(common)
    /// </summary>
    public abstract partial class CommonPrinterService
        : PosPrinterShimBasic
        , BaseAccessToService
        , CheckHealthCallback
        , CheckHealthCallbackInteractive
        , BaseConfigProperties
        , BaseNotifyFirmProcess
        , BaseFirmEventListener
        , BaseGetConfirmState
    {
        ///<summary>
        /// The type of image data to use.
        ///</summary>
        public enum ImageDataType : int
        {
            /// <summary>
            /// The file name.
            /// </summary>
            FileName = 0,
            /// <summary>
            /// The bitmap object.
            /// </summary>
            BitmapObject = 1,
        }

        #region PosPrinter API drawRuledLine

        ///<summary>
        /// Prints a series of connected horizontal and vertical ruled lines or line segments, beginning at a specified position, on a print station that supports graphics.
        ///</summary>
        ///<param name="iStation"> The value of the station for which the list of lines is printing.</param>
        ///<param name="strPositionList"> The value to specify ruled line end coordinate data.</param>
        ///<param name="iLineDirection"> The value to specify ruled line printing direction.</param>
        ///<param name="iLineWidth"> The value to specify ruled line thickness.</param>
        ///<param name="iLineStyle"> The value to specify ruled line style.</param>
        ///<param name="iLineColor">The value of ruled line color.</param>
        ///<exception cref="PosControlException">If an error occurs, the control must throw a PosControlException up to the application. Completion code and ResultCode property information depends on this method.</exception>
        public virtual void drawRuledLine(int iStation, string strPositionList, int iLineDirection, int iLineWidth, int iLineStyle, int iLineColor)
        {
            //Checks if CLAIM was done and whether the DeviceEnabled property is true.
            CheckOpenClaimEnable();

            //Get a print station.
            GetStationIndex(iStation);

            //Journal station?
            if (iStation == (int)PrinterStation.Journal)
            {
                //ExceptionThe information set up<BR/>
                //ResultCode property"E_ILLEGAL(106)"<BR/>
                //ResultCodeExtended property"1004"
                throw new PosControlException(
                      "\"station\" parameter is illegal.",
                      ErrorCode.Illegal, 1004);
            }
            else
            {
                //ExceptionThe information
                //ResultCode property"E_ILLEGAL(106)"
                //ResultCodeExtended property"1003"
                throw new PosControlException(
                      "There is no function.",
                      ErrorCode.Illegal, 1003);
            }
        }
        #endregion
    }
}
