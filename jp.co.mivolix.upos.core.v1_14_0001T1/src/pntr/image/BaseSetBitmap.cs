// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/ImageInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    /// ビットマップ登録
    /// </summary>
    public interface BaseSetBitmap
    {
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);
        int GetCheckSum();
        byte[] GetCheckFreeSizeCommand(int iCommandType);
        /// <summary>
        /// iRegistNum is the registration slot, and later calls refer to the image by it.
        /// </summary>
        byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);
        byte[] GetPrintingCommand(int iRegistNum, int iRotateMode);
        byte[] GetSettingCommand(int iRegistNum);
        /// <summary>
        /// Reports the rotation data for a registered image; iRotateMode chooses the rotation.
        /// </summary>
        SidewayPrintImageStruct GetSidewayPrintImageStruct(int iRegistNum, int iRotateMode);
        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);
        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct);
        int GetKeyCode(int iRegistNum);
        int GetImageCommandType(int iRegistNum);
        /// <summary>
        /// Frees one slot; ClearImageData clears them all.
        /// </summary>
        void DeleteBitmap(int iRegistNum);
        void ClearImageData();
        PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth);
        SetBitmapStruct GetSetImageStruct(int iRegistNum);
    }
}
