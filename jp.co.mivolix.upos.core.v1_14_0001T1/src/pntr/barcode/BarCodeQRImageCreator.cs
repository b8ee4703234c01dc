/*
 * Turns a byte message into a QR Code bitmap by calling the native encoder in LblBcd01.DLL and
 * scaling the result to the width stored in a BarCodeImageStruct. SetBarCodeImageStruct must be
 * called first, with a width already set. CreateBarCodeImage then checks the symbology and runs
 * QRBarCodeEncode, which copies the input and option structs to unmanaged memory, calls
 * QREncLibMain and reads the symbol back. ExpandImage then enlarges each module by an integer
 * scale. The width and height are rewritten on that same shared struct, and the expanded rows are
 * stored in it as image data.
 */
using jp.co.mivolix.uposcommon.util;
using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{

    using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;

    /// <summary> QRコード画像生成ロジック</summary>
    public class BarCodeQRImageCreator
    {

        /// <summary> バーコード印刷情報 </summary>
        protected BarCodeImageStruct m_objBarCodeImageStruct;

        /// <summary> シンボル構成ビット情報の最大バイト数。</summary>
        protected const int BAR_MAX_DATA = 18912;

        /// <summary> 入力情報構造体。 </summary>
        public struct t_input_info
        {
            /// <summary> 文字列</summary>

            public System.IntPtr Message;

            /// <summary> 文字列の長さ </summary>

            public ushort MessageLen;
        }

        /// <summary> QRコード情報構造体。 </summary>
        public struct t_qrcode_info
        {
            /// <summary> 機種番</summary>

            public byte Model;

            /// <summary> </summary>

            public byte ErrorLevel;
        }

        /// <summary> 作成シンボル情報構造体。 </summary>
        public struct t_symbol_data
        {

            /// <summary> シンボルの横幅のドット数</summary>

            public ushort Width;

            /// <summary> シンボルの縦幅のドット数</summary>

            public ushort Height;


            /// <summary> シンボル構成ビット情報</summary>

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BAR_MAX_DATA)]
            public byte[] Data;
        }

        /// <summary> エンコード関数。 </summary>
        /// <param name="tagInputInfo"> [in] tagInputInfo 入力情報構造体 </param>
        /// <param name="tagQRInfo">    [in]  QRコード情報 </param>
        /// <param name="tagSymboldata">[out] シンボル情報 </param>
        /// <returns> 正常終了:STS_SUCCESS (0) <br />
        /// エラー:正の値最低STS_*　パラメータエラー リソースエラー 0未満    　　　　  　STS_PARAMETER_ERROR   (2),
        /// STS_EMEMOUT (-2) <br /></returns>
        [DllImport("LblBcd01.DLL", EntryPoint = "QREncLibMain")]
        protected static extern int QREncLibMain(IntPtr tagInputInfo, IntPtr tagQRInfo, IntPtr tagSymboldata);


        static BarCodeQRImageCreator()
        {
            // A static constructor runs before the first instance or static member is used, so the
            // native module is initialized before QREncLibMain can be reached.
            opos.process.NativeInitializer.InitializeNativeModule("LblBcd01.DLL");
        }

        /// <summary> Constructor.
        /// 
        /// </summary>
        public BarCodeQRImageCreator()
        {
            return;
        }

        /// <summary> Acquisition of the set Bar Code print Information. 
        /// </summary>
        public virtual BarCodeImageStruct GetBarCodeImageStruct()
        {
            // Returns the object itself, so callers see the width, height and image data that
            // CreateBarCodeImage writes into it.
            return m_objBarCodeImageStruct;
        }

        /// <summary> Setting of the Bar Code print Information. 
        /// </summary>
        public virtual void SetBarCodeImageStruct(BarCodeImageStruct objBarCodeImageStruct)
        {
            // The struct is kept by reference and changed in place later; it must hold the wanted
            // print width before CreateBarCodeImage is called.
            m_objBarCodeImageStruct = objBarCodeImageStruct;
            return;
        }
        /// <summary> Generation of the Bar Code image Information.
        /// 
        /// [Argument] 
        /// abyBarCodeData 	Data of an image re-arranged in accordance with the OPOS standard (One Byte = 8 dots)
        /// iSymbology  	Type of the bar code 
        /// </summary>
        public virtual void CreateBarCodeImage(byte[] abyBarCodeData, int iSymbology)
        {
            // Only 504 and 505 are accepted; QRBarCodeEncode maps 504 to model 1 and any other
            // accepted value to model 2.
            if ((iSymbology != 504) && (iSymbology != 505))
            {
                // S_E_016
                throw new IllegalParameterException(1004, "Symbology");
            }

            // Throws if no BarCodeImageStruct was set. On success the struct's width and height
            // have also been reduced to a whole multiple of the symbol size.
            this.m_objBarCodeImageStruct.SetImageData(this.QRBarCodeEncode(abyBarCodeData, iSymbology));
            return;
        }
        /// <summary> Coding of a QR Code is carried out.
        /// Exception : OPOSException
        /// </summary>
        protected virtual byte[][] QRBarCodeEncode(byte[] abyBarCodeData, int iSymbology)
        {
            t_input_info tagInputInfo = new t_input_info();
            t_qrcode_info tagQRInfo;
            t_symbol_data tagSymboldata;
            UnmanagedMemory memoryInput = new UnmanagedMemory();
            UnmanagedMemory memoryQRInfo = new UnmanagedMemory();
            UnmanagedMemory memorySymboldata = new UnmanagedMemory();
            // The message bytes are copied into a separate global block, and the struct only
            // carries a pointer to it; that block is freed in the finally clause.
            tagInputInfo.Message = System.Runtime.InteropServices.Marshal.AllocHGlobal(abyBarCodeData.Length);

            // Input character string setting
            for (int i = 0; i < abyBarCodeData.Length; i++)
            {
                System.Runtime.InteropServices.Marshal.WriteByte(new System.IntPtr(((System.IntPtr)tagInputInfo.Message).ToInt32() + i), abyBarCodeData[i]);
            }
            // The length is passed separately because the native side receives a raw pointer with
            // no terminator.
            tagInputInfo.MessageLen = (ushort)abyBarCodeData.Length;
            // Error correction level is always passed as 0 here.
            tagQRInfo.ErrorLevel = 0;
            if (iSymbology == 504)
            {
                // Model No. 1
                tagQRInfo.Model = 1;
            }
            else
            {
                // Model No. 2
                tagQRInfo.Model = 2;
            }
            // The array must have exactly BAR_MAX_DATA bytes to match the ByValArray SizeConst, so
            // StructureToPtr can copy a fixed-size block the encoder fills in.
            tagSymboldata.Data = new byte[BAR_MAX_DATA];
            tagSymboldata.Height = 0;
            tagSymboldata.Width = 0;

            // Data creation
            IntPtr pSymboldataInfo = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(tagSymboldata));
            IntPtr pQRInfo = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(tagQRInfo));
            IntPtr pInputInfo = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(tagInputInfo));

            // An empty message marks that the native call has not reported an error; the catch
            // block uses it to tell encoder errors from other exceptions.
            string strErrorMessage = "";
            
            try
            {
                memorySymboldata.PinnedLock(tagSymboldata);
                System.Runtime.InteropServices.Marshal.StructureToPtr(tagSymboldata, pSymboldataInfo, false);
                memoryQRInfo.PinnedLock(tagQRInfo);
                System.Runtime.InteropServices.Marshal.StructureToPtr(tagQRInfo, pQRInfo, false);
                memoryInput.PinnedLock(tagInputInfo);
                System.Runtime.InteropServices.Marshal.StructureToPtr(tagInputInfo, pInputInfo, false);
                // All three arguments are unmanaged copies, so the results must be read back from
                // pSymboldataInfo rather than from tagSymboldata.
                int iRet = QREncLibMain(pInputInfo, pQRInfo, pSymboldataInfo);
                if (iRet != 0)
                {
                    // Every non-zero code leads to an IllegalParameterException with code 1004;
                    // only the message text differs.
                    switch (iRet)
                    {
                        // Unknown codes throw here; known codes set a message and throw after
                        // the switch.
                        case 1:
                            strErrorMessage = "Error in Input Message";
                            break;
                        case 2:
                            strErrorMessage = "Illegal Paramemters";
                            break;
                        case 3:
                            strErrorMessage = "Encoding Error";
                            break;
                        case 4:
                            strErrorMessage = "Input Message too Long";
                            break;
                        case -1:
                            strErrorMessage = "Invalid Argument";
                            break;
                        case -2:
                            strErrorMessage = "Out of Memory";
                            break;
                        case-3:
                            strErrorMessage = "Abnormal Termination";
                            break;
                        case -4:
                            strErrorMessage = "Invalid Data Length";
                            break;
                        case -5:
                            strErrorMessage = "Invalid Data";
                            break;
                        case -6:
                            strErrorMessage = "Too Much Data";
                            break;
                        case -10:
                            strErrorMessage = "Bad Range";
                            break;
                        default:
                            strErrorMessage = "Other Errors";
                            throw new IllegalParameterException(1004, strErrorMessage);
                    }
                    throw new IllegalParameterException(1004, strErrorMessage);
                }

                // The symbol is copied back only after a zero return, giving the dot width, height
                // and packed bits.
                tagSymboldata = (t_symbol_data)System.Runtime.InteropServices.Marshal.PtrToStructure(pSymboldataInfo, typeof(t_symbol_data));
            }
            catch (System.Exception e)
            {
                if (strErrorMessage != "")
                {
                    // Exceptions thrown for encoder codes pass through with their specific
                    // message.
                    throw e;
                }
                else
                {
                    // Any other failure, such as a marshaling error, is reported as a generic
                    // encoding failure.
                    throw new IllegalParameterException(1004,"Encoding Failed");
                }
            }
            finally
            {
                // Runs on both success and failure, so all four unmanaged blocks are freed and the
                // pinned structs released before any exception leaves.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(tagInputInfo.Message);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pSymboldataInfo);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pQRInfo);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pInputInfo);
                memoryInput.PinnedUnLock();
                memoryQRInfo.PinnedUnLock();
                memorySymboldata.PinnedUnLock();
            }

            // Check for size too large for data.
            if (m_objBarCodeImageStruct.GetWidth() < tagSymboldata.Width)
            {
                // The target width must hold at least one full symbol at scale 1.
                throw new IllegalParameterException(1004, "Defined Bar Code Size is too small.");
            }

            // Integer division picks the largest whole scale. Example: width 200 and a 21-dot
            // symbol give scale 9, so width and height both become 189.
            int iScale = m_objBarCodeImageStruct.GetWidth() / tagSymboldata.Width;
            m_objBarCodeImageStruct.SetWidth(iScale * tagSymboldata.Width);
            m_objBarCodeImageStruct.SetHeight(iScale * tagSymboldata.Height);

            // The expanded image has Height × scale rows of ceil(Width × scale / 8) bytes each.
            return this.ExpandImage(tagSymboldata.Data, tagSymboldata.Width, tagSymboldata.Height, iScale);
        }

        /// <summary>  Expansion of an Image
        /// </summary>
        /// <param name="abysrcArray"> [IN]  Original data storage address (When it is a bar code, word arrangement)</param>
        /// <param name="iSrcWidth">	  [IN]  The horizontal size of the original image</param>
        /// <param name="iSrcHeight">  [IN]  The vertial size of the original image</param>
        /// <param name="iScale">	  [IN]  Extension magnification</param>
        /// <returns>[out] Extension image data
        /// 
        /// </returns>
        protected byte[][] ExpandImage(byte[] abysrcArray, int iSrcWidth, int iSrcHeight, int iScale)
        {
            byte[][] abyImageData = new byte[iSrcHeight * iScale][];
            // The bit offset, from 0 to 7 counted from the most significant bit, where the next
            // expanded module starts inside output byte ii.
            int iLastBitShift = 0;
            // The number of bytes which the original data arrange
            int iSrcByteWidth = (iSrcWidth + (8 - 1)) / 8;

            // The number of bytes of an extension image
            int iDstByteWidth = (iSrcWidth * iScale + (8 - 1)) / 8;

            int ii;
            int j;
            int k;
            // Only rows at multiples of iScale are built; the copies below reuse them.
            for (int iSrcY = 0; iSrcY < iSrcHeight; iSrcY++)
            {
                abyImageData[iSrcY * iScale] = new byte[iDstByteWidth];
                // Each output row starts again at bit 0 of byte 0.
                iLastBitShift = 0;
                ii = 0;
                for (int iSrcX = 0; iSrcX < iSrcByteWidth; iSrcX++)
                {
                    // Source bits are read from most to least significant, which matches the
                    // left-to-right dot order in the output.
                    for (int bitno = 7; bitno >= 0; bitno--)
                    {
                        // Stops reading source bits once the position passes the symbol width, so
                        // padding bits at the end of the last source byte are skipped.
                        if (iSrcX * 8 + (7 - bitno) > iSrcWidth)
                            break;
                        // Each source module becomes iScale output bits, from bitshift_start to
                        // bitshift_end, counted from the current byte ii.
                        int bitshift_start = iLastBitShift;
                        int bitshift_end = bitshift_start + iScale - 1;
                        // Output rows start as all zeros, so only set modules need bits written;
                        // clear modules only move the position forward.
                        if ((abysrcArray[iSrcY * iSrcByteWidth + iSrcX] & (1 << bitno)) == (1 << bitno))
                        {
                            for (j = bitshift_start; j <= bitshift_end; j++)
                            {

                                // j % 8 maps the running bit index to a bit inside byte ii,
                                // counted from the MSB. Example with scale 3: a set module at
                                // offset 6 writes bits 1 and 0 of byte ii, then bit 7 of byte
                                // ii+1.
                                abyImageData[iSrcY * iScale][ii] |= (byte)(1 << (7 - j % 8));
                                // Moves to the next output byte each time a byte boundary is
                                // crossed, so runs wider than 8 bits work.
                                if (((j + 1) % 8) == 0)
                                {
                                    ii++;
                                }
                            }
                            // After the loop, j is bitshift_end + 1, so this gives the same offset
                            // that the clear branch computes.
                            iLastBitShift = j % 8;
                        }
                        else
                        {
                            // Skips the whole bytes that the blank run fills. Example with scale 3
                            // at offset 6: the end is 8, so ii moves up by one and the offset
                            // becomes 0.
                            ii = ii + (bitshift_end + 1) / 8;
                            iLastBitShift = (bitshift_end + 1) % 8;
                        }

                    }
                }
                // Fills the other iScale − 1 rows of this block so each module is also iScale dots
                // tall.
                for (k = iSrcY * (iScale) + 1; k < iSrcY * (iScale) + iScale; k++)
                {
                    // These rows point to the same array as the first row; a change to one row
                    // shows in all rows of the block.
                    abyImageData[k] = abyImageData[iSrcY * iScale];

                }
            }
            // Every row index from 0 to iSrcHeight × iScale − 1 has been filled by the loops
            // above.
            return abyImageData;
        }

    }
}
