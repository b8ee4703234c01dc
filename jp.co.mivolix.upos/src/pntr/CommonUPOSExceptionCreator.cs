/*
 * Turns printer-state errors, communication-port errors and raw code pairs into
 * Microsoft.PointOfService.PosControlException objects. Each typed CreatePosControlException
 * overload clears the three result fields and calls the matching ConvertErrorCode overload to fill
 * them. It then hands those values to the four-argument overload, which clears the fields again,
 * refills them through ConvertErrorCode(int, int, String) and builds the exception. Because every
 * call writes the same instance fields, the returned exception reflects only the conversion done
 * within that call.
 */
using System;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.state;


namespace jp.co.mivolix.upos.pntr
{
	public class CommonUPOSExceptionCreator : BaseUPOSExceptionCreator
	{
		/// <summary>
		/// Message, main code and extended code from the most recent conversion; the four-argument
		/// factory reads them to build the exception.
		/// </summary>
		protected String m_strMessage = "";
		protected int m_iErrorCode = 0;
		protected int m_iErrorCodeExtended = 0;

		/// <summary>
		/// Maps without any station information, so every state error goes through the general
		/// table. For example, state code 2004 becomes ErrorCode.Offline with extended code 5009.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(PrinterStateException orgException, bool bAfterQueue)
		{
			m_iErrorCode = 0;
			m_iErrorCodeExtended = 0;
			m_strMessage="";
			ConvertErrorCode(orgException);
			// The converted values pass through ConvertErrorCode(int, int, String), which in this
			// class copies them unchanged, and the state exception is attached as the inner
			// exception.
			return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
		}
		/// <summary>
		/// Station-aware variant: station indexes 5 to 9 use their own table, and any other index
		/// gives the same result as the overload above.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(PrinterStateException orgException, int iStationIndex, bool bAfterQueue)
		{
			m_iErrorCode = 0;
			m_iErrorCodeExtended = 0;
			m_strMessage="";
			ConvertErrorCode(orgException, iStationIndex);
			return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
		}
		/// <summary>
		/// For example, port error 11 yields ErrorCode.Illegal, extended code 1005 and the fixed
		/// message "The port is already open."
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(jp.co.mivolix.pos.comm.v3_0001.CommControlException orgException)
		{
			m_iErrorCode = 0;
			m_iErrorCodeExtended = 0;
			m_strMessage="";
			ConvertErrorCode(orgException);
			return CreatePosControlException(m_iErrorCode, m_iErrorCodeExtended, m_strMessage, orgException);
		}
		/// <summary>
		/// Shortcut for callers that have no extended code; it passes 0 as the extended code.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, String strMessage, Exception orgException)
		{
			return CreatePosControlException(iErrorCode, 0, strMessage, orgException);
		}

		/// <summary>
		/// Final step for every overload. The main code is cast straight to ErrorCode, so the -1
		/// produced by a default branch reaches the exception as an undefined enum value.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, String strMessage, Exception orgException)
		{
			m_iErrorCode = 0;
			m_iErrorCodeExtended = 0;
			m_strMessage="";
			ConvertErrorCode(iErrorCode, iErrorCodeExtended, strMessage);
			// An override of ConvertErrorCode or a caller may supply a null message, so it is
			// replaced with an empty string before construction.
			if (m_strMessage == null) m_strMessage = "";
			// The inner exception is attached only when one was given; a null argument uses the
			// constructor without it.
			if( orgException != null )
			{
				return new Microsoft.PointOfService.PosControlException(m_strMessage, (ErrorCode)m_iErrorCode, m_iErrorCodeExtended, orgException);
			}
			else
			{
				return new Microsoft.PointOfService.PosControlException(m_strMessage, (ErrorCode)m_iErrorCode, m_iErrorCodeExtended);
			}
		}


