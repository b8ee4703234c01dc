/*
 * Wraps the native Datamatrix encoder export. The only constructor copies every input and output
 * field from a DatamatrixIOStruct. C_EncodeDatamatrixBarcode then passes the inputs to
 * CS_1EncodeDatamatrixBarcode and stores the module size, barcode size and symbol size the native
 * side writes into one-element arrays, which the Output_ getters expose. Callers read those
 * results back here, because nothing in this class writes them to the DatamatrixIOStruct it came
 * from or sets a result code.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class EncodeDatamatrixCode
    {
        /// <summary>
        /// Symbol type is forwarded unchanged; DatamatrixCreator lets only 0 or 1 in.
        /// </summary>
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
        /// Sent next to the array as its size; nothing here checks it against pBarcodeData's
        /// length.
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

        /// <summary>
        /// Minimum module size goes to the native encoder as given; DatamatrixCreator defaults it
        /// to 3.
        /// </summary>
        public virtual void SetiMinimumModuleSize(int iMinimumModuleSize)
        {
            this.iMinimumModuleSize = iMinimumModuleSize;
        }

        /// <summary>
        /// Output_ values start as copies from the struct and are replaced by all five native
        /// results on each C_EncodeDatamatrixBarcode call.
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

        /// <summary>
        /// Symbol size X and Y are separate from the barcode size; DatamatrixCreator sends the
        /// symbol size in its first command segment, Y before X.
        /// </summary>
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
        /// Module name shared by the DllImport below and the static initializer.
        /// </summary>
        protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_14_0001.dll";

        /// <summary>
        /// Arguments are positional and the export takes them sorted by parameter name, not in
        /// field order, so any change must keep this sequence; the five trailing int arrays are
        /// output slots.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeDatamatrixBarcode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern System.Int32 CS_1EncodeDatamatrixBarcode(System.Int32 iBarcodeDataSize, System.Int32 iBarcodeSizeX, System.Int32 iBarcodeSizeY, System.Int32 iMinimumModuleSize, System.Int32 iPrintAreaX, System.Int32 iPrintAreaY, System.Int32 iSymbolType, System.Byte[] pBarcodeData, System.Int32[] piBarcodeModuleSize, System.Int32[] piBarcodeSizeX, System.Int32[] piBarcodeSizeY, System.Int32[] piBarcodeSymbolSizeX, System.Int32[] piBarcodeSymbolSizeY);

        /// <summary>
        /// Runs once before the first instance or static member, including the native entry point,
        /// is used, so the module is initialized before any encode.
        /// </summary>
        static EncodeDatamatrixCode()
        {
            opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
        }

        /// <summary>
        /// pBarcodeData keeps the struct's array reference; the struct's result code is not copied,
        /// as this class has no field for it.
        /// </summary>
        public EncodeDatamatrixCode(DatamatrixIOStruct iostruct)
        {
            iSymbolType = iostruct.GetiSymbolType();
            pBarcodeData = iostruct.GetpBarcodeData();
            iBarcodeDataSize = iostruct.GetiBarcodeDataSize();
            iBarcodeSizeX = iostruct.GetiBarcodeSizeX();
            iBarcodeSizeY = iostruct.GetiBarcodeSizeY();
            iPrintAreaX = iostruct.GetiPrintAreaX();
            iPrintAreaY = iostruct.GetiPrintAreaY();
            iMinimumModuleSize = iostruct.GetiMinimumModuleSize();
            Output_iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
            Output_iBarcodeSizeX = iostruct.GetOutput_iBarcodeSizeX();
            Output_iBarcodeSizeY = iostruct.GetOutput_iBarcodeSizeY();
            Output_iSymbolSizeX = iostruct.GetOutput_iSymbolSizeX();
            Output_iSymbolSizeY = iostruct.GetOutput_iSymbolSizeY();
        }

        /// <summary>
        /// Returns the native return code unchanged; all five Output_ fields are overwritten from
        /// the slots whatever that code is.
        /// </summary>
        public virtual int C_EncodeDatamatrixBarcode()
        {
            int ret;
            // Each slot starts at 0, so a slot the native side leaves unwritten yields 0.
            int[] OutputData = new int[]{0};
            int[] OutputData_a = new int[]{0};
            int[] OutputData_b = new int[]{0};
            int[] OutputData_c = new int[]{0};
            int[] OutputData_d = new int[]{0};

            // Slot mapping by position: OutputData is the module size, _a and _b the barcode X and
            // Y, _c and _d the symbol X and Y.
            ret = CS_1EncodeDatamatrixBarcode(iBarcodeDataSize, iBarcodeSizeX, iBarcodeSizeY, iMinimumModuleSize, iPrintAreaX, iPrintAreaY, iSymbolType, pBarcodeData, OutputData, OutputData_a, OutputData_b, OutputData_c, OutputData_d);

            Output_iBarcodeModuleSize = OutputData[0];
            Output_iBarcodeSizeX = OutputData_a[0];
            Output_iBarcodeSizeY = OutputData_b[0];
            Output_iSymbolSizeX = OutputData_c[0];
            Output_iSymbolSizeY = OutputData_d[0];

            return ret;
        }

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
    }
}
