namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	using System;
	using System.Collections;
	using System.Text;
	using Microsoft.PointOfService;
	using Opos.PointOfService.BasicShimServiceObjects;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
	using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.uposcommon.util.XML;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using System.Drawing;
	using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

	/// <summary>
	/// The CommonPrinterService class.
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		#region Public method

		/// <summary>
		/// <para>Check the barcode type.</para>
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iSymbology">Barcode type.</param>
		protected virtual void CheckBarCodeType(int iStationIndex, int iSymbology)
		{			

			//-------------------------------
			// Are BarCodeType supported?
			//-------------------------------
			if (m_aMapBarCodeType[iStationIndex] == null)
			{
				// A null map means no barcode type was ever registered for the station, which is
				// reported as a missing function rather than a bad parameter.
				throw new PosControlException("There is no function.", (ErrorCode)(-1));
			}
			
			//-------------------------------
			// Is BarCode Symbology setting supported?
			//-------------------------------
			if (m_BarCodeImageStruct != null)
			{
				// While a barcode image struct is set, only these two symbology values are
				// allowed, and this check runs before the general range check.
				if (iSymbology != 0x1F8 && iSymbology != 0x1F9)
				{
					throw new PosControlException("\"symbology\" parameter is " + "illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
				}
			}

			// Accepted ranges are 101-123, 131-134, 201-207 and anything from 501 up; 0x1F8 and
			// 0x1F9 fall in the open-ended last range, so the image-struct check above never
			// conflicts with this one.
			bool bKnownSymbology = (iSymbology >= 101 && iSymbology <= 123)	//----------- 1D -----------
				|| (iSymbology >= 131 && iSymbology <= 134)						//----------- GS1 DataBar -----------
				|| (iSymbology >= 201 && iSymbology <= 207)						//----------- 2D -----------
				|| iSymbology >= 501;
			if (!bKnownSymbology)
			{
				throw new PosControlException("\"symbology\" parameter is " + "illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
			}
			
			// Passing the range check is not enough; the symbology must also have been registered
			// for this station through AddBarCodeList.
			if (!m_aMapBarCodeType[iStationIndex].Contains(iSymbology))
			{
				throw new PosControlException("\"symbology\" parameter is " + "illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSUPPORT);
			}
		}

		/// <summary>
		/// <para>Check the barcode size.</para>
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iHeight">Height of barcode</param>
		/// <param name="iWidth">Width of barcode</param>
		/// <param name="iAlignment">Barcode alignment position</param>
		/// <param name="iRotateMode">Rotation printing mode of barcode.</param>
		protected virtual void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode)
		{
			if (iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
			}
			
			if (iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
			}
			
			
			// Values -1 to -3 are special alignment codes and any positive value is a margin, so
			// only values below -3 are rejected here.
			if (iAlignment < -3)
			{
				throw new PosControlException("\"alignment\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
			}
			
			// "line width data" is taken out (label provided or not, or rotation or not).
			
			int iLineWidth = GetLineWidth(iStationIndex, true);
			int iPageHeight = GetMaxPageHeight(iStationIndex, true);
			
			// A 90 degree rotation prints across the paper feed, so the usable width becomes the
			// page height and the other way round.
			if (iRotateMode == RotativePrint.Right90 || iRotateMode == RotativePrint.Left90)
			{
				int iTemp = iPageHeight;
				iPageHeight = iLineWidth;
				iLineWidth = iTemp;
			}
			
			//------------------
			// BarCode Type
			//------------------
			if (GetBarCodeType(m_iBarCodeSymbology) == BarCodeType.Type1D)
			{
				//unit
				int iMaxHeight = 255;
				int iMapMode = m_objProperties.GetMapMode();
				// The 255 limit is in dots and is converted into the current map mode using the
				// station's vertical DPI before it is compared with the caller's height.
				if (iMapMode != (int)MapMode.Dots)
				{
					//DotsPer(dot/inch)
					int iDotsPer = m_objCapStruct.GetPrintDpiY(iStationIndex);
					iMaxHeight = UnitConversion.ConvertDotToMap(iMaxHeight, iMapMode, iDotsPer);
				}
				
				
				if (iHeight > iMaxHeight)
				{
					throw new PosControlException( "\"height\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
				}
			}
			
			// To check the height and direction of width?
			if (iWidth > iLineWidth)
			{
				throw new PosControlException("\"width\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
			}
			
			// A positive alignment is a left margin, and the margin plus the barcode width must
			// still fit on the line; for example, width 300 with margin 200 on a 480 line is
			// rejected.
			if (iAlignment > 0)
			{
				if (iAlignment > iLineWidth)
				{
					throw new PosControlException("\"alignment\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
				}
				
				if ((iWidth + iAlignment) > iLineWidth)
				{
					throw new PosControlException("\"width\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
				}
				
				// Can I set up Left Margin?
				if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSUPPORT);
				}
			}
			else if (iAlignment == -2 || iAlignment == -3)
			{
				// An empty command means the printer has no command for this alignment code.
				if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSUPPORT);
				}
			}
		}

		/// <summary>
		/// <para>Convert BarCode Data.</para>
		/// </summary>
		/// <param name="strData">Barcode data.</param>
		/// <param name="iSymbology">Barcode type.</param>
		/// <returns>Converted barcode data.</returns>
		public virtual byte[] ConvertBarCodeData( string strData, int iSymbology)
		{
			byte[] abyBarCodeData = null;
			
			//-----------------------
			// BarCode DataProcess
			//-----------------------
			if (GetBarCodeType(iSymbology) != BarCodeType.Type1D)
			{
				// 2D symbologies go through the BinaryConversion setting; 1D data is taken one
				// char per byte below.
				abyBarCodeData = ConvertStringToBytes(strData, m_iBinaryConversion);
			}
			else //1 Dimensional barcode
			{
				string strAppendCode128Data = strData;
				
				if (iSymbology == (int)BarCodeSymbology.CODE128 || iSymbology == (int)BarCodeSymbology.GS1_128)
				{
					// The result is kept in a field because CreateBarCodeCommandCreator reads it
					// later to choose the extended Code128 factory.
					m_bCode128AutoEnabled = CheckCode128Enabled(strData);
					if (!m_bCode128AutoEnabled)
					{
						// Compact print modes 3 and 4 leave the data without a code set prefix.
						if (m_iXMLCode128CompactPrintMode != 3)
						{
							if (m_iXMLCode128CompactPrintMode != 4)
							{
								strAppendCode128Data = AppendCode128Function(strData);
							}
						}
					}
				}
				
				//target data is character string by the code format since.
				char[] aBarCodeData = strAppendCode128Data.ToCharArray();
				abyBarCodeData = new byte[aBarCodeData.Length];
				byte[] abyCharData = null;
				
				for (int iCount = 0; iCount < aBarCodeData.Length; iCount++)
				{
					abyCharData = BitConverter.GetBytes(aBarCodeData[iCount]);
					// Each char must fit in one byte (U+0000 to U+00FF); on a little-endian host
					// element 1 is the high byte, so any wider char is rejected.
					if (abyCharData[1] != 0)
					{
						throw new PosControlException("\"data\" parameter is " +"illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER);
					}
					abyBarCodeData[iCount] = abyCharData[0];
				}
			}
			
			// GS separator, value change, addition of character string
			if ((iSymbology & 0x78) == 0x78)
			{
				abyBarCodeData = ConvertGS1128Data(abyBarCodeData, iSymbology);
			}
			return abyBarCodeData;
		}

		/// <summary>
		/// Check to code128 format insert enabled.
		/// </summary>
		/// <returns>
		/// True : Code128 format can be inserted.
		/// false : Code128 format can not be inserted.
		/// </returns>
		/// <param name="strBarcodeData">Barcode data.</param>
		protected virtual bool CheckCode128Enabled(string strBarcodeData)
		{
			bool bResult = false;
			
			// Mode 1 enables automatic Code128 only when the data has no '{' control sequence and
			// the configured code type is neither 1 nor 2.
			switch (m_iXMLEnabledCode128Auto)
			{
				case 0: // Always off
					bResult = false;
					break;
				case 1:
					if (strBarcodeData.IndexOf("{") == -1)
					{
						if (m_iCode128Type != 1 && m_iCode128Type != 2)
						{
							bResult = true;
						}
					}
					break;
				case 2: // Always on
					bResult = true;
					break;
			}
			
			return bResult;
		}

		/// <summary>
		/// Append to code128 format function to barcode data.
		/// </summary>
		/// <returns>After Insert to function of Code128 barcode data.</returns>
		/// <param name="strData">Barcode data.</param>
		protected virtual string AppendCode128Function(string strData)
		{
			string strResult = null;
			
			// Data that already starts with a code set selector is left as it is, so the prefix is
			// never added twice.
			if (!strData.StartsWith("{A") && !strData.StartsWith("{B") && !strData.StartsWith("{C"))
			{
				string strTemp = "";
				// For an unknown code type strTemp stays empty and the data is returned unchanged.
				switch (m_iCode128Type)
				{
					case Code128Type.CODE_TYPE_A:
						strTemp = "{A";
						break;
					case Code128Type.CODE_TYPE_B:
						strTemp = "{B";
						break;
					case Code128Type.CODE_TYPE_C:
						strTemp = "{C";
						break;
				}
				//Include the existing code128, if there are, barcode data.
				strResult = strTemp + strData;
			}
			else
			{
				strResult = strData;
			}
			return strResult;
		}

		/// <summary>
		/// Convert bar code data in case of GS1 DATABAR.
		/// </summary>
		/// <param name="abyBarCodeData">Original barcode data.</param>
		/// <param name="iSymbology">Barcode type.</param>
		/// <returns>Converted barcode data.</returns>
		protected virtual byte[] ConvertGS1128Data(byte[] abyBarCodeData, int iSymbology)
		{
			// With GS replacement turned off in the configuration, the bytes are returned as
			// given.
			if (!m_bXMLGS1128GSReplace)
			{
				return abyBarCodeData;
			}
			
			ByteArray objByteArray = new ByteArray();
			int idx = 0;
			int startIndex = 0;
			bool checkFlag = false;
			
			// Composite Data conversion
			// (Authentication bar code and GS1 DataBar composite barcode It is only done in this type)
			if ((iSymbology >> 16) == (int)BarCodeSymbology.GS1_CC_GROUP)
			{
				for (idx = 0; idx < abyBarCodeData.Length; idx++)
				{
					// The linear part ends at the first "\|" pair; it is copied as it is,
					// including the '|', and GS replacement starts after it.
					if (checkFlag && abyBarCodeData[idx] == '|')
					{
						objByteArray.Append(abyBarCodeData[idx]);
						startIndex = idx + 1;
						break;
					}
					checkFlag = false;
					if (abyBarCodeData[idx] == '\\')
					{
						checkFlag = true;
					}
					objByteArray.Append(abyBarCodeData[idx]);
				}
				// No "\|" pair: the copy is dropped and the loop below takes the whole data.
				if (startIndex == 0)
				{
					objByteArray = new ByteArray();
				}
			}
			
			// Conversion of CompositeData (first shoot of GS SEPARATOR to {)
			for (idx = startIndex; idx < abyBarCodeData.Length; idx++)
			{
				// Each GS byte (0x1D) becomes the two bytes "{1", so the output grows by one byte
				// per separator; for example, "01" GS "10" becomes "01{110".
				if (abyBarCodeData[idx] == 0x1D) // GS SEPARATOR
				{
					objByteArray.Append((byte)'{');
					objByteArray.Append((byte)'1');
				}
				else
				{
					objByteArray.Append(abyBarCodeData[idx]);
				}
			}
			return objByteArray.GetBytes();
		}

		/// <summary>
		/// Create BarCodeWriterControl instance.
		/// </summary>
		/// <returns>Instance</returns>
		/// <param name="iHeight">The height of the barcode.</param>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iWidth">The width of the barcode.</param>
		/// <param name="iAlignment">The Alignment of the barcode data.</param>
		/// <param name="iRotateMode">The Rotate mode.</param>
		/// <param name="iTextPosition">The printing position of the HRI character.</param>
		public virtual BaseBarCodeCommandCreator CreateBarCodeInstance(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iTextPosition, int iRotateMode)
		{
			BaseBarCodeCommandCreator objBarCodeCommander = null;
			
			try
			{
				objBarCodeCommander = CreateBarCodeCommandCreator(iStationIndex);
				
				//------------------
				// Max size
				//------------------
				int iLineWidth = GetLineWidth(iStationIndex, false);
				int iPageHeight = GetMaxPageHeight(iStationIndex, false);
				
				if (iRotateMode == RotativePrint.Right90 || iRotateMode == RotativePrint.Left90)
				{
					int iTemp = iPageHeight;
					iPageHeight = iLineWidth;
					iLineWidth = iTemp;
				}
				
				
				// This overwrites the height that was swapped above, so rotation affects only the
				// maximum width here: 255 dots for 1D and no limit for 2D.
				if (GetBarCodeType(m_iBarCodeSymbology) == BarCodeType.Type1D)
				{
					//With unlimited rotation are the height of a maximum of 255dots.
					iPageHeight = 255;
				}
				else //2D Barcode
				{
					iPageHeight = int.MaxValue;
				}
				
				objBarCodeCommander.SetMaxWidth(iLineWidth);
				objBarCodeCommander.SetMaxHeight(iPageHeight);
				
				//------------------
				// Font
				//------------------
				
				//Since Font is defined per station
				int iFont = m_aobjStationSetting[iStationIndex].GetFontIndex();
				
				// The station font index is mapped to the creator's own font numbering; every
				// unknown index falls back to 1.
				switch (iFont)
				{
					case 0:
						iFont = 1;
						break;	// Pseudo Font-A ( 9 x 17 )
					case 1:
						iFont = 2;
						break;		// FontA
					case 2:
						iFont = 4;
						break;		// FontC
					default:
						iFont = 1;
						break;	// Pseudo Font-A ( 9 x 17 ) if not FontB
				}
				objBarCodeCommander.SetFont(iFont);
				objBarCodeCommander.SetFontHeight(m_aobjStationSetting[iStationIndex].GetCurrentCharHeight());
				
				int iStation = iStationIndex;
				
				// Stations 3 and 4 use the slip paper entry for the minimum module size.
				if (iStationIndex == 3 || iStationIndex == 4)
				{
					iStation = CurrentStation.SLIP_PAPER;
				}
				
				objBarCodeCommander.SetHeight(iHeight);
				objBarCodeCommander.SetWidth(iWidth);
				objBarCodeCommander.SetAlignment(iAlignment);
				objBarCodeCommander.SetText(iTextPosition);
				objBarCodeCommander.SetRotateMode(iRotateMode);
				objBarCodeCommander.SetWithMargin(true);
				
				objBarCodeCommander.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[iStation]);
				objBarCodeCommander.SetCode128CompactPrintMode(m_iXMLCode128CompactPrintMode);
				
				//-----------------------
				//For the barcode control
				//-----------------------
				switch (m_iBarCodeSymbology)
				{
					case (int)BarCodeSymbology.PDF417:
						{
							objBarCodeCommander.SetOptionalInfo(CreateOptionalInfoPDF417());
							break;
						}
					case (int)BarCodeSymbology.QRCODE:
					// Symbology 205 and both image-struct values take the same QR code options.
					case 205:
					case 0x1F8:
					case 0x1F9:
						{
							objBarCodeCommander.SetOptionalInfo(CreateOptionalInfoQRCode());
							break;
						}
					case (int)BarCodeSymbology.MAXICODE:
						{
							//There no OptionalInfo
							break;
						}
					case (int)BarCodeSymbology.DATAMATRIX:
						{
							objBarCodeCommander.SetOptionalInfo(CreateOptionalInfoDatamatrix(iWidth, iHeight));
							break;
						}
					case (int)BarCodeSymbology.AZTEC:
						{
							objBarCodeCommander.SetOptionalInfo(CreateOptionalInfoAztec());
							break;
						}
				}
			}
			catch (IllegalParameterException ipe)
			{
				// The exception is rethrown as it is; anything else, including PosControlException
				// from the factory, passes through unchanged.
				throw ipe;
			}
			
			return objBarCodeCommander;
		}
		
		/// <summary>
		/// Create aztec code information.
		/// </summary>
		/// <returns>Aztec code information.</returns>
		protected virtual object CreateOptionalInfoAztec()
		{
			return new int[] {m_iXMLAztecCombactMode, m_iXMLAztecErrorCorreaction};
		}

		/// <summary>
		/// Create Datamatrix code information.
		/// </summary>
		/// <returns>Datamatrix code information.</returns>
		/// <param name="iWidth">Barcode width.</param>
		/// <param name="iHeight">Barcode height.</param>
		protected virtual object CreateOptionalInfoDatamatrix(int iWidth, int iHeight)
		{
			int iIsRect = 0;
			// Datamatrix uses rectangular mode only when the width is strictly greater than the
			// height; a square request stays square.
			if (iWidth > iHeight)
			{
				iIsRect = 1; // Rectangular mode
			}
			return new int[] {iIsRect};
		}

		/// <summary>
		/// Create QRCode information.
		/// </summary>
		/// <returns>QRCode information.</returns>
		protected virtual QRCodeOptionalInfo CreateOptionalInfoQRCode()
		{
			QRCodeOptionalInfo objOptionalInfo = new QRCodeOptionalInfo();
			objOptionalInfo.SetErrorCorrection(m_iXMLQRCodeErrorCorrection);
			
			return objOptionalInfo;
		}

		/// <summary>
		/// Create PDF417 information.
		/// </summary>
		/// <returns>PDF417 information.</returns>
		protected virtual PDF417OptionalInfo CreateOptionalInfoPDF417()
		{
			PDF417OptionalInfo objOptionalInfo = new PDF417OptionalInfo();
			objOptionalInfo.SetErrorCorrection(m_iXMLPDF417ErrorCorrection);
			objOptionalInfo.SetCompactMode(m_iXMLPDF417CompactMode);
			objOptionalInfo.SetColumnCount(m_iXMLPDF417ColumnCount);
			objOptionalInfo.SetRowCount(m_iXMLPDF417RowCount);
			objOptionalInfo.SetHeight(m_iXMLPDF417Height);
			return objOptionalInfo;
		}

		/// <summary>
		/// Create a barcode creator control.
		/// </summary>
		/// <returns>Instance.</returns>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		protected virtual BaseBarCodeCommandCreator CreateBarCodeCommandCreator(int iStationIndex)
		{
			BaseBarCodeCommandCreator objCreator = null;
			// The choice depends on m_bCode128AutoEnabled, which is set by the last
			// ConvertBarCodeData call, so that call must come first.
			if (m_bCode128AutoEnabled)
			{
				BarCodeNameStruct objBarcodeNames = new BarCodeNameStruct();
				objBarcodeNames.SetCommandFactoryClassName("jp.co.mivolix.upos.core.v1_14_0001T1" + ".pntr.barcode.CodeFactory_ExtendCode128");
				objBarcodeNames.SetCommandFactoryClassAssemName("Mivolix.opos.tm.service.v1_14_0001T1");
				objBarcodeNames.SetCreateBarCodeClassName("jp.co.mivolix.upos.core.v1_14_0001T1" + ".pntr.barcode.BarCodeCommandCreator");
				objBarcodeNames.SetCreateBarCodeClassAssemName("Mivolix.opos.tm.service.v1_14_0001T1");
				
				try
				{
					objCreator = BarCodeControlFactory.Create(objBarcodeNames);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				try
				{
					objCreator = BarCodeControlFactory.Create(iStationIndex, m_objXMLDeviceInfo);
				}
				catch (Exception)
				{
				}
			}
			if (objCreator == null)
			{
				throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
			}
			return objCreator;
		}

		/// <summary>
		/// Executing the barcode printing on normal mode.
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="abyData">Barcode data.</param>
		/// <param name="iRotateMode">The Rotate mode.</param>
		/// <param name="bTransaction">Transaction or order.</param>
		protected virtual void PrintNormalBarCode(int iStationIndex, byte[] abyData, int iRotateMode, bool bTransaction)
		{
			BasePrinterSetting objPrintSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			objPrintSetting.SetRotationMode(iRotateMode);
			objPrintSetting.SetBuffer(true);
			
			// The end setting is a copy with buffering turned off, so that the last block flushes
			// while the earlier ones stay buffered.
			BasePrinterSetting objPrintEndSetting = (BasePrinterSetting)objPrintSetting.Clone();
			
			// The buffer becomes the last unnecessary.
			objPrintEndSetting.SetBuffer(false);
			
			if (!bTransaction)
			{
				OutputDataStruct objOutputData = new OutputDataStruct();
				objOutputData.SetDataInformation(abyData, objPrintSetting, objPrintEndSetting, true);
				
				SendOutputData(objOutputData, AsyncMode, true, false);
			}
			else
			{
				AddTransactionData(iStationIndex, abyData, objPrintSetting, objPrintEndSetting);
			}
		}

		/// <summary>
		/// Executing the barcode printing on rotative printing mode.
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="objCommandStruct">barcode data.</param>
		/// <param name="iRotateMode">The Rotate mode.</param>
		protected virtual void PrintSidewayBarCode(int iStationIndex, BarCodeCommandStruct objCommandStruct, int iRotateMode)
		{
			try
			{
				// Rotated slip printing is refused on the side slip, and also when the slip
				// selection changed after rotated printing started.
				if (iStationIndex == CurrentStation.SLIP_PAPER)
				{
					if (m_objProperties.GetSlpPrintSide() == StationSLP.StationSLP_SIDE)
					{
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSUPPORT);
					}

					if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection())
					{
						throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSTATE);
					}
				}
				
				BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
				objPrinterSetting.SetRotationMode(iRotateMode);
				
				m_aobjRotatePrint[iStationIndex].AppendBarcodeData(objCommandStruct, objPrinterSetting, m_objProperties);
				
			}
			catch (PrinterCommandException pe)
			{
				// Command errors are mapped to PosControlException with their own codes; parameter
				// errors get the generic -1 code.
				throw new PosControlException(pe.GetMessage(), (ErrorCode)pe.GetErrorCode(), pe.GetErrorCodeExtended());
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.GetMessage(), (ErrorCode)(-1), ipe);
			}
		}

		/// <summary>
		/// Verify that it can be output using the setting value of continuous page.
		/// </summary>
		/// <returns>True : Possible to print.</returns>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		protected virtual bool CheckPageModePrintBarcode(int iStationIndex)
		{
			int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
			int iPageModeDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);
			int iResult = 0;
			
			// Horizontal directions need the Barcode capability bit and vertical ones need
			// Rotate90; an unknown direction leaves the mask at 0 and always fails.
			switch (iPageModePrintDirection)
			{
				case Direction.LeftToRight:
					iResult = (int)PageModeDescriptorBits.Barcode;
					break;
				case Direction.TopToBottom:
					iResult = (int)PageModeDescriptorBits.Rotate90;
					break;
				case Direction.BottomToTop:
					iResult = (int)PageModeDescriptorBits.Rotate90;
					break;
				case Direction.RightToLeft:
					iResult = (int)PageModeDescriptorBits.Barcode;
					break;
			}
			
			bool bResult = false;
			
			if ((iPageModeDescriptor & iResult) != 0)
			{
				bResult = true;
			}
			
			return bResult;
		}
		
		/// <summary>
		/// Executing the barcode printing of the continuous page setting pattern.
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iSymbology">Barcode type.</param>
		/// <param name="iAlignment">The Alignment of the barcode data.</param>
		/// <param name="abyData">Barcode data.</param>
		/// <param name="objCommandCreater">Barcode instance.</param>
		protected virtual void ExecutePageModePrintBarcode(int iStationIndex, int iSymbology, int iAlignment, byte[] abyData, BaseBarCodeCommandCreator objCommandCreater)
		{
			BarCodeCommandStruct objCommandStruct = null;
			
			//------------------------
			// BarCode ControlProcess
			//------------------------
			try
			{
				objCommandStruct = objCommandCreater.CreateBarCodeCommand(iSymbology, abyData, false);
				//Change alignment information
				objCommandStruct.SetAlignment(iAlignment);
			}
			catch (PrintBarCodeException pbe)
			{
				throw new PosControlException(pbe.GetMessage(), ErrorCode.Illegal, pbe.GetErrorCode(), pbe);
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.GetMessage(), (ErrorCode)(-1), ipe);
			}
			
			//--------------------------------------
			// Send Command to PageMode
			//--------------------------------------
			BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			
			try
			{
				m_aobjPageMode[iStationIndex].AppendBarcodeData(objCommandStruct, objPrinterSetting, m_objProperties);
			}
			catch (PrinterCommandException pe)
			{
				throw new PosControlException(pe.Message, (ErrorCode)pe.GetErrorCode(), pe.GetErrorCodeExtended(), pe);
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.Message, (ErrorCode)(-1), ipe);
			}
		}

		/// <summary>
		/// It acquires printing forward setting value of continuous page and returns it as the rotation mode.
		/// </summary>
		/// <returns>Rotation mode.</returns>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		protected virtual int GetRotateModeFromPageModeDirection(int iStationIndex)
		{
			int iRotateMode = RotativePrint.Normal;
			
			// Without an active page mode the rotation is always Normal.
			if ((m_aobjPageMode[iStationIndex] != null) && (m_aobjPageMode[iStationIndex].IsPageMode()))
			{
				int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
				switch (iPageModePrintDirection)
				{
					case Direction.LeftToRight:
						iRotateMode = RotativePrint.Normal;
						break;
					case Direction.TopToBottom:
						iRotateMode = RotativePrint.Right90;
						break;
					case Direction.BottomToTop:
						iRotateMode = RotativePrint.Left90;
						break;
					case Direction.RightToLeft:
						iRotateMode = RotativePrint.Rotate180;
						break;
				}
			}
			
			return iRotateMode;
		}

		/// <summary>
		/// Adding supported barcode type.
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iSymbology">Barcode type.</param>
		protected virtual void AddBarCodeList(int iStationIndex, int iSymbology)
		{
			if (m_aMapBarCodeType[iStationIndex] == null)
			{
				m_aMapBarCodeType[iStationIndex] = new System.Collections.Hashtable(0);
			}
			int iKey = iSymbology;
			// Duplicate symbologies are ignored; the value stored is the station index and only
			// the key is looked up.
			if (m_aMapBarCodeType[iStationIndex][iKey] == null)
			{
				int iValue = iStationIndex;
				m_aMapBarCodeType[iStationIndex].Add(iKey, iValue);
			}
		}

		/// <summary>
		/// Clear supported barcode type list.
		/// </summary>
		protected virtual void ClearBarcodeList()
		{
			// Only the roll and slip maps are cleared; other station entries keep their lists.
			if (m_aMapBarCodeType[CurrentStation.ROLL_PAPER] != null)
			{
				m_aMapBarCodeType[CurrentStation.ROLL_PAPER].Clear();
				m_aMapBarCodeType[CurrentStation.ROLL_PAPER] = null;
			}
			if (m_aMapBarCodeType[CurrentStation.SLIP_PAPER] != null)
			{
				m_aMapBarCodeType[CurrentStation.SLIP_PAPER].Clear();
				m_aMapBarCodeType[CurrentStation.SLIP_PAPER] = null;
			}
		}
		
		/// <summary>
		/// Convert the string data to the byte string data according to the setting value of the BinaryConversion property.
		/// </summary>
		/// <returns>Converted Barcode data.</returns>
		/// <param name="iBinaryConversion">The BinaryConversion property.</param>
		/// <param name="strData">Barcode data.</param>
		protected virtual byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
		{
			byte[] abyData = null;
			
			switch (iBinaryConversion)
			{
				case (int)BinaryConversion.NIBBLE:
					{
						//---------------------
						// When a character string after the conversion is created by the NIBBLE composition, the character string is byte numbers of the multiple.
						//---------------------
						if (strData.Length % 2 != 0)
						{
							throw new PosControlException("", ErrorCode.Illegal);
						}
					
						char[] acBarCodeData = strData.ToCharArray();
						
						//---------------------------
						// In the case of the NIBBLE compositionThe numeral part is read in order of the odd number and the even number.
						//---------------------------
						int iBit1 = 0;
						int iBit2 = 0;
						abyData = new byte[acBarCodeData.Length / 2];
						
						//---------------------------
						// It creates. Bind the odd part numeral in the high-order 4 bits of bytes.
						//---------------------------
						int iCount = 0;
						for (int iLoop = 0; iLoop < acBarCodeData.Length; iLoop += 2)
						{
							iBit1 = acBarCodeData[iLoop] - '0';
							iBit2 = acBarCodeData[iLoop + 1] - '0';
							
							abyData[iCount++] = (byte)((iBit1 << 4) | iBit2);
						}

						break;
					}
				case (int)BinaryConversion.HEX3:
					{
						//---------------------
						// When a character string after the conversion is created by the HEX3 composition, the character string is byte numbers of the multiple.
						//---------------------
						if (strData.Length % 3 != 0)
						{
							throw new PosControlException("", ErrorCode.Illegal);
						}
						
						char[] acNumberData = strData.ToCharArray();
						//---------------------------
						// In the case of the HEX3 compositionThe figure is judged and specified in the order of the head, the middle order, and the first.
						//---------------------------
						int iNumber = 0;
						abyData= new byte[acNumberData.Length / 3];
						
						int iCount = 0;
						for (int iLoop = 0; iLoop < acNumberData.Length; iLoop += 3)
						{
							//First place 100's place
							iNumber = (acNumberData[iLoop] - '0') * 100;
							//Second place 10's place
							iNumber = iNumber + ((acNumberData[iLoop + 1] - '0') * 10);
							//Third place
							iNumber = iNumber + (acNumberData[iLoop + 2] - '0');
							
							abyData[iCount] = (byte)iNumber;
							iCount++;
						}
						break;
					}
				default:
					{
						//target data is character string by the code format since.
						try
						{
							// The character set's code page is used; if that fails, each char's
							// low byte is taken without any range check.
							abyData = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(CharacterSet))).GetBytes(strData);
						}
						catch (Exception)
						{
							char[] aBarCodeData = strData.ToCharArray();
							abyData= new byte[aBarCodeData.Length];
							byte[] abyCharData = null;
							
							for (int iCount = 0; iCount < aBarCodeData.Length; iCount++)
							{
								abyCharData = BitConverter.GetBytes(aBarCodeData[iCount]);
								abyData[iCount] = abyCharData[0];
							}
						}
						break;
					}
			}
			return abyData;
		}
		
		/// <summary>
		/// Acquiring the command of the raster image output data.
		/// </summary>
		/// <returns>Command of the raster image output data.</returns>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="eImageDataType">The bitmap data type.</param>
		/// <param name="strFileName">The image file name.</param>
		/// <param name="objBitmap">The Bitmap.</param>
		/// <param name="type">The changed type of the color into monochrome.</param>
		/// <param name="iWidth">The printing width of the raster image.</param>
		/// <param name="iAlignment">The alignment position.</param>
		/// <param name="objPrintBitmap">The PrintBitmap.</param>
		/// <param name="iRotateMode">The rotate mode.</param>
		protected virtual byte[] GetPrintBitmapCommand(int iStationIndex, CommonPrinterService.ImageDataType eImageDataType, string strFileName, Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, BasePrintBitmap objPrintBitmap, int iRotateMode)
		{
			byte[] objByteCmd = null;
			
			try
			{
				m_objImageCommandControl.SetStationIndex(iStationIndex);
				m_objImageCommandControl.SetSetBitmap(false);
				// High-quality image printing from the configuration overrides the station's
				// letter quality setting.
				if (m_bXMLHighQualityImagePrint)
				{
					m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
				}
				else
				{
					m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
				}
				
				//------------------
				// The value setting
				//------------------
				ImageCommandStruct objImageCommandStruct = GetImageCommandStruct(iStationIndex, iRotateMode, -1);
				ImageDataStruct objImageData = GetImageDataStruct(iStationIndex, iRotateMode);
				AdjustImageStruct(iStationIndex, iRotateMode, objImageCommandStruct, objImageData);
				
				switch (eImageDataType)
				{
					case CommonPrinterService.ImageDataType.FileName:
						{
							objByteCmd = objPrintBitmap.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, objImageData, objImageCommandStruct);
							break;
						}
					case CommonPrinterService.ImageDataType.BitmapObject:
						{
							objByteCmd = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment, iRotateMode, objImageData, objImageCommandStruct);
							break;
						}
				}
				
				//------------------
				// The statistic data
				//------------------
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
				int i = iWidth;
				// With PrinterBitmapAsIs, the statistics use the original image width instead of
				// the requested width.
				if (iWidth == PosPrinter.PrinterBitmapAsIs)
				{
					i = objImageData.GetOrgImageWidth();
				}
				m_objPrintStruct.SetCharPrintedCount(i, objImageData.GetOrgImageWidth(), objImageData.GetOrgImageHeight(), m_objCapStruct.GetDefaultCharHeight(iStationIndex), m_objCapStruct.GetDefaultCharWidth(iStationIndex), m_objPrinterSetting.GetLineSpacing());
			}
			catch (PrinterImageException pe)
			{
				throw new PosControlException(pe.Message, (ErrorCode)pe.GetErrorCode(), pe.GetErrorCodeExtended(), pe);
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.Message, (ErrorCode)(-1), ipe);
			}
			catch (PosControlException pce)
			{
				throw pce;
			}
			catch (Exception ex)
			{
				throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
			}
			finally
			{
				// The image data is cleared on every path, including failures, so a later call
				// never reuses stale image data.
				objPrintBitmap.ClearImageData();
			}
			return objByteCmd;
		}

		/// <summary>
		/// Executing the bitmap printing for normal normal mode.
		/// </summary>
		/// <param name="iStationIndex">The specified station.</param>
		/// <param name="abyData">The command of the raster image output data.</param>
		/// <param name="iRotateMode">The rotate mode.</param>
		/// <param name="bTransaction">Transaction or order.</param>
		protected virtual void PrintNormalBitmap(int iStationIndex, byte[] abyData, int iRotateMode, bool bTransaction)
		{
			BasePrinterSetting objPrintSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			
			// PrintBitmap transmission data is decided to have been recorded in the Printer Buffer
			objPrintSetting.SetRotationMode(RotativePrint.Normal);
			
			objPrintSetting.SetBuffer(true);

			BasePrinterSetting objPrintEndSetting = (BasePrinterSetting)objPrintSetting.Clone();
			
			// The buffer becomes the last unnecessary.
			objPrintEndSetting.SetBuffer(false);
			
			// Only the end setting carries the transmit size, so the image size is counted once
			// for the whole send.
			objPrintEndSetting.ClearTransmitImageSize();
			objPrintEndSetting.IncrementTransmitImageSize(abyData.Length);
			
			if (!bTransaction)
			{
				OutputDataStruct objOutputData = new OutputDataStruct();
				objOutputData.SetDataInformation(abyData, objPrintSetting, objPrintEndSetting, true);
				
				SendOutputData(objOutputData, AsyncMode, true, false);
			}
			else
			{
				AddTransactionData(iStationIndex, abyData, objPrintSetting, objPrintEndSetting);
			}
		}

		/// <summary>
		/// Executing the barcode printing on rotative printing mode.
		/// </summary>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		/// <param name="iRotateMode">The Rotate mode.</param>
		/// <param name="objPrintBitmap">The PrintBitmap.</param>
		protected virtual void PrintSidewayBitmap(int iStationIndex, BasePrintBitmap objPrintBitmap, int iRotateMode)
		{
			try
			{
				if (iStationIndex == CurrentStation.SLIP_PAPER)
				{
					if (m_objProperties.GetSlpPrintSide() == StationSLP.StationSLP_SIDE)
					{
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSUPPORT);
					}

					if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection())
					{
						throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, _RESULTCODE.E_INVALIDPARAMETER_NOSTATE);
					}

				}
				
				BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
				objPrinterSetting.SetRotationMode(iRotateMode);
				
				//------------------
				// BitmapData
				//------------------
				SidewayPrintImageStruct objSidewayImageStruct = objPrintBitmap.GetSidewayPrintImageStruct();
				
				// Execute printing of PrintBitmap.
				m_aobjRotatePrint[iStationIndex].AppendBitmapData(objSidewayImageStruct, objPrinterSetting, m_objProperties);
				// This uses m_objPrintStruct from GetPrintBitmapCommand, so that method must run
				// first; the field is cleared in finally.
				m_aobjRotatePrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
				
			}
			catch (PrinterCommandException pe)
			{
				throw new PosControlException(pe.GetMessage(), (ErrorCode)pe.GetErrorCode(), pe.GetErrorCodeExtended());
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException(ipe.GetMessage(), (ErrorCode)(-1), ipe);
			}
			finally
			{
				objPrintBitmap.ClearImageData();
				m_objPrintStruct = null;
			}
		}
		
		/// <summary>
		/// Verify that it can be output using the setting value of continuous page.
		/// </summary>
		/// <returns>True : Possible to print.</returns>
		/// <param name="iStationIndex">Specifies a index of station.</param>
		protected virtual bool CheckPageModePrintBitmap(int iStationIndex)
		{
			int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
			int iPageModeDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);
			int iResult = 0;
			
			// Horizontal directions need the Graphic capability bit and vertical ones need
			// Bitmap90; an unknown direction always fails.
			switch (iPageModePrintDirection)
			{
				case Direction.LeftToRight:
					iResult = (int)PageModeDescriptorBits.Graphic;
					break;
				case Direction.TopToBottom:
					iResult = (int)PageModeDescriptorBits.Bitmap90;
					break;
				case Direction.BottomToTop:
					iResult = (int)PageModeDescriptorBits.Bitmap90;
					break;
				case Direction.RightToLeft:
					iResult = (int)PageModeDescriptorBits.Graphic;
					break;
			}
			
			bool bResult = false;
			
			if ((iPageModeDescriptor & iResult) != 0)
			{
				bResult = true;
			}
			
			return bResult;
		}
		#endregion
		
	}
}
