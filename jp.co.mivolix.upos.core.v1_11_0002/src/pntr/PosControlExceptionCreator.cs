/*
 * Adds nothing to CommonUPOSExceptionCreator; its conversion tables and factory methods are used
 * as they are.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    public class PosControlExceptionCreator : CommonUPOSExceptionCreator
    {
    }
}
