namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
    //------------------------------------------------------------------------
    /// <summary>
    /// The input content structure
    /// </summary>
    //------------------------------------------------------------------------
    public class GS1InputStruct
    {
        // Barcode type
        public int iBarcodeType; 

        // Barcode data (the end is not added '\ 0')
        public string pBarcodeData;

        // Barcode data length
        public int iBarcodeDataSize; 
    	
        // Specified barcode width
        public int iBarcodeSizeX;

        // The specified barcode height
        public int iBarcodeSizeY;

        // Printer resolution (main scanning direction) *
        public int iResolutionX; 

        // Printer resolution (sub scanning direction) *
        public int iResolutionY;

        // Print area (main scanning direction) *
        public int iPrintAreaX; 

        // Print area (sub scanning direction) *
        public int iPrintAreaY;

        // Font size of the HRI (the sub scanning direction)
        public int iHRIFontSizeY;

        // Font size of the HRI (the main scanning direction)
        public int iHRIFontSizeX;

        // Constructor
        public GS1InputStruct()
        {
            // Every field starts at zero or null; CheckSize sets them all before use.
            iBarcodeType = 0; 
            pBarcodeData = null;
            iBarcodeDataSize = 0; 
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
