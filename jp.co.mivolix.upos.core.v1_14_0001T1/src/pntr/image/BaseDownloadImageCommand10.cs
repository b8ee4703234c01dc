// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/ImageInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    public interface BaseDownloadImageCommand10 : BaseImageCommand10
    {
        byte[] GetPrintingCommand();
        byte[] GetCheckFreeSizeCommand(int iCommandType);
    }
}
