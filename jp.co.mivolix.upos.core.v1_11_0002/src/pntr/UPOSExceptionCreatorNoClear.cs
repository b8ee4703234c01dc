using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Exception management class of UPOS
	/// </summary>
	public class UPOSExceptionCreatorNoClear : CommonUPOSExceptionCreator
	{
		/// <summary>
		/// Create the PosControl exception for UPOS
		/// </summary>
		/// <param name="orgException">Printer status Exception</param>
		/// <param name="bAfterQueue">true : Exception generation at the time of Exec
		/// false : Exception generation at the time of Check</param>
		/// <returns>PosControl exception</returns>
		public override PosControlException
			CreatePosControlException(PrinterStateException orgException, bool bAfterQueue)
		{
			//False Exception generation at the time of Check
			if (!bAfterQueue)
			{
				// On the check path, before queuing, every state error is converted as usual.
				return base.CreatePosControlException(orgException, bAfterQueue);
			}

			//Pass an exception to the host as it is 
			//and the decision necessary for no situation.
			switch (orgException.GetErrorCode())
			{
				case 2002:
				case 5001:
				case 5002:
				case 5003:
					// After queuing, only these codes keep their own mapping.
					return base.CreatePosControlException(orgException, bAfterQueue);

				// Every other state error after queuing is reported as the fixed 111/1007 error,
				// whatever the printer reported.
				default:
					return CreatePosControlException(111, 1007,
						"It could not complete output within the specified period.", orgException);
			}
		}
	}
}
