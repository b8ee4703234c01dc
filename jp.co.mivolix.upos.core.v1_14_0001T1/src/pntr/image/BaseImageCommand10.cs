// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/ImageInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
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
