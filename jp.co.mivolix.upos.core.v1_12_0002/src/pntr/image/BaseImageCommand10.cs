// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/BaseImageCommand10.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    public interface BaseImageCommand10
    {
        /// <summary>
        /// Builds the image command from colour planes; the sideway struct carries rotated-print
        /// information.
        /// </summary>
        byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct);
        void SetHorizontalPosition(int iPosition);
        void SetAlignmentEnable(bool bEnable);
    }
}
