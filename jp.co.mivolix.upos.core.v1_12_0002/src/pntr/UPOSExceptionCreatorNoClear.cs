/*
 * Chooses how a PosControlException is built from a parsed printer state error. When no
 * asynchronous requests were queued ahead of the failure, the base creator handles it. When some
 * were queued, only error codes 2002 and 5001 to 5003 keep the base handling. Every other code
 * becomes a fixed 111/1007 timeout error that still carries the original exception.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    public class UPOSExceptionCreatorNoClear : CommonUPOSExceptionCreator
    {
        /**
         *<para>デバイスからの応答を解析した結果から、適切なPosControlExceptionを生成する。</para>
         *
         * @param orgException	デバイスからの応答を解析した結果の<code>PosControlException</code>オブジェクト
         * @param bAfterQueue	電源異常、コマンドエラーが発生した時にこれ以前に非同期のメソッドが
         * 						キューにたまっていたかどうか
         */
        public override PosControlException CreatePosControlException(PrinterStateException orgException,
                                                                                     bool bAfterQueue)
        {
            PosControlException exception;
            if (bAfterQueue == false)
            {
                exception = base.CreatePosControlException(orgException, bAfterQueue);
            }
            else
            {
                switch (orgException.GetErrorCode())
                {
                    case 2002:
                    case 5001:
                    case 5002:
                    case 5003:
                        exception = base.CreatePosControlException(orgException, bAfterQueue);
                        break;
                    // This message is the same text that
                    // PosControlExceptionCreatorNoClear.ConvertErrorCode compares against when it
                    // turns 111 into 106.
                    default:
                        exception = CreatePosControlException(111, 1007,
                            "It could not complete output within the specified period.",
                            orgException);
                        break;
                }
            }

            return exception;
        }
    }
}
