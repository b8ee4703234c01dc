// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/EncodeCompositBarcode.cs: core v1_11_0002's GS1 barcode creators reach the native encoder through it and it holds no copy of it.
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary>
    /// Wraps the native composite encode call. The PDF and composite data are held as strings and
    /// converted to UTF-8 only at call time.
    /// </summary>
    public class EncodeCompositBarcode
    {
        public int iBarcodeType;

        public System.String pPDFData;

        public System.String pCompositData;

        /// <summary>
        /// This size is passed separately from the string. The native side receives the UTF-8 byte
        /// array, so for non-ASCII text the size should be counted in UTF-8 bytes.
        /// </summary>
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

        public int Output_iBarcodeModuleSize;

        public int Output_iBarcodeSizeX;

        public int Output_iBarcodeSizeY;

        protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_11_0002.dll";

        [System.Runtime.InteropServices.DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeCompositBarcode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern System.Int32 CS_1EncodeCompositBarcode(System.Int32 iBarcodeType, System.Byte[] pPDFData, System.Byte[] pBarcodeData, System.Int32 iPDFDataSize, System.Int32 iCompositDataSize, System.Int32 iBarcodeSizeX, System.Int32 iBarcodeSizeY, System.Int32 iResolutionX, System.Int32 iResolutionY, System.Int32 iPrintAreaX, System.Int32 iPrintAreaY, System.Int32 iHRIFontSizeX, System.Int32 iHRIFontSizeY, System.Int32[] piBarcodeModuleSize, System.Int32[] piBarcodeSizeX, System.Int32[] piBarcodeSizeY);

        static EncodeCompositBarcode()
        {
            opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
        }

        public EncodeCompositBarcode()
        {
        }

        /// <summary>
        /// Copies only the inputs. Output fields keep their values from the last encode.
        /// </summary>
        public virtual void SetInput(CompositInputStruct input)
        {
            iBarcodeType = input.iBarcodeType;
            pPDFData = input.pPDFData;
            pCompositData = input.pCompositData;
            iPDFDataSize = input.iPDFDataSize;
            iCompositDataSize = input.iCompositDataSize;
            iBarcodeSizeX = input.iBarcodeSizeX;
            iBarcodeSizeY = input.iBarcodeSizeY;
            iResolutionX = input.iResolutionX;
            iResolutionY = input.iResolutionY;
            iPrintAreaX = input.iPrintAreaX;
            iPrintAreaY = input.iPrintAreaY;
            iHRIFontSizeY = input.iHRIFontSizeY;
            iHRIFontSizeX = input.iHRIFontSizeX;
        }

        public virtual int C_EncodeCompositBarcode()
        {
            int ret;
            int[] OutputData = new int[]{0};
            int[] OutputData_a = new int[]{0};
            int[] OutputData_b = new int[]{0};

            // Both strings must be non-null, because GetBytes throws on null. An empty string
            // gives a zero-length buffer.
            byte[] bytePDFData = System.Text.Encoding.UTF8.GetBytes(pPDFData);
            byte[] byteCompositData = System.Text.Encoding.UTF8.GetBytes(pCompositData);

            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory1 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory2 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory3 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory4 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
            jp.co.mivolix.uposcommon.util.UnmanagedMemory unmanagedMemory5 = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();

            // Every buffer is pinned so the garbage collector cannot move it while native code
            // holds its address.
            unmanagedMemory1.PinnedLock(bytePDFData);
            unmanagedMemory2.PinnedLock(byteCompositData);
            unmanagedMemory3.PinnedLock(OutputData);
            unmanagedMemory4.PinnedLock(OutputData_a);
            unmanagedMemory5.PinnedLock(OutputData_b);

            ret = CS_1EncodeCompositBarcode(iBarcodeType, bytePDFData, byteCompositData, iPDFDataSize, iCompositDataSize, iBarcodeSizeX, iBarcodeSizeY, iResolutionX, iResolutionY, iPrintAreaX, iPrintAreaY, iHRIFontSizeX, iHRIFontSizeY, OutputData, OutputData_a, OutputData_b);

            // Pins are released in reverse order of locking, and only after the native call has
            // returned.
            unmanagedMemory5.PinnedUnLock();
            unmanagedMemory4.PinnedUnLock();
            unmanagedMemory3.PinnedUnLock();
            unmanagedMemory2.PinnedUnLock();
            unmanagedMemory1.PinnedUnLock();


            // The outputs are read after unpinning. They are still managed arrays, so their values
            // are kept.
            Output_iBarcodeModuleSize = OutputData[0];
            Output_iBarcodeSizeX = OutputData_a[0];
            Output_iBarcodeSizeY = OutputData_b[0];
            return ret;
        }
    }
}
