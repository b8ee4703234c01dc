/*
 * Exposes P20IIService's printer behavior unchanged under a separate service object registration.
 */
namespace jp.co.mivolix.upos.generic.pntr
{
    using Microsoft.PointOfService;

    /// <summary>
    /// POS for .NET finds this class by this device name, reporting version 1.14.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-P20II_MltFont", "MIVOLIX TM-P20II_MltFont", 1, 14)]
    public class P20II_MltFontService : P20IIService
    {
    }
}
