// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/CommonUPOSExceptionCreator.cs).
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// Maps printer-state and port errors onto POS for .NET error codes. The three fields are
	/// scratch state for one conversion, so an instance is not safe to share between threads
	/// converting at the same time.
	/// </summary>
	public class CommonUPOSExceptionCreator : BaseUPOSExceptionCreator
    {
        protected string				m_strMessage = "";

		//プロパティー.
        protected int                   m_iErrorCode;

        protected int                   m_iErrorCodeExtended;

		/// <summary>
		/// bAfterQueue is accepted but never read, so the result does not depend on it.
		/// </summary>
		public virtual PosControlException CreatePosControlException(PrinterStateException orgException,
			bool bAfterQueue)
        {
            // The fields are reset first so that nothing from an earlier conversion leaks into
            // this result if a converter leaves one of them unset.
            m_iErrorCode = 0;
            m_iErrorCodeExtended = 0;
            m_strMessage = "";

            ConvertErrorCode(orgException);
            // The converted values are passed back in through the general overload, which resets
            // the fields and then copies these arguments back into them, so the outcome is
            // unchanged.
            return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
        }

		/// <summary>
		/// The station index picks the mapping table. Only stations 5 to 9 use the station table;
		/// every other index falls back to the default table.
		/// </summary>
		public virtual PosControlException CreatePosControlException(PrinterStateException orgException,
																	int iStationIndex,
																	bool bAfterQueue)
		{
			m_iErrorCode = 0;
			m_iErrorCodeExtended = 0;
			m_strMessage = "";

			ConvertErrorCode(orgException, iStationIndex);
			return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
		}

        /// <summary>
        /// Port failures keep their own message text for most codes; see the converter below.
        /// </summary>
        public virtual PosControlException CreatePosControlException(CommControlException orgException)
        {
            m_iErrorCode = 0;
            m_iErrorCodeExtended = 0;
            m_strMessage = "";
            
            ConvertErrorCode(orgException);
            return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
        }

        public virtual PosControlException CreatePosControlException(int iErrorCode, string strMessage, Exception orgException)
        {
            return CreatePosControlException(iErrorCode, 0, strMessage, orgException);
        }

        /// <summary>
        /// All overloads end here. A null message becomes an empty string, and the original
        /// exception is attached as the inner exception only when one is given.
        /// </summary>
        public virtual PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, string strMessage, Exception orgException)
        {
            m_iErrorCode = 0;
            m_iErrorCodeExtended = 0;
            m_strMessage = "";

            ConvertErrorCode(iErrorCode, iErrorCodeExtended, strMessage);
            if (m_strMessage == null) {
                m_strMessage = "";
            }

			if (orgException != null) {
				// An unmapped code arrives here as -1 and is cast to ErrorCode unchanged. No check
				// is made that the value is a defined member.
				return new PosControlException(m_strMessage, (ErrorCode)m_iErrorCode, m_iErrorCodeExtended, orgException);
			} else {
				return new PosControlException(m_strMessage, (ErrorCode)m_iErrorCode, m_iErrorCodeExtended);
			}
        }

		/// <summary>
		/// The offline-versus-failure choice depends on the string returned by GetUposVersion. Only
		/// the exact value "true" selects the Offline, Extended or Illegal variants; any other
		/// value gives Failure.
		/// </summary>
		protected virtual void ConvertErrorCode(PrinterStateException orgException, int iStationIndex)
		{
			string ProductUPOSversion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();

			if ((iStationIndex != 5)
				&& (iStationIndex != 6)
				&& (iStationIndex != 7)
				&& (iStationIndex != 8)
				&& (iStationIndex != 9))
			{
				ConvertErrorCode(orgException);
				return;
			}

			int iErr = orgException.GetErrorCode();
			// The extended code is read but discarded; the extended result is always derived from
			// the main code.
			orgException.GetErrorCodeExtended();
			m_strMessage = orgException.Message;

			switch (iErr)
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
					if (ProductUPOSversion == "true")
					{
						m_iErrorCode = (int)ErrorCode.Offline;
					}
					else
					{
						m_iErrorCode = (int)ErrorCode.Failure;
					}
					m_iErrorCodeExtended = iErr;
					break;

				// Code 201 on station 6 is reported with extended 208. For example, 201 on station
				// 6 with the version flag "true" gives Extended/208, and on station 7 it gives
				// Offline/201.
				case 201:
					if (iStationIndex == 6)
					{
						if (ProductUPOSversion == "true")
						{
							m_iErrorCode = (int)ErrorCode.Extended;
						}
						else
						{
							m_iErrorCode = (int)ErrorCode.Failure;
						}
						m_iErrorCodeExtended = 208;
					}
					else
					{
						if (ProductUPOSversion == "true")
						{
							m_iErrorCode = (int)ErrorCode.Offline;
						}
						else
						{
							m_iErrorCode = (int)ErrorCode.Failure;
						}
						m_iErrorCodeExtended = 201;
					}
					break;

				case 1:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1005;
					break;

				case 3:
					m_iErrorCode = (int)ErrorCode.Busy;
					m_iErrorCodeExtended = 0;
					break;

				case 2002:
					m_iErrorCode = (int)ErrorCode.NoHardware;
					m_iErrorCodeExtended = 5008;
					break;

				case 2004:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 5009;
					break;

				case 0:
				case 108:
				case 2003:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 0;
					break;

				case 5010:
				case 5011:
				case 5013:
				case 5014:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = iErr;
					break;

				case 1022:
					if (ProductUPOSversion == "true")
					{
						m_iErrorCode = (int)ErrorCode.Illegal;
					}
					else
					{
						m_iErrorCode = (int)ErrorCode.Failure;
					}
					m_iErrorCodeExtended = 5005;
					break;

				case 1023:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 5006;
					break;

				case 1024:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 5007;
					break;

				case 1027:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 5012;
					break;

				// Unknown codes give -1 with extended 0, while the exception message is still
				// kept.
				default:
					m_iErrorCode = -1;
					m_iErrorCodeExtended = 0;
					break;
			}
		}

		/// <summary>
		/// This is the default table. Unlike the station table, 5002 is always Offline here, codes
		/// 201 to 216 are always Extended with the same extended value, and 1022 is always Illegal.
		/// </summary>
		protected virtual void ConvertErrorCode(PrinterStateException orgException)
        {
			string ProductUPOSversion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();

            int iErr = orgException.GetErrorCode();
            orgException.GetErrorCodeExtended();
			m_strMessage = orgException.Message;

			switch (iErr) {
			case 5001:
			case 5003:
			case 5004:
				if (ProductUPOSversion == "true")
				{
					m_iErrorCode = (int)ErrorCode.Offline;
				}
				else
				{
					m_iErrorCode = (int)ErrorCode.Failure;
				}
				m_iErrorCodeExtended = iErr;
				break;

			case 5002:
			case 5010:
			case 5011:
			case 5013:
			case 5014:
				m_iErrorCode = (int)ErrorCode.Offline;
				m_iErrorCodeExtended = iErr;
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
				m_iErrorCode = (int)ErrorCode.Extended;
				m_iErrorCodeExtended = iErr;
				break;

			case 1:
				m_iErrorCode = (int)ErrorCode.Illegal;
				m_iErrorCodeExtended = 1005;
				break;

			case 3:
				m_iErrorCode = (int)ErrorCode.Busy;
				m_iErrorCodeExtended = 0;
				break;

			case 2002:
				m_iErrorCode = (int)ErrorCode.NoHardware;
				m_iErrorCodeExtended = 5008;
				break;

			case 2004:
				m_iErrorCode = (int)ErrorCode.Offline;
				m_iErrorCodeExtended = 5009;
				break;

			case 0:
			case 108:
			case 2003:
				m_iErrorCode = (int)ErrorCode.Offline;
				m_iErrorCodeExtended = 0;
				break;

			case 1022:
				m_iErrorCode = (int)ErrorCode.Illegal;
				m_iErrorCodeExtended = 5005;
				break;

			case 1023:
				m_iErrorCode = (int)ErrorCode.Illegal;
				m_iErrorCodeExtended = 5006;
				break;

			case 1024:
				m_iErrorCode = (int)ErrorCode.Offline;
				m_iErrorCodeExtended = 5007;
				break;

			case 1027:
				m_iErrorCode = (int)ErrorCode.Offline;
				m_iErrorCodeExtended = 5012;
				break;

			default:
				m_iErrorCode = -1;
				m_iErrorCodeExtended = 0;
				break;
			}
        }

		/// <summary>
		/// Most communication codes replace the exception message with a fixed English text. Codes
		/// 20 and 21, and the default case, keep the original message.
		/// </summary>
		protected virtual void ConvertErrorCode(CommControlException orgException)
        {
            int iErr = orgException.GetErrorCode();
            m_strMessage = orgException.Message;

			switch (iErr)
			{
				case 11:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1005;
					m_strMessage = "The port is already open.";
					break;

				case 3:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1001;
					m_strMessage = "The port name is illegal, or couldn't be connected to the device.";
					break;

				case 13:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The device is busy.";
					break;

				case 21:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = orgException.Message;
					break;

				case 20:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1005;
					m_strMessage = orgException.Message;
					break;

				case 7:
					m_iErrorCode = (int)ErrorCode.NoService;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The contents of the initialization information class are illegal.";
					break;

				case 10:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = "Failed the native method processing.";
					break;

				case 2:
					m_iErrorCode = (int)ErrorCode.Closed;
					m_iErrorCodeExtended = 0;
					m_strMessage = "It is not initialized.";
					break;

				case 4:
					m_iErrorCode = (int)ErrorCode.NotClaimed;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The port is not open.";
					break;

				case 9:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1003;
					m_strMessage = "The setting is not supported.";
					break;

				case 8:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1004;
					m_strMessage = "Parameter is illegal.";
					break;

				case 5:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 1001;
					m_strMessage = "The port is being used by the other system.";
					break;

				case 12:
					m_iErrorCode = (int)ErrorCode.NoHardware;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The power supply of the device is off.";
					break;

				case 6:
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = "Failed in the acquisition of the input/output stream.";
					break;

				default:
					m_iErrorCode = -1;
					m_iErrorCodeExtended = 0;
					break;
			}
        }

		/// <summary>
		/// The raw values are copied unchanged. A null message is normalised by the caller.
		/// </summary>
		protected virtual void ConvertErrorCode(int           iErrorCode,
                                             int           iErrorCodeExtended,
                                             string        strMessage)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodeExtended;
            m_strMessage = strMessage;
        }
    }
}
