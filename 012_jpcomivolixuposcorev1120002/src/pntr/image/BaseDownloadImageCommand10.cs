// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/pntr/image/ImageInterfaces.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    public interface BaseDownloadImageCommand10 : BaseImageCommand10
    {
        byte[] GetPrintingCommand();
        byte[] GetCheckFreeSizeCommand(int iCommandType);
    }
}
