/*
 * Turns bar code data into a scaled 1-bit image through a native encoder. CreateBarCodeImage
 * accepts only symbology 504 or 505, calls QRBarCodeEncode and stores the rows in the
 * BarCodeImageStruct given earlier to SetBarCodeImageStruct. QRBarCodeEncode marshals the input
 * into unmanaged memory and calls QREncLibMain, turning a nonzero return into an
 * IllegalParameterException. It then picks the largest whole scale that fits the struct's width
 * and updates the struct's size. ExpandImage turns each module bit into a scale-by-scale block.
 */
using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	public class BarCodeQRImageCreator
	{
        // ###############################################################
		// class t_input_info
		//	[field]
		//		public IntPtr Message;							bar code data
		//		public UInt16 MessageLen;						bar code data length
		public struct t_input_info
		{
			public IntPtr Message;
			public UInt16 MessageLen;
		};
		
		
		// ###############################################################
		// class t_qrcode_info
		//	[field]
		//		public byte Model;
		//		public byte ErrorLevel;
		public struct t_qrcode_info
		{
			public byte Model;
			public byte ErrorLevel;
		};
		
		// ###############################################################
		// class t_symbol_data
		//	[field]
		//		public UInt16 Width;
		//		public UInt16 Height;
		//		public byte[] Data = new byte[BAR_MAX_DATA];
		public struct t_symbol_data
		{
			public UInt16 Width;
			public UInt16 Height;
			/// <summary>
			/// ByValArray with SizeConst embeds exactly BAR_MAX_DATA bytes inline, so
			/// QRBarCodeEncode allocates Data at that full length before marshalling.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = BarCodeQRImageCreator.BAR_MAX_DATA)]
			public byte[] Data;
		};

        protected const int BAR_MAX_DATA = 18912;
        protected BarCodeImageStruct m_objBarCodeImageStruct;


	/// <summary>
	/// QR Code encoding PInvoke
	/// </summary>
	[DllImport("LblBcd01.DLL")]
	protected static extern int QREncLibMain( IntPtr tagInputInfo, IntPtr tagQRInfo, IntPtr tagSymboldata );

     		//////////////////////////////////////////////////////////////////////
        static BarCodeQRImageCreator() {
            // The static constructor runs before the class is first used, and so before any
            // QREncLibMain call.
            opos.process.NativeInitializer.InitializeNativeModule("LblBcd01.DLL");
        }

        /// <summary>
        /// constructor
        /// </summary>
        public BarCodeQRImageCreator()
        {
        }


        /// <summary>
        /// Image structure get
        /// </summary>
        /// <returns>Image structure</returns>
        public virtual BarCodeImageStruct GetBarCodeImageStruct()
        {
            return m_objBarCodeImageStruct;
        }
        
        /// <summary>
        /// Image structure set
        /// </summary>
        /// <param name="objBarCodeImageStruct">Image structure</param>
        public virtual void SetBarCodeImageStruct(BarCodeImageStruct objBarCodeImageStruct)
        {
            m_objBarCodeImageStruct = objBarCodeImageStruct;
        }


        /// <summary>
        /// Make the bar code image.
        /// </summary>
        /// <param name="abyBarCodeData">Stored bar code data</param>
        /// <param name="iSymbology">Bar code type</param>
        public virtual void CreateBarCodeImage(byte[] abyBarCodeData, int iSymbology)
        {
			// 504: QR Code, 505: MaxiCode
			if( iSymbology != 504 
			 && iSymbology != 505 ) {
				throw new IllegalParameterException( 1004, "Symbology" );
			}

            // SetBarCodeImageStruct must have been called first. Its width is read as the target
            // size and then overwritten with the scaled size.
            m_objBarCodeImageStruct.SetImageData( QRBarCodeEncode( abyBarCodeData, iSymbology ) );
        }

        /// <summary>
        /// Encode the bar code data and expand it to the image size.
        /// </summary>
        /// <param name="abyBarCodeData">Stored bar code data</param>
        /// <param name="iSymbology">Bar code type</param>
        /// <returns>Expanded image data</returns>
        protected virtual byte[][] QRBarCodeEncode(byte[] abyBarCodeData, int iSymbology)
        {
			t_symbol_data tagSymbolData;
			t_input_info tagInputData;
			t_qrcode_info tagQRInfo;
			IntPtr pinput_info;
			IntPtr pqrcode_info;
			IntPtr psymboldata;
			String strExceptionMessage = "";
			int j;

			// The data is copied byte by byte into a global allocation, which the finally block
			// frees.
			tagInputData.Message = Marshal.AllocHGlobal(abyBarCodeData.Length);
			for( j = 0; j < abyBarCodeData.Length; j++ ) {
				Marshal.WriteByte( new IntPtr(((IntPtr)tagInputData.Message).ToInt32() + j), abyBarCodeData[j] );
			}
			tagInputData.MessageLen = (ushort)abyBarCodeData.Length;
			
			// Error level 0 is sent for both symbologies. 504 selects Model 1 and 505 selects
			// Model 2.
			tagQRInfo.ErrorLevel = 0;
			if( iSymbology == 504 ) {
				tagQRInfo.Model = 1;
			} else {
				tagQRInfo.Model = 2;
			}
			
			tagSymbolData.Data = new byte[BarCodeQRImageCreator.BAR_MAX_DATA];
			tagSymbolData.Height = 0;
			tagSymbolData.Width = 0;
			
			// Marshal.SizeOf sizes the three blocks for the marshalled structs. The finally block
			// releases them and the message buffer whether encoding succeeds or throws.
			psymboldata = Marshal.AllocCoTaskMem( Marshal.SizeOf(tagSymbolData) );
			pqrcode_info = Marshal.AllocCoTaskMem( Marshal.SizeOf(tagQRInfo) );
			pinput_info = Marshal.AllocCoTaskMem( Marshal.SizeOf(tagInputData) );
			

			try
			{
				Marshal.StructureToPtr(tagSymbolData, psymboldata, false);
				Marshal.StructureToPtr(tagQRInfo, pqrcode_info, false);
				Marshal.StructureToPtr(tagInputData, pinput_info, false);
				
				j = QREncLibMain( pinput_info, pqrcode_info, psymboldata );
				if( j != 0 ) {
					switch( j )
					{
						case 1:
							strExceptionMessage = "Error in Input Message";
							break;
							
						case 2:
							strExceptionMessage = "Illegal Paramemters";
							break;
							
						case 3:
							strExceptionMessage = "Encoding Error";
							break;

						case 4:
							strExceptionMessage = "Input Message too Long";
							break;

						case -1:
							strExceptionMessage = "Invalid Argument";
							break;
							
						case -2:
							strExceptionMessage = "Out of Memory";
							break;
							
						case -3:
							strExceptionMessage = "Abnormal Termination";
							break;
							
						case -4:
							strExceptionMessage = "Invalid Data Length";
							break;
							
						case -5:
							strExceptionMessage = "Invalid Data";
							break;
							
						case -6:
							strExceptionMessage = "Too Much Data";
							break;
							
						case -10:
							strExceptionMessage = "Bad Range";
							break;
							
						default:
							strExceptionMessage = "Other Errors";
							// Unlisted codes throw here at once. Listed codes break out of the
							// switch and throw just below with their own message.
							throw new IllegalParameterException( 1004, strExceptionMessage );
					}
					throw new IllegalParameterException( 1004, strExceptionMessage );
				}
				
				tagSymbolData = (t_symbol_data)Marshal.PtrToStructure(psymboldata, typeof(t_symbol_data));
			}
			catch( Exception ex )
			{
				// A set message means the throw came from the return-code mapping, so it is passed
				// on. Any other failure, such as in marshalling or the native call, becomes
				// Encoding Failed.
				if( strExceptionMessage != "" ) {
					throw ex;
				} else {
					throw new IllegalParameterException( 1004, "Encoding Failed" );
				}
			}
			finally {
				Marshal.FreeHGlobal(tagInputData.Message);
				Marshal.FreeCoTaskMem(psymboldata);
				Marshal.FreeCoTaskMem(pqrcode_info);
				Marshal.FreeCoTaskMem(pinput_info);
			}


            if ( m_objBarCodeImageStruct.GetWidth() < tagSymbolData.Width ) {
                throw new IllegalParameterException( 1004, "Defined Bar Code Size is too small." );
            }

            // Integer division gives the largest whole scale. With a target width of 100 and a
            // symbol width of 21, the scale is 4, and the struct becomes 84 wide and 4 × Height
            // tall.
            int iScale = m_objBarCodeImageStruct.GetWidth() / tagSymbolData.Width;
            m_objBarCodeImageStruct.SetWidth( iScale * tagSymbolData.Width);
            m_objBarCodeImageStruct.SetHeight( iScale * tagSymbolData.Height );

            byte[][] abydstArray = ExpandImage( tagSymbolData.Data, tagSymbolData.Width, tagSymbolData.Height, iScale );
            
            return abydstArray;
        }

        /// <summary>
        /// Expand the image.
        /// </summary>
        /// <param name="abysrcArray">Bar code image data</param>
        /// <param name="iSrcWidth">Original image width</param>
        /// <param name="iSrcHeight">Original image height</param>
        /// <param name="iScale">Expansion rate</param>
        /// <returns>Expanded image data</returns>
        protected byte[][] ExpandImage(byte[] abysrcArray, int iSrcWidth, int iSrcHeight, int iScale)
        {
            // Only every iScale-th row gets its own array. The loop at the end of each source row
            // fills the rows between.
            byte[][] abydstArray = new byte[(iSrcHeight * iScale)][];

            // Rows are packed 8 pixels per byte, most significant bit first, rounded up. A width
            // of 21 takes 3 source bytes, and 84 scaled pixels take 11 destination bytes.
            int iSrcSizeWidth = ( iSrcWidth + 7 ) / 8;
            int iDstSizeWidth = (iSrcWidth * iScale + 7) / 8;
            int i;
            for( i = 0; i < iSrcHeight; i ++ ) {
                abydstArray[i * iScale] = new byte[iDstSizeWidth];
                int iTemporaryPosition = 0;
                int iDstImageArrayPosition = 0;
                for( int j = 0; j < iSrcSizeWidth; j ++ ) {

                    for (int k = 7; k >= 0; k--) {

                        if( j * 8 + ( 7 - k ) > iSrcWidth ) {
                            //End of image
                            break;
                        }
                        
                        // iTemporaryPosition is the bit offset inside the current destination
                        // byte. Each source pixel covers iScale destination bits starting there.
                        int iStart = iTemporaryPosition;
                        int iEnd = iStart + iScale - 1;
                        
                        //Get a bit of the image.
                        if((abysrcArray[(i * iSrcSizeWidth) + j] & (0x01 << k)) == (0x01 << k)) {
                            //Little
                            int l = 0;
                            for ( l = iStart; l <= iEnd; l++) {
                                // The shift is 0x01 << (7 - l % 8), because subtraction binds
                                // tighter. At scale 4 and offset 6, this sets bits 6 and 7, moves
                                // to the next byte, then sets bits 0 and 1.
                                abydstArray[(i * iScale)][iDstImageArrayPosition] |= (byte)(0x01 << 7 - (l % 8));
                                if (((l + 1) % 8) == 0) {
                                    iDstImageArrayPosition++;
                                }
                            }
                            // l ends one past iEnd, so the new offset is 10 % 8 = 2 in that
                            // example.
                            iTemporaryPosition = l % 8;
                        } else {
                            //Large
                            iDstImageArrayPosition += (iEnd + 1) / 8;
                            // For a clear pixel the bits stay zero and only the position moves. At
                            // offset 6 and scale 4, the byte index advances by 10 / 8 = 1 and the
                            // offset becomes 2.
                            iTemporaryPosition = (iEnd + 1) % 8;
                        }
                    }
                }
                
                // The other iScale-1 rows of the block point at the same array, so a write to one
                // of them shows in all.
                for ( int k = (i * iScale + 1); k < ((i * iScale) + iScale); k++ ) {
                    abydstArray[k] = abydstArray[(i * iScale)];
                }
            }

            return abydstArray;
        }

	}
}
