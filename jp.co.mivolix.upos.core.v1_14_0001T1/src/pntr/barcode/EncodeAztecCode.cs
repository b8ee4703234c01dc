/*
 * Wraps the native Aztec encoder export. An instance takes its inputs either through setters or
 * all at once from an AztecIOStruct. C_EncodeAztecBarcode passes them to CS_1EncodeAztecBarcode,
 * stores the module size, barcode size and layer value the native side writes back, and the
 * Output_ getters then expose them. The static constructor initializes the native module before
 * the class is used.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class EncodeAztecCode
    {
        /// <summary>
        /// Mode type is passed straight to the native encoder; no value is checked here.
        /// </summary>
        public virtual int GetiModeType()
        {
            return iModeType;
        }

        public virtual void SetiModeType(int iModeType)
        {
            this.iModeType = iModeType;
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
        /// Passed to the native call next to the array; nothing here ties it to pBarcodeData's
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

        public virtual int GetiErrorCorrection()
        {
            return iErrorCorrection;
        }

        /// <summary>
        /// Error correction and minimum module size go to the native encoder unchanged.
        /// </summary>
        public virtual void SetiErrorCorrection(int iErrorCorrection)
        {
            this.iErrorCorrection = iErrorCorrection;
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
        /// Output_ values hold whatever was last set or copied in until C_EncodeAztecBarcode
        /// overwrites all four with the native results.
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

        public virtual int GetOutput_iBarcodeLayer()
        {
            return Output_iBarcodeLayer;
        }

        public virtual void SetOutput_iBarcodeLayer(int output_iBarcodeLayer)
        {
            Output_iBarcodeLayer = output_iBarcodeLayer;
        }

        /// <summary>
        /// Native module name shared by the DllImport below and the static initializer.
        /// </summary>
        protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_14_0001.dll";

        /// <summary>
        /// Arguments are positional, so the call must keep this exact order, which sorts by
        /// parameter name rather than following the field order; the four one-element int arrays
        /// are output slots the native side fills.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeAztecBarcode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern System.Int32 CS_1EncodeAztecBarcode(System.Int32 iBarcodeDataSize, System.Int32 iBarcodeSizeX, System.Int32 iBarcodeSizeY, System.Int32 iErrorCorrection, System.Int32 iMinimumModuleSize, System.Int32 iModeType, System.Int32 iPrintAreaX, System.Int32 iPrintAreaY, System.Byte[] pBarcodeData, System.Int32[] piBarcodeLayer, System.Int32[] piBarcodeModuleSize, System.Int32[] piBarcodeSizeX, System.Int32[] piBarcodeSizeY);

        /// <summary>
        /// Runs once, before the first instance or static member, including the native entry point,
        /// is used, so the module is initialized ahead of any encode call.
        /// </summary>
        static EncodeAztecCode()
        {
            opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
        }

        public EncodeAztecCode()
        {
        }

        /// <summary>
        /// Copies inputs and any earlier outputs from iostruct, with its Output_iLayer value
        /// landing in Output_iBarcodeLayer; pBarcodeData keeps the same array reference.
        /// </summary>
        public EncodeAztecCode(AztecIOStruct iostruct)
        {
            iModeType = iostruct.GetiModeType();
            pBarcodeData = iostruct.GetpBarcodeData();
            iBarcodeDataSize = iostruct.GetiBarcodeDataSize();
            iBarcodeSizeX = iostruct.GetiBarcodeSizeX();
            iBarcodeSizeY = iostruct.GetiBarcodeSizeY();
            iPrintAreaX = iostruct.GetiPrintAreaX();
            iPrintAreaY = iostruct.GetiPrintAreaY();
            iErrorCorrection = iostruct.GetiErrorCorrection();
            iMinimumModuleSize = iostruct.GetiMinimumModuleSize();
            Output_iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
            Output_iBarcodeSizeX = iostruct.GetOutput_iBarcodeSizeX();
            Output_iBarcodeSizeY = iostruct.GetOutput_iBarcodeSizeY();
            Output_iBarcodeLayer = iostruct.GetOutput_iLayer();
        }

        /// <summary>
        /// Returns the native return code unchanged; the Output_ fields are updated from the slots
        /// whatever that code reports.
        /// </summary>
        public virtual int C_EncodeAztecBarcode()
        {
            int ret;
            // Each array starts as {0}, so a slot the native side leaves unwritten yields 0 in the
            // matching Output_ field.
            int[] OutputData = new int[]{0};
            int[] OutputData_a = new int[]{0};
            int[] OutputData_b = new int[]{0};
            int[] OutputData_c = new int[]{0};

            // Slot mapping by position: OutputData_c receives the layer, OutputData the module
            // size, OutputData_a the X size and OutputData_b the Y size.
            ret = CS_1EncodeAztecBarcode(iBarcodeDataSize, iBarcodeSizeX, iBarcodeSizeY, iErrorCorrection, iMinimumModuleSize, iModeType, iPrintAreaX, iPrintAreaY, pBarcodeData, OutputData_c, OutputData, OutputData_a, OutputData_b);

            Output_iBarcodeModuleSize = OutputData[0];
            Output_iBarcodeSizeX = OutputData_a[0];
            Output_iBarcodeSizeY = OutputData_b[0];
            Output_iBarcodeLayer = OutputData_c[0];

            return ret;
        }

        private int iModeType;

        /// <summary>
        /// type:u1[]
        /// </summary>
        private byte[] pBarcodeData;

        private int iBarcodeDataSize;

        private int iBarcodeSizeX;

        private int iBarcodeSizeY;

        private int iPrintAreaX;

        private int iPrintAreaY;

        private int iErrorCorrection;

        private int iMinimumModuleSize;

        private int Output_iBarcodeModuleSize;

        private int Output_iBarcodeSizeX;

        private int Output_iBarcodeSizeY;

        private int Output_iBarcodeLayer;
    }
}
