// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/ImageInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    /// 画像ファイルのチェック
    /// </summary>
    public interface BaseCheckImageFile
    {
        /// <summary>
        /// Each returns one array per row or plane, filled by CheckFile or SetBitmapData.
        /// </summary>
        byte[][] GetPrimaryColorData();
        /// <summary>
        /// Same layout as GetPrimaryColorData, for the second colour.
        /// </summary>
        byte[][] GetCostom1ColorData();
        int GetHeight();
        int GetWidth();
        void Clear();
        void SetBitmapData(System.Drawing.Bitmap image, Opos.PointOfService.PrintBitmapType type);
        void ResetImageInfo();
        void CheckFile(string strFileName);
        /// <summary>
        /// Converts the loaded image to pixels at the target width, scaled by the horizontal DPI
        /// fHDPI.
        /// </summary>
        void ConvImageToPixels(int iWidth, float fHDPI);
        void ReduceColor(int[] aiColors, int iMode);
        /// <summary>
        /// iMargin extends the first overload, which has no margin.
        /// </summary>
        void ReduceColor(int[] aiColors, int iMode, int iMargin);
    }
}
