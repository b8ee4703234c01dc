/*
 * Turns printer-state errors, communication errors and raw code pairs into
 * Microsoft.PointOfService PosControlException objects. Each public overload clears m_iErrorCode,
 * m_iErrorCodeExtended and m_strMessage, then calls the matching ConvertErrorCode to fill them. It
 * passes them to the four-argument CreatePosControlException, which clears them again, copies its
 * arguments back through ConvertErrorCode(int, int, string) and builds the exception. The three
 * fields thus carry each result from conversion to construction, so one conversion and its
 * construction must not interleave with another on the same instance. A code that no table lists
 * becomes error code -1 with extended code 0 and keeps the source exception's message.
 */
using System;
//--------------
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using ErrorCode = Microsoft.PointOfService.ErrorCode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    public class CommonUPOSExceptionCreator : BaseUPOSExceptionCreator
    {
        /// <summary>
        /// Result of the last conversion: a Microsoft.PointOfService.ErrorCode value held as int,
        /// or -1 for an unlisted code.
        /// </summary>
        protected int m_iErrorCode;
        /// <summary>
        /// Extended code paired with m_iErrorCode; 0 where the table gives none.
        /// </summary>
        protected int m_iErrorCodeExtended;
        /// <summary>
        /// Message for the built exception; a null value is turned into an empty string before
        /// construction.
        /// </summary>
        protected string m_strMessage = "";

        /// <summary>
        /// Example: state code 2004 becomes Offline with extended code 5009, with the state
        /// exception as the inner exception.
        /// </summary>
        public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException orgException, bool bAfterQueue)
        {
            this.m_iErrorCode = 0;
            this.m_iErrorCodeExtended = 0;
            this.m_strMessage = "";

            this.ConvertErrorCode(orgException);

            return this.CreatePosControlException(this.m_iErrorCode,
                this.m_iErrorCodeExtended,
                this.m_strMessage,
                orgException);
        }

        /// <summary>
        /// Uses the station-aware table, which differs from the general one only for station
        /// indexes 5 to 10.
        /// </summary>
        public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException orgException, int iStationIndex, bool bAfterQueue)
        {
            this.m_iErrorCode = 0;
            this.m_iErrorCodeExtended = 0;
            this.m_strMessage = "";
            this.ConvertErrorCode(orgException, iStationIndex);

            return this.CreatePosControlException(this.m_iErrorCode,
                this.m_iErrorCodeExtended,
                this.m_strMessage,
                orgException);
        }

        /// <summary>
        /// For most communication codes the message is replaced by fixed text; the table is in the
        /// matching ConvertErrorCode.
        /// </summary>
        public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.pos.comm.v4_0001.CommControlException orgException)
        {

            this.m_iErrorCode = 0;
            this.m_iErrorCodeExtended = 0;
            this.m_strMessage = "";
            this.ConvertErrorCode(orgException);
            return this.CreatePosControlException(this.m_iErrorCode,
                this.m_iErrorCodeExtended,
                this.m_strMessage,
                orgException);
        }

        /// <summary>
        /// Shorthand that passes extended code 0.
        /// </summary>
        public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, string strMessage, System.Exception orgException)
        {
            return CreatePosControlException(iErrorCode, 0, strMessage, orgException);
        }

        public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, string strMessage, System.Exception orgException)
        {
            this.m_iErrorCode = 0;
            this.m_iErrorCodeExtended = 0;
            this.m_strMessage = "";
            // All overloads end here, and because this step is virtual, a derived creator can
            // remap every code just before construction.
            this.ConvertErrorCode(iErrorCode, iErrorCodeExtended, strMessage);

            if (this.m_strMessage == null)
            {
                this.m_strMessage = "";
            }

            // The constructor taking an inner exception is used only when an original exception
            // exists.
            if (orgException != null)
            {
                return new Microsoft.PointOfService.PosControlException(this.m_strMessage,
                    (Microsoft.PointOfService.ErrorCode)this.m_iErrorCode,
                    this.m_iErrorCodeExtended,
                    orgException);
            }
            else
            {
                return new Microsoft.PointOfService.PosControlException(this.m_strMessage,
                    (Microsoft.PointOfService.ErrorCode)this.m_iErrorCode,
                    this.m_iErrorCodeExtended);
            }
        }

        protected virtual void ConvertErrorCode(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException orgException, int iStationIndex)
        {
            // Several results depend on whether GetUposVersion returns exactly the string "true";
            // any other value, null included, takes the Failure branch.
            string strVersion = CommonProperties.GetUposVersion();

            // Only station indexes 5 through 10 get their own mapping; any other index, negative
            // ones included, uses the general table.
            if ((iStationIndex != 5) &&
                (iStationIndex != 6) &&
                (iStationIndex != 7) &&
                (iStationIndex != 8) &&
                (iStationIndex != 9) &&
                (iStationIndex != 10))
            {
                this.ConvertErrorCode(orgException);
                return;
            }

            int iOrgErrorCode = orgException.GetErrorCode();
            this.m_strMessage = orgException.Message;

            // Unlike the general table, 202 to 216 map here to Offline or Failure instead of
            // Extended, and 5002 joins the version-dependent group.
            switch (iOrgErrorCode)
            {
                case 5001:
                case 5002:
                case 5003:
                case 5004:
                case 202:
                case 203:
                case 204:
                case 208:
                case 209:
                case 210:
                case 211:
                case 212:
                case 213:
                case 214:
                case 215:
                case 216:
                    if (strVersion == "true")
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    }
                    else
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Failure;
                    }
                    this.m_iErrorCodeExtended = iOrgErrorCode;
                    break;

                case 1:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1005;
                    break;

                case 3:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Busy;
                    this.m_iErrorCodeExtended = 0;
                    break;

                case 2002:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.NoHardware;
                    this.m_iErrorCodeExtended = 5008;
                    break;

                case 2004:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5009;
                    break;

                case 201:
                    // Code 201 depends on the station. On index 6 it gets extended code 208 as
                    // Extended or Failure; on 5 and 7 to 10 it gets extended code 201 as Offline
                    // or Failure.
                    if (iStationIndex == 6)
                    {
                        if (strVersion == "true")
                        {
                            this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Extended;
                        }
                        else
                        {
                            this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Failure;
                        }
                        this.m_iErrorCodeExtended = 208;
                    }
                    else
                    {
                        if (strVersion == "true")
                        {
                            this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                        }
                        else
                        {
                            this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Failure;
                        }
                        this.m_iErrorCodeExtended = 201;
                    }
                    break;

                case 0:
                case 108:
                case 2003:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 0;
                    break;

                case 5010:
                case 5011:
                case 5013:
                case 5014:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = iOrgErrorCode;
                    break;

                case 1022:
                    // 1022 depends on the version string here but is always Illegal in the general
                    // table; the extended code is 5005 in both.
                    if (strVersion == "true")
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    }
                    else
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Failure;
                    }
                    this.m_iErrorCodeExtended = 5005;
                    break;

                case 1023:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 5006;
                    break;

                case 1024:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5007;
                    break;

                case 1027:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5012;
                    break;

                default:
                    // Other error.
                    this.m_iErrorCode = -1;
                    // Unlisted codes yield -1, which is cast to ErrorCode when the exception is
                    // built.
                    this.m_iErrorCodeExtended = 0;
                    break;
            }
        }

        /// <summary>
        /// General mapping for printer-state codes; the original exception's message is kept in
        /// every case.
        /// </summary>
        protected virtual void ConvertErrorCode(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException orgException)
        {
            string strVersion = CommonProperties.GetUposVersion();

            int iOrgErrorCode = orgException.GetErrorCode();
            this.m_strMessage = orgException.Message;

            // Examples: 203 becomes Extended with extended code 203, 2002 becomes NoHardware with
            // 5008, and 1 becomes Illegal with 1005.
            switch (iOrgErrorCode)
            {
                case 5001:
                case 5003:
                case 5004:
                    if (strVersion == "true")
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    }
                    else
                    {
                        this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Failure;
                    }
                    this.m_iErrorCodeExtended = iOrgErrorCode;
                    break;

                case 5002:
                case 5010:
                case 5011:
                case 5013:
                case 5014:
                    // These codes are Offline whatever the version string says, with the original
                    // code kept as the extended code.
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = iOrgErrorCode;
                    break;

                case 201:
                case 202:
                case 203:
                case 204:
                case 208:
                case 209:
                case 210:
                case 211:
                case 212:
                case 213:
                case 214:
                case 215:
                case 216:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Extended;
                    this.m_iErrorCodeExtended = iOrgErrorCode;
                    break;

                case 1:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1005;
                    break;

                case 3:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Busy;
                    this.m_iErrorCodeExtended = 0;
                    break;

                case 2002:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.NoHardware;
                    this.m_iErrorCodeExtended = 5008;
                    break;

                case 2004:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5009;
                    break;

                // Code 0 is not treated as success: like 108 and 2003 it is reported as Offline
                // with extended code 0.
                case 0:
                case 108:
                case 2003:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 0;
                    break;

                case 1022:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 5005;
                    break;

                case 1023:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 5006;
                    break;

                case 1024:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5007;
                    break;

                case 1027:
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 5012;
                    break;

                default:
                    // Other error.
                    this.m_iErrorCode = -1;
                    this.m_iErrorCodeExtended = 0;
                    break;
            }
        }

        /// <summary>
        /// Maps communication error codes. Most cases replace the message with fixed text, while
        /// 20, 21 and unlisted codes keep the original exception's message.
        /// </summary>
        protected virtual void ConvertErrorCode(jp.co.mivolix.pos.comm.v4_0001.CommControlException orgException)
        {
            int iOrgErrorCode = orgException.GetErrorCode();
            this.m_strMessage = orgException.Message;

            switch (iOrgErrorCode)
            {
                case 11:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1005;
                    this.m_strMessage = "The port is already open.";
                    break;

                case 3:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1001;
                    this.m_strMessage = "The port name is illegal, or couldn't be connected to the device.";
                    break;

                case 13:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "The device is busy.";
                    break;

                case 21:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = orgException.Message;
                    break;

                case 20:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1005;
                    this.m_strMessage = orgException.Message;
                    break;

                case 7:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.NoService;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "The contents of the initialization information class are illegal.";
                    break;

                case 10:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "Failed the native method processing.";
                    break;

                case 2:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Closed;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "It is not initialized.";
                    break;

                case 4:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.NotClaimed;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "The port is not open.";
                    break;

                case 9:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1003;
                    this.m_strMessage = "The setting is not supported.";
                    break;

                case 8:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 1004;
                    this.m_strMessage = "Parameter is illegal.";
                    break;

                case 5:

                    // Code 5 shares extended code 1001 with code 3 but is reported as Offline
                    // rather than Illegal.
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Offline;
                    this.m_iErrorCodeExtended = 1001;
                    this.m_strMessage = "The port is being used by the other system.";
                    break;

                case 12:

                    // Code 12 is the only communication code mapped to NoHardware, with no
                    // extended code.
                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.NoHardware;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "The power supply of the device is off.";
                    break;

                case 6:

                    this.m_iErrorCode = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    this.m_iErrorCodeExtended = 0;
                    this.m_strMessage = "Failed in the acquisition of the input/output stream.";
                    break;

                default:
                    // Other error.
                    this.m_iErrorCode = -1;
                    this.m_iErrorCodeExtended = 0;
                    break;
            }
        }

        /// <summary>
        /// Copies the given values without any mapping, so raw codes reach the exception as they
        /// were passed.
        /// </summary>
        protected virtual void ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, string strMessage)
        {
            this.m_iErrorCode = iErrorCode;
            this.m_iErrorCodeExtended = iErrorCodeExtended;
            this.m_strMessage = strMessage;
        }
    }
}
