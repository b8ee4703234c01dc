// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/CompositInputStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
    /// <summary>
    /// Holds the inputs for one composite barcode encode. EncodeCompositBarcode.SetInput copies
    /// these fields one by one, so a field added here must also be copied there.
    /// </summary>
    public class CompositInputStruct
    {
        public int iBarcodeType;

        public string pPDFData;

        public string pCompositData;

        public int iPDFDataSize;

        public int iCompositDataSize;

        public int iBarcodeSizeX;

        public int iBarcodeSizeY;

        public int iResolutionX;

        public int iResolutionY;

        public int iPrintAreaX;

        public int iPrintAreaY;

        public int iHRIFontSizeY;

        public int iHRIFontSizeX;

        public CompositInputStruct()
        {
            iBarcodeType = 0;
            // Both strings start as null. EncodeCompositBarcode converts them with UTF8.GetBytes,
            // which throws on null, so callers must set both before encoding.
            pPDFData = null;
            pCompositData = null;
            iPDFDataSize = 0;
            iCompositDataSize = 0;
            iBarcodeSizeX = 0;
            iBarcodeSizeY = 0;
            iResolutionX = 0;
            iResolutionY = 0;
            iPrintAreaX = 0;
            iPrintAreaY = 0;
            iHRIFontSizeY = 0;
            iHRIFontSizeX = 0;
        }
    }
}
