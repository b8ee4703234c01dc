namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    /// <summary> Bar Code Output Information CLASS
    /// 
    /// </summary>
    public class BarcodeOutputStruct
    {
        public int iBarcodeModuleSize;
        public int iBarcodeSizeX;
        public int iBarcodeSizeY;

        /// <summary> Constructor.
        /// 
        /// </summary>
        public BarcodeOutputStruct()
        {
            // All sizes start at 0, so a zero value means the size has not been filled in yet.
            iBarcodeModuleSize = 0;
            iBarcodeSizeX = 0;
            iBarcodeSizeY = 0;
            return;
        }
    }
}
