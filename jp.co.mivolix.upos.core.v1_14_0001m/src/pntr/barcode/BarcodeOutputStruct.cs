/*
 * Plain holder of three public integers, a module size and X and Y sizes, each starting at zero.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
    public class BarcodeOutputStruct
    {
        public int iBarcodeModuleSize = 0;
        public int iBarcodeSizeX = 0;
        public int iBarcodeSizeY = 0;
        public BarcodeOutputStruct()
        {
            iBarcodeModuleSize = 0;
            iBarcodeSizeX = 0;
            iBarcodeSizeY = 0;
        }
    }
}
