using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using opos.process;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary> QR code generating class. 
	/// 
	/// </summary>
	public class BarCodeQRImageCreator
	{
		//
		// Internal Structures
		//
		public struct t_input_info
		{
			public System.IntPtr Message;
			public ushort		MessageLen;
		}
		public struct t_qrcode_info
		{
			public byte		Model;
			public byte		ErrorLevel;
		}
		public struct t_symbol_data
		{
			public ushort		Width;
			public ushort		Height;
			
			/// <summary>
			/// The fixed length must match BAR_MAX_DATA so the marshalled struct has the size the
			/// encoder writes into.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=BAR_MAX_DATA)]
			public byte[] Data;
		}

		//
		// External APIs
		//
		[DllImport("LblBcd01.DLL" , EntryPoint="QREncLibMain")] 
		protected static extern int QREncLibMain(		System.IntPtr tagInputInfo, 
														System.IntPtr tagQRInfo, 
														System.IntPtr tagSymboldata);

		static BarCodeQRImageCreator()
		{
			// The native encoder module is prepared once, before any encode call.
			NativeInitializer.InitializeNativeModule("LblBcd01.DLL");
		}

		//
		// Constants
		//

		// The maximum QR code data
		protected const int BAR_MAX_DATA = 18912;
		protected BarCodeImageStruct m_objBarCodeImageStruct;


		public BarCodeQRImageCreator()
		{

		}

		public virtual BarCodeImageStruct GetBarCodeImageStruct()
		{
			return m_objBarCodeImageStruct;
		}
		public virtual void SetBarCodeImageStruct(BarCodeImageStruct objBarCodeImageStruct)
		{
			m_objBarCodeImageStruct = objBarCodeImageStruct;
		}

		/// <summary>
		/// Needs a BarCodeImageStruct set beforehand, whose width is the target size; it is
		/// overwritten with the scaled size.
		/// </summary>
		public virtual void CreateBarCodeImage(byte[] abyBarCodeData, int iSymbology)
		{
			if (iSymbology != 504 && iSymbology != 505)
			{
				throw new IllegalParameterException(1004, "Symbology");
			}
			m_objBarCodeImageStruct.SetImageData(QRBarCodeEncode(abyBarCodeData, iSymbology));
		}

		/// <summary>
		/// Connect to QRCode Encoder(QRCode encoding processing execution)
		/// </summary>
		/// <param name="abyBarCodeData">QRCode Encoding object character string</param>
		/// <param name="iSymbology">Model select</param>
		/// <returns></returns>
		protected virtual byte[][] QRBarCodeEncode(byte[] abyBarCodeData , int iSymbology)
	{
		t_input_info Input_info;
		t_qrcode_info QRCodeInfo;
		t_symbol_data SymbolData;

		UnmanagedMemory inputPinController = new UnmanagedMemory();
		UnmanagedMemory QRInfoPinController = new UnmanagedMemory();
		UnmanagedMemory QRDataPinController = new UnmanagedMemory();
		
		Input_info.Message = Marshal.AllocHGlobal(abyBarCodeData.Length);
		for (int i = 0; i < abyBarCodeData.Length; i++)
		{				
			Marshal.WriteByte(Input_info.Message, i, abyBarCodeData[i]);
		}
		// Length is truncated to 16 bits, so inputs over 65535 bytes are passed with a wrong
		// length.
		Input_info.MessageLen = (ushort)(abyBarCodeData.Length);
		QRCodeInfo.ErrorLevel = 0;
		if (iSymbology == 504)
		{
			// Symbology 504 selects QR model 1 and 505 selects model 2.
			QRCodeInfo.Model = 1;
		}
		else
		{
			QRCodeInfo.Model = 2;
		}
		SymbolData.Data = new byte[BAR_MAX_DATA];
		SymbolData.Height = 0;
		SymbolData.Width = 0;

		System.IntPtr ps_SymbolData = Marshal.AllocCoTaskMem(Marshal.SizeOf(SymbolData));
		System.IntPtr ps_QRCodeInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(QRCodeInfo));
		System.IntPtr ps_Input_info = Marshal.AllocCoTaskMem(Marshal.SizeOf(Input_info));
		
		string strErrorReason = "";
		int nQRCodeResult;
		
		try
		{
			inputPinController.PinnedLock(SymbolData);
			Marshal.StructureToPtr(SymbolData, ps_SymbolData, false);
			QRInfoPinController.PinnedLock(QRCodeInfo);
			Marshal.StructureToPtr(QRCodeInfo, ps_QRCodeInfo, false);
			QRDataPinController.PinnedLock(Input_info);
			Marshal.StructureToPtr(Input_info, ps_Input_info, false);
			
			nQRCodeResult = QREncLibMain(ps_Input_info, ps_QRCodeInfo, ps_SymbolData);
			if (nQRCodeResult != 0)
			{
				switch (nQRCodeResult)
				{
					case 1:
						strErrorReason = "Error in Input Message";
						break;
					case 2:
						strErrorReason = "Illegal Paramemters";
						break;
					case 3:
						strErrorReason = "Encoding Error";
						break;
					case 4:
						strErrorReason = "Input Message too Long";
						break;
					case - 1:
						strErrorReason = "Invalid Argument";
						break;
					case - 2:
						strErrorReason = "Out of Memory";
						break;
					case - 3:
						strErrorReason = "Abnormal Termination";
						break;
					case - 4:
						strErrorReason = "Invalid Data Length";
						break;
					case - 5:
						strErrorReason = "Invalid Data";
						break;
					case - 6:
						strErrorReason = "Too Much Data";
						break;
					case - 10:
						strErrorReason = "Bad Range";
						break;
					default:
						strErrorReason = "Other Errors";
						// Unknown codes throw here; known codes set a reason and throw
						// after the switch.
						throw new IllegalParameterException(1004, strErrorReason);
				}
				throw new IllegalParameterException(1004, strErrorReason);
			}
			
			SymbolData = (t_symbol_data)Marshal.PtrToStructure(ps_SymbolData, typeof(t_symbol_data));
		}
		catch (System.Exception e)
		{
			if (strErrorReason != "")
			{
				// The reason-set check rethrows a specific error unchanged; any other failure
				// becomes "Encoding Failed".
				throw e;
			}
			throw new IllegalParameterException(1004,  "Encoding Failed");
		}
		finally
		{
			Marshal.FreeHGlobal(Input_info.Message);
			Marshal.FreeCoTaskMem(ps_SymbolData);
			Marshal.FreeCoTaskMem(ps_QRCodeInfo);
			Marshal.FreeCoTaskMem(ps_Input_info);
			QRDataPinController.PinnedUnLock();
			QRInfoPinController.PinnedUnLock();
			inputPinController.PinnedUnLock();
		}
		
		if (m_objBarCodeImageStruct.GetWidth() < SymbolData.Width)
		{
			throw new IllegalParameterException(1004, "Defined Bar Code Size is too small.");
		}

		// Integer scale, e.g. target width 200 and symbol width 21 gives 9, so the final width
		// becomes 189.
		int iScale = m_objBarCodeImageStruct.GetWidth() / SymbolData.Width;
		// A zero symbol width would divide by zero here.
		m_objBarCodeImageStruct.SetWidth(iScale * SymbolData.Width);
		m_objBarCodeImageStruct.SetHeight(iScale * SymbolData.Height);

		//	Expand the image
		byte [][] abyMasterImageData;
		abyMasterImageData = ExpandImage(SymbolData.Data, SymbolData.Width, SymbolData.Height, iScale);

		return abyMasterImageData;
	}

		/// <summary>
	/// Expansion image data from encoding bit data
	/// </summary>
	/// <param name="abysrcArray">1 byte enlarging bit data(bit 1 -> ON , 0 -> OFF)</param>
	/// <param name="iSrcWidth">Image dot width before enlargement(dot)</param>
	/// <param name="iSrcHeight">Image dot length before enlargement (dot)</param>
	/// <param name="iScale">Expansion key</param>
	/// <remarks>
	/// Multiple length of image data is multiple of 8.
	/// </remarks>
	protected byte[][] ExpandImage(byte[] abysrcArray, int iSrcWidth, int iSrcHeight, int iScale)
	{
		// Rows of a scaled block share one array, so writing one row changes all of its copies.
		byte[][]abyMasterImageData =  new byte[iSrcHeight * iScale][];

		//	Number of columns in a row before expansion
		int iSrcWidthByte = (iSrcWidth + 7) / 8;
		//	Number of columns in a row after expansion
		int iMasterWidthByte = ((iSrcWidth * iScale) + 7) / 8;

		//	Image data expansion processing
		for (int i = 0; i < iSrcHeight; ++i)
		{
			//	Area assignment of decompression destination(same height dot)
			abyMasterImageData[i * iScale] = new byte[iMasterWidthByte];

			//	Scanning line position findout of decompression destination byte array
			int iLineIndex = 0;
			//	Expansion origin byte array scanning position findout
			int iLinePositionIndex = 0;

			for (int j = 0; j < iSrcWidthByte; ++j)
			{
				//	Processing is performedfor every one bit.
				//	Because the upper-bit byte pattern must scan in a first place.
				for (int iBitCount = 7; iBitCount >= 0; --iBitCount)
				{
					//	Ending of the image decompression processing
					int iDotCount = j * 8 + (7 - iBitCount);
					// With ">" a dot at index iSrcWidth is still read, so padding bits past the
					// width can be drawn.
					if (iDotCount > iSrcWidth)
					{
						break;
					}
					//	Position initialization of the 1bit scanning
					int iSrcStart = iLinePositionIndex;
					int iSrcEnd = iSrcStart + iScale - 1;

					//	If the bit of the scanning object is ON, it spreads because iSrcStart position.
					if ((abysrcArray[i * iSrcWidthByte + j] & (0x01 << iBitCount)) == (0x01 << iBitCount))
					{
						int k = 0;
						for (k = iSrcStart; k <= iSrcEnd; ++k)
						{
							//	Turns on making a dot position and going one by one.
							abyMasterImageData[i * iScale][iLineIndex] |= (byte)(0x01 << (7 - (k % 8)));
							if (((k + 1) % 8) == 0)
							{
								++iLineIndex;
							}
						}

						//	Scanning position setup of next one bit
						iLinePositionIndex = k % 8;
					}
					//	Only the increasing
					else
					{
						iLineIndex = iLineIndex + ((iSrcEnd + 1) / 8);
						iLinePositionIndex = (iSrcEnd + 1) % 8;
					}
				}
			}

			//	The duplication of two or more lines is performed about the master image.
			for (int j = (i * iScale) + 1; j < (i * iScale) + iScale; ++j)
			{
				// Repeats the row reference for the remaining scale rows rather than copying it.
				abyMasterImageData[j] = abyMasterImageData[i * iScale];
			}
		}
		return abyMasterImageData;
	}
}
}
