/*
 * Declares five overloads of CreatePosControlException, each returning the POS for .NET
 * PosControlException built from a printer state exception, a CommControlException, or an error
 * code with a message and inner exception.
 */
using System;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public interface BaseUPOSExceptionCreator
	{
		PosControlException CreatePosControlException(PrinterStateException orgException, bool bAfterQueue);
		/// <summary>
		/// Adds a station index to the first overload.
		/// </summary>
		PosControlException CreatePosControlException(PrinterStateException orgException, int iStationIndex, bool bAfterQueue);
		PosControlException CreatePosControlException(CommControlException orgException);
		PosControlException CreatePosControlException(int iErrorCode, String strMessage, Exception orgException);
		PosControlException CreatePosControlException(int iErrorCode, int iErrorCodeExtended, String strMessage, Exception orgException);
	}
}
