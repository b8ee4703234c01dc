/*
 * Wraps a native GS1 barcode-encoding function. The static constructor registers the native module
 * before first use. SetInput copies an input structure into public fields, or callers can set
 * those fields directly. C_EncodeGS1Barcode then marshals the fields into the native call, copies
 * its three results into the Output_ fields and passes back the native return code, so inputs must
 * be set before that call.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode {
	
	using System;
	using NativeInitializer = opos.process.NativeInitializer;
	using UnmanagedMemory = jp.co.mivolix.uposcommon.util.UnmanagedMemory;
	using System.Runtime.InteropServices;

    public class EncodeGS1Barcode
    {
        /// <summary>
        /// The three int arrays are one-element slots the native function writes its results into;
        /// the barcode data travels as a byte array.
        /// </summary>
        [DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeGS1Barcode", CharSet =CharSet.Unicode)]
        public static extern int CS_1EncodeGS1Barcode(
                int iBarcodeType,
                Byte[] pBarcodeData,
                int iBarcodeDataSize,
                int iBarcodeSizeX,
                int iBarcodeSizeY,
                int iResolutionX,
                int iResolutionY,
                int iPrintAreaX,
                int iPrintAreaY,
                int iHRIFontSizeX,
                int iHRIFontSizeY,
                int[] piBarcodeModuleSize,
                int[] piBarcodeSizeX,
                int[] piBarcodeSizeY);

        /// <summary>
        /// The same name is used by DllImport and by the static constructor, so both refer to one
        /// module.
        /// </summary>
        protected const string PB_MODULE_NAME = "CSPtrBcd10_1_12_0002.dll";

        public int iBarcodeType;
        public string pBarcodeData;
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

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// module is initialized before any encode call.
        /// </summary>
        static EncodeGS1Barcode()
        {
            NativeInitializer.InitializeNativeModule (PB_MODULE_NAME);
        }


        public EncodeGS1Barcode()
        {
        }

        /// <summary> Set the input of GS1 DataBar Bar code.
        /// 
        /// </summary>
        /// <param name="input">Input of GS1DataBar converter
        /// </param>
        public virtual void SetInput(GS1InputStruct input)
        {
            this.iBarcodeType = input.iBarcodeType;
            this.pBarcodeData = input.pBarcodeData;
            this.iBarcodeDataSize = input.iBarcodeDataSize;
            this.iBarcodeSizeX = input.iBarcodeSizeX;
            this.iBarcodeSizeY = input.iBarcodeSizeY;
            this.iResolutionX = input.iResolutionX;
            this.iResolutionY = input.iResolutionY;
            this.iPrintAreaX = input.iPrintAreaX;
            this.iPrintAreaY = input.iPrintAreaY;
            this.iHRIFontSizeY = input.iHRIFontSizeY;
            this.iHRIFontSizeX = input.iHRIFontSizeX;
        }

        public virtual int C_EncodeGS1Barcode()
        {
            // One-element arrays give the native call somewhere to write each output value.
            int[] iBarcodeModuleSize = new int[1];
            int[] iBarcodeSizeX = new int[1];
            int[] iBarcodeSizeY = new int[1];

            UnmanagedMemory pinned_pBarcodeData = new UnmanagedMemory();
            // The data string goes to the native side as UTF-8 bytes, while iBarcodeDataSize is
            // passed as set by the caller rather than taken from this array's length.
            Byte[] temp_pBarcodeData = System.Text.Encoding.UTF8.GetBytes(pBarcodeData + 0);
            pinned_pBarcodeData.PinnedLock(temp_pBarcodeData);

            #region Pinned InOut parameter
            // Each PinnedLock here is matched by a PinnedUnLock after the native call returns.
            UnmanagedMemory pinned_piBarcodeModuleSize = new UnmanagedMemory();
            UnmanagedMemory pinned_piBarcodeSizeX = new UnmanagedMemory();
            UnmanagedMemory pinned_piBarcodeSizeY = new UnmanagedMemory();

            pinned_piBarcodeModuleSize.PinnedLock(iBarcodeModuleSize);
            pinned_piBarcodeSizeX.PinnedLock(iBarcodeSizeX);
            pinned_piBarcodeSizeY.PinnedLock(iBarcodeSizeY);
            #endregion

            // The local arrays share names with the size fields, so this. selects the input fields
            // and the bare names select the output arrays.
            int ret = CS_1EncodeGS1Barcode(
                iBarcodeType,
                temp_pBarcodeData,
                iBarcodeDataSize,
                this.iBarcodeSizeX,
                this.iBarcodeSizeY,
                iResolutionX,
                iResolutionY,
                iPrintAreaX,
                iPrintAreaY,
                iHRIFontSizeX,
                iHRIFontSizeY,
                iBarcodeModuleSize,
                iBarcodeSizeX,
                iBarcodeSizeY);

            // Outputs are copied whatever the return code is, so callers should check ret before
            // trusting them.
            this.Output_iBarcodeModuleSize = iBarcodeModuleSize[0];
            this.Output_iBarcodeSizeX      = iBarcodeSizeX[0];
            this.Output_iBarcodeSizeY      = iBarcodeSizeY[0];

            #region Finalise InOut parameter
            pinned_piBarcodeModuleSize.PinnedUnLock();
            pinned_piBarcodeSizeX.PinnedUnLock();
            pinned_piBarcodeSizeY.PinnedUnLock();
            #endregion

            pinned_pBarcodeData.PinnedUnLock();

            return ret;
        }
    }
}
