// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/BaseNVDownloadImageCommand10.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    public interface BaseNVDownloadImageCommand10 : BaseDownloadImageCommand10, BaseImageCommand10
    {
        /// <summary>
        /// Builds the command to print an image already stored in non-volatile memory, described by
        /// imageCommandStruct.
        /// </summary>
        byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct);
    }
}
