using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using opos.process;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
    /// <summary>
    /// Barcode QR Factory to create QR code image data.
    /// </summary>
    /// <remarks>
    /// This class is initiated for both QR1 and QR2 type of barcodes.
    /// It uses the QR encoding library 'LblBcd01.DLL' to create the QR image.
    /// </remarks>
    public class BarCodeQRImageCreator
    {
        /// <summary>
        /// BarCode Image Structure object.
        /// </summary>
        protected BarCodeImageStruct m_objBarCodeImageStruct;

        /// <summary>
        /// Max value of Barcode Data.
        /// </summary>
        protected const int BAR_MAX_DATA = 18912;

        /// <summary>
        /// Structure for defining input information of a message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct t_input_info
        {
            /// <summary>
            /// Pointer to message
            /// </summary>
            public IntPtr Message;

            /// <summary>
            /// Length of message
            /// </summary>
            public ushort MessageLen;
        }  

        /// <summary>
        /// Structure for defining the QR Code information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct t_qrcode_info
        {
            /// <summary>
            /// Model of the QR code.
            /// </summary>
            public byte Model;

            /// <summary>
            /// Error level of QR code.
            /// </summary>
            public byte ErrorLevel;
        }  

        /// <summary>
        /// Structure for defining the Symbol data information of the QR code barcode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct t_symbol_data
        {
            /// <summary>
            /// Width of the symbol.
            /// </summary>
            public ushort Width;
			
            /// <summary>
            /// Symbol Height.
            /// </summary>
			public ushort Height; 
			
            /// <summary>
            /// Symbol data.
            /// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = BAR_MAX_DATA)]
			public byte[] Data; 
			
        } 

		/// <summary>
		/// Initializer to load QR library module
		/// </summary>
        static BarCodeQRImageCreator()
        {
            NativeInitializer.InitializeNativeModule("LblBcd01.DLL");
        }

		/// <summary>
		/// DllImport to import Native library funtion 'QREncLibMain'
		/// </summary>
        [DllImport("LblBcd01.DLL", EntryPoint = "QREncLibMain")]
        protected static extern int QREncLibMain(IntPtr tagInputInfo, IntPtr tagQRInfo, IntPtr tagSymboldata);

        /// <summary>
        /// Class constructor.
        /// </summary>
        public BarCodeQRImageCreator()
        {
        }

        /// <summary>
        /// Gets the value in bar code image structure variable.
        /// </summary>
        /// <returns>
        /// BarCodeImageStruct object.
        /// </returns>
        public virtual BarCodeImageStruct GetBarCodeImageStruct()
        {
            return m_objBarCodeImageStruct;
        }

        /// <summary>
        /// Sets the value in barcode image structure object.
        /// </summary>
        /// <param name="objBarCodeImageStruct">
        /// BarCodeImageStruct object.
        /// </param>
        public virtual void SetBarCodeImageStruct(BarCodeImageStruct objBarCodeImageStruct)
        {
            m_objBarCodeImageStruct = objBarCodeImageStruct;
        }

        /// <summary>
        /// Encodes and populates barcode pixels.
        /// </summary>
        /// <param name="abyBarCodeData">
        /// Barcode data.
        /// </param>
        /// <param name="iSymbology">
        /// Barcode symbology.
        /// </param>
        public virtual void CreateBarCodeImage(byte[] abyBarCodeData, int iSymbology)
        {
            // Only 504 (Model 1) and 505 (Model 2) are accepted here; any other value is rejected
            // before native memory is allocated.
            if (iSymbology != 504 && iSymbology != 505)
            {
                throw new IllegalParameterException(1004, "Symbology");
            }

            // On success this replaces the image rows, and QRBarCodeEncode also rewrites Width and
            // Height in the image struct.
            m_objBarCodeImageStruct.SetImageData(QRBarCodeEncode(abyBarCodeData, iSymbology));
        }

        /// <summary>
        /// Encodes the barcode data and creates the image.
        /// </summary>
        /// <param name="abyBarCodeData">
        /// Barcode data.
        /// </param>
        /// <param name="iSymbology">
        /// Barcode type - QR1 or QR2.
        /// </param>
        /// <returns>
        /// byte array encoded barcode data.
        /// </returns>
        protected virtual byte[][] QRBarCodeEncode(byte[] abyBarCodeData, int iSymbology)
        {
            t_input_info stInputInfo = new t_input_info();
            t_qrcode_info stQRInfo = new t_qrcode_info();
            t_symbol_data stSymbolData = new t_symbol_data();
            UnmanagedMemory lockmem_symboldata = new UnmanagedMemory();
            UnmanagedMemory lockmem_qrinfo = new UnmanagedMemory();
            UnmanagedMemory lockmem_inputinfo = new UnmanagedMemory();
            // The message is copied byte by byte into unmanaged memory for the native call. This
            // block is freed in the finally clause.
            stInputInfo.Message = Marshal.AllocHGlobal(abyBarCodeData.Length);
            for (int i = 0; i < abyBarCodeData.Length; i++)
            {
                Marshal.WriteByte(stInputInfo.Message, i, abyBarCodeData[i]);
            }
            // The native struct holds the length as a 16-bit value.
            stInputInfo.MessageLen = (ushort)abyBarCodeData.Length;

            stQRInfo.ErrorLevel = 0;// error correction level (fixed)
            if (iSymbology == 504)
            {
                stQRInfo.Model = 1;     // QR-Code Model 1
            }
            else
            {
                // QR-Code Model 2
                stQRInfo.Model = 2;
            }
            // This array must be exactly BAR_MAX_DATA long to match the ByValArray SizeConst.
            // Marshal.StructureToPtr rejects arrays shorter than that.
            stSymbolData.Data = new byte[BAR_MAX_DATA];
            stSymbolData.Height = 0;
            stSymbolData.Width = 0;

            // Each buffer is sized with Marshal.SizeOf so it fits the marshaled layout of its
            // struct.
            IntPtr ptr_outputinfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(stSymbolData));
            IntPtr ptr_qrinfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(stQRInfo));
            IntPtr ptr_inputinfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(stInputInfo));

            string strErrMsg = "";

            try
            {
                lockmem_symboldata.PinnedLock(stSymbolData);
                Marshal.StructureToPtr(stSymbolData, ptr_outputinfo, false);
                lockmem_qrinfo.PinnedLock(stQRInfo);
                Marshal.StructureToPtr(stQRInfo, ptr_qrinfo, false);
                lockmem_inputinfo.PinnedLock(stInputInfo);
                Marshal.StructureToPtr(stInputInfo, ptr_inputinfo, false);    // Copy the struct to unmanaged memory; Free memory later.

                // The native encoder returns 0 on success. Any other value is mapped to a message
                // below and thrown.
                int iRet = QREncLibMain(ptr_inputinfo, ptr_qrinfo, ptr_outputinfo);
                if (iRet != 0)
                {
                    switch (iRet)
                    {
                    case 1:
                        strErrMsg = "Error in Input Message";
                        break;
                    case 2:
                        strErrMsg = "Illegal Paramemters";
                        break;
                    case 3:
                        strErrMsg = "Encoding Error";
                        break;
                    case 4:
                        strErrMsg = "Input Message too Long";
                        break;
                    case -1:
                        strErrMsg = "Invalid Argument";
                        break;
                    case -2:
                        strErrMsg = "Out of Memory";
                        break;
                    case -3:
                        strErrMsg = "Abnormal Termination";
                        break;
                    case -4:
                        strErrMsg = "Invalid Data Length";
                        break;
                    case -5:
                        strErrMsg = "Invalid Data";
                        break;
                    case -6:
                        strErrMsg = "Too Much Data";
                        break;
                    case -10:
                        strErrMsg = "Bad Range";
                        break;
                    default:
                        strErrMsg = "Other Errors";
                        break;
                    }
                    // Every native error code ends up as IllegalParameterException 1004; the
                    // return code only changes the message.
                    throw new IllegalParameterException(1004, strErrMsg);
                }

                // The native call fills in the symbol width, height and module bits. They are read
                // back into managed memory before the buffers are freed.
                stSymbolData = (t_symbol_data)Marshal.PtrToStructure(ptr_outputinfo, typeof(t_symbol_data));
            }
            catch (Exception ex)
            {
                // A non-empty strErrMsg means the exception came from a native error code, so it
                // is passed on. Any other failure, such as marshaling or loading the library, is
                // reported as "Encoding Failed".
                if (strErrMsg != "")
                {
                    throw ex;
                }
                else
                {
                    throw new IllegalParameterException(1004, "Encoding Failed");
                }
            }
            finally
            {
                // Runs on both success and failure, so the message buffer and all three struct
                // buffers are freed in every case.
                Marshal.FreeHGlobal(stInputInfo.Message);
                Marshal.FreeCoTaskMem(ptr_outputinfo);
                Marshal.FreeCoTaskMem(ptr_qrinfo);
                Marshal.FreeCoTaskMem(ptr_inputinfo);
                lockmem_inputinfo.PinnedUnLock();
                lockmem_qrinfo.PinnedUnLock();
                lockmem_symboldata.PinnedUnLock();
            }

            // Check Bar code Image Size
            if (m_objBarCodeImageStruct.GetWidth() < stSymbolData.Width)
            {
                throw new IllegalParameterException(1004, "Defined Bar Code Size is too small.");
            }

            // Recaliculate drawing data size
            int iScale = m_objBarCodeImageStruct.GetWidth() / stSymbolData.Width;
            // Width and Height are overwritten with the scaled symbol size, so the caller's
            // requested width is lost after encoding.
            m_objBarCodeImageStruct.SetWidth(iScale * stSymbolData.Width);
            m_objBarCodeImageStruct.SetHeight(iScale * stSymbolData.Height);

            return ExpandImage(stSymbolData.Data, stSymbolData.Width, stSymbolData.Height, iScale);
        }

        /// <summary>
        /// Expands the barcode image.
        /// </summary>
        /// <param name="abysrcArray">
        /// Barcode pixels.
        /// </param>
        /// <param name="iSrcWidth">
        /// Source Width.
        /// </param>
        /// <param name="iSrcHeight">
        /// Source Height.
        /// </param>
        /// <param name="iScale">
        /// Scale of the image that needs to be expanded.
        /// </param>
        /// <returns>
        /// byte array of the expanded image data.
        /// </returns>
        protected byte[][] ExpandImage(byte[] abysrcArray, int iSrcWidth, int iSrcHeight, int iScale)
        {
            // Builds one output row per dot, iSrcHeight * iScale rows in all. Each source row is
            // expanded once and then repeated iScale times.
            byte[][] abyImageData = new byte[iSrcHeight * iScale][];

            // Source rows are 1 bit per module, most significant bit first, and padded to whole
            // bytes. Example: width 21 gives 3 bytes per source row; at scale 9, 189 dots need 24
            // output bytes.
            int iLineSize = (iSrcWidth + 7) / 8;
            int iPrintWidth = (iSrcWidth * iScale + 7) / 8;

            for (int lineIndex = 0; lineIndex < iSrcHeight; lineIndex++)
            {
                abyImageData[lineIndex * iScale] = new byte[iPrintWidth];
                int iBit = 0;
                int iDataIndex = 0;
                for (int dataIndex = 0; dataIndex < iLineSize; dataIndex++)
                {
                    for (int bitIndex = 7; bitIndex >= 0; bitIndex--)
                    {
                        // Stops reading at the end of the row, so padding bits in the last byte
                        // are not expanded.
                        if (dataIndex * 8 + (7 - bitIndex) > iSrcWidth)
                        {
                            break;
                        }

                        // iBit is the bit position inside the current output byte, and iDataIndex
                        // is that byte. Each module covers iScale consecutive output bits.
                        int iBarStartPos = iBit;
                        int iBarEndPos = iBarStartPos + iScale - 1;
                        // A set bit paints iScale output bits one at a time, moving to the next
                        // byte after every eighth bit.
                        if ((abysrcArray[lineIndex * iLineSize + dataIndex] & (0x1 << bitIndex)) == (0x1 << bitIndex))
                        {
                            int iPos = 0;
                            for (iPos = iBarStartPos; iPos <= iBarEndPos; iPos++)
                            {
                                abyImageData[lineIndex * iScale][iDataIndex] = (byte)(abyImageData[lineIndex * iScale][iDataIndex] |
                                        (byte)(0x1 << (7 - (iPos % 8))));
                                if ((iPos + 1) % 8 == 0)
                                {
                                    iDataIndex++;
                                }
                            }
                            iBit = iPos % 8;
                        }
                        else
                        {
                            // A clear bit paints nothing. It only moves the output position
                            // forward by iScale bits.
                            iDataIndex = iDataIndex + ((iBarEndPos + 1) / 8);
                            iBit = (iBarEndPos + 1) % 8;
                        }
                    }
                }

                // The repeated rows point to the same array as the first row rather than to
                // copies. Writing into one of them changes all iScale rows.
                for (int cnt = (lineIndex * iScale) + 1; cnt < (lineIndex * iScale) + iScale; cnt++)
                {
                    abyImageData[cnt] = abyImageData[lineIndex * iScale];
                }
            }

            return abyImageData;
        }
    }
}
