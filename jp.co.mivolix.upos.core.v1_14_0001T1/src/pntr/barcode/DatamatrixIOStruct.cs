/*
 * Carries one Datamatrix encode request and its answer between DatamatrixCreator and the native
 * encoder. Input fields hold the data, requested size, print area, symbol type and minimum module
 * size, Output_ fields hold the module size, barcode size and symbol size found, and iResult holds
 * the outcome code. Every member is a plain getter or setter with no checks, so keeping fields
 * consistent, such as data size and array length, is up to the caller.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class DatamatrixIOStruct
    {
        /// <summary>
        /// Outcome codes for iResult; DatamatrixCreator throws on ERROR and SIZE_OVER and builds
        /// the command for any other value.
        /// </summary>
        public const int DATAMATRIX_ENCODE_RESULT_SUCCESS = 0;

        public const int DATAMATRIX_ENCODE_RESULT_ERROR = 1;

        public const int DATAMATRIX_ENCODE_RESULT_SIZE_OVER = 2;

        public virtual int GetiSymbolType()
        {
            return iSymbolType;
        }

        public virtual void SetiSymbolType(int iSymbolType)
        {
            this.iSymbolType = iSymbolType;
        }

        /// <summary>
        /// type:u1[]
        /// </summary>
        public virtual byte[] GetpBarcodeData()
        {
            return pBarcodeData;
        }

        /// <summary>
        /// type:u1[]
        /// </summary>
        public virtual void SetpBarcodeData(byte[] pBarcodeData)
        {
            this.pBarcodeData = pBarcodeData;
        }

        public virtual int GetiBarcodeDataSize()
        {
            return iBarcodeDataSize;
        }

        /// <summary>
        /// Not derived from pBarcodeData; DatamatrixCreator sets it to the array's Length.
        /// </summary>
        public virtual void SetiBarcodeDataSize(int iBarcodeDataSize)
        {
            this.iBarcodeDataSize = iBarcodeDataSize;
        }

        public virtual int GetiBarcodeSizeX()
        {
            return iBarcodeSizeX;
        }

        public virtual void SetiBarcodeSizeX(int iBarcodeSizeX)
        {
            this.iBarcodeSizeX = iBarcodeSizeX;
        }

        public virtual int GetiBarcodeSizeY()
        {
            return iBarcodeSizeY;
        }

        public virtual void SetiBarcodeSizeY(int iBarcodeSizeY)
        {
            this.iBarcodeSizeY = iBarcodeSizeY;
        }

        public virtual int GetiPrintAreaX()
        {
            return iPrintAreaX;
        }

        /// <summary>
        /// Print area width and height; DatamatrixCreator fills them from its maximum width and
        /// height.
        /// </summary>
        public virtual void SetiPrintAreaX(int iPrintAreaX)
        {
            this.iPrintAreaX = iPrintAreaX;
        }

        public virtual int GetiPrintAreaY()
        {
            return iPrintAreaY;
        }

        public virtual void SetiPrintAreaY(int iPrintAreaY)
        {
            this.iPrintAreaY = iPrintAreaY;
        }

        public virtual int GetiMinimumModuleSize()
        {
            return iMinimumModuleSize;
        }

        public virtual void SetiMinimumModuleSize(int iMinimumModuleSize)
        {
            this.iMinimumModuleSize = iMinimumModuleSize;
        }

        /// <summary>
        /// Output_ values are read by DatamatrixCreator after encoding and copied by the
        /// EncodeDatamatrixCode constructor; the module and symbol sizes go into the printer
        /// command, the barcode sizes become the creator's width and height.
        /// </summary>
        public virtual int GetOutput_iBarcodeModuleSize()
        {
            return Output_iBarcodeModuleSize;
        }

        public virtual void SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
        {
            Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
        }

        public virtual int GetOutput_iBarcodeSizeX()
        {
            return Output_iBarcodeSizeX;
        }

        public virtual void SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
        {
            Output_iBarcodeSizeX = output_iBarcodeSizeX;
        }

        public virtual int GetOutput_iBarcodeSizeY()
        {
            return Output_iBarcodeSizeY;
        }

        public virtual void SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
        {
            Output_iBarcodeSizeY = output_iBarcodeSizeY;
        }

        public virtual int GetOutput_iSymbolSizeX()
        {
            return Output_iSymbolSizeX;
        }

        public virtual void SetOutput_iSymbolSizeX(int output_iSymbolSizeX)
        {
            Output_iSymbolSizeX = output_iSymbolSizeX;
        }

        public virtual int GetOutput_iSymbolSizeY()
        {
            return Output_iSymbolSizeY;
        }

        public virtual void SetOutput_iSymbolSizeY(int output_iSymbolSizeY)
        {
            Output_iSymbolSizeY = output_iSymbolSizeY;
        }

        /// <summary>
        /// DatamatrixCreator compares this against the result constants; the field's default of 0
        /// equals SUCCESS.
        /// </summary>
        public virtual int GetiResult()
        {
            return iResult;
        }

        public virtual void SetiResult(int iResult)
        {
            this.iResult = iResult;
        }

        /// <summary>
        /// Holds 0 or 1 when it comes through DatamatrixCreator.SetOptionalInfo; nothing here
        /// checks it.
        /// </summary>
        private int iSymbolType;

        /// <summary>
        /// type:u1[]
        /// </summary>
        private byte[] pBarcodeData;

        private int iBarcodeDataSize;

        private int iBarcodeSizeX;

        private int iBarcodeSizeY;

        private int iPrintAreaX;

        private int iPrintAreaY;

        private int iMinimumModuleSize;

        private int Output_iBarcodeModuleSize;

        private int Output_iBarcodeSizeX;

        private int Output_iBarcodeSizeY;

        private int Output_iSymbolSizeX;

        private int Output_iSymbolSizeY;

        private int iResult;
    }
}
