// The TM-H6000II MICR service, the base of micr/H6000IIIService.cs, stands nowhere; written from that subclass on core
// v1_14_0001m's AbstractSimpleDevice, as the TM-H6000IV MICR service (027) is built.
namespace jp.co.mivolix.upos.core.v1_12_0001.micr
{
    using jp.co.mivolix.upos.core.v1_14_0001m.micr;

    public class H6000IIService : AbstractSimpleDevice
    {
    }
}
