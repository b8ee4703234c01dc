// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/EncodeGS1Barcode.cs: core v1_11_0002's GS1 barcode creators reach the native encoder through it and it holds no copy of it.
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary>
    /// Wraps the native GS1 encode call. The data is held as a string and converted to UTF-8 bytes
    /// when encoding.
    /// </summary>
    public class EncodeGS1Barcode
    {
        public int iBarcodeType;

        /// <summary>
        /// This must be non-null before C_EncodeGS1Barcode is called. A null value gives a buffer
        /// holding only the appended character.
        /// </summary>
        public System.String pBarcodeData;

        public int iBarcodeDataSize;

        public int iBarcodeSizeX;

        public int iBarcodeSizeY;

        public int iResolutionX;

        public int iResolutionY;

        public int iPrintAreaX;

        public int iPrintAreaY;

        public int iHRIFontSizeY;

        public int iHRIFontSizeX;

        public int Output_iBarcodeModuleSize;

        public int Output_iBarcodeSizeX;

        public int Output_iBarcodeSizeY;

        protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_11_0002.dll";

        [System.Runtime.InteropServices.DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeGS1Barcode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern System.Int32 CS_1EncodeGS1Barcode(System.Int32 iBarcodeType, System.Byte[] pBarcodeData, System.Int32 iBarcodeDataSize, System.Int32 iBarcodeSizeX, System.Int32 iBarcodeSizeY, System.Int32 iResolutionX, System.Int32 iResolutionY, System.Int32 iPrintAreaX, System.Int32 iPrintAreaY, System.Int32 iHRIFontSizeX, System.Int32 iHRIFontSizeY, System.Int32[] piBarcodeModuleSize, System.Int32[] piBarcodeSizeX, System.Int32[] piBarcodeSizeY);

        static EncodeGS1Barcode()
        {
            opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
        }

        public EncodeGS1Barcode()
        {
        }

        /// <summary>
        /// Copies only the inputs from the struct. The output fields are left as they are.
        /// </summary>
        public virtual void SetInput(GS1InputStruct input)
        {
            iBarcodeType = input.iBarcodeType;
            pBarcodeData = input.pBarcodeData;
            iBarcodeDataSize = input.iBarcodeDataSize;
            iBarcodeSizeX = input.iBarcodeSizeX;
            iBarcodeSizeY = input.iBarcodeSizeY;
            iResolutionX = input.iResolutionX;
            iResolutionY = input.iResolutionY;
            iPrintAreaX = input.iPrintAreaX;
            iPrintAreaY = input.iPrintAreaY;
            iHRIFontSizeY = input.iHRIFontSizeY;
            iHRIFontSizeX = input.iHRIFontSizeX;
        }

        public virtual int C_EncodeGS1Barcode()
        {
            int ret;
            int[] OutputData = new int[]{0};
            int[] OutputData_a = new int[]{0};
            int[] OutputData_b = new int[]{0};
            
            // The character '0' is appended to the data before conversion, so the buffer is one
            // byte longer than the string's UTF-8 form. For "ABC" the buffer is "ABC0", 4 bytes,
            // while iBarcodeDataSize is passed as given.
            byte[] byteData = System.Text.Encoding.UTF8.GetBytes(pBarcodeData + 0.ToString());

            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory1 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory2 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory3 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory4 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();

            // The data and output buffers stay pinned for the whole native call.
            unmanagedMemory1.PinnedLock(byteData);
            unmanagedMemory2.PinnedLock(OutputData);
            unmanagedMemory3.PinnedLock(OutputData_a);
            unmanagedMemory4.PinnedLock(OutputData_b);

            ret = CS_1EncodeGS1Barcode(iBarcodeType, byteData, iBarcodeDataSize, iBarcodeSizeX, iBarcodeSizeY, iResolutionX, iResolutionY, iPrintAreaX, iPrintAreaY, iHRIFontSizeX, iHRIFontSizeY, OutputData, OutputData_a, OutputData_b);

            // Unlike the composite wrapper, the outputs are read here before unpinning. Either
            // order works, because these are managed arrays.
            Output_iBarcodeModuleSize = OutputData[0];
            Output_iBarcodeSizeX = OutputData_a[0];
            Output_iBarcodeSizeY = OutputData_b[0];

            unmanagedMemory4.PinnedUnLock();
            unmanagedMemory3.PinnedUnLock();
            unmanagedMemory2.PinnedUnLock();
            unmanagedMemory1.PinnedUnLock();

            return ret;
        }
    }
}