		/// <summary>
		/// Differs from the general table for stations 5 to 9. Here 5002 and codes 202 to 216
		/// depend on the UPOS flag, 201 depends on the station, and 5014 has no case, so it falls
		/// to the default of -1.
		/// </summary>
		protected virtual void ConvertErrorCode(PrinterStateException orgException, int iStationIndex)
		{
			// Only the exact string "true" selects the first branch of each flag test; any other
			// return, including null, selects ErrorCode.Failure.
			string strUposMemberVersion = CommonProperties.GetUposVersion();
			if(
				iStationIndex == 5 ||
				iStationIndex == 6 ||
				iStationIndex == 7 ||
				iStationIndex == 8 ||
				iStationIndex == 9 ) 
			{
				int iErrorCode = orgException.GetErrorCode();
				orgException.GetErrorCodeExtended();
				m_strMessage = orgException.Message;


				switch(iErrorCode)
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
						if( strUposMemberVersion == "true" )
						{
							m_iErrorCode = (int)ErrorCode.Offline;
						}
						else
						{
							m_iErrorCode = (int)ErrorCode.Failure;
						}
						m_iErrorCodeExtended = iErrorCode;
						break;
					// Example: code 201 on station 6 gives extended 208, with ErrorCode.Extended
					// when the flag is "true". On station 5 it keeps extended 201, with
					// ErrorCode.Offline when the flag is "true".
					case 201:
						if (iStationIndex == 6)
						{
							if( strUposMemberVersion == "true" )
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
							if( strUposMemberVersion == "true" )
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
						m_iErrorCode = (int)ErrorCode.Offline;
						m_iErrorCodeExtended = iErrorCode;
						break;
					// Unlike the general table, 1022 here gives ErrorCode.Illegal only when the
					// flag is "true" and ErrorCode.Failure otherwise; the extended code is 5005
					// either way.
					case 1022:
						if( strUposMemberVersion == "true" )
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

					default:
						m_iErrorCode = -1;				//  Use the conventional error value for the error value out of the defined range
						m_iErrorCodeExtended = 0;
						break;
				}
			}
			else
			{
				// Every station index outside 5 to 9 uses the general mapping.
				ConvertErrorCode(orgException);
			}
		}
		/// <summary>
		/// General mapping for printer-state errors. Codes 201 to 216 become ErrorCode.Extended and
		/// keep the original code as the extended code. Codes 5001, 5003 and 5004 choose Offline or
		/// Failure from the UPOS flag. The message is always the original exception text.
		/// </summary>
		protected virtual void ConvertErrorCode(PrinterStateException orgException)
		{
			string strUposMemberVersion = CommonProperties.GetUposVersion();
			int iErrorCode = orgException.GetErrorCode();
			orgException.GetErrorCodeExtended();
			m_strMessage = orgException.Message;

			switch (iErrorCode)
			{
				case 5001:
				case 5003:
				case 5004:
					if (strUposMemberVersion == "true")
					{
						m_iErrorCode = (int)ErrorCode.Offline;
					}
					else
					{
						m_iErrorCode = (int)ErrorCode.Failure;
					}
					m_iErrorCodeExtended = iErrorCode;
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
					m_iErrorCodeExtended = iErrorCode;
					break;
				case 5002:
				case 5010:
				case 5011:
				case 5013:
				case 5014:
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = iErrorCode;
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
					m_iErrorCode = -1;				//  Use the conventional error value for the error value out of the defined range
					m_iErrorCodeExtended = 0;
					break;
			}		
		}

		/// <summary>
		/// Maps port error numbers to UPOS codes. Most cases replace the message with fixed text,
		/// while codes 20 and 21 keep the original message. Unlisted numbers also keep the original
		/// message, with a code of -1 and an extended code of 0.
		/// </summary>
		protected virtual void ConvertErrorCode(CommControlException orgException)
		{
			int iErrorCode = orgException.GetErrorCode();
			m_strMessage = orgException.Message;

			switch (iErrorCode)
			{
				case 11:	// Duplicated OPEN          						
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1005;
					m_strMessage = "The port is already open.";
					break;
				case 3:		// Non-existent port     							
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1001;
					m_strMessage = "The port name is illegal, or couldn't be connected to the device.";
					break;
				case 13:	// Device is busy       						 
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The device is busy.";
					break;
				case 21:	// Device is not supported  					
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = orgException.Message;
					break;
				case 20:	// Device conflict. Unsupported communication class combination.     
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1005;
					m_strMessage = orgException.Message;
					break;
				case 7:		// Illegal initialization information    	
					m_iErrorCode = (int)ErrorCode.NoService;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The contents of the initialization information class are illegal.";
					break;
				case 10:	// Native method process error			 	
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = "Failed the native method processing.";
					break;
				case 2:		// Unable to execute processing due to unset initial value 
					m_iErrorCode = (int)ErrorCode.Closed;
					m_iErrorCodeExtended = 0;
					m_strMessage = "It is not initialized.";
					break;
				case 4:		// CLOSE error-The port is not open. 
					m_iErrorCode = (int)ErrorCode.NotClaimed;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The port is not open.";
					break;
				case 9:		// Unsupported function - Communication class(UnsupportedCommunication method) 
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1003;
					m_strMessage = "The setting is not supported.";
					break;
				case 8:		// Parameter error setting Illegal parameters 
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 1004;
					m_strMessage = "Parameter is illegal.";
					break;
				// Example: port error 5 yields ErrorCode.Offline with extended code 1001 and a
				// fixed message.
				case 5:		// Multiple devices use the port. 	
					m_iErrorCode = (int)ErrorCode.Offline;
					m_iErrorCodeExtended = 1001;
					m_strMessage = "The port is being used by the other system.";
					break;
				case 12:	// Device power is off. Device error.(Added to 1.1)      	
					m_iErrorCode = (int)ErrorCode.NoHardware;
					m_iErrorCodeExtended = 0;
					m_strMessage = "The power supply of the device is off.";
					break;
				case 6:		// Fail to obtain inputstream or OutputStream from port.  
					m_iErrorCode = (int)ErrorCode.Illegal;
					m_iErrorCodeExtended = 0;
					m_strMessage = "Failed in the acquisition of the input/output stream.";
					break;	
				
						
				default:
					m_iErrorCode = -1;				//  Use the conventional error value for the error value out of the defined range
					m_iErrorCodeExtended = 0;
					break;
			}		
		}

		/// <summary>
		/// In this class the values are copied through unchanged; an override can remap any code
		/// pair, since every factory overload ends here.
		/// </summary>
		protected virtual void ConvertErrorCode(int iErrorCode, int iErrorCodeExtended, String strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_strMessage = strMessage;
		}

	}
}
