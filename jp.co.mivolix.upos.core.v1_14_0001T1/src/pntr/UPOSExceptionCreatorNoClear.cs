/*
 * Builds UPOS exceptions from printer state errors. Errors raised outside the print job queue go
 * straight to the base creator. Inside the queue, only codes 2002 and 5001 to 5003 take that path.
 * Every other queue error becomes code 111, extended 1007, with the transmit-timeout message and
 * the original exception attached.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary> 例外生成クラス</summary>
	public class UPOSExceptionCreatorNoClear:CommonUPOSExceptionCreator
	{
		/// <summary>指定されたコードのUPOSExceptionを作成します。</summary>
		/// <param name="orgException">元になる例外</param>
		/// <param name="bAfterQueue">印刷ジョブQueue内からの生成だったらtrue</param>
		/// <returns>UPOS例外</returns>
		public override PosControlException CreatePosControlException(PrinterStateException orgException, bool bAfterQueue)
		{
			if (bAfterQueue == false)
				return base.CreatePosControlException(orgException, bAfterQueue);

			// Code 5004 is absent from this list, so inside the queue it takes the timeout path.
			switch (orgException.GetErrorCode())
			{
				case 2002: //FALLTHRU
				case 5001: //FALLTHRU
				case 5002: //FALLTHRU
				case 5003: //FALLTHRU
					return base.CreatePosControlException(orgException, bAfterQueue);
				default: 
					break;
			}

			//Queue内で発生したその他のExceptionは、タイムアウト文字列付きの例外にする
			return CreatePosControlException(111, 1007, POSPrinterErrorStringConst.ERROR_STR_TRANSMIT_TIMEOUT, orgException);
		}
	}
}
