/*
 * Adds a printing command overload that takes an image command structure.
 */
namespace jp.co.mivolix.upos.pntr.image
{
    public interface BaseNVDownloadImageCommand10 : BaseDownloadImageCommand10, BaseImageCommand10
    {
        byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct);
    }
}
